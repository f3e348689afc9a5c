/*
 * Runs the staff window. It loads the panel, filters the company's staff by profession, and shows
 * either the foster (training) sub-panel or the star-raise sub-panel for the staff member at the
 * current list index. FosterHandle sends a foster request over the game socket. FosterAfterHandle
 * reads the reply, records the attribute's previous level and exp, and starts UpdataFoster, which
 * animates the exp bar from those recorded values through AmountMove. The methods share
 * nowHandleStaff, ChooseStaffList, chooseStaffListFlag and interView. OpenStaffView must run
 * first, because it sets staffList, ChooseStaffList and the cached transforms that the panel
 * methods read.
 */
using System.Collections.Generic;
using static Staff_Data;
using UnityEngine;

/// <summary>
/// 员工
/// </summary>
public class UIGameStaffHandle : MonoBehaviour
{
    //界面
    private GameObject staffObj;
    private GameObject m_StaffView;
    private Transform m_UpStart;
    private Transform m_Foster;
    private Transform StaffFiles;
    private Transform m_startPanel;
    //经验
    private int ADD_EXP = 100;
    private StaffType chooseStaffType;           //选择查看职业
    private List<Staff> ChooseStaffList;     //选择的职业列表
    private Staff nowHandleStaff;         //当前处理的staff
    private Dictionary<int, Staff> staffList;    //公司员工列表
    /// <summary>
    /// Index of nowHandleStaff within ChooseStaffList. ChangeStaff keeps it between 0 and Count-1,
    /// and MoveLeftAndRightHideAndShow compares it against both ends.
    /// </summary>
    private int chooseStaffListFlag;
    //其他
    private bool ifCreatStartList = false;
    /// <summary>
    /// Serial id captured in UpdateFosterPanel. UpdataFoster uses it to look the staff up in
    /// staffList.
    /// </summary>
    private int nowHanleStaffId;
    /// <summary>
    /// Set by FosterAfterHandle before SetData overwrites the attribute, so the bar animation
    /// starts from the pre-foster exp and level.
    /// </summary>
    private int fosterOldExp;
    private int fosterLv;
    //升星
    private Dictionary<int, Staff> LineageList;
    /// <summary>
    /// Number of grid items instantiated. Fixed the first time the grid is built while the window
    /// is open.
    /// </summary>
    private int startInstanlen;
    /// <summary>
    /// Staff currently ticked in the star-raise grid, in click order. ClickLineage toggles entries.
    /// </summary>
    private List<Staff> pitchLineage;
    private int oldStartLv;
    private int oldStartExp;

    //界面
    private Interface interView = Interface.None;
    //部门名称
    private string[] seriesName = new string[] { "无派别", "暴走系", "万万系", "腾讯系", "巨人系", "畅游系", "完美系", "盛大系", "蜗牛系" };
    //岗位
    private string[] positionName = new string[] { "前台", "策划", "美工", "程序", "市场" };

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Builds or reuses the window, caches the sub-panel transforms and opens on the foster
    /// sub-panel.
    /// </summary>
    void OpenStaffView()
    {
        // Clearing the flag makes the next UpdateUpStartList instantiate the grid items again for
        // this panel instance.
        ifCreatStartList = false;
        ChooseStaffList = new List<Staff>();
        staffList = MainScripts.playDataManage.company.staffList;
        // The prefab is loaded only when no instance is held, so reopening reuses the existing
        // object if it still exists.
        if (staffObj == null)
        {
            LoadingResourceType.GetResourceLoad(out staffObj, "Windows/StaffView/StaffViewPanel", MainScripts.GetAnchor.transform, true);
        }
        m_StaffView = staffObj.transform.FindChild("StaffViewPanel").gameObject;
        //开场动画
        m_StaffView.transform.localScale = new Vector3(0, 0, 0);
        m_UpStart = m_StaffView.transform.FindChild("Content/TechniqueStaff/UpStart");
        m_Foster = m_StaffView.transform.FindChild("Content/TechniqueStaff/FosterPanel");
        m_startPanel = m_StaffView.transform.FindChild("Content/TechniqueStaff/Start");
        StaffFiles = m_StaffView.transform.FindChild("StaffFiles");
        // The foster sub-panel is the default view, and interView is set to match so
        // UpdateFosterPanel does not also refresh the star panel.
        m_UpStart.gameObject.SetActive(false);
        m_Foster.gameObject.SetActive(true);
        //设置界面
        interView = Interface.Foster;
        //默认设置
        ChooseProfession(2);
        //音效
        MainScripts.musicManage.PlayButtonMusic();
    }

    void CloseStaffView()
    {

        // Releases the loaded panel through the loader and plays the button sound.
        LoadingResourceType.DestoryObject(staffObj);
        //音效
        MainScripts.musicManage.PlayButtonMusic();
    }

