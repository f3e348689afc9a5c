/*
 * Shows a profile panel for a staff member. The panel comes either from a resources prefab or from
 * a downloaded asset bundle; both paths finish in initFileInfoData. That method fills the panel
 * from curStaff: labels, a speech bubble that scales in and fades after ten seconds, grade stars,
 * and up to three skill slots. The skill slots read their ids from the sell-staff socket data and
 * look them up in the skill database. Closing destroys the panel and clears the reference, so the
 * next open loads it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class StaffSellFilesHandle : MonoBehaviour {

	/// <summary>
	/// Caps the skill slots, which the panel names jineng1 to jineng3.
	/// </summary>
	private const int MAX_SKILL_NUM = 3 ;

	private GameObject m_StaffSellFilesPane = null ;

	/// <summary>
	/// Indexed directly by curStaff.m_master, so a value of 0 selects the first entry and the valid
	/// range is 0 to 8.
	/// </summary>
	private string[] seriesName = new string[]{
		"无派别",
		"金山系",
		"网易系",
		"腾讯系",
		"巨人系",
		"畅游系",
		"完美系",
		"盛大系",
		"蜗牛系"
	} ;
	
	/// <summary>
	/// Indexed by curStaff.m_type - 1, so type 1 selects the first entry and the valid range is 1
	/// to 5.
	/// </summary>
	private string[] positionName = new string[]{
		"老板",
		"策划",
		"美术",
		"程序",
		"市场"
	} ;

	/// <summary>
	/// Cached by initFileInfoData so that HideDialog can still reach the dialog child after its
	/// delay.
	/// </summary>
	private Transform  StaffFiles = null ;
	
	private BaseStaffTemplate curStaff = null;
	
	/// <summary>
	/// Created lazily in initFileInfoData, then reused and cleared on each handleStaffSkill call.
	/// </summary>
	private List<int> skillList = null;
	private string str;
	private string[] strArr;
	 
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Loads the prefab only when no panel exists, so opening again just refreshes the data.
	/// </summary>
	private void OpenSellStaffInfo_editor(){
		if(m_StaffSellFilesPane == null){
			LoadingResourceType.GetResourceLoad(out m_StaffSellFilesPane,
			                                              "Windows/TimingActivity/StaffSell/StaffSellFiles" , new Vector3(34f,11f,0)
			                                              , Vector3.one ,"StaffSellFiles",MainScripts.GetAnchor.transform) ;
		}
		initFileInfoData();
	}
	
	/// <summary>
	/// Waits for the bundle download before creating the instance, then places it at the same
	/// offset as the resources path.
	/// </summary>
	private IEnumerator OpenSellStaffInfo_Ie(){
		if(m_StaffSellFilesPane == null){
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "StaffSellFiles", Resource_Type.Resource_Windows)) ;  
			m_StaffSellFilesPane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("StaffSellFiles",MainScripts.GetAnchor.transform ,  Resource_Type.Resource_Windows, true);
			m_StaffSellFilesPane.transform.localPosition = new Vector3(34f,11f,0);
		}
		initFileInfoData();
	}
	
	/// <summary>
	/// Needs curStaff to be set beforehand, because every field it shows is read from it.
	/// </summary>
	private void initFileInfoData(){
		if(m_StaffSellFilesPane!=null){
			StaffFiles = m_StaffSellFilesPane.transform.FindChild("StaffFiles");
			Transform staffInfo = StaffFiles.FindChild("staffinfo");
			StaffFiles.FindChild("head").GetComponent<UISprite>().spriteName = curStaff.m_model;
			staffInfo.FindChild("name/name").GetComponent<UILabel>().text = curStaff.m_name;
			staffInfo.FindChild("position/position").GetComponent<UILabel>().text = positionName[curStaff.m_type-1];
			staffInfo.FindChild("series/series").GetComponent<UILabel>().text = seriesName[curStaff.m_master];
			staffInfo.FindChild("title/title").GetComponent<UILabel>().text = curStaff.m_title;
			staffInfo.FindChild("tag/tag").GetComponent<UILabel>().text = curStaff.m_phrase;
			staffInfo.FindChild("synopsis/synopsis").GetComponent<UILabel>().text = curStaff.m_intro;
			
			
			// Zero scale, a tween reset and alpha 1 make the bubble grow in again on every open
			// and undo any earlier fade.
			StaffFiles.FindChild("dialog").localScale = new Vector3(0, 0, 0);
			StaffFiles.FindChild("dialog/dialogue/Label").GetComponent<UILabel>().text = curStaff.m_talk;
			StaffFiles.FindChild("dialog").GetComponent<UIPanel>().alpha = 1;
			TweenScale dialogTsa = StaffFiles.FindChild("dialog").GetComponent<TweenScale>();
			dialogTsa.ResetToBeginning();
			dialogTsa.Play(true);
			// Stops the coroutine by the same string name it was started with, so reopening
			// restarts the ten-second timer instead of fading the new bubble early.
			StopCoroutine("HideDialog");
			StartCoroutine("HideDialog");
			
			Transform startFather = staffInfo.FindChild("start");
			int MAX_STAR_NUM = 5;
			// All five stars are hidden first, then the first m_grade are shown; for example,
			// grade 3 shows start0 to start2.
			for (int i = 0; i < MAX_STAR_NUM; i++) {
				startFather.FindChild("start"+i).gameObject.SetActive(false);
			}
			for (int i = 0 ; i < curStaff.m_grade ; i++){
				startFather.FindChild("start"+i).gameObject.SetActive(true);
			}
			if(skillList == null)
			{
				skillList = new List<int>();
			}
			handleStaffSkill();
			BaseSkillTemplate m_tempSkill = null;
			// A slot is filled when the server list has an entry at i and the database knows that
			// id. An unknown id only logs an error and skips the slot, so the slot is left as it
			// was.
			for(int i=0 ; i<MAX_SKILL_NUM ; i++)//技能数量最多3个
			{
				if(ClientSocketData.sellStaffData.openSellStaffPanel_Read.skillList.Count > i
				   && !MainScripts.GetDataBase.skill.ContainsKey(ClientSocketData.sellStaffData.openSellStaffPanel_Read.skillList[i]))
				{
					Debug.LogError("找不到该技能"+ClientSocketData.sellStaffData.openSellStaffPanel_Read.skillList[i]);
					continue;
				}
				if(ClientSocketData.sellStaffData.openSellStaffPanel_Read.skillList.Count > i
				   && MainScripts.GetDataBase.skill[ClientSocketData.sellStaffData.openSellStaffPanel_Read.skillList[i]]!=null)
				{
					m_tempSkill = MainScripts.GetDataBase.skill[ClientSocketData.sellStaffData.openSellStaffPanel_Read.skillList[i]];
					staffInfo.transform.FindChild("skill/jineng"+(i+1)).GetComponent<UILabel>().text = (m_tempSkill.m_tips);
					
					staffInfo.transform.FindChild("skill/jinengSprite"+(i+1)).GetComponent<UISprite>().enabled = true;
					staffInfo.transform.FindChild("skill/jinengSpritebg"+(i+1)).GetComponent<UISprite>().enabled = true;
					staffInfo.transform.FindChild("skill/jinengSprite"+(i+1)).GetComponent<UISprite>().spriteName = m_tempSkill.m_icon;
				}
				else
				{
					// A missing entry gives an empty slot; for example, with two skills the third
					// slot shows placeholder text and the vacant background.
					staffInfo.transform.FindChild("skill/jineng"+(i+1)).GetComponent<UILabel>().text = ("无");
					staffInfo.transform.FindChild("skill/jinengSprite"+(i+1)).GetComponent<UISprite>().enabled = false;
					staffInfo.transform.FindChild("skill/jinengSpritebg"+(i+1)).GetComponent<UISprite>().spriteName = "档案-技能-空缺";
				}
			}
			//点击音效
			MainScripts.musicManage.PlayButtonMusic();
		}
		else{
			// Reached when no panel exists.
			Debug.LogError("找不到这个人 ClientSocketData.sellStaffData.openSellStaffPanel_Read.staffId:"+ClientSocketData.sellStaffData.openSellStaffPanel_Read.staffId);
		}
	}
	
	private void handleStaffSkill()
	{
		// Takes off the first and last characters, then splits on the full-width comma and skips
		// pieces that don't parse; "[101，102]" becomes 101 and 102.
		str = curStaff.m_skillnum.Substring(1,curStaff.m_skillnum.Length-2);
		strArr = null;
		strArr = str.Split('，');
		skillList.Clear();
		for(int i=0 ; i<strArr.Length ; i++)
		{
			int skillId;
			if(int.TryParse(strArr[i], out skillId))
			{
				skillList.Add(skillId);
			}
		}
	}
	
	private IEnumerator HideDialog() {
		yield return new WaitForSeconds(10);
		
		// Unity's null comparison is also true for a destroyed transform.
		if (StaffFiles == null) {
			yield break;
		}
		TweenAlpha ta = StaffFiles.FindChild("dialog").GetComponent<TweenAlpha>();
		if (ta != null) {
			ta.Play(true);
		}
	}
	
	
	////////////////////       Button Click Handle     //////////////////////
	private void StaffSellFilesCloseClickHandle(){
		// Clearing the reference makes the next open load the panel again.
		LoadingResourceType.DestoryObject(m_StaffSellFilesPane); 
		m_StaffSellFilesPane = null; 
	}
	////////////////////       Button Click Handle     End //////////////////////
}
