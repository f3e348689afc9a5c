/*
 * Shows a staff member's profile window. The window prefab is loaded under the anchor on first use
 * and reused after that, then filled from the staff record and its template. Each OpenStaffFile
 * overload sets staff before calling OpenStaffFilesView, which needs both staff and m_UiStaffFile
 * to be set. The dialog bubble pops in on every open, and the HideDialog coroutine fades it ten
 * seconds later. CloseStaffFile passes the window to LoadingResourceType.DestoryObject, shows the
 * trigger panel again and notifies StaffSellPanelHandle.
 */
using UnityEngine;
using System.Collections;

public class UIStaffFile : MonoBehaviour {


    /// <summary>
    /// Null until the first open, then reused by every later open so the prefab is not loaded
    /// twice.
    /// </summary>
    GameObject m_UiStaffFile;
    /// <summary>
    /// Only the trigger-panel overload sets this; CloseStaffFile shows it again only when it is not
    /// null.
    /// </summary>
    Transform trigerPanel;
    Staff staff;
    void Start() {

    }

    //打开员工档案
    public void OpenStaffFile(Transform trigerPanel,Staff staff) {
        //档案挂在场景背景层
        this.trigerPanel = trigerPanel;
        this.staff = staff;
        if (m_UiStaffFile == null)
            LoadingResourceType.GetResourceLoad(out m_UiStaffFile,"Windows/StaffView/staffFiles", MainScripts.GetAnchor.transform);
        m_UiStaffFile.transform.localPosition = new  Vector3(0,0, 0);

        // The calling panel stays hidden while the profile is open and is reactivated in
        // CloseStaffFile.
        trigerPanel.gameObject.SetActive(false);

        //初始化界面信息
        OpenStaffFilesView();
    }

    /// <summary>
    /// Indexed directly by m_master, so index 0 is the entry for no faction; m_master 3 selects the
    /// fourth name.
    /// </summary>
    private string[] seriesName = new string[] {"无派别", "暴走系", "万万系", "腾讯系", "巨人系", "畅游系", "完美系", "盛大系","蜗牛系"};
    /// <summary>
    /// Indexed by m_type - 1, so m_type runs from 1 to 5; for example, m_type 2 selects the second
    /// entry.
    /// </summary>
    private string[] positionName = new string[] { "前台", "策划", "美术", "程序", "市场" };

    //打开员工档案
    public void OpenStaffFile(Staff staff,bool isShare = false) {
        //档案挂在场景背景层
        this.staff = staff;
        if (m_UiStaffFile == null)
            LoadingResourceType.GetResourceLoad(out m_UiStaffFile, "Windows/StaffView/staffFiles", MainScripts.GetAnchor.transform);
        m_UiStaffFile.transform.localPosition = new Vector3(0, 0, 0);
        //初始化界面信息
        OpenStaffFilesView();

        // The share button is only switched on here, never off, so on a reused window it keeps its
        // state from an earlier open.
        if (isShare)
            m_UiStaffFile.transform.FindChild("StaffFiles/share").gameObject.SetActive(true);
    }

    //打开员工名片
    public void OpenStaffFramRecharge(Staff staff) { 
        OpenStaffFile(staff); 
        m_UiStaffFile.transform.FindChild("StaffFiles/recharge").gameObject.SetActive(true);
    }

    public void OpenStaffFile(int staffId,bool isShare = false)
    {
        //档案挂在场景背景层
        staff = MainScripts.playDataManage.company.staffList[staffId];
        if (m_UiStaffFile == null)
            LoadingResourceType.GetResourceLoad(out m_UiStaffFile, "Windows/StaffView/staffFiles", MainScripts.GetAnchor.transform);
        m_UiStaffFile.transform.localPosition = new Vector3(0, 0, 0);
        //初始化界面信息
        OpenStaffFilesView();

        if (isShare)
            m_UiStaffFile.transform.FindChild("StaffFiles/share").gameObject.SetActive(true);
    }