    //打开升星界面
    void OpenUpStartView()
    {
        m_Foster.gameObject.SetActive(false);
        m_UpStart.gameObject.SetActive(true);
        interView = Interface.Start;
        // UpdateStartPanel re-reads nowHandleStaff from ChooseStaffList at the current index
        // before drawing the star bar and grid.
        UpdateStartPanel();
        //音效
        MainScripts.musicManage.PlayButtonMusic();
    }
    //打开培养界面
    void OpenFosterView()
    {
        m_UpStart.gameObject.SetActive(false);
        m_Foster.gameObject.SetActive(true);
        interView = Interface.Foster;
        // Redraws the foster rows because the staff may have changed while the star panel was
        // showing.
        UpdateFosterPanel();
        //音效
        MainScripts.musicManage.PlayButtonMusic();
    }
    /// <summary>
    /// 员工档案界面
    /// </summary>
    void OpenStaffFilesView()
    {
        // Hides the buttons and main content so the file view covers the window.
        // CloseStaffFilesView restores both.
        m_StaffView.transform.FindChild("Button").gameObject.SetActive(false);
        m_StaffView.transform.FindChild("Content").gameObject.SetActive(false);
        StaffFiles.gameObject.SetActive(true);
        //档案界面
        Transform temp = StaffFiles.FindChild("staffinfo");
        StaffFiles.FindChild("head").GetComponent<UISprite>().spriteName = nowHandleStaff.staffTemplate.m_model;
        temp.FindChild("name/name").GetComponent<UILabel>().text = nowHandleStaff.staffTemplate.m_name;
        // m_type is 1-based here. Type 1 reads positionName[0], and a type outside 1..5 indexes
        // past the array.
        temp.FindChild("position/position").GetComponent<UILabel>().text = positionName[nowHandleStaff.staffTemplate.m_type - 1];
        // m_master indexes seriesName directly from 0, so 0 selects the first entry.
        temp.FindChild("series/series").GetComponent<UILabel>().text = seriesName[nowHandleStaff.staffTemplate.m_master];
        temp.FindChild("title/title").GetComponent<UILabel>().text = nowHandleStaff.staffTemplate.m_title;
        temp.FindChild("tag/tag").GetComponent<UILabel>().text = nowHandleStaff.staffTemplate.m_phrase;
        temp.FindChild("synopsis/synopsis").GetComponent<UILabel>().text = nowHandleStaff.staffTemplate.m_intro;
        //对话
        StaffFiles.transform.FindChild("dialog").localScale = new Vector3(0, 0, 0);
        StaffFiles.transform.FindChild("dialog/dialogue/Label").GetComponent<UILabel>().text = nowHandleStaff.staffTemplate.m_talk;
        StaffFiles.FindChild("dialog").GetComponent<UIPanel>().alpha = 1;
        TweenScale temp1 = StaffFiles.FindChild("dialog").GetComponent<TweenScale>();
        temp1.ResetToBeginning();
        temp1.Play(true);
        // Stopping by name cancels the fade pending from an earlier opening, so the 10-second
        // timer restarts from now.
        StopCoroutine("HideDialog");
        StartCoroutine("HideDialog");
        Transform starItem = temp.FindChild("start");
        // Star icons here are named start0..start4. All five are cleared first, then the first
        // startNum are shown, which requires startNum to be at most 5.
        for (int i=0;i<5;i++)
        {
            starItem.FindChild("start" + i).gameObject.SetActive(false);
        }
        int starNum = nowHandleStaff.startNum;
        for(int i=0;i<starNum;i++)
        {
            starItem.FindChild("start" + i).gameObject.SetActive(true);
        }

        //能力
        Transform abilyt = temp.FindChild("abilyt");
        for (int i = 0; i < 3; i++)
        {
            // Ability ids come in blocks of three per profession. For example, m_type 2 gives ids
            // 3, 4 and 5.
            int abilytId = (nowHandleStaff.staffTemplate.m_type - 1) * 3 + i;
            StaffAbility staffAbility = (StaffAbility)(abilytId);
            int num = nowHandleStaff.GetAttributeVaule(staffAbility);
            abilyt.FindChild("num" +i).GetComponent<UILabel>().text =num.ToString();
        }
        //音效
        MainScripts.musicManage.PlayButtonMusic();
    }

    /// <summary>
    /// Waits 10 seconds, then fades the dialog with its TweenAlpha. A destroyed Transform compares
    /// equal to null in Unity, so the coroutine ends if the window is gone by then.
    /// </summary>
    System.Collections.IEnumerator HideDialog()
    {
        yield return new WaitForSeconds(10);
        if (StaffFiles == null)
        {
            yield break;
        }
        TweenAlpha ta = StaffFiles.FindChild("dialog").GetComponent<TweenAlpha>();
        if (ta != null)
        {
            ta.Play(true);
        }
    }

    /// <summary>
    /// 关闭员工档案
    /// </summary>
    void CloseStaffFilesView()
    {
        //音效
        MainScripts.musicManage.PlayButtonMusic();
        // Restores the buttons and content hidden by OpenStaffFilesView.
        m_StaffView.transform.FindChild("Button").gameObject.SetActive(true);
        m_StaffView.transform.FindChild("Content").gameObject.SetActive(true);
        StaffFiles.gameObject.SetActive(false);
    }

