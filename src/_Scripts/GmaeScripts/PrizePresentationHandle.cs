/*
 * Runs the in-game awards ceremony: it announces the ceremony in a notice panel, steps a
 * presentation panel through each prize in turn, and ends with a summary notice. GetPrizeIncident
 * starts a coroutine that waits for game creation to finish, counts this player's nominations in
 * the award list and fills the notice; OpenPresentationHandle then replaces the notice with the
 * presentation panel and starts the flash and triangle loops. Each call to ClikedAtPresentation,
 * by click or by the three-second auto-advance, moves a two-level state: presentStatus picks the
 * prize row in _rank, presentSubStatus the step within that prize. After the last prize,
 * PresatationFinished stops the loops and shows a summary chosen by the nomination count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrizePresentationHandle : MonoBehaviour {

    /// <summary>
    /// Presentation panel; created in OpenPresentationHandle and set back to null when the last
    /// prize has been shown, so the next ceremony builds a fresh one.
    /// </summary>
    private GameObject m_presentationPanel = null;
    /// <summary>
    /// Notice panel, reused for both the opening announcement and the closing summary.
    /// </summary>
    private GameObject m_rankIncidentPanel = null;

    private int presentStatus = 0;  //   0:个人游戏奖 1：最佳游戏员工奖 2:技术奖 3：艺术奖 4：品质奖 5：年度游戏奖
    /// <summary>
    /// In code this steps 0, 1, 2 within one prize: 0 reveals and starts rolling names, 1 stops the
    /// roll and shows the winner, 2 moves on to the next prize or ends the show.
    /// </summary>
    private int presentSubStatus = 0;  //颁布哪个奖项(0：国服过场后的表演结束 1：公司logo表演结束 ) 

    /// <summary>
    /// Seconds for the flash sprite's alpha tween in playFlashEffect.
    /// </summary>
    private const float flashDuration = .6f;

   
    /// <summary>
    /// Cached in OpenPresentationHandle so FlashTriangel can toggle it without searching the
    /// hierarchy each tick.
    /// </summary>
    private GameObject triangle;
    
    private Vector3 light1EndRotation = new Vector3(0,0,338);  //第一层光的转动效果
    private Vector3 light3EndRotation = new Vector3(0,0,4); //第三层光的转动效果
  
    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update () {
	}

    /// <summary>
    /// Entry point for the ceremony notice; the work runs as a coroutine because it may wait on
    /// game creation and bundle downloads.
    /// </summary>
    public void GetPrizeIncident() {

        StartCoroutine(OpenRankIncident(0));
    }

    IEnumerator OpenRankIncident(int j) {

        // Polls every half second while a game is being made, so the notice never appears in the
        // middle of that flow.
        while (ClientSocketData.createGameData.newGameDataManager.isMakeGame) {
            yield return new WaitForSeconds(0.5f);
        }
        // Resets the counter before recounting, so calling this again does not add to the previous
        // total.
        ClientSocketData.rankData.presatationAward_Read.awards = 0;
        for (int i = 0; i < ClientSocketData.rankData.presatationAward_Read.awardList.Count;i++ ) {
            Rank_Data.Award temp = ClientSocketData.rankData.presatationAward_Read.awardList[i];
            if (temp.playerId == MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId) {
                ClientSocketData.rankData.presatationAward_Read.awards++;
            }
        }
          if (m_rankIncidentPanel == null) {
            if (MainScripts.isEditor) {
                LoadingResourceType.GetResourceLoad(out m_rankIncidentPanel, "Windows/RankView/RankIncidentPanel", MainScripts.GetAnchor.transform, true);
            }
            else {
                // Outside the editor both bundles are fetched here, but only the notice is
                // instantiated now; OpenPresentationHandle instantiates PrizePresentationPanel
                // later from this download.
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(MainConst.SERVER_HOST_URL, "RankIncidentPanel", Resource_Type.Resource_Windows));
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(MainConst.SERVER_HOST_URL, "PrizePresentationPanel", Resource_Type.Resource_Windows));
                m_rankIncidentPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("RankIncidentPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }
          }
            string word = null;
            // No nominations leaves the middle clause empty; with, say, 2 nominations the count 2
            // is put into the sentence.
            if (ClientSocketData.rankData.presatationAward_Read.awards == 0){
                word = string.Empty;
            }
            else{
                word = "这次你获得了" + ClientSocketData.rankData.presatationAward_Read.awards + "个奖项的提名哦，";
            }
            m_rankIncidentPanel.transform.FindChild("title").gameObject.GetComponent<UILabel>().text = "颁奖大会总结";
            m_rankIncidentPanel.transform.FindChild("Content").gameObject.GetComponent<UILabel>().text = "又到了游戏颁奖大会的时间了，" + word + "快去会场看看吧";


    }

    public void OpenPresentationHandle() {
        // The announcement panel is removed before the presentation opens.
        LoadingResourceType.DestoryObject(m_rankIncidentPanel);
        if (m_presentationPanel == null) {
             if (MainScripts.isEditor) {
                    LoadingResourceType.GetResourceLoad(out m_presentationPanel, "Windows/RankView/PrizePresentationPanel", MainScripts.GetAnchor.transform, true);
             }
            else{
                m_presentationPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("PrizePresentationPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }
        }

        // Every ceremony starts at prize 0, step 0.
        presentStatus = 0;
        presentSubStatus = 0;
        //表演就播放国服游戏奖
        m_presentationPanel.transform.FindChild("content/word").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase._rank[0].m_description1;
        m_presentationPanel.transform.FindChild("content/prizeName").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase._rank[presentStatus].m_name;

        //先将公司图标，公司名字和游戏名字都设置为不活动，之后再转出活动
        m_presentationPanel.transform.FindChild("companyIcons").gameObject.SetActive(false);
        // Winner labels and icons stay hidden until the first click reveals them.
        m_presentationPanel.transform.FindChild("content/name").gameObject.SetActive(false);
        m_presentationPanel.transform.FindChild("content/company").gameObject.SetActive(false);

        m_presentationPanel.transform.FindChild("bg/blackBg").gameObject.SetActive(false);
        m_presentationPanel.transform.FindChild("bg/blackBg2").gameObject.SetActive(false);

        //设置vs下面的时间
        m_presentationPanel.transform.FindChild("content/title").gameObject.GetComponent<UILabel>().text =  System.DateTime.Now.Month+"月"+System.DateTime.Now.Day+"日";

        //开始闪烁效果
        InvokeRepeating("playFlashEffect", 0.2f, 0.8f);

        //开始闪烁小三角效果
        triangle = m_presentationPanel.transform.FindChild("bg/triangle").gameObject;
        // Flash pops every 0.8 s and the triangle toggles every 0.65 s until PresatationFinished
        // cancels both.
        InvokeRepeating("FlashTriangel", 0.2f, 0.65f);

    }

    //颁加表演的点击事件  先出现公司，再出现名字的逻辑
    void ClikedAtPresentation() {
        // Cancelling before rescheduling keeps only one pending auto-advance, so with no clicks
        // the show moves one step every three seconds.
        CancelInvoke("SkipToNextStep");
        Invoke("SkipToNextStep", 3f);

        //主要逻时：播放完公司logo后，再播放获奖名字
        if (presentSubStatus == 0) {
            // The flash loop pauses while names roll and restarts once the winner is shown.
            CancelInvoke("playFlashEffect");

            //禁用光的转动效果
            for (int i = 1; i < 5; i++) {
                Transform light = m_presentationPanel.transform.FindChild("effect/light/light" + i);
                if (light == null) {
                    Debug.Log("light == null");
                }
                light.gameObject.GetComponent<TweenRotation>().enabled = false;
                if (i < 3) {
                    // Lights 1 and 2 end at z 338 and lights 3 and 4 at z 4; even-numbered lights
                    // are also turned 180 degrees about Y, so light 2 mirrors light 1 and light 4
                    // mirrors light 3.
                    light.localRotation = Quaternion.Euler(0, i % 2 == 0 ? 180 : 0, light1EndRotation.z);
                }
                else {

                    light.localRotation = Quaternion.Euler(0, i % 2 == 0 ? 180 : 0, light3EndRotation.z);
                }
            }

            m_presentationPanel.transform.FindChild("content/word").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase._rank[presentStatus].m_description2;
            m_presentationPanel.transform.FindChild("content/name").gameObject.SetActive(true);
            m_presentationPanel.transform.FindChild("content/company").gameObject.SetActive(true);

            // Prizes 1, 4 and 5 use a small 30x30 icon with the company label and blackBg; prizes
            // 0, 2 and 3 use a large 70x70 icon, hide the company label and use blackBg2.
            if (presentStatus == 1 || presentStatus == 4 || presentStatus == 5) {
                m_presentationPanel.transform.FindChild("content/company").gameObject.SetActive(true);

                m_presentationPanel.transform.FindChild("companyIcons/icon0").localPosition = new Vector3(-3.1f, 21.01f, 0);
                m_presentationPanel.transform.FindChild("companyIcons/icon0").gameObject.GetComponent<UISprite>().SetDimensions(30, 30);
                m_presentationPanel.transform.FindChild("content/name").localPosition = new Vector3(77.3f, 84.9f, 0);

                //将黑色铺到屏幕显示，背景虚化 只显示公司logo
                m_presentationPanel.transform.FindChild("bg/blackBg").gameObject.SetActive(true);


                m_presentationPanel.transform.FindChild("bg/blackBg2").gameObject.SetActive(false);

            }
            else if (presentStatus == 2 || presentStatus == 3 || presentStatus == 0) {
                m_presentationPanel.transform.FindChild("companyIcons/icon0").localPosition = new Vector3(79.09f, 87, 0);
                m_presentationPanel.transform.FindChild("companyIcons/icon0").gameObject.GetComponent<UISprite>().SetDimensions(70, 70);
                m_presentationPanel.transform.FindChild("content/name").localPosition = new Vector3(79.09f, 16, 0);
                m_presentationPanel.transform.FindChild("content/company").gameObject.SetActive(false);

                //将黑色铺到屏幕显示，背景虚化
                m_presentationPanel.transform.FindChild("bg/blackBg2").gameObject.SetActive(true);

                m_presentationPanel.transform.FindChild("bg/blackBg").gameObject.SetActive(false);
            }
            
            m_presentationPanel.transform.FindChild("companyIcons").gameObject.SetActive(true);

            // Starts the name roll after 0.1 s, repeating every 0.3 s until step 1 cancels it.
            InvokeRepeating("updateName", 0.1f, 0.3f);


            // Advances to step 1, so the next call shows the winner.
            presentSubStatus++;
        }
        else if (presentSubStatus == 1) {
            presentSubStatus++;

            CancelInvoke("updateName");
            InvokeRepeating("playFlashEffect", 0.2f, 0.8f);
            Rank_Data.Award temp = null;
            // Prize 0 does not read awardList; prize n reads awardList[n - 1], so prize 1 uses
            // entry 0 and prize 5 uses entry 4.
            if (presentStatus > 0) {
                temp = ClientSocketData.rankData.presatationAward_Read.awardList[presentStatus - 1];
            }

            if (presentStatus == 1 || presentStatus == 4 || presentStatus == 5) {
                UILabel description = m_presentationPanel.transform.FindChild("content/word").gameObject.GetComponent<UILabel>();
                description.text += temp.name + "!";
                m_presentationPanel.transform.FindChild("content/company").gameObject.GetComponent<UILabel>().text = temp.name2;
                m_presentationPanel.transform.FindChild("content/name").gameObject.GetComponent<UILabel>().text = temp.name;
            }
            else if (presentStatus == 2 || presentStatus == 3) {
                m_presentationPanel.transform.FindChild("content/name").gameObject.GetComponent<UILabel>().text = temp.name;
                UILabel description = m_presentationPanel.transform.FindChild("content/word").gameObject.GetComponent<UILabel>();
                description.text += temp.name + "!";
            }
            else if (presentStatus == 0) {
                // Flag 0 makes the player's own company the prize 0 winner; any other flag shows a
                // randomly picked alternative company.
                if (ClientSocketData.rankData.presatationAward_Read.flag == 0) {
                    UILabel description = m_presentationPanel.transform.FindChild("content/word").gameObject.GetComponent<UILabel>();
                    description.text += MainScripts.playDataManage.company.companyInfo.m_CompanyName + "!";
                    m_presentationPanel.transform.FindChild("content/name").gameObject.GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
                }
                else {
                    // Integer Random.Range excludes its upper bound, so this picks from index 1 to
                    // Count - 1 and index 0 is never chosen.
                    int randomName = Random.Range(1,MainScripts.GetDataBase.alternative.Count);
                    string randomCompany = MainScripts.GetDataBase.alternative[randomName].m_company;
                    m_presentationPanel.transform.FindChild("content/word").gameObject.GetComponent<UILabel>().text += randomCompany;
                    m_presentationPanel.transform.FindChild("content/name").gameObject.GetComponent<UILabel>().text = randomCompany;
                }
            }

            // All seven icon sprites show the same image: the player's company icon for prize 0,
            // otherwise the winner's icon.
            for (int i = 0; i < 7; i++) {
                m_presentationPanel.transform.FindChild("companyIcons/icon" + i).gameObject.GetComponent<UISprite>().spriteName = presentStatus == 0 ? MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString() : temp.icon.ToString();

            }
        }
        else if (presentSubStatus == 2) {
            presentSubStatus = 0;
            // Moves on to the next prize; when the index reaches the number of _rank rows the
            // ceremony ends instead of showing another prize.
            presentStatus++;
            if (presentStatus == MainScripts.GetDataBase._rank.Length) {
                Transform flash = m_presentationPanel.transform.FindChild("effect/flash/flash1");
                TweenScale ts = flash.gameObject.GetComponent<TweenScale>();
                // playFlashEffect adds this callback to the flash tween, so it is removed before
                // the panel goes away.
                EventDelegate.Remove(ts.onFinished, FlashOnfinished);
                MainScripts.musicManage.PlaySingleMusic("music1003");

                LoadingResourceType.DestoryObject(m_presentationPanel);
                // Nulling the field makes OpenPresentationHandle create a new panel for the next
                // ceremony.
                m_presentationPanel = null;
                PresatationFinished();

                return;
            }
            // Resets the panel to the same start state that OpenPresentationHandle sets, now for
            // the new prize row.
            m_presentationPanel.transform.FindChild("content/word").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase._rank[presentStatus].m_description1;
            m_presentationPanel.transform.FindChild("content/prizeName").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase._rank[presentStatus].m_name;

            //先将公司图标，公司名字和游戏名字都设置为不活动，之后再转出活动
            m_presentationPanel.transform.FindChild("companyIcons").gameObject.SetActive(false);
            m_presentationPanel.transform.FindChild("content/name").gameObject.SetActive(false);
            m_presentationPanel.transform.FindChild("content/company").gameObject.SetActive(false);
            //将黑色铺到屏幕显示，背景虚化 只显示公司logo
            m_presentationPanel.transform.FindChild("bg/blackBg2").gameObject.SetActive(false);
            m_presentationPanel.transform.FindChild("bg/blackBg").gameObject.SetActive(false);


            //恢复光圈效果
            for (int i = 1; i < 5; i++) {
                Transform light = m_presentationPanel.transform.FindChild("effect/light/light" + i);
                if (light == null) {
                    Debug.Log("light == null");
                }
                // Turns back on the light rotation that step 0 switched off, so each new prize
                // opens with moving lights.
                light.gameObject.GetComponent<TweenRotation>().enabled = true;
            }

        }
    }

    //跳过下一个步骤
    void SkipToNextStep(){
        // Runs the same step as a click; it is scheduled three seconds after every step, giving
        // the automatic advance.
        ClikedAtPresentation();
    }


    //颁加表演完成 打开颁加表演
    void PresatationFinished() {
        // Stops the repeating effects so none of them run against the presentation panel after it
        // is destroyed.
        CancelInvoke("SkipToNextStep");
        CancelInvoke("playFlashEffect");
        CancelInvoke("FlashTriangel");

        if (m_rankIncidentPanel == null) {
            // This path creates the notice with GetResourceLoad in every build, without the
            // editor/bundle split used in OpenRankIncident.
            LoadingResourceType.GetResourceLoad(out m_rankIncidentPanel, "Windows/RankView/RankIncidentPanel", MainScripts.GetAnchor.transform, true);
        }
        string word = null;
        Debug.Log("ClientSocketData.rankData.presatationAward_Read.awards =" + ClientSocketData.rankData.presatationAward_Read.awards );
        Debug.Log("MainScripts.GetDataBase.award[0].m_description =" + MainScripts.GetDataBase.award[1].m_description );
        // Summary text comes from the award table by nomination count: none uses row 1, a single
        // nomination with flag 0 uses row 2, otherwise the row at the award type plus 2.
        if ( ClientSocketData.rankData.presatationAward_Read.awards == 0){
            word  = MainScripts.GetDataBase.award[1].m_description;
        }
       else if ( ClientSocketData.rankData.presatationAward_Read.awards == 1){
            if (ClientSocketData.rankData.presatationAward_Read.flag == 0)
            {
                word = MainScripts.GetDataBase.award[2].m_description;
            }
            else {
                for(int m = 0;m<ClientSocketData.rankData.presatationAward_Read.awardList.Count;m++){
                    Rank_Data.Award temp = ClientSocketData.rankData.presatationAward_Read.awardList[m];
                    if (temp.playerId == MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId) {
                        Debug.Log("temp.type = " + temp.type);
                        // For example a nomination of type 1 uses award row 3; with exactly one
                        // nomination only one entry matches this player.
                        word = MainScripts.GetDataBase.award[temp.type + 2].m_description;
                    }
                }
            }
        }
        else{
            // With two or more nominations the template whose m_type equals the count is used; if
            // several match, the last one wins.
            for (int i = 0; i < MainScripts.GetDataBase._award.Length; i++) {
                BaseAwardTemplate awardTemplate = MainScripts.GetDataBase._award[i];
                if (ClientSocketData.rankData.presatationAward_Read.awards == awardTemplate.m_type) {
                    word = awardTemplate.m_description;
                }
            }
        }
        Debug.Log("word = " + word);
        m_rankIncidentPanel.transform.FindChild("Content").gameObject.GetComponent<UILabel>().text = word;
        m_rankIncidentPanel.transform.FindChild("title").gameObject.GetComponent<UILabel>().text = "颁奖总结";
        // Points the OK button's functionName at ClosePresatation, which removes this summary
        // panel.
        m_rankIncidentPanel.transform.FindChild("okBtn").gameObject.GetComponent<UIGameButtonMessage>().functionName = "ClosePresatation"; 
    }

    void ClosePresatation(){
        LoadingResourceType.DestoryObject(m_rankIncidentPanel);
    }


    //更新名字
    void updateName() {
        // Integer Random.Range gives 1 to 19 here, used directly as the sprite name so the icons
        // cycle through numbered sprites.
        string randomIcon = Random.Range(1,20).ToString();
        for (int i = 0; i < 7; i++) {
            m_presentationPanel.transform.FindChild("companyIcons/icon" + i).gameObject.GetComponent<UISprite>().spriteName = randomIcon;
        }
        // Which labels roll depends on the prize: 0, 4 and 5 roll a game name and a company, 2 and
        // 3 roll a company in the name label, 1 rolls a staff name and a company.
        if (presentStatus==0 || presentStatus == 4 || presentStatus == 5) {
            m_presentationPanel.transform.FindChild("content/name").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.alternative[Random.Range(1,MainScripts.GetDataBase.alternative.Count)].m_game;
            m_presentationPanel.transform.FindChild("content/company").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.alternative[Random.Range(1, MainScripts.GetDataBase.alternative.Count)].m_company;
        }
        else if (presentStatus == 2 || presentStatus == 3) {
            m_presentationPanel.transform.FindChild("content/name").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.alternative[Random.Range(1, MainScripts.GetDataBase.alternative.Count)].m_company;

        }
        else if (presentStatus == 1) {
            m_presentationPanel.transform.FindChild("content/name").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.alternative[Random.Range(1, MainScripts.GetDataBase.alternative.Count)].m_staff;
            m_presentationPanel.transform.FindChild("content/company").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.alternative[Random.Range(1, MainScripts.GetDataBase.alternative.Count)].m_company;
        }

    }

    //播放闪亮特效
    void playFlashEffect() {
        // Each tick places the flash at a random spot, x from -400 to 400 and y from -260 to -220,
        // and scales it to 0.4 to 1 over 0.4 s.
        Transform flash = m_presentationPanel.transform.FindChild("effect/flash/flash1");
        float randomScale = Random.Range(0.4f, 1f);  //随机大小
        float randomLacoX = Random.Range(-400f, 400f);  //随机x坐标
        float randomLacoY = Random.Range(-260f, -220f); //随机y坐标      
        flash.localPosition = new Vector3(randomLacoX, randomLacoY, 0);
        TweenScale TS = TweenScale.Begin(flash.gameObject, 0.4f, new Vector3(randomScale, randomScale, randomScale));
        TweenAlpha TA = TweenAlpha.Begin(flash.gameObject, flashDuration, 1);
        // When the scale tween ends FlashOnfinished collapses the flash; the 0.4 s tween ends
        // before the next 0.8 s tick, so each tick shows one short pop.
        EventDelegate.Add(TS.onFinished,FlashOnfinished);
    }

    //开始闪烁小三角效果
    void FlashTriangel() {
        // Each call flips the triangle's active state, making it blink at the repeat rate set in
        // OpenPresentationHandle.
        if (triangle.activeSelf) {
            triangle.SetActive(false);
        }
        else {
            triangle.SetActive(true);
        }
    }


    void FlashOnfinished() {
        Transform flash = m_presentationPanel.transform.FindChild("effect/flash/flash1");
        // Zero scale hides the flash until playFlashEffect scales it up again.
        flash.localScale = new Vector3(0,0,0);
    }
}