    //员工档案打开界面部分
    void OpenStaffFilesView()
    {
        Transform StaffFiless = m_UiStaffFile.transform.FindChild("StaffFiles");
        //员工头像信息
        //员工头像
        Transform trans = StaffFiless.transform.FindChild("head");
        trans.GetComponent<UISprite>().spriteName = staff.staffTemplate.m_model;

        //员工信息
        Transform staffinfos = StaffFiless.transform.FindChild("staffinfo");
      
        //员工名字
        MainScripts.GetAnchor.GetComponent<UIStaffHandle>().UpdateStaffName(staffinfos.FindChild("name/name"),staff);
        //独一无二的员工为稀有员工
        if (staff.staffTemplate.m_source == 4) {
            StaffFiless.FindChild("soleStaff").gameObject.SetActive(true);
        }
        //员工职位
        staffinfos.FindChild("position/position").GetComponent<UILabel>().text = positionName[staff.staffTemplate.m_type - 1];
        //类别
        staffinfos.FindChild("position/posIcon").GetComponent<UISprite>().spriteName = "type" + staff.staffTemplate.m_type;
        //员工流派
        staffinfos.FindChild("series/series").GetComponent<UILabel>().text = seriesName[staff.staffTemplate.m_master];
        //员工头衔
        staffinfos.FindChild("title/title").GetComponent<UILabel>().text = staff.staffTemplate.m_title;
        //标签
        staffinfos.FindChild("tag/tag").GetComponent<UILabel>().text = staff.staffTemplate.m_phrase;
        //简介
        staffinfos.FindChild("synopsis/synopsis").GetComponent<UILabel>().text = staff.staffTemplate.m_intro;
        //动态文本
        Transform dialog = StaffFiless.transform.FindChild("dialog");
        // Scale starts at zero and the tween restarts from its beginning, so the bubble pops in on
        // every open. Alpha goes back to 1 because an earlier HideDialog may have faded it out.
        dialog.localScale = new Vector3(0, 0, 0);
        dialog.FindChild("dialogue/Label").GetComponent<UILabel>().text = staff.staffTemplate.m_talk;
        dialog.GetComponent<UIPanel>().alpha = 1;
        TweenScale ts = dialog.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.Play();
		//重置隐藏计时
		StopCoroutine("HideDialog");
        StartCoroutine("HideDialog");
        //员工等级
        Transform starts = staffinfos.FindChild("start");

       // All five stars are hidden first because the window is reused; then the first grade stars
       // are lit, so grade 3 shows start0 to start2.
       for(int i=0; i<5; i++) {
            starts.FindChild("start" + i).gameObject.SetActive(false);
        }
        int staffGrade = staff.grade;
        for (int i = 0; i < staffGrade; i++) { starts.FindChild("start" + i).gameObject.SetActive(true); }
        //员工属性
        Transform abilyts = staffinfos.FindChild("abilyt");
        for (int i = 0; i < 3; i++) {
            // Each position owns three consecutive abilities; for example, m_type 3 gives ids 6, 7
            // and 8, used both as the enum value and in the icon name.
            int abId = 3*(staff.staffTemplate.m_type-1) + i;
           
            StaffAbility abilyt = (StaffAbility)abId;
            int value = staff.GetAttributeVaule(abilyt);
            abilyts.FindChild("icon" + i).GetComponent<UISprite>().spriteName = "proicon_" + abId;
            abilyts.FindChild("num" + i).GetComponent<UILabel>().text = value.ToString();
        }

        //员工技能
        int[] skill = staff.skillList;
        Transform skillTran = staffinfos.FindChild("skill");

        // Each skill slot follows skillList; an id of 0 or less, or one missing from the skill
        // table, hides its slot.
        for (int i = 0; i < skill.Length; i++) {
            Transform sk =  skillTran.FindChild("skill" + i);
            if (skill[i] > 0 && MainScripts.GetDataBase.skill.ContainsKey(skill[i])) {
                sk.gameObject.SetActive(true);
                sk.FindChild("icon").GetComponent<UISprite>().spriteName = MainScripts.GetDataBase.skill[skill[i]].m_icon;
                sk.FindChild("Label").GetComponent<UILabel>().text = MainScripts.GetDataBase.skill[skill[i]].m_tips;
            } else {
                sk.gameObject.SetActive(false);
            }
        }
        
        MainScripts.musicManage.PlayButtonMusic();
	}
	//隐藏对话提示文本
	private IEnumerator HideDialog()
	{
		yield return new WaitForSeconds (10);
		// The window may have been removed during the wait, so the fade is skipped.
		if (m_UiStaffFile == null) {
			yield break;
		}
		TweenAlpha ta = m_UiStaffFile.transform.FindChild ("StaffFiles/dialog").GetComponent<TweenAlpha> ();
		if (ta != null) {
			ta.Play ();
		}

	}

    //关闭界面
    private void CloseStaffFile() {
        LoadingResourceType.DestoryObject(m_UiStaffFile);
        if(trigerPanel != null)trigerPanel.gameObject.SetActive(true);
        MainScripts.GetAnchor.GetComponent<StaffSellPanelHandle>().canSeeStaffEffect();
    }

    private void ShareStaff() {
        MainScripts.GetAnchor.GetComponent<Share>().OpenShareView(1);
    }
}
