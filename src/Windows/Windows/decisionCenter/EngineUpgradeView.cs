/*
 * Drives the engine upgrade panel: it names ten engine slots from the data table, fills them from
 * the server's engine-info reply, sends upgrade requests and animates a successful upgrade.
 * Progress lives in currentEngineId, where each run of ten ids maps onto slots 1 to 10 and the run
 * number is the level shown. A normal upgrade runs as a chain: the server reply reaches
 * UpgradeEngineSucceed, which flips the level label, then rotateFinished raises it and starts
 * updateProcess, which moves the fill to the next slot and re-enables the buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 发动机升级。
/// </summary>
public class EngineUpgradeViewhHandle : MonoBehaviour
{
    public GameObject m_enginePanel;
    private int currentEngineId;        //当前进度
    private float totalEngine;          //当前总发动机
    private float effectDuration = 1.5f;//特效时间
    /// <summary>
    /// Step counter for updateProcess; each step lasts 0.05 seconds.
    /// </summary>
    private int animIndex;
    private int currentIndex;           //当前选中的index
    private Transform currentEngineBg;  //当前节点的背景
    private Transform nextEngineBg;     //下一节点的背景
    private GameObject effect1017;      //eff_1017齿轮特效
    private List<Vector3> effectPoints; //发动机的特效坐标
    private bool isUpgrading;           //是否正在升级
    /// <summary>
    /// Loop condition of updateProcess; clearing it ends the fill animation, including when the
    /// panel closes.
    /// </summary>
    private bool moveFlag = true;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 打开发动机升级界面
    /// </summary>
    public void OpenEngineUpgradeHandle()
    {
        // The editor path loads the prefab directly, and the else branch does the same steps
        // through an asset bundle.
        if (MainScripts.isEditor)
        {
            // Loads the prefab only once and reuses it afterwards.
            if (m_enginePanel == null)
            {
                // Parented under the decision window, found by name, so the panel is created
                // inside that window.
                LoadingResourceType.GetResourceLoad(out m_enginePanel, "Windows/DecisionView/engineUpgradePanel", MainScripts.GetAnchor.transform.FindChild("DecisionPanel"));
            }
            TweenScale ts = m_enginePanel.GetComponent<TweenScale>();
            if (ts == null)
            {
                m_enginePanel.AddComponent<TweenScale>();
            }
            TweenScale.Begin(m_enginePanel, 0.3f, Vector3.one);
              //发送获取发动机信息
             ClientSocketData.decisionData.engineInfo_Write.Send(16, 2, ClientSocketData.clientTcp_Game.clientTcp.writeCache);  

            // Must follow the load because it reads children of m_enginePanel.
            initEnginePanel();
            // One local position per slot, in slot order; LoadEffect1017gx reads entry index - 1
            // for slot index.
            effectPoints = new List<Vector3>();
            effectPoints.Add(new Vector3(-247.4f, 150.1f, 0));
            effectPoints.Add(new Vector3(-174.86f, 86.55f, 0));
            effectPoints.Add(new Vector3(-206.1f, 30, 0));
            effectPoints.Add(new Vector3(-157.8f, -28.29f, 0));

            effectPoints.Add(new Vector3(-64.2f, -86.1f, 0));
            effectPoints.Add(new Vector3(243.56f, 80, 0));
            effectPoints.Add(new Vector3(153.51f, -19.8f, 0));
            effectPoints.Add(new Vector3(248.3f, 40, 0));

            effectPoints.Add(new Vector3(295.61f, 122.8f, 0));
            effectPoints.Add(new Vector3(122.8f, 136.1f, 0));
            isUpgrading = false;
            // Preloads the upgrade effect hidden under the panel, where UpgradeEngineSucceed looks
            // it up and shows it.
            StartCoroutine(LoadEffect1017sj(m_enginePanel));
            totalEngine = 0;
        }
        else
        {
            StartCoroutine(LoadWindows(1));
        }
    }
    IEnumerator LoadWindows(int temp)
    {
        // The download is skipped when the panel already exists, but a new instance is created
        // either way.
        if (m_enginePanel == null)
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "engineUpgradePanel", Resource_Type.Resource_Windows));
        }
        m_enginePanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("engineUpgradePanel", MainScripts.GetAnchor.transform.FindChild("DecisionPanel"), Resource_Type.Resource_Windows);
        // Starts at zero scale so the tween grows it to full size.
        m_enginePanel.transform.localScale = Vector3.zero;

        TweenScale ts = m_enginePanel.GetComponent<TweenScale>();
        if (ts == null)
        {
            m_enginePanel.AddComponent<TweenScale>();
        }
        TweenScale.Begin(m_enginePanel, 0.3f, Vector3.one);
        //发送获取发动机信息
        ClientSocketData.decisionData.engineInfo_Write.Send(16, 2, ClientSocketData.clientTcp_Game.clientTcp.writeCache);

        initEnginePanel();

        effectPoints = new List<Vector3>();
        effectPoints.Add(new Vector3(-247.4f, 150.1f, 0));
        effectPoints.Add(new Vector3(-174.86f, 86.55f, 0));
        effectPoints.Add(new Vector3(-206.1f, 30, 0));
        effectPoints.Add(new Vector3(-157.8f, -28.29f, 0));

        effectPoints.Add(new Vector3(-64.2f, -86.1f, 0));
        effectPoints.Add(new Vector3(243.56f, 80, 0));
        effectPoints.Add(new Vector3(153.51f, -19.8f, 0));
        effectPoints.Add(new Vector3(248.3f, 40, 0));

        effectPoints.Add(new Vector3(295.61f, 122.8f, 0));
        effectPoints.Add(new Vector3(122.8f, 136.1f, 0));
        isUpgrading = false;
        StartCoroutine(LoadEffect1017sj(m_enginePanel));
        totalEngine = 0;
    }
    IEnumerator LoadEffect1017gx(GameObject oo, int index)
    {

        // Only one gear effect exists at a time, so the previous one is destroyed before the next
        // loads.
        if (effect1017 != null)
        {
            Destroy(effect1017);
        }
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
            .DownLoadBundle("Effect/Object/", "effect1017_gx", Resource_Type.Resource_Effect));

        effect1017 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
            .InstanceObject("effect1017_gx", m_enginePanel.transform,Resource_Type.Resource_Effect);

        // index is 1 to 10 here, so slot 10 uses effectPoints[9].
        effect1017.transform.localPosition = effectPoints[index - 1];
        effect1017.SetActive(true);


        if (effect1017.GetComponent<Animator>() == null)
        {
            effect1017.AddComponent<Animator>();
        }
        effect1017.GetComponent<Animator>().speed = 4;
        // Each slot has its own controller named by slot number, so index 3 loads effect1017_3,
        // and all of them play the state effect1017Anim.
        RuntimeAnimatorController c = Resources.Load("Effect/effect1017/effect1017_" + index) as RuntimeAnimatorController;
        effect1017.GetComponent<Animator>().runtimeAnimatorController = c;
        effect1017.GetComponent<Animator>().Play("effect1017Anim");
    }
    IEnumerator LoadEffect1017sj(GameObject oo)
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
          .DownLoadBundle("Effect/Object/", "effect1017_sj", Resource_Type.Resource_Effect));

        GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
            .InstanceObject("effect1017_sj", m_enginePanel.transform, Resource_Type.Resource_Effect);

        // Kept hidden until an upgrade positions and shows it.
        effect.SetActive(false);
        effect.transform.localScale = new Vector3(1f, 1f, 1f);


    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    void initEnginePanel()
    {
        // Slots engine01 to engine10 take their names from the first ten entries of _engine, and
        // "D2" produces the two-digit suffix.
        for (int i = 1; i <= 10; i++)
        {
            BaseEngineTemplate engineData = MainScripts.GetDataBase._engine[i - 1];
            string index = i.ToString("D2");
            Transform engine = m_enginePanel.transform.FindChild("engines/engine" + index + "/nameLabel");
            engine.GetComponent<UILabel>().text = engineData.m_name;
        }

        // Then fills the cost labels for the current id.
        updateEnginePanelData();
    }

    /// <summary>
    /// 升级按钮点击
    /// </summary>
    void upgradeBtnClick()
    {

        // Ignores clicks while a request or the animation is still running.
        if (isUpgrading)
        {
            return;
        }
         MainScripts.musicManage.PlaySingleMusic("music1003");

        long coin = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];

        // Checks the fund against the coin cost, then the masonry against m_condition, and shows a
        // tip and sends nothing if either falls short.
        if (coin < MainScripts.GetDataBase.engine[currentEngineId].m_coin)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ResourceTips(MainScripts.GetDataBase.cues[10121].m_text, 2);
            return;
        }
        if (MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry] < MainScripts.GetDataBase.engine[currentEngineId].m_condition)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ResourceTips("钻石不足", 1);
            return;
        }
        // Set before sending; it is cleared by a reply with result 1, at the end of updateProcess,
        // or by skipUpgradeEffect.
        isUpgrading = true;
        //升级引擎
        ClientSocketData.decisionData.engineyUpgrade_Write.upLevelType = 0;
        ClientSocketData.decisionData.engineyUpgrade_Write.Send(16, 3, ClientSocketData.clientTcp_Game.clientTcp.writeCache);

    }
    /// <summary>
    /// 立即升级点击
    /// </summary>
    void FastUpgradeBtnClick()
    {
         if (isUpgrading)
        {
            return;
        }
        //升级引擎
        ClientSocketData.decisionData.engineyUpgrade_Write.upLevelType = 1;
        ClientSocketData.decisionData.engineyUpgrade_Write.Send(16, 3, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    /// <summary>
    /// 点击关闭发动机升级界面
    /// </summary>
    void closeEnginePanelClick()
    {
        // Stopping coroutines and clearing moveFlag ends any running fill animation or effect
        // loading before the panel is destroyed.
        StopAllCoroutines();
        moveFlag = false;
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
        LoadingResourceType.DestoryObject(m_enginePanel);
    }
    /// <summary>
    /// 获取引擎信息
    /// </summary>
    public void getEngineInfo()
    {
        currentEngineId = ClientSocketData.decisionData.engineInfo_Read.CurrentEnergyId;
        // With the panel closed, only the server id is kept.
        if (m_enginePanel == null) { return; }
        currentEngineId = ClientSocketData.decisionData.engineInfo_Read.CurrentEnergyId;
        // From here on currentEngineId is one above the server value, and that id indexes the
        // engine table for costs and scores.
        currentEngineId++;
        totalEngine = 0;
        // The total is the score sum of engine ids 1 through currentEngineId - 1.
        for (int i = 1; i < currentEngineId; i++)
        {
            BaseEngineTemplate engineData = MainScripts.GetDataBase.engine[i];
            totalEngine += engineData.m_score;
        }
        // For example, server id 13 gives currentEngineId 14, processNum 4 and lv 1, so slots 1 to
        // 3 show level 2, slot 4 is filled and lit white, and slots 4 to 10 show level 1.
        int processNum = (currentEngineId - 1) % 10 + 1;
        int lv = (currentEngineId - 1) / 10;
        for (int i = 1; i <= 10; i++)
        {
            string index = i.ToString("D2");
            Transform engine = m_enginePanel.transform.FindChild("engines/engine" + index);
            // Every slot's fill is reset first, so only the current slot ends up filled.
            engine.FindChild("bg").gameObject.GetComponent<UISprite>().fillAmount = 0;

            if (i < processNum)
            {
                engine.FindChild("lv").gameObject.GetComponent<UILabel>().text = (lv + 1).ToString();
            }
            else
            {
                if (i == processNum)
                {
                    engine.FindChild("bg").gameObject.GetComponent<UISprite>().fillAmount = 1;
                    engine.FindChild("lvLabel").gameObject.GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
                    engine.FindChild("nameLabel").gameObject.GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
                }
                engine.FindChild("lv").gameObject.GetComponent<UILabel>().text = lv.ToString();
            }
        }
        updateEnginePanelData();
    }
    private void updateEnginePanelData()
    {
        Debug.Log("currentEngineId:" + currentEngineId);
        // Logs when the id is missing from the table; the lookup below still runs.
        if (MainScripts.GetDataBase.engine.ContainsKey(currentEngineId))
        { }
        else
        {
            Debug.LogError("nohave currentEngineId:"+currentEngineId);
        }
        BaseEngineTemplate engineData = MainScripts.GetDataBase.engine[currentEngineId];
        GameObject content = m_enginePanel.transform.FindChild("Content").gameObject;
        // The labels show the coin cost, diamond cost and score of engine currentEngineId, plus
        // the running total.
        content.transform.FindChild("labels/coinCost").GetComponent<UILabel>().text = "x" + engineData.m_coin;
        content.transform.FindChild("labels/diamonCost").GetComponent<UILabel>().text = "x" + engineData.m_diamon;
        content.transform.FindChild("labels/nextEngine").GetComponent<UILabel>().text = "+" + engineData.m_score;
        content.transform.FindChild("labels/totalEngine").GetComponent<UILabel>().text = string.Empty + totalEngine;
       
        long coin = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
        // The coin cost turns red when the fund is below it and yellow otherwise, and this is
        // rechecked on each refresh.
        if (coin < engineData.m_coin)
        {
            content.transform.FindChild("labels/coinCost").GetComponent<UILabel>().color = Color.red;
        }
        else
        {
            content.transform.FindChild("labels/coinCost").GetComponent<UILabel>().color = new Color(1, 1, 0);
        }


    }
    /// <summary>
    /// 升级是否成功，成功的话并播放特效和UI变化
    /// </summary>
    public void UpgradeEngineSucceed()
    {
        // A result of 1 ends the upgrade without effects and shows the upgrade button again.
        if (ClientSocketData.decisionData.engineUpgrade_Read.result == 1) //等级下载成功，不播放特效。
        {
            isUpgrading = false;
            m_enginePanel.transform.FindChild("btns/upgradeBtn").gameObject.SetActive(true);
            return;
        }
        // A fast upgrade reply only requests fresh engine info and skips the animation.
        if (ClientSocketData.decisionData.engineyUpgrade_Write.upLevelType == 1)
        {
            ClientSocketData.decisionData.engineInfo_Write.Send(16, 2, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            return;
        }

        // The close button and both upgrade buttons stay disabled until updateProcess or
        // skipUpgradeEffect re-enables them.
        m_enginePanel.transform.parent.FindChild("closeBtn").gameObject.GetComponent<UIGameButtonMessage>().enabled = false;

        m_enginePanel.transform.FindChild("btns/upgradeBtn").gameObject.SetActive(false);
        m_enginePanel.transform.FindChild("btns/fastupgradeBtn").gameObject.SetActive(false);

        // processNum is the slot, 1 to 10, of the id being upgraded from.
        int processNum = (currentEngineId - 1) % 10 + 1;
        string index = processNum.ToString("D2");
        Transform engine = m_enginePanel.transform.FindChild("engines/engine" + index);

        currentEngineBg = engine.FindChild("bg");
     
        // The fill direction of the draining slot is chosen by slot number.
        if(processNum==4||processNum==5||processNum==6|| processNum == 8||processNum==2||processNum==9)
        {
            currentEngineBg.gameObject.GetComponent<UISprite>().invert = true;
        }
        else
      
        {
            currentEngineBg.gameObject.GetComponent<UISprite>().invert = false;
        }


        // Records an analytics event for the click and the coin spent.
        Umeng.Analytics.Event("button11");
        if (MainScripts.GetDataBase.engine[currentEngineId] != null)
        {
            Umeng.GA.Use("1012", 1, MainScripts.GetDataBase.engine[currentEngineId].m_coin);
        }
        
        // Adds the upgraded engine's score before advancing, after which the next id gives the
        // slot that fills; for example, id 20 (slot 10) advances to 21, which is slot 1.
        totalEngine = totalEngine + MainScripts.GetDataBase.engine[currentEngineId].m_score;

        currentEngineId++;
        processNum = (currentEngineId - 1) % 10 + 1;
        index = processNum.ToString("D2");
        engine = m_enginePanel.transform.FindChild("engines/engine" + index);
        nextEngineBg = engine.FindChild("bg");

        // The fill direction of the filling slot is also chosen by slot number.
        if (processNum == 9 || processNum == 10 || processNum == 5 | processNum == 1 || processNum == 7)
        {
            nextEngineBg.gameObject.GetComponent<UISprite>().invert = true;
        }
        else
        {
            nextEngineBg.gameObject.GetComponent<UISprite>().invert = false;
        }

        // The zero-based index of the next slot equals the one-based number of the slot being
        // drained, except on a wrap, where it is 0.
        currentIndex = processNum - 1;
        // Turns the level label 179 degrees over 0.3 seconds, and rotateFinished continues the
        // chain.
        TweenRotation ro = currentEngineBg.parent.FindChild("lv").gameObject.GetComponent<TweenRotation>();
        if (ro == null)
        {
            ro = currentEngineBg.parent.FindChild("lv").gameObject.AddComponent<TweenRotation>();
        }
        ro.enabled = true;
        ro.ResetToBeginning();
        ro.from = new Vector3(0, 0, 0);
        ro.to = new Vector3(179f, 0, 0);
        ro.duration = 0.3f;
        EventDelegate.Add(ro.onFinished, rotateFinished);
        ro.Play();

        // Shows the preloaded upgrade effect at the position of the slot being drained.
        Transform effect_sj = m_enginePanel.transform.FindChild("effect1017_sj");
        effect_sj.localPosition = currentEngineBg.parent.localPosition;
        effect_sj.gameObject.SetActive(true);
    }
    /// <summary>
    /// 播放齿轮特效
    /// </summary>
    /// <param name="index">Index.</param>
    void playEffect1017At(int index)
    {
        // A 0 only comes from wrapping into slot 1, so it maps to slot 10, the slot being drained.
        if (index == 0)
        {
            index = 10;
        }
        if (effect1017 != null)
        {
            Destroy(effect1017);
        }
        StartCoroutine(LoadEffect1017gx(effect1017, index));
    }

    IEnumerator updateProcess(int i)
    {
        // After a 0.5 second wait, 1.5 / 0.05 gives 30 steps, and each step lowers the current
        // fill and raises the next fill by about 0.033.
        animIndex = 0;
        yield return new WaitForSeconds(0.5f);
        moveFlag = true;
        while (moveFlag)
        {
            // On the final step both fills snap to exact values and the next slot's labels turn
            // white.
            if (animIndex >= effectDuration / 0.05f)
            {
                currentEngineBg.gameObject.GetComponent<UISprite>().fillAmount = 0;
                nextEngineBg.gameObject.GetComponent<UISprite>().fillAmount = 1;

                Transform nextEngine = nextEngineBg.parent;
                nextEngine.FindChild("lvLabel").gameObject.GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
                nextEngine.FindChild("nameLabel").gameObject.GetComponent<UILabel>().color = new Color(1, 1, 1, 1);

                moveFlag = false;
                Debug.Log("jiesu");
                break;
            }
            // The gear effect replays at steps 0 and 15.
            if (animIndex % 15 == 0)
            {
                playEffect1017At(currentIndex);
            }
            animIndex++;
            currentEngineBg.gameObject.GetComponent<UISprite>().fillAmount = 1 - (0.05f / effectDuration) * animIndex;

            nextEngineBg.gameObject.GetComponent<UISprite>().fillAmount = 0 + (0.05f / effectDuration) * animIndex;
            yield return new WaitForSeconds(0.05f);
        }
        // Reached when the loop ends on its own or when moveFlag is cleared while the coroutine is
        // still running.
        isUpgrading = false;
        m_enginePanel.transform.parent.FindChild("closeBtn").gameObject.GetComponent<UIGameButtonMessage>().enabled = true;

        m_enginePanel.transform.FindChild("btns/upgradeBtn").gameObject.SetActive(true);
        m_enginePanel.transform.FindChild("btns/fastupgradeBtn").gameObject.SetActive(true);
    }

    void rotateFinished()
    {
        // Parses the level text and raises it by one, then resets the rotation the tween left at
        // 179 degrees.
        int lv = int.Parse(currentEngineBg.parent.FindChild("lv").gameObject.GetComponent<UILabel>().text);
        lv++;
        Transform nextEngine = currentEngineBg.parent;
        nextEngine.FindChild("lv").gameObject.GetComponent<UILabel>().text = lv.ToString();
        nextEngine.FindChild("lv").localRotation = Quaternion.Euler(0, 0, 0); 


        // The slot just left has its labels switched to a different colour.
        nextEngine.FindChild("lvLabel").gameObject.GetComponent<UILabel>().color = new Color(0.67058825f, 0.9254902f, 1f, 1f);
        nextEngine.FindChild("nameLabel").gameObject.GetComponent<UILabel>().color = new Color(0.67058825f, 0.9254902f, 1f, 1f);
         // The cost labels now reflect the advanced currentEngineId.
         updateEnginePanelData();
        StartCoroutine(updateProcess(1));
    }
    void skipUpgradeEffect()
    {
        // Jumps to the state updateProcess leaves at its end, hiding both effects and setting the
        // final fills and label colours.
        Transform effect_sj = m_enginePanel.transform.FindChild("effect1017_sj");
        effect_sj.gameObject.SetActive(false);
        if (effect1017 != null)
        {
            effect1017.SetActive(false);
        }
        Transform nextEngine = currentEngineBg.parent;
        nextEngine.FindChild("lv").localRotation = Quaternion.Euler(0, 0, 0);
        nextEngine.FindChild("lvLabel").gameObject.GetComponent<UILabel>().color = new Color(0.67058825f, 0.9254902f, 1f, 1f);
        nextEngine.FindChild("nameLabel").gameObject.GetComponent<UILabel>().color = new Color(0.67058825f, 0.9254902f, 1f, 1f);
        updateEnginePanelData();
        animIndex = 0;
        currentEngineBg.gameObject.GetComponent<UISprite>().fillAmount = 0;
        nextEngineBg.gameObject.GetComponent<UISprite>().fillAmount = 1;

        Transform nextEngineLight = nextEngineBg.parent;
        nextEngineLight.FindChild("lvLabel").gameObject.GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
        nextEngineLight.FindChild("nameLabel").gameObject.GetComponent<UILabel>().color = new Color(1, 1, 1, 1);


        // Stops updateProcess and any effect loading running on this component before re-enabling
        // input.
        StopAllCoroutines();
        isUpgrading = false;
        m_enginePanel.transform.parent.FindChild("closeBtn").gameObject.GetComponent<UIGameButtonMessage>().enabled = true;

        m_enginePanel.transform.FindChild("btns/upgradeBtn").gameObject.SetActive(true);
        m_enginePanel.transform.FindChild("btns/fastupgradeBtn").gameObject.SetActive(true);
    }
}
