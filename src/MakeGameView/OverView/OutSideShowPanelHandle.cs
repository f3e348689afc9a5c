/*
 * Shows the outcome of an outsourced staff member's work session. It opens a panel for the entry
 * in selectOutSide_Write.curSlectItem, pauses the make-game timer, and draws the staff's name,
 * stars and 3D model. It then plays an animation chosen by selectOutSide_Read.result. For results
 * 1 and 2, UpAbiltyPlay starts a stream of UpAbiltyPlayItem coroutines that raise the shared
 * addAbiltyPan counter toward playVaule over about SHOWTIME seconds, then flies an icon and pushes
 * the gain to the top bar. The close handler resumes the timer, clears the selection and picks the
 * next step from isAdjustStyle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class OutSideShowPanelHandle : MonoBehaviour
{

    public GameObject m_OutsideShowPanel;
    /// <summary>
    /// Template of the selected staff, looked up by Staffid in initViewData; UpdateStaffShow and
    /// ShowOutSideWorkMovie do nothing while it is null.
    /// </summary>
    BaseStaffTemplate staffTemplate;
    /// <summary>
    /// Total gain to show: the target of the count-up and the number on the flying icon.
    /// </summary>
    int playVaule;
    /// <summary>
    /// Running total shared by every UpAbiltyPlayItem coroutine; each adds its step and clamps to
    /// the target.
    /// </summary>
    float addAbiltyPan = 0;
    /// <summary>
    /// Target length in seconds of the count-up in UpAbiltyPlay.
    /// </summary>
    float SHOWTIME = 5;
	// Use this for initialization
	void Start () {
	
	}

 
    /// <summary>
    /// Opens the panel only when none exists. The editor loads it synchronously from resources,
    /// while other builds download the bundle in a coroutine; both paths end in initViewData.
    /// </summary>
    public void showOutSideWorkHandle()
    {
        ToolSet.RestoreSpeen();
        if (m_OutsideShowPanel == null)
        {
            if (MainScripts.isEditor)
            {
                OutsideSelectPanel_editor();
            }
            else
            {
                StartCoroutine(OutsideSelectPanel_Ie());
            }
        }

    }
    void OutsideSelectPanel_editor()
    {
        LoadingResourceType.GetResourceLoad(out m_OutsideShowPanel, "Windows/MakeGameView/OutSideShowPanel", MainScripts.GetAnchor.transform,true);
        m_OutsideShowPanel.transform.localPosition = new Vector3(0, 0, -100);
        initViewData();
    }

    IEnumerator OutsideSelectPanel_Ie()
    {
        // The panel is instanced only after the download coroutine has completed.
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "OutSideShowPanel", Resource_Type.Resource_Windows));
        m_OutsideShowPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("OutSideShowPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);
        m_OutsideShowPanel.transform.localPosition = new Vector3(0, 0, -100);
        initViewData();


    }


    void initViewData()
    {
        // Nothing is shown without a selected item. The timer paused here is resumed by
        // outSideShowPanelCloseBtnClick.
        if (m_OutsideShowPanel != null && ClientSocketData.createGameData.selectOutSide_Write.curSlectItem != null)
        {
            MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(true);

            CreateGame_Data.OutSideItem t_OutSideItem = ClientSocketData.createGameData.selectOutSide_Write.curSlectItem;
            staffTemplate = MainScripts.GetDataBase.staff[t_OutSideItem.Staffid];
            // The gain comes from the staffDic entry under key -1.
            playVaule = ClientSocketData.createGameData.designGame_Read.staffDic[-1].allValue;
            string resultTxt = string.Empty;
            // Results 1 and 2 get their own status text; every other value falls to the slack
            // text.
            if (ClientSocketData.createGameData.selectOutSide_Read.result == 1)
            {
                resultTxt = "正常制作中......";
            }
            else if (ClientSocketData.createGameData.selectOutSide_Read.result == 2)
            {
                resultTxt = "潜能爆发中......";
            }
            else
            {
                resultTxt = "工作懈怠中......";
            }
            m_OutsideShowPanel.transform.FindChild("contents/title2").GetComponentInChildren<UILabel>().text = resultTxt;

            UpdateStaffShow();
        }
    }
    void UpdateStaffShow()
    {
        if (m_OutsideShowPanel != null && staffTemplate != null)
        {
            Transform staffShow = m_OutsideShowPanel.transform.FindChild("contents/staffShow");

            staffShow.FindChild("nameLabel").GetComponent<UILabel>().text = staffTemplate.m_name;
            // The color arrays are indexed by grade - 1, so m_grade must be at least 1.
            staffShow.FindChild("nameLabel").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[staffTemplate.m_grade - 1];
            staffShow.FindChild("nameLabel").transform.GetComponent<UILabel>().effectColor = ConfigurationChange.STAFF_NAME_EFFECT_COLOR[staffTemplate.m_grade - 1];
 
            // Fills stars below m_grade: for grade 3, star0 to star2 get g_Stars1 and star3 to
            // star4 get g_Stars2.
            for (int i = 0; i < 5; i++)
            {
                if (i < staffTemplate.m_grade)
                {
                    staffShow.transform.Find("stars/star" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
                }
                else
                {
                    staffShow.transform.Find("stars/star" + i).GetComponent<UISprite>().spriteName = "g_Stars2";
                }
            }
                Transform player = staffShow.FindChild("player");
                
                Debug.LogWarning("UpdateStaffShow");
                string model = staffTemplate.m_model;
                
                // If no prefab matches m_model, falls back to a per-type default; for example,
                // m_type 3 loads Model/Role/role3001.
                GameObject roleObj = Resources.Load("Model/Role/" + model) as GameObject;
                if (roleObj == null)
                {
                    roleObj = Resources.Load("Model/Role/role" + staffTemplate.m_type + "001") as GameObject;
                }
                GameObject roleInst = Object.Instantiate(roleObj) as GameObject;
                // Named role so later steps can find it under the path player/role.
                roleInst.name = "role";
                roleInst.transform.parent = player;
            
            roleInst.transform.localScale = new Vector3(921.4665f, 921.4147f, 921.4666f);
            roleInst.transform.localPosition = new Vector3(-103.8195f, -77.60895f, -230.7031f);
            roleInst.transform.localRotation = Quaternion.Euler(2.705346f, 212.362f, 0.9502423f);
                Role role = roleInst.AddComponent<Role>();
                // Hands Role the prefab's Animation component before any clip is played.
                role.m_Animation = role.transform.GetComponent<Animation>();
            if (ClientSocketData.createGameData.selectOutSide_Read.result == 1)//成功
            {
                role.Play("act1004", WrapMode.Loop, 1f);
            }
            else if (ClientSocketData.createGameData.selectOutSide_Read.result == 2)//大成功
            {
                role.Play("act1006", WrapMode.Loop, 1f);
            }
            else//失败
            {
                // The failure clip plays once instead of looping, and the downturn effect is
                // loaded alongside it.
                role.Play("act1003", WrapMode.Once, 1f);

                StartCoroutine(StaffDownturnWork());
            }

            staffShow.FindChild("nameLabel").GetComponent<UILabel>().text = staffTemplate.m_name;
            
            ShowOutSideWorkMovie();
        }
    }
    /// <summary>
    /// 显示外包工作动画
    /// </summary>
    void ShowOutSideWorkMovie()
    {
        if (m_OutsideShowPanel != null && staffTemplate != null)
        {
            m_OutsideShowPanel.transform.FindChild("contents/playshow").gameObject.SetActive(true);
            m_OutsideShowPanel.transform.FindChild("contents/planPanel").gameObject.SetActive(false);

            Transform staffShow = m_OutsideShowPanel.transform.FindChild("contents/staffShow");
            if (ClientSocketData.createGameData.selectOutSide_Read.result == 1)//成功
            {
                staffShow.FindChild("player/role").GetComponent<Role>().Play("act1004", WrapMode.Loop, 1f);
            }
            else if (ClientSocketData.createGameData.selectOutSide_Read.result == 2)//大成功
            {
                staffShow.FindChild("player/role").GetComponent<Role>().Play("act1006", WrapMode.Loop, 1f);
            }
            else//失败
            {
                staffShow.FindChild("player/role").GetComponent<Role>().Play("act1003", WrapMode.Once, 1f);
            }
            // The sprite name is built from the staff type; for example, m_type 3 gives icon1125.
            // The playshow icon and the iconpos target both use it.
            string iconName = "icon" + (1122 + staffTemplate.m_type);
            m_OutsideShowPanel.transform.FindChild("contents/playshow/icon").GetComponent<UISprite>().spriteName = iconName;
            m_OutsideShowPanel.transform.FindChild("contents/iconpos").gameObject.SetActive(true);
            m_OutsideShowPanel.transform.FindChild("contents/iconpos").GetComponent<UISprite>().spriteName = iconName;
           

            // Results below 3 run the count-up, which enables the exit button when it ends; 3 and
            // above enable the button here with no gain shown.
            if (ClientSocketData.createGameData.selectOutSide_Read.result < 3)
            {
                StartCoroutine(UpAbiltyPlay());
            }
            else
            {
                m_OutsideShowPanel.transform.FindChild("contents/ExitButton").GetComponent<BoxCollider>().enabled = true;
                m_OutsideShowPanel.transform.FindChild("contents/ExitButton/Background").GetComponent<UISprite>().spriteName = "g_Button1";
            }
        }
    }

    /// <summary>
    /// Loads effect1054 under staffShow/effectPos and sets its particle values. It stops without
    /// loading when effectPos is absent.
    /// </summary>
    public IEnumerator StaffDownturnWork()
    {
        if (m_OutsideShowPanel.transform.FindChild("contents/staffShow") != null)
        {
            Transform pointPos = m_OutsideShowPanel.transform.FindChild("contents/staffShow/effectPos");
            if (pointPos == null)
            {
                yield break;
            }

            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1054", Resource_Type.Resource_Effect));
            GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1054", pointPos, Resource_Type.Resource_Effect);
            effect.transform.localPosition = new Vector3(0.04662552f, 0.02754255f, 0.1189818f);
            effect.transform.localScale = new Vector3(1f, 1f, 1f);
            effect.transform.FindChild("54_zi_z").GetComponent<ParticleSystem>().startSpeed = 1f;
            effect.transform.FindChild("54_zi_z").GetComponent<ParticleSystem>().startSize = 0.3f;
            effect.transform.FindChild("54_zi_z").GetComponent<ParticleSystem>().startLifetime = 1f;
             // This second startSpeed assignment replaces the first, so 0.6 is the value that
             // applies.
             effect.transform.FindChild("54_zi_z").GetComponent<ParticleSystem>().startSpeed = 0.6f;
        }
    }





    
    /// <summary>
    /// Spreads playVaule over about SHOWTIME seconds in equal steps, then shows the idle pose,
    /// enables exit, flies the icon and updates the top bar.
    /// </summary>
    IEnumerator UpAbiltyPlay()
    {
        addAbiltyPan = 0;
        Transform playshow = m_OutsideShowPanel.transform.FindChild("contents/playshow");
        // Example: playVaule 20 gives eachTime 0.25, addTimes 20 and 1 per step. Example:
        // playVaule 100 gives 0.05, which is clamped to 0.1, for about 50 steps of about 2.
        float eachTime = SHOWTIME / playVaule;
        Debug.Log("eachTime" + eachTime);
        if (eachTime < 0.1f)
        {
            eachTime = 0.1f;
        }
        int addTimes = (int)(SHOWTIME / eachTime);
        float addVauleEach = playVaule / (float)addTimes;
        Debug.Log("addVauleEach" + addVauleEach);

        float addpan = 0;
        float time = Time.time;
        // Starts one UpAbiltyPlayItem per step without waiting for it to finish. The loop ends
        // once the summed steps reach playVaule.
        while (addpan < playVaule)
        {
            addpan += (addVauleEach);
            StartCoroutine(UpAbiltyPlayItem(addVauleEach, playVaule));
            yield return new WaitForSeconds(eachTime);
        }
        Debug.Log("总时长" + (Time.time - time));

        // One UpAbiltyPlayItem takes 1.4 s (0.4 + 1.0) before it updates the counter. This wait
        // therefore lets the last step land before the idle pose and exit button.
        yield return new WaitForSeconds(1.4f);
        Transform staffShow = m_OutsideShowPanel.transform.FindChild("contents/staffShow");//外包靠在椅背上
        staffShow.FindChild("player/role").GetComponent<Role>().Play("act1007", WrapMode.Loop, 1f);
        m_OutsideShowPanel.transform.FindChild("contents/ExitButton").GetComponent<BoxCollider>().enabled = true;
        m_OutsideShowPanel.transform.FindChild("contents/ExitButton/Background").GetComponent<UISprite>().spriteName = "g_Button1";
        yield return new WaitForSeconds(0.5f);
        // Staff type 5 stops here, with no icon flight and no top-bar update.
        if (staffTemplate.m_type == 5)
        {
            yield break;
        }
        if (m_OutsideShowPanel != null)
        {
        Transform iconFly = m_OutsideShowPanel.transform.FindChild("contents/iconFly");//外包的icon飞向技术、策划、美工 总览 的icon
        iconFly.gameObject.SetActive(true);
        string spriteName = "icon" + (1122 + staffTemplate.m_type);
        iconFly.GetComponent<UISprite>().spriteName = spriteName;
        iconFly.FindChild("Label").GetComponent<UILabel>().text = "+" + playVaule;
        iconFly.parent = m_OutsideShowPanel.transform.FindChild("contents");

        TweenPosition tp = iconFly.GetComponent<TweenPosition>();
        // Flight target by type: 3 goes to x -68, 4 goes to x 70, and any other type goes to x
        // -226.
        Vector3 toPos = new Vector3(-226, -282, 0);
        if (staffTemplate.m_type == 3)
        {
            toPos = new Vector3(-68, -282, 0);
        }
        else if (staffTemplate.m_type == 4)
        {
            toPos = new Vector3(70, -282, 0);
        }
        tp.to = toPos;
        tp.duration = 1f;
        tp.enabled = true;

        yield return new WaitForSeconds(1f);
        if(iconFly!=null)
        {
            iconFly.gameObject.SetActive(false);
        }
        }

        // Pushes the gain to the top bar; it uses the PvP bar unless MakeGameType returns 1. The
        // slot is m_type - 2, so type 3 gives 1.
        if (CommonFunction.MakeGameType() == 1)
        {
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(staffTemplate.m_type - 2, playVaule, false);
        }
        else
        {
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(staffTemplate.m_type - 2, playVaule, false);
        }
    }

    /// <summary>
    /// One visual step: it clones playshow/icon and tweens it up for 0.4 s. It then jumps the clone
    /// to x 86 and drops it to y -30 over 1 s, destroys it, adds its share to addAbiltyPan and
    /// bounces iconpos.
    /// </summary>
    IEnumerator UpAbiltyPlayItem(float addVauleEach, int endVaule)
    {
        Transform playshow = m_OutsideShowPanel.transform.FindChild("contents/playshow");
        GameObject iconItem = playshow.FindChild("icon").gameObject;
        GameObject icon = (GameObject)Instantiate(iconItem);
        icon.SetActive(true);
        icon.transform.localPosition = new Vector3(-107, 57, 0);
        icon.transform.parent = iconItem.transform.parent;
        icon.transform.localScale = new Vector3(1f, 1f, 1f);
        TweenPosition tp = icon.GetComponent<TweenPosition>();
        tp.from = new Vector3(-228, 57, 0);
        tp.to = new Vector3(-228, 141, 0);
        tp.duration = 0.4f;
        tp.Play(true);
        yield return new WaitForSeconds(0.4f);
        icon.transform.localPosition = new Vector3(86, 141, 0);
        tp.ResetToBeginning();
        tp.from = new Vector3(86, 141, 0);
        tp.to = new Vector3(86, -30, 0);
        tp.duration = 1f;
        tp.enabled = true;
        tp.Play(true);
        yield return new WaitForSeconds(1.0f);

        Destroy(icon);
        addAbiltyPan += addVauleEach;

        // Clamps so float steps that overshoot never push the label past endVaule. The label shows
        // only the integer part.
        if (addAbiltyPan > endVaule)
        {
            addAbiltyPan = endVaule;
        }
        playshow.FindChild("numLabel").GetComponent<UILabel>().text = ((int)addAbiltyPan).ToString();
        Transform iconpos = m_OutsideShowPanel.transform.FindChild("contents/iconpos");
        TweenPosition tppos = iconpos.GetComponent<TweenPosition>();
        iconpos.localPosition = new Vector3(86, -30, 0);
        tppos.ResetToBeginning();
        tppos.duration = 0.1f;
        tppos.Play(true);
        yield return new WaitForSeconds(0.1f);
        // Two 0.1 s moves nudge iconpos down 5 units and back.
        iconpos.localPosition = new Vector3(86, -35, 0);
        tppos.Play(false);
        yield return new WaitForSeconds(0.1f);
        iconpos.localPosition = new Vector3(86, -30, 0);
       
    }

    /// <summary>
    /// Resumes the timer, clears the selection and destroys the panel, in that order. The next step
    /// then depends on isAdjustStyle.
    /// </summary>
    void outSideShowPanelCloseBtnClick()
    {
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
        addAbiltyPan = 0;
        ClientSocketData.createGameData.selectOutSide_Write.curSlectItem = null;
 
        LoadingResourceType.DestoryObject(m_OutsideShowPanel);
        m_OutsideShowPanel = null;
        // 3 is advanced to 4 and sends message 14/8. 0 calls QuestShaloEffect. Any other value
        // reopens the adjust scheme with that style.
        if (ClientSocketData.createGameData.newGameDataManager.isAdjustStyle == 3)
        {
            ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = 4;
            ClientSocketData.createGameData.finishGame_Write.Send(14, 8, ClientSocketData.clientTcp_Game.clientTcp.writeCache);

        }
        else if (ClientSocketData.createGameData.newGameDataManager.isAdjustStyle == 0)
        {
            MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().QuestShaloEffect();
        }
        else
        {
            Debug.LogError("outSideShowPanelCloseBtnClick   打开调整界面 OpenAdjustSchemeHandle" );
            MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().OpenAdjustSchemeHandle(ClientSocketData.createGameData.newGameDataManager.isAdjustStyle);

        }

    }
}
