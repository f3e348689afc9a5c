/*
 * Drives the Unity panel where the player names a new game and picks a theme and a type from two
 * scrolling lists before a create-game request is sent. OpenCreateNewGameInMatch or
 * OpenCreateNewGameHandle checks staff use and energy, sends the game-detail request and loads the
 * panel, and initViewData wires the name label and the scroll callbacks. initGameName then fills
 * both lists from the typeexpand table filtered by hasGameDetail_Read, pads each list with a blank
 * entry at both ends and builds the rows. When a scroll stops, afterMoveThemeHandle or
 * afterMoveStyleHandle turns the offset into a selected id and refreshes the match icon.
 * newGameOkBtnClick leads to okCreateNewGameHandle, which copies the selection into
 * ClientSocketData.createGameData, sends it and closes the panel, resetting all selection state;
 * newGameReturn handles the server result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

/// <summary>
/// Holds the selection state from opening to closing the panel; newGameCloseBtnClick resets
/// gameStyle, theme, gameType and both selected ids, so each opening starts from the same values.
/// </summary>
public class MakeNewGameHandle : MonoBehaviour
{

    /// <summary>
    /// Vertical spacing between list rows. The afterMove handlers divide the scroll offset by it to
    /// find the highlighted row index, and the panel builders multiply it by the row index to place
    /// rows.
    /// </summary>
    private const float ONE_ITEM_HEIGHT = 60;
    private const float TOTAL_MOVE_TIME = 0.5f;

    /// <summary>
    /// Hot-marker thresholds: a theme row shows hotState when m_portion / ONE_GRADE_POINT reaches
    /// LIMIT_MATCH (a portion of 500 gives 5), and a type row when it reaches twice that (1000
    /// gives 10).
    /// </summary>
    private const int LIMIT_MATCH = 5;
    private const int ONE_GRADE_POINT = 100;

    /// <summary>
    /// Instance of the creation panel; null means the panel is closed. OpenCreateNewGameHandle
    /// loads a new panel only when it is null, and most public methods here do nothing while it is
    /// null.
    /// </summary>
    private GameObject m_newGamePane;
    public MakeGameRecord makeGameRecord = new MakeGameRecord();
    private UILabel gameNameText;
    /// <summary>
    /// Number used in the default name; on open it is the PlayerPrefs value plus one, and
    /// initGameName then replaces it with the server's gameNum.
    /// </summary>
    int gameNum = 1;
    private int playerId;
    private GameObject SelectLabelItem;
    /// <summary>
    /// UI主题列表
    /// </summary>
    private List<GameObject> m_ThemeList;
    /// <summary>
    /// UI类型列表
    /// </summary>
    private List<GameObject> m_StyleList;
    /// <summary>
    /// 数据
    /// </summary>
    private GameObject m_dataList;
    private int curThemeIdx = 0;
    private int curStyleIdx = 0;
    private Transform m_ThemeUIList;
    private Transform m_StyleUIList;
    /// <summary>
    /// Ids of the rows currently highlighted in each list, parsed from the row object names; -1
    /// before a list is built and after closing.
    /// </summary>
    private int curSlectThemeId = -1;
    private int curSlectStyleId = -1;
    private Vector3 clickPos = Vector3.one;
    private float MoveTime = TOTAL_MOVE_TIME;
    string gameName = String.Empty;

    /// <summary>
    /// Template lists behind the rows. After initGameName each one starts and ends with the same
    /// shared blank template, so the real entries sit at indexes 1 to Count-2.
    /// </summary>
    private List<BaseTypeexpandTemplate> m_ThemeItemList;
    private List<BaseTypeexpandTemplate> m_StyleItemList;
    /// <summary>
    /// Theme and type ids named by staff skills; rows whose id is in this list show the hasSkill
    /// mark.
    /// </summary>
    private List<int> skillTypeAndTheme;
    /// <summary>
    /// Cost shown on the panel and compared with company funds when gameStyle is 0; it is 0 for
    /// gameStyle 1. Closing does not reset it, so newGameReturn can still report it.
    /// </summary>
    private int needMoney;
    private bool isPress = false;
    private int nowBossIndex;
    private bool moveFlag =false;
    private int curType;
    private byte gameStyle;

    /// <summary>
    /// Preselected ids from OpenCreateNewGameInMatch, where 0 means none. They are only overwritten
    /// with non-zero values, so newGameCloseBtnClick has to zero them or a previous choice would
    /// carry into the next opening.
    /// </summary>
    private int theme;              //玩家给创建的游戏指定主题
    private int gameType;              //玩家给创建的游戏指定类型

    /// <summary>
    /// Style id times 1000 plus theme id; this is the key looked up in the match list and the
    /// typeemphasis table.
    /// </summary>
    private int curMatch;

    void Start()
    {
    }
    /// <summary>
    /// Entry point taking a mode value and an optional preselected theme and type. A zero theme or
    /// type leaves the stored field untouched, and after a close that field is already 0.
    /// </summary>
    public void OpenCreateNewGameInMatch(byte  gameStyle,int theme =0,int type=0)
    {
        this.gameStyle = gameStyle;
		Debug.Log("gameStyle"+this.gameStyle);
        if (theme != 0)
        {
            this.theme = theme;
        }
        if (type != 0)
        {
            this.gameType = type;
        }
        OpenCreateNewGameHandle();
    }

    /// <summary>
    /// Keeps a name typed by the player within 10 UTF-8 bytes. The default name is skipped because
    /// it is already longer: 第1款游戏 is four 3-byte characters plus one digit, 13 bytes, and would
    /// otherwise be cut. A name of four Chinese characters (12 bytes) is passed to
    /// ToolSet.bSubstring with 10, and the result is written back into the label.
    /// </summary>
    void gameNameTextChangeHandle()
    {
        if (gameNameText != null)
        {
            gameName = gameNameText.text;
            if ("第" + gameNum + "款游戏" != gameName)
            {
                if (Encoding.GetEncoding("UTF-8").GetByteCount(gameName) > 10)
                {
                    gameName = ToolSet.bSubstring(gameName, 10);
                    gameNameText.text = gameName;
                }
            }
        }
    }
    public void OpenCreateNewGameHandle()
    {
        // Opening is refused while ToolSet.hasStaffUseIf returns a non-empty string; that string
        // is shown through the prompt format of news id 10017.
        string staffString = ToolSet.hasStaffUseIf();
        if (!String.IsNullOrEmpty(staffString))
        {
            string newFormat = MainScripts.GetAnchor.GetComponent<NewsHandle>().getNewStr(10017);
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt(string.Empty, string.Format(newFormat, staffString), TipClickOk_Type.type_none, false);
            return;
        }
        // For modes other than 1, 7 and 8, opening is also refused when company energy is zero or
        // less.
        if (gameStyle != 1 && gameStyle != 7&&gameStyle!=8)
        {
            if (MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy] <= 0)
            {
                MainScripts.GetAnchor.GetComponent<NewsHandle>().popTipsById(10052, null);
                return;
            }
        }

        // The panel is built only when none is open. A second call while the panel is open sends
        // and loads nothing, but it still sends staff back to their seats.
        if (m_newGamePane == null)
        {
            // Sends the game-detail request (14, 4) before the panel exists; initGameName, which
            // fills the lists, reads ClientSocketData.createGameData.hasGameDetail_Read.
            ClientSocketData.createGameData.hasGameDetail_Write.Send(14, 4, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            // Editor builds load the prefab synchronously. Other builds download the asset bundle
            // in a coroutine, so there initViewData runs only after the download finishes.
            if (MainScripts.isEditor)
            {

                CreateNewGamePanel_editor();
            }
            else
            { 
                StartCoroutine(CreateNewGamePanel_Ie());
            }
        }
        MainScripts.GetAnchor.GetComponent<StaffActionEvent>().AllStaffGoToSeat();//进入游戏时，所有员工回到自己的工位
    }
    void CreateNewGamePanel_editor()
    {
        LoadingResourceType.GetResourceLoad(out m_newGamePane, "Windows/MakeGameView/CreateNewGamePanel", MainScripts.GetAnchor.transform, true);
        initViewData();
    }
    IEnumerator CreateNewGamePanel_Ie()
    {

        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "CreateNewGamePanel", Resource_Type.Resource_Windows));
        m_newGamePane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("CreateNewGamePanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        initViewData();
    }
    /// <summary>
    /// Prepares a freshly loaded panel: it clears any theme, style and channel left from an earlier
    /// game, shows the default name from the stored counter, sets the cost, and hooks the scroll
    /// and label callbacks. The rows themselves are built later by initGameName.
    /// </summary>
    private void initViewData()
    {
        if (m_newGamePane != null)
        {
            // Modes above 1, except 7, hide the close button.
            if (gameStyle > 1 && gameStyle != 7)
            {
                m_newGamePane.transform.Find("contents/closeBtn").gameObject.SetActive(false);
            }
            gameNameText = m_newGamePane.transform.Find("contents/NameItem/InputTxt/contentTxt").GetComponent<UILabel>();
            playerId = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId;
            ClientSocketData.createGameData.newGameDataManager.curTheme = null;
            ClientSocketData.createGameData.newGameDataManager.curStyle = null;
            ClientSocketData.createGameData.newGameDataManager.curChanel = null;
            // The counter is stored per player under playerId followed by gameWatchNum; a stored 4
            // makes the default name 第5款游戏.
            if (PlayerPrefs.HasKey(playerId + "gameWatchNum"))
            {
                gameNum = PlayerPrefs.GetInt(playerId + "gameWatchNum") + 1;
            }
            else
            {
                gameNum = 1;
            }
            m_newGamePane.transform.Find("contents/NameItem/InputTxt/contentTxt").GetComponent<UILabel>().text = "第" + gameNum + "款游戏";
            // Mode 1 costs nothing, so the consume panel is hidden; every other mode shows
            // ToolSet.getMakeGameNeedMoney in RegularizationIntValue form.
            if (gameStyle == 1)
            {
                needMoney = 0;
                m_newGamePane.transform.Find("contents/ConsumePanel").gameObject.SetActive(false);
            }
            else {
                needMoney = ToolSet.getMakeGameNeedMoney();
                m_newGamePane.transform.Find("contents/ConsumePanel/moneyTxt").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(needMoney);
            }
            m_ThemeUIList = m_newGamePane.transform.Find("contents/ThemePanel/testPanel/ThemeListPanel");
            m_StyleUIList = m_newGamePane.transform.Find("contents/StylePanel/testPanel/StyleListPanel");
            // Attaches the handlers that set the highlight and the selection each time a list's
            // scrolling stops.
            if (m_ThemeUIList.GetComponent<UIScrollView>() != null)
            {
                m_ThemeUIList.GetComponent<UIScrollView>().onMoveFinished += afterMoveThemeHandle;
            }
            if (m_StyleUIList.GetComponent<UIScrollView>() != null)
            {
                m_StyleUIList.GetComponent<UIScrollView>().onMoveFinished += afterMoveStyleHandle;
            }
            setOkBtnActive(true);
            gameNameText.OnLabelTextChangeEvent += gameNameTextChangeHandle;
        }
    }

    /// <summary>
    /// Turns the scroll offset into the highlighted row. The local y is divided by ONE_ITEM_HEIGHT,
    /// truncated toward zero, and 2 is added: y 125 gives 2 and then row 4, and y -30 gives 0 and
    /// then row 2. Results of 0 or below, or beyond the last row, are ignored and leave the
    /// selection unchanged. The chosen row gets size 24 with an outline, all others size 20 with no
    /// effect.
    /// </summary>
    void afterMoveThemeHandle()
    {
        if (m_ThemeUIList != null&&m_ThemeList!=null)
        {
            int temp = (int)(m_ThemeUIList.localPosition.y / ONE_ITEM_HEIGHT);
            temp += 2;
            if (m_ThemeList.Count > temp && temp > 0)
            {
                GameObject aa = null;
                for (int i = 0; i < m_ThemeList.Count; i++)
                {
                    aa = m_ThemeList[i];
                    if (i != temp)
                    {
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().fontSize = 20;
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().color = new Color(0.0f, 67 / 255.0f, 116 / 255.0f);
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
                    }
                    else
                    {
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().fontSize = 24;
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().color = new Color(255 / 255.0f, 254 / 255.0f, 222 / 255.0f);
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().effectColor = new Color(29 / 255.0f, 122 / 255.0f, 0.0f);
                    }
                }
                // Rows are named after their template m_Id when they are built, so parsing the
                // name gives the theme id.
                curSlectThemeId = int.Parse(m_ThemeList[temp].name);
                // Refreshes the match icon for the new theme with the current style.
                showMatchState();
            }

        }
    }

    /// <summary>
    /// Same mapping as afterMoveThemeHandle, applied to the type list and stored in
    /// curSlectStyleId; for example, y 60 gives row 3.
    /// </summary>
    void afterMoveStyleHandle()
    {
        if (m_StyleUIList != null && m_StyleList != null)
        {
            int temp = (int)(m_StyleUIList.localPosition.y / ONE_ITEM_HEIGHT);
            temp += 2;
            if (m_StyleList.Count > temp && temp > 0)
            {
                GameObject aa = null;
                for (int i = 0; i < m_StyleList.Count; i++)
                {
                    aa = m_StyleList[i];
                    if (i != temp)
                    {
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().fontSize = 20;
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().color = new Color(0.0f, 67 / 255.0f, 116 / 255.0f);
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
                    }
                    else
                    {
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().fontSize = 24;
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().color = new Color(255 / 255.0f, 254 / 255.0f, 222 / 255.0f);
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
                        aa.transform.FindChild("nameTxt").GetComponent<UILabel>().effectColor = new Color(29 / 255.0f, 122 / 255.0f, 0.0f);
                    }
                }
                curSlectStyleId = int.Parse(m_StyleList[temp].name);
                showMatchState();
            }

        }
    }

    void showMatchState()
    {
        if (m_newGamePane != null)
        {
            // Style 3 with theme 12 gives the key 3012.
            curMatch = curSlectStyleId * 1000 + curSlectThemeId;
            // When the key is in the server's match list and in typeemphasis, the icon shows
            // y_icon0 followed by the entry's m_rank1; otherwise it shows the question-mark
            // sprite. With no match list the icon keeps its current sprite.
            if (ClientSocketData.createGameData.hasGameDetail_Read.matchList!=null)
            {
                if (ClientSocketData.createGameData.hasGameDetail_Read.matchList.Contains(curMatch)&&MainScripts.GetDataBase.typeemphasis.ContainsKey(curMatch))
                {
                    m_newGamePane.transform.Find("contents/match").GetComponent<UISprite>().spriteName = "y_icon0" + MainScripts.GetDataBase.typeemphasis[curMatch].m_rank1;
                }
                else
                {
                    m_newGamePane.transform.Find("contents/match").GetComponent<UISprite>().spriteName = "h-？";
                }        
            }        
        }
       
    }

    /// <summary>
    /// 初始化游戏为游戏取名
    /// </summary>
    public void initGameName()
    {
        // Builds both lists from the server detail. The server gameNum replaces the local counter,
        // both in the name label and in PlayerPrefs.
        if (m_newGamePane != null)
        {
            gameNum = ClientSocketData.createGameData.hasGameDetail_Read.gameNum;
            m_newGamePane.transform.Find("contents/NameItem/InputTxt/contentTxt").GetComponent<UILabel>().text = "第" + gameNum + "款游戏";
            PlayerPrefs.SetInt(playerId + "gameWatchNum", gameNum);
            // The lists are reused and emptied, so a second call does not append to the entries of
            // the first.
            if (m_ThemeItemList == null)
            {
                m_ThemeItemList = new List<BaseTypeexpandTemplate>();
            }
            m_ThemeItemList.Clear();
            if (m_StyleItemList == null)
            {
                m_StyleItemList = new List<BaseTypeexpandTemplate>();
            }
            m_StyleItemList.Clear();
            // An entry goes to the theme list when its id is in themeList and m_type is 2;
            // otherwise it goes to the type list when its id is in styleList and m_type is 1. No
            // entry is placed in both lists.
            if (MainScripts.GetDataBase.typeexpand != null && ClientSocketData.createGameData.hasGameDetail_Read.themeList != null)
            {
                foreach (BaseTypeexpandTemplate tem in MainScripts.GetDataBase.typeexpand.Values)
                {
                    if (ClientSocketData.createGameData.hasGameDetail_Read.themeList.Contains(tem.m_Id) && tem.m_type == 2)
                    {
                        m_ThemeItemList.Add(tem);
                        Debug.LogError("添加主题tem.m_name:" + tem.m_name + "tem.m_portion:" + tem.m_portion);
                    }
                    else if (ClientSocketData.createGameData.hasGameDetail_Read.styleList.Contains(tem.m_Id) && tem.m_type == 1)
                    {
                        m_StyleItemList.Add(tem);
                        Debug.LogError("添加类型tem.m_name:" + tem.m_name + "tem.m_portion:" + tem.m_portion);
                    }
                }
            }
            // Modes 1 and 7 force the preset theme into the list at index 1 (index 0 if the list
            // is empty), taking it from typeexpand even when the server did not list it. Any copy
            // already present is removed first, so the theme appears once.
            if (gameStyle == 1||gameStyle == 7)
            {
                BaseTypeexpandTemplate temp = m_ThemeItemList.Find(item => item.m_Id == theme);
                if (temp != null)
                {
                    m_ThemeItemList.Remove(temp);
                }
                temp = MainScripts.GetDataBase.typeexpand[theme];
                m_ThemeItemList.Insert(Math.Min(1, m_ThemeItemList.Count), temp);
            }

            // A non-zero preset theme that is already listed is moved to index 1; after the
            // padding is inserted below, it sits at index 2.
            if (theme != 0)
            {
                BaseTypeexpandTemplate temp = m_ThemeItemList.Find(item => item.m_Id == theme);//主题创建游戏
                if (temp != null)
                {
                    m_ThemeItemList.Remove(temp);
                    temp = MainScripts.GetDataBase.typeexpand[theme];
                    m_ThemeItemList.Insert(Math.Min(1, m_ThemeItemList.Count), temp);
                }
            }

            // Mode 7 does the same for the preset type in the type list, adding it even when it
            // was not listed.
            if (gameStyle == 7)
            {
                BaseTypeexpandTemplate temp = m_StyleItemList.Find(item => item.m_Id == gameType);
                if (temp != null)
                {
                    m_StyleItemList.Remove(temp);
                }
                temp = MainScripts.GetDataBase.typeexpand[gameType];
                m_StyleItemList.Insert(Math.Min(1, m_StyleItemList.Count), temp);
            }


            // A non-zero preset type that is already listed is moved to index 1.
            if (gameType !=0)
            {
                BaseTypeexpandTemplate temp = m_StyleItemList.Find(item => item.m_Id == gameType);
                if (temp != null)
                {
                    m_StyleItemList.Remove(temp);
                    temp = MainScripts.GetDataBase.typeexpand[gameType];
                    m_StyleItemList.Insert(Math.Min(1, m_StyleItemList.Count), temp);
                }
            }
            int count = m_ThemeItemList.Count;
            curThemeIdx = 1;
            curStyleIdx = 1;
            // The starting selection is the first real entry of each list; an empty list makes
            // this indexing throw, so at least one theme and one type are needed. The afterMove
            // handlers called by the panel builders may then replace it with the row under the
            // highlight position.
            curSlectThemeId = m_ThemeItemList[0].m_Id;
            curSlectStyleId = m_StyleItemList[0].m_Id;
            // One blank template pads both ends of both lists, moving every real entry up one
            // index so rows can start one slot above the template row.
            BaseTypeexpandTemplate temTemp = new BaseTypeexpandTemplate();
            m_ThemeItemList.Insert(0, temTemp);
            m_ThemeItemList.Add(temTemp);
            // Skill ids have to be gathered before either panel is built, because both builders
            // look rows up in skillTypeAndTheme.
            skillTypeAndTheme = new List<int>();
            GetStaffThemeAndTypeSkill(ref skillTypeAndTheme);
            initThemePanelNew();
            m_StyleItemList.Insert(0, temTemp);
            m_StyleItemList.Add(temTemp);
            initStylePanelNew();
        }
    }

    /// <summary>
    /// Lays out one row per entry of m_ThemeItemList. Row objects already in m_ThemeList are reused
    /// by index, and the ThemeItem template is cloned for the rest.
    /// </summary>
    private void initThemePanelNew()
    {
        if (m_ThemeUIList != null)
        {
            if (m_ThemeItemList != null)
            {
                GameObject ThemeItem = m_ThemeUIList.FindChild("ThemeItem").gameObject;
                if (m_ThemeList == null)
                {
                    m_ThemeList = new List<GameObject>();
                }
                GameObject TempThemeItem = null;
                for (int i = 0; i < m_ThemeItemList.Count; i++)
                {
                    BaseTypeexpandTemplate  tem = m_ThemeItemList[i];
                    if (i < m_ThemeList.Count)
                    {
                        TempThemeItem = m_ThemeList[i];
                    }
                    else
                    {
                        TempThemeItem = GameObject.Instantiate(ThemeItem);
                        m_ThemeList.Add(TempThemeItem);
                    }

                    if (tem != null)
                    {
                        TempThemeItem.transform.parent = ThemeItem.transform.parent;
                        // Row i sits (i - 1) rows below the template, so index 0 is one row above
                        // it and index 1 is on it. The last (padding) row is placed 45 units below
                        // the row before it instead of 60 and hides its divider: with the template
                        // at y 0 and five entries, rows lie at 60, 0, -60, -120 and -165.
                        if (i == m_ThemeItemList.Count - 1)
                        {
                            TempThemeItem.transform.localPosition = new Vector3(ThemeItem.transform.localPosition.x, -(i - 2) * ONE_ITEM_HEIGHT + ThemeItem.transform.localPosition.y - 45, 0);
                            TempThemeItem.transform.Find("line1").gameObject.SetActive(false);
                        }
                        else
                        {
                            TempThemeItem.transform.localPosition = new Vector3(ThemeItem.transform.localPosition.x, -(i - 1) * ONE_ITEM_HEIGHT + ThemeItem.transform.localPosition.y, 0);
                        }
                        TempThemeItem.transform.localScale = Vector3.one;
                        TempThemeItem.transform.name = tem.m_Id.ToString();
                        TempThemeItem.SetActive(true);
                        // In any mode other than 0 the row collider is disabled, so theme rows
                        // cannot be clicked.
                        if (gameStyle != 0)
                        {
                            TempThemeItem.transform.GetComponent<BoxCollider>().enabled = false;
                        }
                        TempThemeItem.transform.Find("nameTxt").GetComponent<UILabel>().text = tem.m_name;
                        if (skillTypeAndTheme.Contains(tem.m_Id))
                        {
                            TempThemeItem.transform.Find("hasSkill").gameObject.SetActive(true);
                        }

                        if (MainScripts.playDataManage.company.companyInfo.m_CompanyLevel >= 10)//10级以后开放热门标识
                        {
                            // At company level 10 or above a theme is marked hot from m_portion
                            // 500 upward (500 / 100 = 5); below level 10 the mark is hidden.
                            if (tem.m_portion / ONE_GRADE_POINT >= LIMIT_MATCH)
                            {
                                TempThemeItem.transform.Find("hotState").gameObject.SetActive(true);
                            }
                            else
                            {
                                TempThemeItem.transform.Find("hotState").gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            TempThemeItem.transform.Find("hotState").gameObject.SetActive(false);
                        }
                    }

                }
                // Once every row is placed, applies the highlight and the selection for the
                // current scroll position.
                afterMoveThemeHandle();
            }
        }
    }

    /// <summary>
    /// Type-list counterpart of initThemePanelNew. It differs in the last-row gap (40 instead of
    /// 45), in disabling row clicks only for modes above 1, and in the hot threshold of 10 grade
    /// points, that is m_portion 1000.
    /// </summary>
    private void initStylePanelNew()
    {
        if (m_StyleUIList != null)
        {
            if (m_StyleItemList != null)
            {
                GameObject StyleItem = m_StyleUIList.FindChild("StyleItem").gameObject;
                if (m_StyleList == null)
                {
                    m_StyleList = new List<GameObject>();
                }
                GameObject TempStyleItem = null;
                for (int i = 0; i < m_StyleItemList.Count; i++)
                {
                    BaseTypeexpandTemplate tem = m_StyleItemList[i];
                    if (i < m_StyleList.Count)
                    {
                        TempStyleItem = m_StyleList[i];
                    }
                    else
                    {
                        TempStyleItem = GameObject.Instantiate(StyleItem);
                        m_StyleList.Add(TempStyleItem);
                    }

                    if (tem != null)
                    {
                        TempStyleItem.transform.parent = StyleItem.transform.parent;
                        if (i == m_StyleItemList.Count - 1)
                        {
                            // With the template at y 0 and four entries, rows lie at 60, 0, -60
                            // and -100.
                            TempStyleItem.transform.localPosition = new Vector3(StyleItem.transform.localPosition.x, -(i - 2) * ONE_ITEM_HEIGHT + StyleItem.transform.localPosition.y - 40, 0);
                            TempStyleItem.transform.Find("line1").gameObject.SetActive(false);
                        }
                        else
                        {
                            TempStyleItem.transform.localPosition = new Vector3(StyleItem.transform.localPosition.x, -(i - 1) * ONE_ITEM_HEIGHT + StyleItem.transform.localPosition.y, 0);
                        }
                        TempStyleItem.transform.localScale = Vector3.one;
                        TempStyleItem.transform.name = tem.m_Id.ToString();
                        TempStyleItem.SetActive(true);
                        if (skillTypeAndTheme.Contains(tem.m_Id))
                        {
                            TempStyleItem.transform.Find("hasSkill").gameObject.SetActive(true);
                        }
                        if (gameStyle > 1)
                        {
                            TempStyleItem.transform.GetComponent<BoxCollider>().enabled = false;
                        }
                        TempStyleItem.transform.Find("nameTxt").GetComponent<UILabel>().text = tem.m_name;

                        if (MainScripts.playDataManage.company.companyInfo.m_CompanyLevel >= 10)//10级以后开放热门标识
                        {
                            if (tem.m_portion / ONE_GRADE_POINT >= (LIMIT_MATCH * 2))
                            {
                                TempStyleItem.transform.Find("hotState").gameObject.SetActive(true);
                            }
                            else
                            {
                                TempStyleItem.transform.Find("hotState").gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            TempStyleItem.transform.Find("hotState").gameObject.SetActive(false);
                        }
                    }

                }
                // Applies the highlight and the selection for the type list.
                afterMoveStyleHandle();
            }
        }
    }

    /// <summary>
    /// For every staff member in the scene, collects the theme and type ids named by skills whose
    /// m_subtype is 7. Each skill's m_theme and m_gtype are parsed with
    /// CommonFunction.StringToIntArray2, and only the first number is kept, when it is non-zero.
    /// Duplicates stay in the list, which the Contains checks tolerate. Skill ids missing from the
    /// skill table are logged and skipped.
    /// </summary>
    private static void GetStaffThemeAndTypeSkill(ref List<int> skillTypeAndTheme)
    {
        foreach (Role item in MainScripts.playDataManage.company.sceneStaffList.Values)
        {
            int[] skillIds = item.staff.skillList;
            for (int i = 0; i < skillIds.Length; i++)
            {
                if (MainScripts.GetDataBase.skill.ContainsKey(skillIds[i]))
                {
                    BaseSkillTemplate skillTemp = MainScripts.GetDataBase.skill[skillIds[i]];
                    if (skillTemp.m_subtype == 7)
                    {
                        int[] roleThemeId = CommonFunction.StringToIntArray2(skillTemp.m_theme);
                        if (roleThemeId != null)
                        {
                            if (roleThemeId[0] != 0)
                            {
                                skillTypeAndTheme.Add(roleThemeId[0]);
                            }
                        }
                        int[] roleTypeId = CommonFunction.StringToIntArray2(skillTemp.m_gtype);
                        if (roleTypeId != null)
                        {
                            if (roleTypeId[0] != 0)
                            {
                                skillTypeAndTheme.Add(roleTypeId[0]);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogFormat("员工{0}技能{1}不存在", new object[] { item.staff.m_SerialId, skillIds[i] });
                }
            }
        }
    }

    /// <summary>
    /// Enables the OK button only when newGameDataManager holds both a theme and a style.
    /// </summary>
    void checkIsOkBtn()
    {
        if (ClientSocketData.createGameData.newGameDataManager.curTheme != null && ClientSocketData.createGameData.newGameDataManager.curStyle != null)
        {
            setOkBtnActive(true);
        }
        else
        {
            setOkBtnActive(false);
        }
    }

    /// <summary>
    /// Turns the button's UIButtonScale and UIGameButtonMessage components on or off together and
    /// swaps the sprite: g_Button1 when active, g_Button2 when not. It needs m_newGamePane to be
    /// set.
    /// </summary>
    void setOkBtnActive(bool isActive)
    {
        m_newGamePane.transform.Find("contents/okBtn").GetComponent<UIButtonScale>().enabled = isActive;
        m_newGamePane.transform.Find("contents/okBtn").GetComponent<UIGameButtonMessage>().enabled = isActive;
        if (isActive)
        {
            m_newGamePane.transform.Find("contents/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button1";
        }
        else
        {
            m_newGamePane.transform.Find("contents/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";
        }
    }
    /// <summary>
    /// Stores the template of the highlighted theme in newGameDataManager.curTheme; nothing happens
    /// while the panel is closed.
    /// </summary>
    public void changeGameThemeSucess()
    {
        if (m_newGamePane != null)
        {
            BaseTypeexpandTemplate temp = MainScripts.GetDataBase.typeexpand[curSlectThemeId];
            if (temp != null)
            {
                ClientSocketData.createGameData.newGameDataManager.curTheme = temp;
            }

        }
    }
    /// <summary>
    /// Same as changeGameThemeSucess for the highlighted type, stored in curStyle.
    /// </summary>
    public void changeGameStyleSucess()
    {
        if (m_newGamePane != null)
        {
            BaseTypeexpandTemplate temp = MainScripts.GetDataBase.typeexpand[curSlectStyleId];
            if (temp != null)
            {
                ClientSocketData.createGameData.newGameDataManager.curStyle = temp;
            }

        }
    }

    /// <summary>
    /// Ignores channel ids of 0 or below; otherwise stores the channel template and shows its
    /// m_name and m_usecost on the panel.
    /// </summary>
    public void changeGamePublishSucess(int channel)
    {
        if (m_newGamePane != null && channel > 0)
        {
            BaseChanelTemplate temp = MainScripts.GetDataBase.channel[channel];
            if (temp != null)
            {
                ClientSocketData.createGameData.newGameDataManager.curChanel = temp;
                m_newGamePane.transform.Find("contents/PublishItem/InputTxt/contentTxt").GetComponent<UILabel>().text = temp.m_name;
                m_newGamePane.transform.Find("contents/NeedMoneyTxt").GetComponent<UILabel>().text = temp.m_usecost + "";
            }

        }
    }

    /// <summary>
    /// Clears newGameDataManager first, then branches on mode. Only mode 0 is checked here: it
    /// needs funds of at least needMoney and at least 1 energy before the effect plays. A fund
    /// shortfall shows cue 10121 and is reported ahead of an energy shortfall. Other modes create
    /// the game at once, with no effect and no resource check.
    /// </summary>
    void newGameOkBtnClick()
    {
        if (m_newGamePane != null)
        {
            ClientSocketData.createGameData.newGameDataManager.resetDataHandle();
            if (gameStyle == 0)
            {
                if (MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund] >= needMoney
                    && MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy] >= 1)
                {
                    StartCoroutine(playCreateGameSucessEffect());
                }
                else if (MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund] < needMoney)
                {
                    MainScripts.GetAnchor.GetComponent<NewsHandle>().ResourceTips(MainScripts.GetDataBase.cues[10121].m_text, 2);
                }
                else
                {
                    StartCoroutine(MainScripts.GetAnchor.GetComponent<NewsHandle>().CreateWindWorlds("体力不足", true, null, null));
                }    
            }
            else
            {
                okCreateNewGameHandle(); 
            }
           
        }
    }
    /// <summary>
    /// Replaces the incident trigger data with a new empty read object and clears the stored
    /// good-work staff id; okCreateNewGameHandle calls it just before sending the request.
    /// </summary>
    public  void MakeNewGameCleanData()
    {
        ClientSocketData.incidentData.triggerIncident_Read = new Incident_Data.TriggerIncident_Read();
        MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().CleanGoodWorkStaffId();
    }
    public void newGameReturn()
    {
        // Acts only on result 0. It stores the server gameNum as the name counter and sets
        // theGameIdx one higher, so a gameNum of 4 gives theGameIdx 5 and the next default name
        // 第5款游戏.
        if (ClientSocketData.createGameData.createGame_Read.result == 0)//制作游戏成功
        {
            AdjustSchemeHandleNew.ClearGameRecord();//游戏制作完成，清空评分数据
            PlayerPrefs.SetInt(playerId + "gameWatchNum", ClientSocketData.createGameData.hasGameDetail_Read.gameNum);
            ClientSocketData.createGameData.newGameDataManager.theGameIdx = ClientSocketData.createGameData.hasGameDetail_Read.gameNum + 1;
            ClientSocketData.createGameData.newGameDataManager.isMakeGame = true;
            // The mode is read from createGame_Write rather than from gameStyle, because closing
            // the panel after sending has already reset gameStyle to 0. Modes 0, 1 and 7 show the
            // regular top bar and guide; all other modes show the PvP top bar.
            if (ClientSocketData.createGameData.createGame_Write.gameStyle < 2 || ClientSocketData.createGameData.createGame_Write.gameStyle == 7)
            {
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().showMakeGameTopBarHandle();
                MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGapGuide(0);
            }
            else
            {
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().showMakeGameTopBarHandle();      //显示制作游戏时的topBar             
            }
            Umeng.Analytics.Event("button1");//制作了一款游戏
			// Mode 1 logs an extra event; other modes report needMoney, which closing did not
			// reset.
			if(ClientSocketData.createGameData.createGame_Write.gameStyle == 1)
			{
				Umeng.Analytics.Event("button20");//制作了一款游戏
			}
            else {
                Umeng.GA.Use("1011", 1, needMoney);

            }
        }
    }
    /// <summary>
    /// Locks the panel while the success effect plays. When the cost panel exists, the OK collider
    /// and both scroll views are disabled so no further click or scroll can change the selection,
    /// the cost panel tweens, and the coroutine waits 0.5 s. It then loads effect1065, attaches it
    /// to the OK button, waits 1 s more and creates the game.
    /// </summary>
    IEnumerator playCreateGameSucessEffect()
    {
        if (m_newGamePane != null)
        {

            if (m_newGamePane.transform.Find("contents/ConsumePanel") != null)
            {
                m_newGamePane.transform.Find("contents/okBtn").GetComponent<BoxCollider>().enabled = false;
                m_newGamePane.transform.Find("contents/ConsumePanel").GetComponent<TweenPosition>().enabled = true;
                m_newGamePane.transform.Find("contents/ConsumePanel").GetComponent<TweenScale>().enabled = true;//添加动画效果
                m_newGamePane.transform.Find("contents/ThemePanel/testPanel/ThemeListPanel").GetComponent<UIScrollView>().enabled = false;
                m_newGamePane.transform.Find("contents/StylePanel/testPanel/StyleListPanel").GetComponent<UIScrollView>().enabled = false;
                yield return new WaitForSeconds(0.5f);
            }
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1065", Resource_Type.Resource_Effect));
            GameObject eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1065", m_newGamePane.transform.Find("contents/okBtn"), Resource_Type.Resource_Effect, true);
            yield return new WaitForSeconds(1f);
            okCreateNewGameHandle();      
        }
    }
    private void okCreateNewGameHandle()
    {
        if (m_newGamePane != null)
        {
            // The name sent is the label text at this moment, which gameNameTextChangeHandle has
            // already kept within 10 bytes unless it is the default name.
            gameName = gameNameText.text;
            ClientSocketData.createGameData.createGame_Write.gameName = m_newGamePane.transform.Find("contents/NameItem/InputTxt/contentTxt").GetComponent<UILabel>().text;
            BaseTypeexpandTemplate temp = MainScripts.GetDataBase.typeexpand[curSlectThemeId];
            if (temp != null)
            {
                ClientSocketData.createGameData.newGameDataManager.curTheme = temp;
            }
            temp = MainScripts.GetDataBase.typeexpand[curSlectStyleId];
            if (temp != null)
            {
                ClientSocketData.createGameData.newGameDataManager.curStyle = temp;
            }
            // These lines need curTheme and curStyle to be set, which the two lookups above do
            // when typeexpand returns templates.
            ClientSocketData.createGameData.newGameDataManager.curTheme.m_Id = curSlectThemeId;
            ClientSocketData.createGameData.newGameDataManager.curStyle.m_Id = curSlectStyleId;
            ClientSocketData.createGameData.createGame_Write.theme = curSlectThemeId;
            ClientSocketData.createGameData.createGame_Write.style = curSlectStyleId;

            // Finds the typeemphasis entry that pairs the chosen theme and style; List.Find
            // returns null when no entry matches.
            ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel = MainScripts.GetDataBase.typeemphasisList.Find(item => item.m_theme == ClientSocketData.createGameData.createGame_Write.theme && item.m_type == ClientSocketData.createGameData.createGame_Write.style);
            ClientSocketData.createGameData.newGameDataManager.curGameName = ClientSocketData.createGameData.createGame_Write.gameName;
            Debug.LogError("创建游戏时    gameStyle" + this.gameStyle);
            // gameStyle has to be written before newGameCloseBtnClick below resets it to 0.
            ClientSocketData.createGameData.createGame_Write.gameStyle = this.gameStyle;
            MakeNewGameCleanData();
            // Sends the create request (14, 1); newGameReturn reads the outcome from
            // createGame_Read.
            ClientSocketData.createGameData.createGame_Write.Send(14, 1, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            // Only mode 0 records the chosen theme and style in makeGameRecord.
            if (gameStyle == 0)
            {              
                Debug.LogError("gameStylecurSlectThemeId" + curSlectThemeId + "curSlectStyleId:" + curSlectStyleId);

                makeGameRecord.gameTheme = curSlectThemeId;
                makeGameRecord.gameStyle = curSlectStyleId;
            }         
            // The panel closes right after sending, without waiting for the server reply.
            newGameCloseBtnClick();
        }
    }

    public void newGameCloseBtnClick()
    {
        // Returns the handler to its closed state: the mode and the preset theme and type go to 0,
        // both selected ids go to -1, every row object is destroyed, and the panel is handed to
        // LoadingResourceType.DestoryObject.
        gameStyle = 0;
        gameType = 0;
        theme = 0;
        curSlectThemeId = -1;
        if (m_ThemeList!=null)
        {
            foreach (var item in m_ThemeList)
            {
                Destroy(item);
            }
            m_ThemeList.Clear();
        }
        if (m_StyleList!=null)
        {
            foreach (var item in m_StyleList)
            {
                Destroy(item);
            }
            m_StyleList.Clear();
        }
       
        curSlectStyleId = -1;
        m_dataList = null;
        LoadingResourceType.DestoryObject(m_newGamePane);
        gameNameText = null;
        // Nulling m_newGamePane is what lets OpenCreateNewGameHandle build a fresh panel on the
        // next opening.
        m_newGamePane = null;
        m_ThemeUIList = null;
        m_StyleUIList = null;
    }
}
