/*
 * Turns server cue messages into on-screen text in one of three forms, chosen by the area value of
 * the cue's database template: a prompt box, floating text that moves and fades, or a scrolling
 * marquee that is also logged to the talk list. Floating texts wait in windQueue and are started
 * 0.8 seconds apart. Marquee entries wait in cueType, and the MarQuee coroutine shows them one at
 * a time while m_bMar is set. The class also shows confirm dialogs and resource-shortage dialogs
 * whose OK button calls a method by name through SendMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class NewsHandle : MonoBehaviour
{
    /// <summary>
    /// The values match a cue template's m_area, which popTipsById casts straight to this type for
    /// areas 4 and 5.
    /// </summary>
    public enum TipType
    {
        bouncedType = 1,       //弹窗类型
        windWordsType = 2,     //天外飞仙
        designatedAreaType = 4,//指定区域
        systemType = 5,        //指定系统提示
    }
    #region shuju

    /// <summary>
    /// As a struct, entries compare by field values, so Contains and Remove in MarQuee match the
    /// first entry with the same text, the same name array instance and the same tip.
    /// </summary>
    private struct MarqueeInfo
    {
        public string type;                    //41111增加纳税80 违规成功率90
        public string[] participateName;      //参与者名称
        public TipType tip;
    }
    #endregion
    #region gameobject
    [HideInInspector]
    public GameObject m_ChooseTipWindow;

    private GameObject m_PromptWindow;
    private GameObject m_WindWorlds;
    private GameObject m_Marquee;
    
    #endregion
    #region 各个类型的列表
    //是否跑马灯
    private bool m_bMar = false;
    //当前要出现的平行产品列队
    private List<MarqueeInfo> cueType = new List<MarqueeInfo>();
    //天外飞仙序列
    private Queue<string> windQueue = new Queue<string>();
    //天外飞仙的开关
    private bool isWindPlaying = false;
    #endregion

    #region iterm
    #region 通用的清除普通跑马灯
    /// <summary>
    /// With m_bMar cleared, a MarQuee coroutine that is still waiting skips its removal step. On
    /// restart it finds the list empty and hides the marquee.
    /// </summary>
    public void ClearMarquee()
    {
        ClientSocketData.newData.cue_Read.newQueue.Clear();
        m_bMar = false;
        cueType.Clear();
    }
    #endregion

    #region 展示一条跑马灯
    /// <summary>
    /// Shows every queued server cue whose id exists in the cue database and logs and skips the
    /// rest. It then empties the queue so no cue is shown twice.
    /// </summary>
    public void NewShow()
    {
        News_Data.Cue_Read newQueue = ClientSocketData.newData.cue_Read;
        int newQuelen = newQueue.newQueue.Count;
        Debug.Log("NewShowlen" + newQuelen);
        foreach (News_Data.CueType cue in ClientSocketData.newData.cue_Read.newQueue.Values)
        {
            if (!MainScripts.GetDataBase.cues.ContainsKey(cue.id))
            {
                Debug.LogError("cue.id is =" +cue.id);
                continue;
            }
            popTipsById(cue.id, cue.info);
        }

        ClientSocketData.newData.cue_Read.newQueue.Clear();
    }
    #endregion

    #region 根据不同的Id值来弹出提示
    /// <summary>
    /// Expects cueId to be in the cue database, which NewShow checks before calling. When
    /// isMakeGame is false, three ids become a resource-shortage dialog instead: 10012 and 10049
    /// show cue 10070's text with type 1, and 10010 shows cue 10121's text with type 2.
    /// </summary>
    public void popTipsById(int cueId, string[] info = null)
    {
        BaseCueTemplate cueTemplate = MainScripts.GetDataBase.cues[cueId];

        bool bStrengthen = ClientSocketData.createGameData.newGameDataManager.isMakeGame;
        if (!bStrengthen)
        {
            if (cueId == 10012 || cueId == 10049)//预算不足或者研发度不足
            {
                ResourceTips(MainScripts.GetDataBase.cues[10070].m_text, 1);
                return;
            }
            else if (cueId == 10010) //资金不足弹窗
            {
                ResourceTips(MainScripts.GetDataBase.cues[10121].m_text, 2);
                return;
            }
            
        }

        Debug.Log("cue.id:" + cueId + "cueTemplate.m_area:" + cueTemplate.m_area);
        string str1 = cueTemplate.m_text;

        if (info != null && info.Length > 0)
        {
            // Replaces each numbered placeholder with the matching info entry; text "{0} paid {1}"
            // with info ["A", "B"] gives "A paid B". A placeholder with no entry stays in the
            // text.
            for (int j = 0; j < info.Length; j++)//实现拼接字符串的问题
            {
                str1 = str1.Replace("{" + j + "}", info[j]);
            }
        }
        // An area value other than 1, 2, 4 or 5 shows nothing.
        switch (cueTemplate.m_area)
        {
            case 1:                 //弹窗显示的内容
                Debug.Log("弹窗处理");
                ShowPrompt("", str1);
                break;
            case 2:                 //天外飞仙
                PlayWindWorlds(str1);
                break;
            case 4:                 //指定区域跑马灯
            case 5:                 //表示内容为系统
                // The marquee gets the raw template text plus info, because CreateMarquee and
                // MarQuee do their own substitution; with null info nothing is shown.
                if (info != null)
                {
                    CreateMarquee(cueTemplate.m_text, info, (TipType)cueTemplate.m_area);
                }
                
                break;
        }
    }
    #endregion
    #region 记录世界传闻
    /// <summary>
    /// Adds the text to the talk list as type 2 and drops the oldest entry when the list passes 25.
    /// It then shows the text in the talk view.
    /// </summary>
    private void LoadTalkNotic(string str)
    {
        News_Data.TalkType mTalkType = new News_Data.TalkType();
        mTalkType.type = 2;
        mTalkType.notice = str;
        ClientSocketData.newData.talkList.Add(mTalkType);
        if (ClientSocketData.newData.talkList.Count > 25)
        {
            ClientSocketData.newData.talkList.Remove(ClientSocketData.newData.talkList[0]);
        }
        MainScripts.GetAnchor.GetComponent<UITalkHandle>().LoadOneNotic(str);//界面更新
    }
    #endregion

    #region 创建跑马灯
    /// <summary>
    /// Appends the entry, loads the marquee object on first use, and starts the MarQuee chain only
    /// when none is running. StartCoroutine runs MarQuee at once up to its first wait, so the entry
    /// is on screen before m_bMar is set at the end. The substituted text built here goes only to
    /// the talk log.
    /// </summary>
    public void CreateMarquee(string type, string[] participateName, TipType tip)
    {
        Debug.Log(tip);
        if (participateName != null)
        {
            for (int i = 0; i < participateName.Length; i++)
            {
                Debug.Log("participateName:" + participateName[i]);
            }
        }
        MarqueeInfo info = new MarqueeInfo();
        info.type = type;
        info.participateName = participateName;
        info.tip = tip;
        cueType.Add(info);
        if (m_Marquee == null)
        {
            LoadingResourceType.GetResourceLoad(out m_Marquee, "Windows/Tips/Marquee", MainScripts.GetAnchor.transform, false);
        }
        if (!m_bMar)
        {
            StartCoroutine(MarQuee());
        }

        string str = info.type;

        // Fills at most the four placeholders {0} to {3}. {2} and {3} are tried only when there
        // are at least two names, and names after the fourth are ignored.
        if (info.participateName != null && info.participateName.Length >0)//实现拼接字符串的问题
        {
            str = info.type.Replace("{0}", info.participateName[0]);
            Debug.Log(str);
            if (info.participateName.Length > 1)
            {
                str = str.Replace("{1}", info.participateName[1]);
                if (info.participateName.Length > 2)//实现拼接字符串的问题
                {
                    str = str.Replace("{2}", info.participateName[2]);
                }
                if (info.participateName.Length > 3)//实现拼接字符串的问题
                {
                    str = str.Replace("{3}", info.participateName[3]);
                }
                Debug.Log(str);
            }
        }
        LoadTalkNotic(str);
        m_bMar = true;
    }

    #endregion

    #region 跑马灯协程
    /// <summary>
    /// Shows the first queued entry and removes it only after the display ends, then starts itself
    /// again. The chain runs until the list is empty; at that point it clears m_bMar and moves the
    /// marquee off to x = 2000.
    /// </summary>
    private IEnumerator MarQuee()
    {

        Debug.Log(cueType.Count);
        if (cueType.Count <= 0)
        {
            m_bMar = false;
            m_Marquee.transform.localPosition = new Vector3(2000, 0, 0);
            yield break;
        }
        MarqueeInfo info = new MarqueeInfo();
        info.type = cueType[0].type;
        info.participateName = cueType[0].participateName;
        info.tip = cueType[0].tip;
        if (info.participateName != null)
        {
            for (int i = 0; i < info.participateName.Length; i++)
            {
                Debug.Log(info.participateName[i]);
            }
        }
        string str = info.type;
        if (info.participateName != null && info.participateName.Length > 0 )//实现拼接字符串的问题
        {
            str = info.type.Replace("{0}", info.participateName[0]);
            Debug.Log(str);
            if (info.participateName.Length > 1)
            {
                str = str.Replace("{1}", info.participateName[1]);
                if (info.participateName.Length > 2)//实现拼接字符串的问题
                {
                    str = str.Replace("{2}", info.participateName[2]);
                }
                if (info.participateName.Length > 3)//实现拼接字符串的问题
                {
                    str = str.Replace("{3}", info.participateName[3]);
                }
                Debug.Log(str);
            }
        }
        // Sets the vertical position by type: -275 for designatedAreaType, 210 for systemType and
        // 0 for any other.
        int y = 0;

        switch (info.tip)
        {
            case TipType.designatedAreaType:
                y = -275;
                break;
            case TipType.systemType:
                y = 210;
                break;
        }
        m_Marquee.transform.localPosition = new Vector3(0, y, 0);
        m_Marquee.transform.FindChild("panel/Label").localPosition = new Vector3(300, 0, 0);
        UILabel label = m_Marquee.transform.FindChild("panel/Label").GetComponent<UILabel>();
        label.text = str;
        // The scroll distance grows by 10 units per UTF-8 byte, so multibyte characters scroll
        // farther. Example: a 20-byte string gives len 200, and the label moves from x = 300 to x
        // = -500 over 15 seconds.
        int count = Encoding.UTF8.GetBytes(str).Length;
        Debug.Log(count);
        int len = 10 * count;
        TweenPosition.Begin(m_Marquee.transform.FindChild("panel/Label").gameObject, 15.0f, new Vector3((-len - 300), 0, 0));

        // Waits one second beyond the 15-second tween before going on.
        yield return new WaitForSeconds(16.0f);
        if (m_bMar)
        {
            if (cueType.Contains(info))
            {
                cueType.Remove(info);
            }
            m_Marquee.transform.FindChild("panel/Label").localPosition = new Vector3(300, 0, 0);
        }
        StartCoroutine(MarQuee());
    }
    #endregion

    #region 改变跑马灯展示的深度
    //isNormal 这个参数标识当前要调成是在窗口界面还是主界面 true为主界面跑马灯处于最高优先级 否则为窗口界面跑马灯处于最高优先
    public void changeMarqueeDepth(bool isNormal)
    {

        // Does nothing before the marquee is first loaded. In both cases the inner panel's depth
        // is one above the outer panel's.
        if (m_Marquee != null)
        {
            if (isNormal)
            {
                m_Marquee.transform.GetComponent<UIPanel>().depth = -2;
                m_Marquee.transform.FindChild("panel").GetComponent<UIPanel>().depth = -1;
            }
            else
            {
                m_Marquee.transform.GetComponent<UIPanel>().depth = 10;
                m_Marquee.transform.FindChild("panel").GetComponent<UIPanel>().depth = 11;
            }
        }
    }
    #endregion
    #region 播放天外飞仙
    /// <summary>
    /// Queues the text and starts ShowWindQueue only if it is not already running.
    /// </summary>
    public void PlayWindWorlds(string info)
    {
        windQueue.Enqueue(info);
        if (!isWindPlaying)
        {
            isWindPlaying = true;
            StartCoroutine(ShowWindQueue());
        }
    }
    /// <summary>
    /// Starts one floating text without waiting for it to finish, then waits 0.8 seconds. Three
    /// queued texts therefore start at 0, 0.8 and 1.6 seconds and overlap on screen. isWindPlaying
    /// is cleared only once the queue is empty.
    /// </summary>
    private IEnumerator ShowWindQueue()
    {
        if (windQueue.Count > 0)
        {
            string str = windQueue.Dequeue();
            StartCoroutine(CreateWindWorlds(str));
        }
        yield return new WaitForSeconds(0.8f);
        if (windQueue.Count > 0)
        {
            StartCoroutine(ShowWindQueue());
            
        }
        else
        {
            isWindPlaying = false;
        }
    }
	/// <summary>
	/// Parses "r,g,b" with parts from 0 to 255 into an opaque Color. A part that fails to parse
	/// counts as 0, parts after the third are ignored, and fewer than three parts throws. Example:
	/// "255,128,0" gives about (1, 0.5, 0).
	/// </summary>
	public Color stringToCloro(string colorString)
	{
		Color color = new Color();
		string[] stringArr = colorString.Split(new char[1]{','});
		int[] colorNum = new int[stringArr.Length];
		for (int i = 0; i < stringArr.Length; i++) 
		{
			int.TryParse(stringArr[i],out colorNum[i]);	
		}
		color = new Color (colorNum[0]/255.0f,colorNum[1]/255.0f,colorNum[2]/255.0f);
		return color;
	}
    #region 加载天外飞仙
    /// <summary>
    /// The first call loads a template, disables its tween and parks it at (1000, 1000, 1000);
    /// every call then shows a clone of it. The clone plays the tween, waits the template's tween
    /// duration, fades out over one second and is destroyed. An effectColor turns the outline on
    /// even when haveStroke is false, because it is applied afterwards.
    /// </summary>
    public IEnumerator CreateWindWorlds(string info, bool haveStroke=true, string mainColor=null, string effectColor=null)
    {
        if (m_WindWorlds == null)
        {
            LoadingResourceType.GetResourceLoad(out m_WindWorlds, "Windows/Tips/WindWorlds", MainScripts.GetAnchor.transform, true);
            m_WindWorlds.GetComponent<TweenPosition>().enabled = false;
            m_WindWorlds.transform.localPosition = new Vector3(1000, 1000, 1000);
        }
        GameObject windWorlds = (GameObject)GameObject.Instantiate(m_WindWorlds);
        windWorlds.transform.parent = MainScripts.GetAnchor.transform;
        windWorlds.transform.localScale = Vector3.one;
        windWorlds.GetComponent<UILabel>().text = info;
        if (!haveStroke)
        {
            windWorlds.GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
        }
        UILabel uiLabel = windWorlds.GetComponent<UILabel>();
		Color color =new Color();
		if (effectColor != null)
		{
			color = stringToCloro(effectColor);
			uiLabel.effectStyle = UILabel.Effect.Outline;
			uiLabel.effectColor = color;

		}
		if (mainColor != null)
		{
			color = stringToCloro(mainColor);
			uiLabel.color = color;
		}
        windWorlds.GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(m_WindWorlds.GetComponent<TweenPosition>().duration);
        TweenAlpha.Begin(windWorlds, 1.0f, 0f);
        yield return new WaitForSeconds(1.0f);
        Destroy(windWorlds);
    }
    #endregion
    #endregion
    #endregion
    /// <summary>
    /// Returns the template text with no placeholder substitution; the id must exist in the cue
    /// database.
    /// </summary>
    public string getNewStr(int strId)
    {
        string str = string.Empty;
        BaseCueTemplate cueTemplet = MainScripts.GetDataBase.cues[strId];
        str = cueTemplet.m_text;

        return str;
    }

    #region 弹出提示框
    /// <summary>
    /// Loads the prompt panel once and shows it by moving it to z = -350. PromptPanel_Ok_Event
    /// hides it at x = 2000 rather than destroying it, so the same object is reused. defleurColor
    /// selects white text; otherwise a fixed non-white color is used.
    /// </summary>
    public void ShowPrompt(string Title, string strInfo, TipClickOk_Type type=0, bool defleurColor=false)
    {
        if (m_PromptWindow == null)
        {
            LoadingResourceType.GetResourceLoad(out m_PromptWindow, "Windows/Tips/TipsPanel", MainScripts.GetAnchor.transform, true);
        }
        
        m_PromptWindow.transform.localPosition = new Vector3(0, 0, -350);
        if (defleurColor)
        {
            m_PromptWindow.transform.FindChild("Info").GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            m_PromptWindow.transform.FindChild("Info").GetComponent<UILabel>().color = new Color(0x00/255.0f, 0x43/255.0f, 0x74/255.0f, 1);
        }
        m_PromptWindow.transform.FindChild("Info").GetComponent<UILabel>().text = ToolSet.GetTextWithNewLine(strInfo);

        m_PromptWindow.transform.FindChild("button/Button").GetComponent<UIGameButtonMessage>().index = (int)type;

    }
    //玩家点击提示框  确认后回调函数
    void PromptPanel_Ok_Event(int index)
    {
        if (m_PromptWindow != null)
        {
            
            m_PromptWindow.transform.localPosition = new Vector3(2000, 0, -200);

            // Index 1 asks ClientSocketData to reconnect, 2 loads the Loading scene, and any other
            // value only hides the window.
            switch (index)
            {
                case 1:
                     ClientSocketData.AgainLinkHandle();
                    break;
                case 2:
                    Application.LoadLevel("Loading");
                    break;
            }
        }

    }
    #endregion

    #region 对话窗口 需要显示的字符串 回调函数 消息类型
    /// <summary>
    /// The string "null" means no OK callback. Both the choose dialog and the resource-shortage
    /// dialog write this field, so the one opened last decides what OK sends.
    /// </summary>
    private string m_strCallBackFunction = "null";
    /// <summary>
    /// ChooseTipWindow_No treats an empty string as no cancel callback, and an empty string is the
    /// default argument of ShowChooseTipWindow.
    /// </summary>
    private string m_strCallBackFunctionCancel = "null";

    /// <summary>
    /// Stores both callbacks first, then either refreshes an open window or loads a new one. In the
    /// editor the load goes through LoadingResourceType at once. Otherwise ChooseTip_Ie loads it
    /// from an asset bundle, and the window appears only after that finishes.
    /// </summary>
    public void ShowChooseTipWindow(string strInfo, string strCallBackFunction, TipClickOk_Type type = 0, string strTitle = "", string strCallBackFunctionCancel = "")
    {
        Debug.Log("ShowChooseTipWindow");
        m_strCallBackFunction = strCallBackFunction;
        m_strCallBackFunctionCancel = strCallBackFunctionCancel;
        if (null != m_ChooseTipWindow)//如果已经打开窗口 则直接刷新显示即可
        {
            initChooseViewData(strInfo, type, strTitle);
        }
        else
        {
            if (m_ChooseTipWindow == null)
            {
    
                if (MainScripts.isEditor)
                {
                    ChooseTip_editor(strInfo, type, strTitle);
                }
                else 
                {
                    StartCoroutine(ChooseTip_Ie(strInfo, type, strTitle));
                }
            }

        }
    }

    //补充一个方法是信息框内文字的颜色可以修改
    public void ShowChooseTipWindowWhileColor(string strInfo, string strCallBackFunction, TipClickOk_Type type = 0, string strTitle = "", string strCallBackFunctionCancel = "")
    {
        ShowChooseTipWindow(strInfo, strCallBackFunction, type, strTitle, strCallBackFunctionCancel);
        StartCoroutine(ColorChooseTipLabel());
    }

    /// <summary>
    /// Polls once per frame until the window exists, so the color is also applied after the bundle
    /// path finishes; if the window already exists, it is set at once.
    /// </summary>
    private IEnumerator ColorChooseTipLabel()
    {
        while (m_ChooseTipWindow == null)
        {
            yield return null;
        }
        m_ChooseTipWindow.transform.FindChild("ChooseTipPanel_Label").GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// 编辑器加载模式
    /// </summary>
    private void ChooseTip_editor(string strInfo, TipClickOk_Type type = 0, string strTitle = "")
    {
        LoadingResourceType.GetResourceLoad(out m_ChooseTipWindow, "Windows/Tips/ChooseTipPanel", MainScripts.GetAnchor.transform, true);
        initChooseViewData(strInfo, type, strTitle);
    }

    /// <summary>
    /// 协程分离 AB包加载备用
    /// </summary>
    private IEnumerator ChooseTip_Ie(string strInfo, TipClickOk_Type type = 0, string strTitle = "")
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "ChooseTipPanel", Resource_Type.Resource_Windows));
        m_ChooseTipWindow = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("ChooseTipPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        initChooseViewData(strInfo, type, strTitle);

    }



    /// <summary>
    /// Moves the window to z = -300 to show it. An empty or null title hides the text title and
    /// shows the picture title instead. The type value is stored as the OK button's index.
    /// </summary>
    private void initChooseViewData(string strInfo, TipClickOk_Type type = 0, string strTitle = "")
    {
        m_ChooseTipWindow.transform.localPosition = new Vector3(0, 0, -300);
        string info = ToolSet.GetTextWithNewLine(strInfo);
        m_ChooseTipWindow.transform.Find("ChooseTipPanel_Label").GetComponent<UILabel>().text = info;
        if (string.IsNullOrEmpty(strTitle))
        {
            m_ChooseTipWindow.transform.Find("Title").gameObject.SetActive(false);
            m_ChooseTipWindow.transform.Find("TitlePic").gameObject.SetActive(true);
        }
        else
        {
            m_ChooseTipWindow.transform.Find("Title").GetComponent<UILabel>().text = strTitle;
            m_ChooseTipWindow.transform.Find("Title").gameObject.SetActive(true);
            m_ChooseTipWindow.transform.Find("TitlePic").gameObject.SetActive(false);
        }
        m_ChooseTipWindow.transform.FindChild("contents/okBtn").GetComponent<UIGameButtonMessage>().index = (int)type; 
    }
    /// <summary>
    /// Sends the stored method name to every component on this GameObject and resets it, so a
    /// second click sends nothing. It then destroys the window.
    /// </summary>
    public void ChooseTipWindow_Yes(int index)
    {
        if ("null" != m_strCallBackFunction)
        {
            SendMessage(m_strCallBackFunction);
            m_strCallBackFunction = "null";
        }
        ChooseTipWindow_Close();
    }
    public void ChooseTipWindow_No()
    {
        if (m_strCallBackFunctionCancel != string.Empty)
        {
            SendMessage(m_strCallBackFunctionCancel);
            m_strCallBackFunctionCancel = string.Empty;
        }
        ChooseTipWindow_Close();
    }
    /// <summary>
    /// Clearing the field makes the next ShowChooseTipWindow load the window anew.
    /// </summary>
    void ChooseTipWindow_Close()
    {
        if (null != m_ChooseTipWindow)
        {
            Destroy(m_ChooseTipWindow);
            m_ChooseTipWindow = null;
        }
    }

    #endregion

    #region 资源不足提示界面==============================================================================
    private GameObject m_resourceTips;
    /// <summary>
    /// 弹出资源不足提示 type 1 正常显示 2 跳转Ui最近资金来源
    /// </summary>
    public void ResourceTips(string info, int type=1)
    {
        if (m_resourceTips == null)
        {
            StartCoroutine(ShowResourceTipsAfterLoad(info, type));
            return;
        }
        UpdateResTipsInfo(info);
        switch (type)
        {
            case 1://常规的提示 点击 ok 进入相应界面
                m_strCallBackFunction = "OpenPurchaseJewelHandle";
                m_resourceTips.transform.FindChild("button/JupOkButton").gameObject.SetActive(true);
                m_resourceTips.transform.FindChild("button/FundOkButton").gameObject.SetActive(false);
                break;
            case 2://跳转Ui最近资金来源查看界面
                m_strCallBackFunction = "GoToUiSource";
                m_resourceTips.transform.FindChild("button/JupOkButton").gameObject.SetActive(false);
                m_resourceTips.transform.FindChild("button/FundOkButton").gameObject.SetActive(true);
                break;
        }
    }
    private IEnumerator ShowResourceTipsAfterLoad(string info, int type)
    {
        yield return StartCoroutine(LoadResourceTips());
        ResourceTips(info, type);
    }

    /// <summary>
    /// 加载资源提示窗口
    /// </summary>
    private IEnumerator LoadResourceTips()
    {
        // In the editor the window exists as soon as this returns; otherwise it exists only after
        // the bundle download finishes.
        if (MainScripts.isEditor)
        {
            LoadingResourceType.GetResourceLoad(out m_resourceTips, "Windows/Tips/ResourceTips", MainScripts.GetAnchor.transform, true);
        }
        else
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "ResourceTips", Resource_Type.Resource_Windows));
            m_resourceTips = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("ResourceTips", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        }

    }
    /// <summary>
    /// Uses the same send-and-reset rule as ChooseTipWindow_Yes, then closes through
    /// ChooseResTipWindow_No.
    /// </summary>
    void ChooseResTipWindow_Yes()
    {
        if ("null" != m_strCallBackFunction)
        {
            SendMessage(m_strCallBackFunction);
            m_strCallBackFunction = "null";
        }
        ChooseResTipWindow_No();
    }
    /// <summary>
    /// Destroys and clears the window, so the next ResourceTips call loads it again.
    /// </summary>
    void ChooseResTipWindow_No()
    {
        if (null != m_resourceTips)
        {
            Destroy(m_resourceTips);
            m_resourceTips = null;
        }
    }

    /// <summary>
    /// Unlike initChooseViewData, this sets the text without ToolSet.GetTextWithNewLine.
    /// </summary>
    private void UpdateResTipsInfo(string info)
    {
        m_resourceTips.transform.FindChild("ChooseTipPanel_Label").GetComponent<UILabel>().text = info;
        
    }
    #endregion

    
}