    /// <summary>
    /// 选择处理不同的职业
    /// </summary>
    /// <param name="type"></param>
    void ChooseProfession(int type)
    {
        //音效
        MainScripts.musicManage.PlayButtonMusic();
        //判断开始移动的培养上的特效
        CreanMovePlay();
        // The int from the tab button is cast straight to StaffType, so tab values must match the
        // enum.
        ChooseProfessionHandle((StaffType)type);
    }

    /// <summary>
    /// 培训中移动特效
    /// </summary>
    public void CreanMovePlay()
    {
        // This also stops any running UpdataFoster and HideDialog. The loop below re-enables the
        // buttons that a stopped UpdataFoster would otherwise leave disabled.
        StopAllCoroutines();
        for (int i = 0; i < 3; i++)
        {
            Transform temp = m_Foster.FindChild("Foster/Foster" + i);
            temp.FindChild("panMoveEffect").gameObject.SetActive(false);
            temp.FindChild("Button").GetComponent<BoxCollider>().enabled = true;
        }
    }
    /// <summary>
    /// Marks the chosen profession tab. Each tab gets its "_1" sprite when chosen and "_0"
    /// otherwise, and the chosen toggle is checked. Boss has no tab, so that type only clears the
    /// sprites.
    /// </summary>
    void SetChooseButtonName(int type)
    {
        Transform ChooseButton = m_StaffView.transform.FindChild("Button/ChooseButton");
        ChooseButton.Find("Designer/name").GetComponent<UISprite>().spriteName = type == (int)StaffType.Designer ? "tab2_1" : "tab2_0";
        ChooseButton.Find("Artist/name").GetComponent<UISprite>().spriteName = type == (int)StaffType.Artist ? "tab3_1" : "tab3_0";
        ChooseButton.Find("Programmer/name").GetComponent<UISprite>().spriteName = type == (int)StaffType.Programmer ? "tab4_1" : "tab4_0";
        ChooseButton.Find("Market/name").GetComponent<UISprite>().spriteName = type == (int)StaffType.Market ? "tab5_1" : "tab5_0";
        switch ((StaffType)type)
        {
            case StaffType.Designer:
                {
                    UIToggle temp = ChooseButton.Find("Designer/Designer").GetComponent<UIToggle>();
                    temp.isChecked = true;
                    break;
                }
            case StaffType.Artist:
                {
                    UIToggle temp = ChooseButton.Find("Artist/Artist").GetComponent<UIToggle>();
                    temp.isChecked = true;
                    break;
                }
            case StaffType.Programmer:
                {
                    UIToggle temp = ChooseButton.Find("Programmer/Programmer").GetComponent<UIToggle>();
                    temp.isChecked = true;
                    break;
                }
            case StaffType.Market:
                {
                    UIToggle temp = ChooseButton.Find("Market/Market").GetComponent<UIToggle>();
                    temp.isChecked = true;
                    break;
                }
        }

    }
    /// <summary>
    /// Rebuilds ChooseStaffList in the dictionary's enumeration order. chooseStaffListFlag indexes
    /// this order, so rebuilding after data changes can shift which staff an index points at.
    /// </summary>
    void UpdateChooseStaffList()
    {
        ChooseStaffList.Clear();
        foreach (Staff tempStaff in staffList.Values)
        {
            if (tempStaff.staffType == chooseStaffType)
            {
                ChooseStaffList.Add(tempStaff);
            }
        }
    }

    /// <summary>
    /// Switches the list to a profession and shows its first member.
    /// </summary>
    void ChooseProfessionHandle(StaffType type)
    {
        MainScripts.musicManage.PlayButtonMusic();
        List<int> chooseList = new List<int>();
        foreach (Staff tempStaff in staffList.Values)
        {
            if (tempStaff.staffType == type)
            {
                chooseList.Add(tempStaff.m_SerialId);
            }
        }
        // Checked before chooseStaffType is changed, so an empty profession keeps the previous
        // selection and display.
        if (chooseList.Count <= 0)
        {
            Debug.LogError("没有该职业的信息");
            return;
        }
        chooseStaffType = type;
        UpdateChooseStaffList();
        chooseStaffType = type;
        SetChooseButtonName((int)type);
        // Always starts at the first member of the new profession.
        chooseStaffListFlag = 0;
        nowHandleStaff = ChooseStaffList[chooseStaffListFlag];  
        UpdateFosterPanel();
        MoveLeftAndRightHideAndShow();
    }


    //左右移动按钮隐藏与显示
    void MoveLeftAndRightHideAndShow()
    {
        // Hides the arrow that would move past either end. With a single staff member, both arrows
        // are hidden.
        if(chooseStaffListFlag==0)
        {
            m_StaffView.transform.FindChild("Content/TechniqueStaff/Button/move/left").gameObject.SetActive(false);
        }
        else
        {
            m_StaffView.transform.FindChild("Content/TechniqueStaff/Button/move/left").gameObject.SetActive(true);
        }
        if (chooseStaffListFlag == ChooseStaffList.Count-1)
        {
            m_StaffView.transform.FindChild("Content/TechniqueStaff/Button/move/right").gameObject.SetActive(false);
        }
        else
        {
            m_StaffView.transform.FindChild("Content/TechniqueStaff/Button/move/right").gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// 改变培养界面
    /// </summary>
    void UpdateFosterPanel()
    {
        // UpdataFoster reads the staff by this id from staffList.
        nowHanleStaffId = nowHandleStaff.m_SerialId;//2016/11/08/14:49修复经验条抖动bug
        BaseStaffTemplate btemp = MainScripts.GetDataBase.staff[nowHandleStaff.m_BaseId];
        StaffAbility ability = StaffAbility.Charm;
        // Picks the first of the profession's three abilities. The loop below steps the enum by
        // one for the next two rows, so each profession's abilities must be consecutive in
        // StaffAbility.
        switch (nowHandleStaff.staffType)
        {
            case StaffType.Boss:
                {
                    ability = StaffAbility.Charm;
                    break;
                }
            case StaffType.Designer:
                {
                    ability = StaffAbility.Story;
                    break;
                }
            case StaffType.Artist:
                {
                    ability = StaffAbility.Role;
                    break;
                }
            case StaffType.Programmer:
                {
                    ability = StaffAbility.Stabi;
                    break;
                }
            case StaffType.Market:
                {
                    ability = StaffAbility.Media;
                    break;
                }
        }
        for (int i = 0; i < 3; i++)
        {
            Transform foster = m_Foster.FindChild("Foster/Foster" + i);
            UpdateFoster(foster, ability, nowHandleStaff, btemp);
            // Advances to the next ability for the next row. For example, the Story row is
            // followed by the two enum values after Story.
            ability = (StaffAbility)(ability + 1);
        }

        m_StaffView.transform.FindChild("Content/TechniqueStaff/Head/headIcon").GetComponent<UISprite>().spriteName = btemp.m_model;
        m_StaffView.transform.FindChild("Content/TechniqueStaff/Head/name").GetComponent<UILabel>().text = btemp.m_name;
        m_StaffView.transform.FindChild("Content/TechniqueStaff/Head/headbg").GetComponent<UISprite>().spriteName = "headbg" + btemp.m_grade;
        UpdateStart(nowHandleStaff);

        // When the star sub-panel is the visible one, it is refreshed too, so switching staff
        // updates whichever view is open.
        if (interView == Interface.Start)
        {

            UpdateStartPanel();
        }

    }


    /// <summary>
    /// Shows the first startNum of the icons start1..start5 (1-based names here). For example, 3
    /// stars show start1 to start3.
    /// </summary>
    void UpdateStart(Staff staff)
    {
        Transform startPanel = m_StaffView.transform.FindChild("Content/TechniqueStaff/Start");
        int startNum = staff.startNum;
        for (int i = 0; i < 5; i++)
        {
            Transform temp2 = startPanel.FindChild("start" + (i + 1));
            if (startNum > i)
            {
                temp2.gameObject.SetActive(true);
            }
            else
            {
                temp2.gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Draws one foster row for one ability. The bar fill is exp divided by the level's m_exp from
    /// staffLvUp, so 50 exp of 200 fills 0.25.
    /// </summary>
    void UpdateFoster(Transform foster, StaffAbility staffAbility, Staff staff, BaseStaffTemplate staffTemplate)
    {
        StaffAttribute staffAttribute = staff.attributeList[staffAbility];
        foster.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "icon" + ((int)staffAbility);
        int lv = staffAttribute.lv;
        int exp = staffAttribute.exp;
        foster.transform.FindChild("lv").GetComponent<UILabel>().text = "Lv." + lv;
        float mount = (float)exp / (float)(MainScripts.GetDataBase.staffLvUp[lv].m_exp);
        foster.transform.FindChild("pan/pan").GetComponent<UISprite>().fillAmount = mount;
        int nowAbility = staff.GetAttributeVaule(staffAbility);
        foster.transform.FindChild("vaul/nowAblibe").GetComponent<UILabel>().text = Staff.GetStaffAbilityName(staffAbility) + nowAbility;

        // Preview of the value after the next level: ceil(lv/10) × grade is added. Levels 1–10 add
        // 1×grade, level 11 adds 2×grade, and level 12 with grade 3 adds 6.
        int nextAbility = nowAbility + Mathf.CeilToInt(lv / 10f) * staffTemplate.m_grade;
        foster.transform.FindChild("vaul/nextAblibe").GetComponent<UILabel>().text = nextAbility + "";
        // Stores the ability's enum value as the button's index.
        foster.FindChild("Button").GetComponent<UIGameButtonMessage>().index = (int)staffAbility;
    }

    /// <summary>
    /// Animates one foster. It starts from fosterOldExp/fosterLv and adds ADD_EXP, filling the bar
    /// level by level. For example, 150 of 200 plus 100 fills to 1, levels up, then runs 0 to 50 on
    /// the next level's bar.
    /// </summary>
    System.Collections.IEnumerator UpdataFoster(Transform foster, StaffAbility staffAbility)
    {
        // The button is disabled until the animation finishes, so a second click cannot start an
        // overlapping run.
        foster.FindChild("Button").GetComponent<BoxCollider>().enabled = false;
        BaseStaffTemplate staffTemplate = MainScripts.GetDataBase.staff[nowHandleStaff.m_BaseId];
        Staff staff = staffList[nowHanleStaffId];//2016/11/08/14:49修复经验条抖动bug
        StaffAttribute staffAttribute = staff.attributeList[staffAbility];

        int nowExp = fosterOldExp;
        Debug.Log("staffAttribute.exp" + nowExp);
        int nowLv = fosterLv;
        Debug.Log("nowLv" + nowLv);
        //音效
        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1008);
        //填充物
        int maxExp = MainScripts.GetDataBase.staffLvUp[nowLv].m_exp;
        int addExp = ADD_EXP;
        UISprite pan = foster.FindChild("pan/pan").GetComponent<UISprite>();
        float beginValue = (float)nowExp / (float)maxExp;
        bool moveFlag = true;
        UISlider effect = foster.FindChild("panMoveEffect").GetComponent<UISlider>();
        effect.gameObject.SetActive(true);
        while (moveFlag)
        {
            beginValue = (float)nowExp / (float)maxExp;
            float endValue;
            // A strict greater-than: exp landing exactly on the maximum takes the else branch. Its
            // endValue is then exactly 1, so the level-up branch still runs and the loop ends.
            if (nowExp + addExp > maxExp)
            {
                endValue = 1;
                addExp = addExp - (maxExp - nowExp);
                nowExp = maxExp;
            }
            else
            {
                endValue = (float)(nowExp + addExp) / (float)maxExp;
                moveFlag = false;
                nowExp = nowExp + addExp;
                addExp = 0;
            }
            Debug.Log("beginValue" + beginValue + "nowExp" + nowExp);
            // Waits for this bar segment before deciding on a level-up, so the segments play one
            // after another.
            yield return StartCoroutine(AmountMove(pan, beginValue, endValue, effect));
            //升级显示
            if (endValue == 1)
            {
                pan.fillAmount = 0;
                nowExp = 0;
                nowLv++;
                maxExp = MainScripts.GetDataBase.staffLvUp[nowLv].m_exp;
                //数值变化特效
                StartCoroutine(UpdateUpLevelFoster(foster, staffAbility, staffAttribute, staffTemplate, nowLv, nowExp));
                Debug.Log("升级了");
            }
            else
            {

                Debug.Log("nowExp" + nowExp);
                Debug.Log("staffAttribute.exp" + staffAttribute.exp);
            }
        }
        effect.gameObject.SetActive(false);
        foster.FindChild("Button").GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Shows the level-up effect, waits 0.3 s, then writes the new level. It recomputes the current
    /// value from nowHandleStaff and the preview with the same formula as UpdateFoster.
    /// </summary>
    System.Collections.IEnumerator UpdateUpLevelFoster(Transform foster, StaffAbility staffAbility, StaffAttribute staffAttribute, BaseStaffTemplate staffTemplate, int lv, int exp)
    {
        //数值变化特效
        Transform effect = foster.FindChild("vaul/effect1003");
        effect.gameObject.SetActive(true);
        //升级显示
        yield return new WaitForSeconds(0.3f);
        //等级变化
        foster.transform.FindChild("lv").GetComponent<UILabel>().text = "Lv." + lv;
        //变化当前值

        int nowVaule = nowHandleStaff.GetAttributeVaule(staffAbility);
        foster.transform.FindChild("vaul/nowAblibe").GetComponent<UILabel>().text = Staff.GetStaffAbilityName(staffAbility) + nowVaule;
        int nextVaule = nowVaule + Mathf.CeilToInt(lv / 10f) * staffTemplate.m_grade;
        foster.transform.FindChild("vaul/nextAblibe").GetComponent<UILabel>().text = nextVaule + "";
    }



    /// <summary>
    /// Moves the fill and slider upward by 0.03 every WAIT_TIME seconds, snapping to endValue once
    /// within 0.03 of it. Going from 0 to 1 takes about 33 steps. An end below the start snaps
    /// immediately.
    /// </summary>
    System.Collections.IEnumerator AmountMove(UISprite sprite, float beginValue, float endValue, UISlider uiSlider)
    {

        Debug.Log("beginValue" + beginValue + "endValue" + endValue);
        sprite.fillAmount = beginValue;
        uiSlider.value = beginValue;
        bool moveFlag = true;
        float time = Time.time;
        while (moveFlag == true)
        {
            if ((endValue - sprite.fillAmount) <= 0.03f)
            {
                sprite.fillAmount = endValue;
                uiSlider.value = endValue;
                moveFlag = false;
                Debug.Log("jiesu");
                break;
            }
            sprite.fillAmount += 0.03f;
            uiSlider.value += 0.03f;
            yield return new WaitForSeconds(WAIT_TIME);
        }
        Debug.LogWarning("time" + (Time.time - time));
    }

    /// <summary>
    /// Same as the other overload, but with 0.02 steps, and it writes the label as slider value ×
    /// MaxExp. For example, 0.5 with 300 shows "150/300".
    /// </summary>
    System.Collections.IEnumerator AmountMove(UISprite sprite, float beginValue, float endValue, UISlider uiSlider,UILabel label,int MaxExp)
    {
        Debug.Log("beginValue" + beginValue + "endValue" + endValue);
        sprite.fillAmount = beginValue;
        uiSlider.value = beginValue;
        bool moveFlag = true;
        float time = Time.time;
        while (moveFlag == true)
        {
            if ((endValue - sprite.fillAmount) <= 0.02f)
            {
                sprite.fillAmount = endValue;
                uiSlider.value = endValue;
                moveFlag = false;
                label.text = (int)(uiSlider.value * MaxExp) + "/" + MaxExp;
                Debug.Log("jiesu");
                break;
            }
            sprite.fillAmount += 0.02f;
            uiSlider.value += 0.02f;
            label.text = (int)(uiSlider.value * MaxExp) + "/" + MaxExp;
            yield return new WaitForSeconds(WAIT_TIME);
        }
        Debug.LogWarning("time" + (Time.time - time));
    }

    /// <summary>
    /// Seconds between fill steps in both AmountMove overloads.
    /// </summary>
    float WAIT_TIME = 0.03f;

    //切换员工
    void ChangeStaff(int index)
    {
        // Index 0 means left and 1 means right. At either end the index stays put, but the arrows
        // and panel are still refreshed.
        if (index == 0 && chooseStaffListFlag > 0)// 点击左边
        {
            chooseStaffListFlag--;
            nowHandleStaff = ChooseStaffList[chooseStaffListFlag];
        }
        else if (index == 1 && chooseStaffListFlag < ChooseStaffList.Count - 1)   //点击右擦
        {
            chooseStaffListFlag++;
            nowHandleStaff = ChooseStaffList[chooseStaffListFlag];
        }
        MoveLeftAndRightHideAndShow();
        UpdateFosterPanel();
    }

    /// <summary>
    /// Redraws the star sub-panel: the bar as startExp over UpStartExp(-1), the bonus labels and
    /// the candidate grid.
    /// </summary>
    void UpdateStartPanel()
    {
        nowHandleStaff = ChooseStaffList[chooseStaffListFlag];
        //更新星星经验；
        int nowExp = nowHandleStaff.startExp;
        int MaxExp = nowHandleStaff.UpStartExp(-1);
        m_UpStart.transform.FindChild("pan/pan").GetComponent<UISprite>().fillAmount  = (float)nowExp /(float)MaxExp;
        //更新属性区域、
        UpdateUpStartVaule();
        //更新升星人员列表
        UpdateUpStartList();
    }


    /// <summary>
    /// Handles the foster reply. The attribute's previous exp and level are recorded before SetData
    /// applies the level from the reply.
    /// </summary>
    public void FosterAfterHandle()
    {
        Debug.Log("FosterAfterHandle++++++++++++++++++++++++++++++++++++");
        StaffFoster_Read FosterRemove = ClientSocketData.staffData.staffFoster_Read;
        if (FosterRemove == null)
        {
            Debug.LogError("staffFoster_read == null)");
        }
        if (staffList == null)
        {
            staffList = MainScripts.playDataManage.company.staffList;
            Debug.LogError("staffList == null)");
        }
        Staff staff = staffList[FosterRemove.m_serialId];
        int fos = FosterRemove.m_foster;
        //属性值之前的信息记录下来；
        int staffX = (int)nowHandleStaff.staffType;
        // m_foster is 1-based within the profession. For example, type 3 with foster 2 gives
        // (3-1)×3+1 = 7. The type comes from nowHandleStaff, while the staff comes from the
        // reply's serial id.
        int abilityId = (staffX - 1) * 3 + fos - 1;
        fosterOldExp = staff.attributeList[(StaffAbility)abilityId].exp;
        fosterLv = staff.attributeList[(StaffAbility)abilityId].lv;
        //更新属性值
        staff.attributeList[(StaffAbility)abilityId].SetData((int)FosterRemove.m_Lv);
        // The bar animation starts only when m_result is 0 and the reply's staff is still the one
        // on screen.
        if (FosterRemove.m_result == 0)
        {
            if (nowHandleStaff.m_SerialId != FosterRemove.m_serialId)
            {
                Debug.LogWarning("Id不一致nowHandleStaff.m_SerialId :" + nowHandleStaff.m_SerialId + "staffFoster_read.m_serialId" + FosterRemove.m_serialId);
                return;
            }
            // foster-1 selects the row, matching rows named Foster0..Foster2.
            Transform foster = m_Foster.FindChild("Foster/Foster" + (fos - 1));
            StartCoroutine(UpdataFoster(foster, (StaffAbility)abilityId));
        }
    }
    /// <summary>
    /// Sends a foster request for the current staff. index is used as a StaffAbility, and the
    /// attribute's orderIndex is what is sent. FosterAfterHandle handles the reply.
    /// </summary>
    void FosterHandle(int index)
    {
        ClientSocketData.staffData.staffFoster_Write.m_serialId = nowHandleStaff.m_SerialId;
        //记录之前属性

        ClientSocketData.staffData.staffFoster_Write.m_foster = nowHandleStaff.attributeList[(StaffAbility)index].orderIndex;
        ClientSocketData.staffData.staffFoster_Write.Send_StaffFoster_Write(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        MainScripts.musicManage.PlayButtonMusic();
    }
    //初始化升星界面的列表
    void UpdateUpStartList()
    {
        Transform UpStartList = m_UpStart.transform.FindChild("UpStartList");
        if (!ifCreatStartList)
        {
            // Slot count is staff count minus two, rounded up to a multiple of four, with at least
            // 8. For example, 11 staff give 9, which rounds to 12, and 5 staff give 8.
            int num = staffList.Count - 2;   //技术的长度
            startInstanlen = (int)Mathf.CeilToInt((float)num / 4f) * 4;
            if (startInstanlen < 8)
            {
                startInstanlen = 8;
            }
            GameObject go = Resources.Load("Windows/StaffView/UpStartItem") as GameObject;
            for (int i = 0; i < startInstanlen; i++)
            {
                GameObject temp = GameObject.Instantiate(go) as GameObject;
                temp.transform.parent = UpStartList;
                temp.transform.localScale = Vector3.one;
                // Four columns 112 apart, with each row 132 lower. Slot 5 lands at (112, -132).
                temp.transform.localPosition = new Vector3((i % 4) * 112, (i / 4) * -132, 1);
                temp.name = "UpStartItem" + i;
                temp.GetComponent<UIGameButtonMessage>().index = i;
            }
            // Items are created only once per opening. Later calls just reset and refill them.
            ifCreatStartList = true;
        }
        LineageList = new Dictionary<int, Staff>();
        pitchLineage = new List<Staff>();
        // Same rounding as above, recomputed from the current staff count. Slots past index 7
        // beyond this count are hidden.
        int n = (int)(Mathf.CeilToInt((((float)staffList.Count - 2f) / 4f))) * 4;
        for (int i = 0; i < startInstanlen; i++)
        {
            Transform temp = m_UpStart.transform.FindChild("UpStartList/UpStartItem" + i);
            if (i > 7)
            {
                if (i > n - 1)
                    temp.gameObject.SetActive(false);
            }

            // Every slot is reset to unselected, non-clickable and empty before being refilled.
            // pitchLineage is also reset above.
            temp.FindChild("bg").GetComponent<UISprite>().spriteName = "frame1";
            temp.FindChild("clickIcon").gameObject.SetActive(false);
            temp.GetComponent<BoxCollider>().enabled = false;
            temp.FindChild("headIcon").gameObject.SetActive(false);
        }
        int num1 = 0;
        foreach (Staff tempStaff in staffList.Values)
        {
            // Skips the staff being raised and any Boss. Staff whose type has one or fewer members
            // are skipped too, and the rest fill slots consecutively from 0.
            if (tempStaff.m_SerialId != nowHandleStaff.m_SerialId && tempStaff.staffType != StaffType.Boss)
            {
                int count = Staff.StaffInType(tempStaff.staffType).Count;
                if (count <= 1)
                    continue;
                Transform upstartitem = UpStartList.FindChild("UpStartItem" + num1);
                LineageList.Add(num1, tempStaff);
                upstartitem.GetComponent<BoxCollider>().enabled = true;
                upstartitem.FindChild("headIcon").gameObject.SetActive(true);
                upstartitem.FindChild("headIcon").GetComponent<UISprite>().spriteName = tempStaff.staffTemplate.m_model;
                num1++;
            }
        }
    }
    //点击升星列表打上标志
    void ClickLineage(int index)
    {
        // Toggles a grid slot. Clicking adds the staff to pitchLineage and highlights the slot,
        // and clicking again removes it.
        Transform temp = m_UpStart.transform.FindChild("UpStartList/UpStartItem" + index);
        UISprite temp1 = temp.FindChild("bg").GetComponent<UISprite>();
        Transform clickint = temp.FindChild("clickIcon");

        if (!pitchLineage.Contains(LineageList[index]))
        {
            pitchLineage.Add(LineageList[index]);
            temp1.spriteName = "bg_click";
            clickint.gameObject.SetActive(true);
        }
        else
        {
            pitchLineage.Remove(LineageList[index]);
            temp1.spriteName = "frame1";
            clickint.gameObject.SetActive(false);
        }


    }

    //点击升星按钮
    void ClickUpStart()
    {
        MainScripts.musicManage.PlayButtonMusic();
        // Collects the selected staff's serial ids in selection order.
        int a = pitchLineage.Count;
        int[] chooseStaff = new int[a];
        int temp4 = 0;
        foreach (Staff temp in pitchLineage)
        {
            chooseStaff[temp4] = temp.m_SerialId;
            temp4++;
        }
        // Only the current staff's serial id is set on the request before it is sent.
        ClientSocketData.staffData.staffEnter_Write.m_staffId = nowHandleStaff.m_SerialId;
        ClientSocketData.staffData.staffEnter_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);

    }

    /// <summary>
    /// Reads the star-raise reply. A result of 1 is logged and stops handling.
    /// </summary>
    public void UpStartSuccessHandle()
    {
        StaffEnter_Read Enter = ClientSocketData.staffData.staffEnter_Read;
        if (Enter.m_result == 1)
        {
            Debug.LogError("升星失败");
            return;
        }
    }


    /// <summary>
    /// Animates star exp like UpdataFoster. Overflow carries over: each full bar raises startNum by
    /// one through SetStartAndExp and fetches the next UpStartExp(-1). The final partial amount is
    /// stored as startExp.
    /// </summary>
    System.Collections.IEnumerator UpStartHandle(int addUpStartExp)
    {
        //重新拿数据
        UpdateChooseStaffList();

        int maxExp = nowHandleStaff.UpStartExp(-1);
        int nowExp = nowHandleStaff.startExp;
        UISlider effect = m_UpStart.FindChild("panMoveEffect").GetComponent<UISlider>();
        UISprite uiSprite = m_UpStart.FindChild("pan/pan").GetComponent<UISprite>();
        bool moveFlag = true;
        while (moveFlag)
        {
            float beginValue = (float)nowExp / (float)maxExp;
            float endValue;
            if (nowExp + addUpStartExp > maxExp)
            {
                endValue = 1;
                addUpStartExp = addUpStartExp - (maxExp - nowExp);
                nowExp = maxExp;
            }
            else
            {
                endValue = (float)(nowExp + addUpStartExp) / (float)maxExp;
                moveFlag = false;
                nowExp = nowExp + addUpStartExp;
                addUpStartExp = 0;
            }
            Debug.Log("beginValue" + beginValue + "nowExp" + nowExp);
            UILabel numLebel = m_UpStart.FindChild("pan/numLebel").GetComponent<UILabel>();
            // Waits for each segment. This overload also keeps the "exp/max" label in step with
            // the bar.
            yield return StartCoroutine(AmountMove(uiSprite, beginValue, endValue, effect,numLebel,maxExp));
            //升级显示
            if (endValue == 1)
            {
                //音效
                MainScripts.musicManage.PlaySingleMusic(eMusicState.music1010);

                uiSprite.fillAmount = 0;
                nowExp = 0;
                nowHandleStaff.SetStartAndExp(nowHandleStaff.startNum + 1, nowExp);
                maxExp = nowHandleStaff.UpStartExp(-1);

                // Started without waiting, so the star effect plays while the next segment fills.
                StartCoroutine(Start_UP_Handle(nowHandleStaff.startNum));

                Debug.Log("升级了");
            }
            else
            {

                Debug.Log("nowExp" + nowExp);
                nowHandleStaff.SetStartAndExp(nowHandleStaff.startNum, nowExp);
                UpdateUpStartVaule();
            }
        }
        effect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the head effect, waits 0.3 s, redraws the stars, then lights the effect on
    /// start{startId}. This matches the 1-based icon names, so 3 stars light start3.
    /// </summary>
    System.Collections.IEnumerator Start_UP_Handle(int startId)
    {
        Transform effect1004 = m_StaffView.transform.FindChild("Content/TechniqueStaff/Head/effect1004");
        effect1004.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        UpdateStart(nowHandleStaff);
        m_startPanel.FindChild("start" + startId + "/effect1005").gameObject.SetActive(true);

        //计算星数的值
        UpdateUpStartVaule();
    }


    /// <summary>
    /// Shows the bonus for reaching the next star on all three ability rows, along with each row's
    /// ability icon and the "exp/max" label.
    /// </summary>
    void UpdateUpStartVaule()
    {
        //4.计算星数等级
        int startAddVaule1 = startAddVaule(nowHandleStaff.startNum + 1, nowHandleStaff.grade);
        //自己的信息
        for (int i = 0; i < 3; i++)
        {
            Transform temp = m_UpStart.transform.FindChild("introduce/introduceItem" + i);
            temp.FindChild("Label").GetComponent<UILabel>().text = "+" + startAddVaule1;
            int itemId = ((int)nowHandleStaff.staffType - 1) * 3 + i;
            Debug.LogWarning("abiltyId" + itemId);
            temp.FindChild("Sprite").GetComponent<UISprite>().spriteName = "icon" + itemId;
        }
        int nowExp = nowHandleStaff.startExp;
        int MaxExp = nowHandleStaff.UpStartExp(-1);
        m_UpStart.transform.FindChild("pan/numLebel").GetComponent<UILabel>().text = nowExp + "/" + MaxExp;
    }
    /// <summary>
    /// Cumulative bonus per star count times grade. Each step doubles: +12, +24, +48, +96, +192.
    /// Grade 2 at 3 stars gives 168. Counts outside 0..5 give 0.
    /// </summary>
    int startAddVaule(int startNum, int grade)
    {
        int a = 0;

        switch (startNum)
        {
            case 0: a = 0; break;
            case 1: a = 12 * grade; break;
            case 2: a = 36 * grade; break;
            case 3: a = 84 * grade; break;
            case 4: a = 180 * grade; break;
            case 5: a = 372 * grade; break;
        }
        return a;
    }



    /// <summary>
    /// Which sub-panel is visible. UpdateFosterPanel also redraws the star panel when this is
    /// Start.
    /// </summary>
    enum Interface
    {
        None = -1,
        Foster = 0,    //培养界面
        Start = 1
    }
}
