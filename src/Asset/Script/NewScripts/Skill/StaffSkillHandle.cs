using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Only one super challenge can be tracked at a time, because its panel, staff, suit activation and
/// countdown live in fields. A second challenge started before CloseIncident would overwrite them.
/// </summary>
public class StaffSkillHandle : MonoBehaviour
{
	public int id;

	/// <summary>
	/// UI camera, found by name in Start if not assigned. Skill_AngelPlay uses it to turn a screen
	/// point back into UI world space.
	/// </summary>
	private UnityEngine.Camera UIcamera;

	/// <summary>
	/// Scene camera, found by name in Start if not assigned. Skill_AngelPlay uses it to project a
	/// role's head position to the screen.
	/// </summary>
	private UnityEngine.Camera camera;

	public Role role1;

	public Role role2;

	/// <summary>
	/// Filled by Skill_Angel. ShowAngelPlayInSecce and ShowAngelPlayInPvp index it directly, so
	/// they depend on Skill_Angel having run first.
	/// </summary>
	private Dictionary<int, Staff> staffList;

	/// <summary>
	/// Filled by Skill_Angel together with staffList, and used only to check whether a staff has a
	/// role in the scene.
	/// </summary>
	private Dictionary<int, Role> sceneStaffList;

	/// <summary>
	/// Suit activation of the current super challenge. UpdateStaffInfo, IfBeignSuperUpAblity and
	/// playPlan read its base_suit to look up the cost in the Suit table.
	/// </summary>
	private Equip_Data.SuitActive nowSuitActive;

	/// <summary>
	/// Challenge panel, created once by OpenUpAbityPanel and reused until CloseIncident destroys it
	/// and sets this back to null.
	/// </summary>
	private GameObject superIncidentPanel;

	/// <summary>
	/// The "upAblity" child of the panel. Every challenge view below is found by a path relative to
	/// it.
	/// </summary>
	private Transform upAblity;

	/// <summary>
	/// Staff whose challenge is shown. Its staffType picks the label text, the sprites, the ability
	/// rows and the top bar slot.
	/// </summary>
	private Staff incidentStaff;

	/// <summary>
	/// Result of the last challenge reply, set in playPlan. SuperExitButton_Event reads it to
	/// choose the closing line.
	/// </summary>
	private bool ifSuccess;

	/// <summary>
	/// Gain from the server reply, shown in the flying icon label and added to the top bar at the
	/// end of UpAbiltyPlay.
	/// </summary>
	private int addAbiltyVaule;

	/// <summary>
	/// Running total of the count-up. UpAbiltyPlay resets it to 0, and each UpAbiltyPlayItem adds
	/// its share and clamps it to the target.
	/// </summary>
	private float addAbiltyPan;

	/// <summary>
	/// Callback run when the countdown reaches its end. UpablityAuto always sets it to
	/// TalkButton_Event1, which closes the challenge.
	/// </summary>
	private StaffSkillHandle.AutoHandle autoHandle;

	private Transform autoLabel;

	/// <summary>
	/// Seconds left on the auto-close countdown. UpablityAuto sets it to 20 and AutoCloseBtn
	/// decrements it once per second.
	/// </summary>
	private int autoScene;

	/// <summary>
	/// Read by AutoCloseBtn's loop condition, next to the label check.
	/// </summary>
	private bool ifAuto;

	/// <summary>
	/// Indexed by staffType minus 1, so a staffType of 1 gets the empty first entry and types 2 to
	/// 5 get the four labels that follow.
	/// </summary>
	private string[] upAblityName = new string[]
	{
		string.Empty,
		"趣味性",
		"画面",
		"稳定性",
		"知名度"
	};

	/// <summary>
	/// Total seconds the count-up in UpAbiltyPlay aims to last. The step interval is derived from
	/// it.
	/// </summary>
	private float SHOWTIME = 5f;

	/// <summary>
	/// Finds each camera by scene object name only when none is assigned, so cameras set in the
	/// inspector are kept.
	/// </summary>
	private void Start()
	{
		if (this.UIcamera == null)
		{
			this.UIcamera = GameObject.Find("Camera").GetComponent<UnityEngine.Camera>();
		}
		if (this.camera == null)
		{
			this.camera = GameObject.Find("SceneCamera").GetComponent<UnityEngine.Camera>();
		}
	}

	private void TestSurper()
	{
		// The chained assignment stores a new reply object in the shared socket data, so playPlan
		// reads it just as it would a real server reply. The reply has result 0 (success) and one
		// change of value 50.
		Equip_Data.SurperChallenge_Read surperChallenge_Read = ClientSocketData.equip_Data.surperChallenge_Read = new Equip_Data.SurperChallenge_Read();
		surperChallenge_Read.result = 0;
		surperChallenge_Read.changeVaule = new Equip_Data.ChangeVaule[1];
		surperChallenge_Read.changeVaule[0].type = 1;
		surperChallenge_Read.changeVaule[0].vaule = 50;
		this.playPlan();
	}

	private void TestBreakOut()
	{
		Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		List<Role> list = new List<Role>();
		foreach (Role role in sceneStaffList.Values)
		{
			list.Add(role);
		}
	}

	private void testBuff()
	{
		Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		List<Role> list = new List<Role>();
		foreach (Role role in sceneStaffList.Values)
		{
			list.Add(role);
		}
		// Plays the buff from the first scene role to the second, in dictionary enumeration order.
		// Fewer than two scene roles makes list[1] throw.
		this.PlayGetAngleBuff(list[0].staff.m_SerialId, list[1].staff.m_SerialId);
	}

	/// <summary>
	/// Loads the two halo bundles once, then plays the PvP angel effect for each scene role in
	/// turn, waiting for each one to finish.
	/// </summary>
	private IEnumerator testGuanhuang()
	{
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1070_1", Resource_Type.Resource_Effect));
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1070_1_2", Resource_Type.Resource_Effect));
		Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		foreach (Role role in sceneStaffList.Values)
		{
			yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().PvpSkill_Angel(role.staff.m_SerialId));
		}
		yield break;
	}

	/// <summary>
	/// Applies the server's halo state to every listed staff, then decides whether to only restore
	/// halos or to play the full halo animation. The body never yields before its end, so it runs
	/// to completion in the same frame it is started.
	/// </summary>
	public IEnumerator Skill_Angel()
	{
		Debug.LogError("Skill_Angel");
		this.staffList = MainScripts.playDataManage.company.staffList;
		this.sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		Staff_Data.StaffAngelSurTime_Read staffAngelSurTime = ClientSocketData.staffData.staffAngelSurTime_Read;
		bool ifHuifu = false;
		foreach (Staff_Data.AngelSurType angelSurType in staffAngelSurTime.angelSurTypeList)
		{
			// The time and special type are written for every entry before any branch. Both
			// animation coroutines later read these values from the same staffList.
			this.staffList[angelSurType.staffId].AngelSurTime = angelSurType.surTime;
			this.staffList[angelSurType.staffId].SpecilaType = angelSurType.specialType;
			// For staff whose template source is 4 or 5, a remaining time of 0 counts as a
			// restore. For all other staff, specialType 1 does. In both cases the head object is
			// reloaded at once if the staff has a role in the scene.
			if (this.staffList[angelSurType.staffId].staffTemplate.m_source == 4 || this.staffList[angelSurType.staffId].staffTemplate.m_source == 5)
			{
				if (angelSurType.surTime == 0)
				{
					ifHuifu = true;
					if (this.sceneStaffList.ContainsKey(angelSurType.staffId))
					{
						Role role = this.sceneStaffList[angelSurType.staffId];
						role.LoadHeadPosObj(role);
					}
				}
			}
			else if (angelSurType.specialType == 1)
			{
				ifHuifu = true;
				if (this.sceneStaffList.ContainsKey(angelSurType.staffId))
				{
					Role role = this.sceneStaffList[angelSurType.staffId];
					role.LoadHeadPosObj(role);
				}
			}
		}
		// A single restoring entry is enough to skip the animation for the whole list, so no halo
		// is played even for the other entries.
		if (ifHuifu)
		{
			Debug.LogError("回复光环");
		}
		else
		{
			// Any other game type starts no animation, and so the team skill that both animation
			// routines start afterwards is not started either.
			if (CommonFunction.MakeGameType() == 1)
			{
				base.StartCoroutine(this.ShowAngelPlayInSecce(staffAngelSurTime));
			}
			else if (CommonFunction.MakeGameType() == 2)
			{
				base.StartCoroutine(this.ShowAngelPlayInPvp(staffAngelSurTime));
			}
		}
		yield break;
	}

	/// <summary>
	/// Pauses the game-making timer, preloads both halo bundles, then plays the halo on each
	/// eligible scene role one after another before starting the team skill. The timer is not
	/// resumed here.
	/// </summary>
	private IEnumerator ShowAngelPlayInSecce(Staff_Data.StaffAngelSurTime_Read staffAngelSurTime)
	{
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(true);
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1070_1", Resource_Type.Resource_Effect));
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1070_1_2", Resource_Type.Resource_Effect));
		int count = 0;
		foreach (Staff_Data.AngelSurType angelSurType in staffAngelSurTime.angelSurTypeList)
		{
			Staff staff = this.staffList[angelSurType.staffId];
			staff.AngelSurTime = angelSurType.surTime;
			// Only special types 0 and 1 are played. Staff that are not in the scene, or whose
			// role entry is null, are skipped, but their AngelSurTime is still updated.
			if (angelSurType.specialType == 1 || angelSurType.specialType == 0)
			{
				Debug.LogError("specialType" + angelSurType.staffId);
				if (this.sceneStaffList.ContainsKey(angelSurType.staffId) && this.sceneStaffList[angelSurType.staffId] != null)
				{
					// Waiting on each role's animation makes the halos play one at a time. With
					// three eligible roles the halos run back to back rather than together.
					yield return base.StartCoroutine(this.Skill_AngelPlay(this.sceneStaffList[staff.m_SerialId]));
				}
				count++;
			}
		}
		base.StartCoroutine(MainScripts.GetAnchor.GetComponent<StaffTeamSkillHandle>().StartPlayTeamSkill());
		yield break;
	}

	/// <summary>
	/// PvP version of the halo loop. Unlike the scene version, it neither pauses the timer nor
	/// preloads the bundles here; the PvP handler plays each effect.
	/// </summary>
	private IEnumerator ShowAngelPlayInPvp(Staff_Data.StaffAngelSurTime_Read staffAngelSurTime)
	{
		int count = 0;
		foreach (Staff_Data.AngelSurType angelSurType in staffAngelSurTime.angelSurTypeList)
		{
			// Checked before each staff. If game making has ended, the routine exits at once and
			// the team skill is not started.
			if (!ClientSocketData.createGameData.newGameDataManager.isMakeGame)
			{
				yield break;
			}
			Staff staff = this.staffList[angelSurType.staffId];
			staff.AngelSurTime = angelSurType.surTime;
			if (angelSurType.specialType == 1 || angelSurType.specialType == 0)
			{
				Debug.LogError("specialType" + angelSurType.staffId);
				if (this.sceneStaffList.ContainsKey(angelSurType.staffId) && this.sceneStaffList[angelSurType.staffId] != null)
				{
					yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().PvpSkill_Angel(staff.m_SerialId));
				}
				count++;
			}
		}
		base.StartCoroutine(MainScripts.GetAnchor.GetComponent<StaffTeamSkillHandle>().StartPlayTeamSkill());
		yield break;
	}

	/// <summary>
	/// Plays the halo on one role, then sends three particles from its head to the first three top
	/// bar values and adds the same bonus to each value. Both halo bundles must already be
	/// downloaded, because InstanceObject is called without a download here.
	/// </summary>
	public IEnumerator Skill_AngelPlay(Role role)
	{
		GameObject upAblity = Resources.Load("Windows/Skill/upAblity") as GameObject;
		Transform HeadPos = role.transform.FindChild("HeadPos");
		MainScripts.musicManage.PlaySingleMusic("music1037");
		GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1", HeadPos, Resource_Type.Resource_Effect, true);
		EffectHandle effecthandle = effect.AddComponent<EffectHandle>();
		effecthandle.Auto_Destroy = true;
		// The effect destroys itself after 3 seconds. The 2.8 second wait below reloads the head
		// object just before that.
		effecthandle.play_time = 3f;
		effect.transform.localScale = new Vector3(0.011f, 0.011f, 0.011f);
		effect.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		yield return new WaitForSeconds(2.8f);
		role.LoadHeadPosObj(role);
		GameObject effect1070_3 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
		GameObject effect1070_4 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
		GameObject effect1070_5 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
		effect1070_3.GetComponent<EffectHandle>().Auto_Destroy = true;
		effect1070_4.GetComponent<EffectHandle>().Auto_Destroy = true;
		effect1070_5.GetComponent<EffectHandle>().Auto_Destroy = true;
		// The scene camera projects the head to screen coordinates, and the UI camera maps that
		// point back to UI world space at depth 0, so the particles start over the role's head on
		// screen.
		Vector3 position = this.camera.WorldToScreenPoint(HeadPos.transform.position);
		Vector3 uiScreen_WorldPos = this.UIcamera.ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
		effect1070_3.transform.position = uiScreen_WorldPos;
		effect1070_4.transform.position = uiScreen_WorldPos;
		effect1070_5.transform.position = uiScreen_WorldPos;
		Transform m_makeGameTopBar = MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().m_makeGameTopBar.transform;
		Transform Value0 = m_makeGameTopBar.FindChild("AllValue0/Icon/desTxt");
		Transform Value1 = m_makeGameTopBar.FindChild("AllValue1/Icon/desTxt");
		Transform Value2 = m_makeGameTopBar.FindChild("AllValue2/Icon/desTxt");
		// TweenPosition moves the local position. The particles are children of the anchor, so
		// each target is converted into anchor-local space.
		uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value0.position);
		TweenPosition.Begin(effect1070_3, 0.3f, uiScreen_WorldPos);
		uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value1.position);
		TweenPosition.Begin(effect1070_4, 0.3f, uiScreen_WorldPos);
		uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value2.position);
		TweenPosition.Begin(effect1070_5, 0.3f, uiScreen_WorldPos);
		yield return new WaitForSeconds(0.3f);
		// Bonus is company level times the second number of incident 58's parameter2. For example,
		// level 4 with pan[1] equal to 5 adds 20 to each of the three values.
		string panStr = MainScripts.GetDataBase.incident[58].m_parameter2;
		int[] pan = CommonFunction.StringToIntArray2(panStr);
		int vaule = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * pan[1];
		this.LoadUpAblity(upAblity, Value0, vaule);
		this.LoadUpAblity(upAblity, Value1, vaule);
		this.LoadUpAblity(upAblity, Value2, vaule);
		// Type 1 writes to the scene top bar. Every other type, PvP included, writes to the PvP
		// top bar.
		if (CommonFunction.MakeGameType() == 1)
		{
			MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(0, vaule, true);
			MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(1, vaule, true);
			MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(2, vaule, true);
		}
		else
		{
			MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(0, vaule, true);
			MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(1, vaule, true);
			MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(2, vaule, true);
		}
		yield break;
	}

	/// <summary>
	/// Instantiates the gain popup under the given top bar slot, resets its local position and
	/// scale so it sits at the slot, and writes the gain into its "Label" child.
	/// </summary>
	public void LoadUpAblity(GameObject upAblity, Transform partenr, int vaule)
	{
		GameObject upAblityObj = UnityEngine.Object.Instantiate(upAblity) as GameObject;
		upAblityObj.transform.parent = partenr;
		upAblityObj.transform.localPosition = Vector3.zero;
		upAblityObj.transform.localScale = Vector3.one;
		upAblityObj.transform.FindChild("Label").GetComponent<UILabel>().text = vaule.ToString();
	}

	/// <summary>
	/// Looks up both roles by staff serial id. Either id missing from the scene makes the
	/// dictionary throw before the animation starts.
	/// </summary>
	public void PlayGetAngleBuff(int fromStaffId, int toStaffId)
	{
		Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		Role fromRole = sceneStaffList[fromStaffId];
		Role toRole = sceneStaffList[toStaffId];
		base.StartCoroutine(this.Skill_GetAngleBuffPlay(fromRole, toRole));
	}

	/// <summary>
	/// Three stages: a start effect at the giver's head for 2 seconds, a travelling heart effect,
	/// then an arrival effect at the receiver's head. After that the receiver's halo state is set
	/// and the suit skill sequence goes on.
	/// </summary>
	public IEnumerator Skill_GetAngleBuffPlay(Role fromRole, Role toRole)
	{
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1072_1", Resource_Type.Resource_Effect));
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1072_2", Resource_Type.Resource_Effect));
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1072_3", Resource_Type.Resource_Effect));
		Transform FromHeadPos = fromRole.transform.FindChild("HeadPos");
		GameObject effect1072_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1072_1", FromHeadPos, Resource_Type.Resource_Effect, true);
		effect1072_1.GetComponent<EffectHandle>().Auto_Destroy = true;
		effect1072_1.transform.localPosition = new Vector3(0f, 0.01f, 0f);
		effect1072_1.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		// Every effect here gets the same scale of one ninetieth, plus a small upward offset and a
		// 90 degree yaw.
		effect1072_1.transform.localScale = new Vector3(0.01111111f, 0.01111111f, 0.01111111f);
		yield return new WaitForSeconds(2f);
		Transform ToHeadPos = toRole.transform.FindChild("HeadPos");
		// The travelling effect is a child of the giver's head. Its tween target is therefore the
		// receiver's head position expressed in the giver's head space.
		GameObject effect1072_2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1072_2", FromHeadPos, Resource_Type.Resource_Effect, true);
		effect1072_2.GetComponent<EffectHandle>().Auto_Destroy = true;
		effect1072_2.GetComponent<EffectHandle>().play_time = 1.5f;
		effect1072_2.transform.localPosition = new Vector3(0f, 0.01f, 0f);
		effect1072_2.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		effect1072_2.transform.localScale = new Vector3(0.01111111f, 0.01111111f, 0.01111111f);
		Vector3 moveTarget = FromHeadPos.InverseTransformPoint(ToHeadPos.position);
		TweenPosition.Begin(effect1072_2, 0.25f, moveTarget);
		// The wait is slightly longer than the 0.25 second tween, so the arrival effect appears
		// once the travelling effect has reached the receiver.
		yield return new WaitForSeconds(0.3f);
		GameObject effect1072_3 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1072_3", ToHeadPos, Resource_Type.Resource_Effect, true);
		effect1072_3.GetComponent<EffectHandle>().Auto_Destroy = true;
		effect1072_3.transform.localPosition = new Vector3(0f, 0.01f, 0f);
		effect1072_3.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		effect1072_3.transform.localScale = new Vector3(0.01111111f, 0.01111111f, 0.01111111f);
		// Same state the server sends for a restored halo: remaining time 0 with special type 1.
		// The head object is reloaded after it is set so it shows the halo.
		toRole.staff.AngelSurTime = 0;
		toRole.staff.SpecilaType = 1;
		toRole.LoadHeadPosObj(toRole);
		this.SuitSkillEndHandle();
		yield break;
	}

	/// <summary>
	/// PvP version of the buff. The receiver's state is updated first, before any animation, then a
	/// panel shows both heads and a heart moves from one to the other. The panel is destroyed after
	/// about 2.5 seconds of waits plus the bundle downloads.
	/// </summary>
	public IEnumerator PlayGetAngleBuffInPvp(int fromStaffId, int toStaffId)
	{
		Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		Dictionary<int, Staff> staffList = MainScripts.playDataManage.company.staffList;
		Staff fromStaff = staffList[fromStaffId];
		Staff toStaff = staffList[toStaffId];
		toStaff.AngelSurTime = 0;
		toStaff.SpecilaType = 1;
		GameObject pvpGetAngelSkillPanel;
		LoadingResourceType.GetResourceLoad(out pvpGetAngelSkillPanel, "Windows/Skill/pvpGetAngelSkillPanel", MainScripts.GetAnchor.transform, true);
		pvpGetAngelSkillPanel.transform.Find("skillPanel/FromStaffInfo/head").GetComponent<UISprite>().spriteName = fromStaff.staffTemplate.m_model;
		pvpGetAngelSkillPanel.transform.Find("skillPanel/FromStaffInfo/name").GetComponent<UILabel>().text = fromStaff.staffTemplate.m_name;
		pvpGetAngelSkillPanel.transform.Find("skillPanel/ToStaffInfo/head").GetComponent<UISprite>().spriteName = toStaff.staffTemplate.m_model;
		pvpGetAngelSkillPanel.transform.Find("skillPanel/ToStaffInfo/name").GetComponent<UILabel>().text = toStaff.staffTemplate.m_name;
		pvpGetAngelSkillPanel.transform.Find("skillPanel/skillInfo/name").GetComponent<UILabel>().text = "暗送秋波";
		yield return new WaitForSeconds(0.5f);
		// The skill name starts hidden in the panel and is switched on after half a second.
		pvpGetAngelSkillPanel.transform.Find("skillPanel/skillInfo/name").gameObject.SetActive(true);
		Transform effect = pvpGetAngelSkillPanel.transform.Find("skillPanel/skillInfo/effect");
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1078_1_2", Resource_Type.Resource_Effect));
		GameObject effect1078_1_2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1078_1_2", effect, Resource_Type.Resource_Effect, true);
		yield return new WaitForSeconds(1f);
		Transform angelEffect = pvpGetAngelSkillPanel.transform.FindChild("skillPanel/effect/angelEffect");
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1072_2", Resource_Type.Resource_Effect));
		GameObject effect1072_2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1072_2", angelEffect, Resource_Type.Resource_Effect, true);
		// Shrinks the particles of the heart effect so it fits the UI panel instead of the scene
		// scale it uses in Skill_GetAngleBuffPlay.
		effect1072_2.transform.FindChild("72_heart03").GetComponent<ParticleSystemRenderer>().maxParticleSize = 0.1f;
		// The effect container is moved to the giver's head in world space, then tweened in its
		// parent's local space to the receiver's head.
		angelEffect.transform.position = pvpGetAngelSkillPanel.transform.FindChild("skillPanel/FromStaffInfo/head").position;
		Transform toStaffHead = pvpGetAngelSkillPanel.transform.FindChild("skillPanel/ToStaffInfo/head");
		Vector3 targetPos = angelEffect.parent.InverseTransformPoint(toStaffHead.position);
		TweenPosition.Begin(angelEffect.gameObject, 0.25f, targetPos);
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(pvpGetAngelSkillPanel);
		// The receiver may have no scene role in PvP. Its staff data still holds the new halo
		// state, and only the head refresh is skipped with a logged error.
		if (sceneStaffList.ContainsKey(toStaffId))
		{
			Role role = sceneStaffList[toStaffId];
			role.LoadHeadPosObj(role);
		}
		else
		{
			Debug.LogError("场景上找不到这个员工" + toStaffId);
		}
		this.SuitSkillEndHandle();
		yield break;
	}

	/// <summary>
	/// Plays a breakout for the staff that started the suit, using the first change in the
	/// activation as its type and value. With no changes, type and addValue keep their defaults.
	/// </summary>
	public IEnumerator Skill_Support(Equip_Data.SuitActive suitActive)
	{
		Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		Role role = sceneStaffList[suitActive.startStaff];
		CreateGame_Data.BreakOutList_Read.BreakOutStaff breakOutStaff = new CreateGame_Data.BreakOutList_Read.BreakOutStaff();
		breakOutStaff.staffId = suitActive.startStaff;
		if (suitActive.changeVaule.Length > 0)
		{
			breakOutStaff.type = suitActive.changeVaule[0].type;
			breakOutStaff.addValue = suitActive.changeVaule[0].vaule;
		}
		float breakOutTime = 3f;
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1071", Resource_Type.Resource_Effect));
		// Started without waiting. The fixed wait below, 3 seconds of breakout plus 3 more, is
		// what delays the next suit skill by 6 seconds.
		base.StartCoroutine(MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().RolePlayBreakOut(role, breakOutStaff, breakOutTime, true));
		yield return new WaitForSeconds(breakOutTime + 3f);
		this.SuitSkillEndHandle();
		yield break;
	}

	/// <summary>
	/// Stores the activation and the staff, then only sends the role walking to the boss talk
	/// position with the GoToBossSuperAdd state. The panel is not opened here.
	/// </summary>
	public void Skill_SuperAdd(Equip_Data.SuitActive suitActive)
	{
		this.nowSuitActive = suitActive;
		Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		Role role = sceneStaffList[suitActive.startStaff];
		Vector3 position = MainScripts.GetScencRoot.transform.FindChild("Scene/seat/seat/talkBossPos").position;
		role.GoToPos(position, RoleActionState.GoToBossSuperAdd);
		this.incidentStaff = role.staff;
	}

	public IEnumerator Skill_SuperAddInPvp(Equip_Data.SuitActive suitActive)
	{
		this.nowSuitActive = suitActive;
		List<Role> mySceneStaffList = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().mySceneStaffList;
		// Finds the starter among this player's PvP scene roles. If none is found, the intro
		// effect and its 2 second panel are skipped, but the challenge panel still opens.
		Role role = mySceneStaffList.Find((Role item) => item.staff.m_SerialId == suitActive.startStaff);
		if (role != null)
		{
			yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadStartSkillEffect(role));
			GameObject pvpSkillPanel = MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadPvpSkillPanel(suitActive.startStaff, "超级元素增强挑战");
			UnityEngine.Object.Destroy(pvpSkillPanel, 2f);
			yield return new WaitForSeconds(2f);
		}
		// incidentStaff comes from the full staff list, so the challenge can run even for a staff
		// without a scene role.
		this.incidentStaff = MainScripts.playDataManage.company.staffList[suitActive.startStaff];
		base.StartCoroutine(this.OpenUpAbityPanel());
		yield break;
	}

	/// <summary>
	/// Builds the panel on first use: from Resources when running in the editor, otherwise from the
	/// downloaded "incidentPanel" bundle. It then shows the talk view and starts the auto-close
	/// countdown.
	/// </summary>
	public IEnumerator OpenUpAbityPanel()
	{
		if (this.superIncidentPanel == null)
		{
			if (MainScripts.isEditor)
			{
				LoadingResourceType.GetResourceLoad(out this.superIncidentPanel, "Windows/Skill/superIncidentPanel", MainScripts.GetAnchor.transform, true);
			}
			else
			{
				yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "incidentPanel", Resource_Type.Resource_Windows));
				this.superIncidentPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("incidentPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
			}
		}
		this.upAblity = this.superIncidentPanel.transform.FindChild("upAblity");
		Debug.Log("incidentStaff.staffType" + this.incidentStaff.staffType);
		this.upAblity.gameObject.SetActive(true);
		this.upAblity.FindChild("IfUpAblity/staffInfo").gameObject.SetActive(true);
		this.UpdateUpAblity();
		// UpdateUpAblity has already started the countdown. This call stops it and starts it
		// again, so only one countdown runs.
		this.UpablityAuto();
		yield break;
	}

	private void UpdateUpAblity()
	{
		// The name index is staffType minus 1 and the sprite name uses the raw staffType, so for
		// staffType 3 the label uses upAblityName[2] and the sprite is "type3".
		this.upAblity.FindChild("IfUpAblity/title2/Label").GetComponent<UILabel>().text = this.upAblityName[(int)this.incidentStaff.staffType - 1] + "增强挑战";
		this.upAblity.FindChild("IfUpAblity/title2/type").GetComponent<UISprite>().spriteName = "type" + (int)this.incidentStaff.staffType;
		Transform talkpanel = this.upAblity.FindChild("talkpanel");
		talkpanel.gameObject.SetActive(true);
		// Shows the talk view and hides the confirm view. SuperTalkButton_Event with index 0
		// switches the two views back.
		this.upAblity.FindChild("IfUpAblity").gameObject.SetActive(false);
		talkpanel.FindChild("head").GetComponent<UISprite>().spriteName = this.incidentStaff.staffTemplate.m_model;
		talkpanel.FindChild("typeIcon").GetComponent<UISprite>().spriteName = "type" + (int)this.incidentStaff.staffType;
		talkpanel.FindChild("name").GetComponent<UILabel>().text = this.incidentStaff.staffTemplate.m_name;
		// Turns on the star row for the staff's grade. The other rows keep the active state they
		// already have in the panel.
		talkpanel.FindChild("start/start" + this.incidentStaff.grade).gameObject.SetActive(true);
		Debug.Log("incidentStaff.staffType" + this.incidentStaff.staffType);
		talkpanel.FindChild("info").GetComponent<UILabel>().text = "老板，\n\n我想尝试提高游戏的[420949]" + this.upAblityName[(int)this.incidentStaff.staffType - 1] + "[-]，能让我试试吗？";
		this.UpablityAuto();
	}

	/// <summary>
	/// Index 0 accepts the talk and opens the confirm view with stats, model and cost. Any other
	/// index puts the role back and closes the panel. The auto-close timeout calls this with 1.
	/// </summary>
	public void SuperTalkButton_Event(int index)
	{
		// Stops the running countdown before any branch, so the timeout cannot fire after a manual
		// choice. Accepting starts a fresh countdown through UpablityAuto.
		base.StopCoroutine("AutoCloseBtn");
		MainScripts.musicManage.PlayButtonMusic();
		if (index == 0)
		{
			this.upAblity.FindChild("talkpanel").gameObject.SetActive(false);
			this.upAblity.FindChild("IfUpAblity").gameObject.SetActive(true);
			this.upAblity.FindChild("IfUpAblity/staffInfo").gameObject.SetActive(true);
			this.UpdateStaffInfo();
			this.UpdateStaffShow();
			this.UpablityAuto();
		}
		else
		{
			this.IncidentRoleReset();
			this.CloseIncident();
		}
	}

	/// <summary>
	/// Fills three ability rows for the staff's type and shows the challenge cost.
	/// </summary>
	private void UpdateStaffInfo()
	{
		Transform info = this.upAblity.FindChild("IfUpAblity/staffInfo/info");
		int staffTypeValue = (int)this.incidentStaff.staffType;
		for (int i = 0; i < 3; i++)
		{
			// Each staff type has a block of three StaffAbility values starting at (staffType - 1)
			// * 3. For staffType 2 the rows show abilities 3, 4 and 5.
			StaffAbility type = (StaffAbility)((staffTypeValue - 1) * 3 + i);
			info.FindChild("infoText" + i).GetComponent<UILabel>().text = Staff.GetStaffAbilityName(type);
			// Values include equipment and are requested by attribute number 1 to 3, not by the
			// StaffAbility index used for the row names.
			int staffAttributeOfNumWithEquip = this.incidentStaff.GetStaffAttributeOfNumWithEquip(i + 1);
			info.FindChild("infoNum" + i).GetComponent<UILabel>().text = staffAttributeOfNumWithEquip.ToString();
		}
		Debug.LogError("nowSuitActive.base_suit" + this.nowSuitActive.base_suit);
		int[] costArray = CommonFunction.StringToIntArray2(MainScripts.GetDataBase.Suit[this.nowSuitActive.base_suit].m_cost);
		// Cost is company level times the second number in the suit's cost string. For example,
		// level 5 with costArray[1] equal to 200 gives 5 * 200 = 1000. IfBeignSuperUpAblity and
		// playPlan compute the same figure.
		int cost = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * costArray[1];
		this.upAblity.FindChild("IfUpAblity/staffInfo/chooseIfUp/yes/cost").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(cost);
	}

	/// <summary>
	/// Shows the staff's name, title and a looping 3D model in the confirm view. A new model named
	/// "role" is added under "player" on each call.
	/// </summary>
	private void UpdateStaffShow()
	{
		string text = this.upAblityName[(int)this.incidentStaff.staffType - 1] + "增强挑战";
		Transform staffShow = this.upAblity.FindChild("IfUpAblity/staffShow");
		staffShow.FindChild("nameLabel").GetComponent<UILabel>().text = this.incidentStaff.m_Name;
		staffShow.FindChild("nameLabel").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[this.incidentStaff.grade - 1];
		staffShow.FindChild("playTitle").GetComponent<UILabel>().text = this.incidentStaff.staffTemplate.m_title;
		Transform parent = staffShow.FindChild("player");
		Debug.LogWarning("UpdateStaffShow");
		string m_model = this.incidentStaff.staffTemplate.m_model;
		// Falls back to the generic model for the staff type when the template's model is missing.
		// For staffType 3 that is "Model/Role/role3001".
		GameObject prefab = Resources.Load("Model/Role/" + m_model) as GameObject;
		if (prefab == null)
		{
			prefab = (Resources.Load("Model/Role/role" + (int)this.incidentStaff.staffType + "001") as GameObject);
		}
		GameObject roleObj = UnityEngine.Object.Instantiate<GameObject>(prefab);
		roleObj.name = "role";
		roleObj.transform.parent = parent;
		// Fixed local transform so the 3D model fits the UI panel at UI scale. ShowUpAbilty and
		// UpAbiltyPlay later find this model as "player/role".
		roleObj.transform.localScale = new Vector3(921.4665f, 921.4147f, 921.4666f);
		roleObj.transform.localPosition = new Vector3(-103.8195f, -77.60895f, -230.7031f);
		roleObj.transform.localRotation = Quaternion.Euler(2.705346f, 212.362f, 0.9502423f);
		Role role = roleObj.AddComponent<Role>();
		role.m_Animation = role.transform.GetComponent<Animation>();
		role.Play("act1004", WrapMode.Loop, 1f);
		staffShow.FindChild("nameLabel").GetComponent<UILabel>().text = this.incidentStaff.m_Name;
	}

	/// <summary>
	/// Index 0 cancels. Any other index charges the challenge: it checks the funds, sends the
	/// request with the staff's serial id, and disables the yes button's collider so the request
	/// cannot be sent twice. The result arrives later in surperChallenge_Read, which playPlan
	/// reads.
	/// </summary>
	private void IfBeignSuperUpAblity(int index)
	{
		base.StopCoroutine("AutoCloseBtn");
		if (index == 0)
		{
			this.CloseIncident();
			this.IncidentRoleReset();
		}
		else
		{
			int[] costArray = CommonFunction.StringToIntArray2(MainScripts.GetDataBase.Suit[this.nowSuitActive.base_suit].m_cost);
			int cost = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * costArray[1];
			// Funds must be at least the cost. When they are short, a message is shown and the
			// panel stays open with the yes button still usable.
			if (MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund] < cost)
			{
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("资金不足，无法提升");
				return;
			}
			Equip_Data.SurperChallenge_Write surperChallenge_Write = ClientSocketData.equip_Data.surperChallenge_Write;
			surperChallenge_Write.s_id = this.incidentStaff.m_SerialId;
			surperChallenge_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
			this.upAblity.FindChild("IfUpAblity/staffInfo/chooseIfUp/yes").GetComponent<UnityEngine.BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// Handles the challenge reply. It records the cost first, then closes on result 3, treats
	/// result 0 as success, and shows the progress bar for any other result.
	/// </summary>
	public void playPlan()
	{
		int[] costArray = CommonFunction.StringToIntArray2(MainScripts.GetDataBase.Suit[this.nowSuitActive.base_suit].m_cost);
		int cost = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * costArray[1];
		// The cost is passed on before the result check, so it is recorded even when result 3
		// closes the challenge.
		MainScripts.GetAnchor.GetComponent<ResultSalesHandle>().SetAddYanfaCost(cost);
		Equip_Data.SurperChallenge_Read surperChallenge_Read = ClientSocketData.equip_Data.surperChallenge_Read;
		if (surperChallenge_Read.result == 3)
		{
			this.IncidentRoleReset();
			this.CloseIncident();
			return;
		}
		Incident_Data.SureIncident_Read sureIncident_Read = ClientSocketData.incidentData.sureIncident_Read;
		Debug.Log("sureIncident_Read.m_result" + sureIncident_Read.m_result);
		// Only result 0 counts as success. Every other result, except 3 which returned above, is a
		// failure.
		this.ifSuccess = ((surperChallenge_Read.result != 0) ? false : true);
		Debug.Log("ifSuccess" + this.ifSuccess);
		this.upAblity.FindChild("IfUpAblity/staffInfo").gameObject.SetActive(false);
		this.upAblity.FindChild("IfUpAblity/planPanel").gameObject.SetActive(true);
		MainScripts.musicManage.PlaySingleMusic("music1024");
		float planpan = 0f;
		if (this.ifSuccess)
		{
			planpan = 1f;
		}
		else
		{
			// A failure fills the bar to a random 60 to 85 percent before showing the failure
			// effect. Success fills it completely.
			planpan = UnityEngine.Random.Range(0.6f, 0.85f);
		}
		base.StartCoroutine(this.playPlanShow(this.ifSuccess, planpan));
		Debug.Log("ifSuccess" + this.ifSuccess);
	}

	/// <summary>
	/// Grows the bar in fixed steps every 0.02 seconds and snaps it to its final width, then shows
	/// the success or failure effect.
	/// </summary>
	private IEnumerator playPlanShow(bool ifSuccess, float planpan)
	{
		UISprite panSprite = this.upAblity.FindChild("IfUpAblity/planPanel/Foreground").GetComponent<UISprite>();
		panSprite.width = 0;
		float waitTime = 0.02f;
		bool moveFlag = true;
		float movePan = 0.02f;
		int maxWidth = 383;
		while (moveFlag)
		{
			// Each step is (int)(0.02 * 383) = 7 pixels. When 7.66 pixels or less remain, the
			// width snaps to the target. For planpan 0.7 the target is (int)268.1 = 268.
			if ((float)maxWidth * planpan - (float)panSprite.width <= movePan * (float)maxWidth)
			{
				panSprite.width = (int)((float)maxWidth * planpan);
				moveFlag = false;
				Debug.Log("jiesu");
				break;
			}
			panSprite.width += (int)(movePan * (float)maxWidth);
			yield return new WaitForSeconds(waitTime);
		}
		Transform resultEffect = this.upAblity.FindChild("IfUpAblity/planPanel/resultEffect");
		if (ifSuccess)
		{
			yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1045_01", Resource_Type.Resource_Effect));
			GameObject effect1045_01 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1045_01", resultEffect, Resource_Type.Resource_Effect, true);
			// The EffectHandle on the result effect is disabled here, unlike the other effects
			// that are set to destroy themselves.
			effect1045_01.GetComponent<EffectHandle>().enabled = false;
			// Invoke calls the method by name, so renaming ShowUpAbilty breaks this call without a
			// compile error.
			base.Invoke("ShowUpAbilty", 1.5f);
		}
		else
		{
			yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1045_02", Resource_Type.Resource_Effect));
			GameObject effect1045_02 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1045_02", resultEffect, Resource_Type.Resource_Effect, true);
			effect1045_02.GetComponent<EffectHandle>().enabled = false;
			yield return new WaitForSeconds(1.5f);
			// On failure the exit button becomes usable after 1.5 seconds and a new countdown
			// starts.
			this.upAblity.FindChild("IfUpAblity/ExitButton").GetComponent<UnityEngine.BoxCollider>().enabled = true;
			this.upAblity.FindChild("IfUpAblity/ExitButton").gameObject.SetActive(true);
			this.UpablityAuto();
		}
		yield break;
	}

	/// <summary>
	/// Switches from the progress bar to the gain display, starts the breakout effect and the
	/// model's act1006 loop, then starts the count-up. It reads the first entry of changeVaule, so
	/// the reply must contain at least one change.
	/// </summary>
	private void ShowUpAbilty()
	{
		this.upAblity.FindChild("IfUpAblity/playshow").gameObject.SetActive(true);
		this.upAblity.FindChild("IfUpAblity/planPanel").gameObject.SetActive(false);
		Transform staffShow = this.upAblity.FindChild("IfUpAblity/staffShow");
		Transform effectPartner = staffShow.FindChild("player/breakOut");
		base.StartCoroutine(this.LoadBreakOutEffect(effectPartner));
		staffShow.FindChild("player/role").GetComponent<Role>().Play("act1006", WrapMode.Loop, 1f);
		this.addAbiltyVaule = ClientSocketData.equip_Data.surperChallenge_Read.changeVaule[0].vaule;
		// Gain sprites are named "up" plus staffType minus 1. For staffType 2 that is "up1".
		string spriteName = "up" + ((int)this.incidentStaff.staffType - 1);
		this.upAblity.FindChild("IfUpAblity/playshow/icon").GetComponent<UISprite>().spriteName = spriteName;
		this.upAblity.FindChild("IfUpAblity/iconpos").gameObject.SetActive(true);
		this.upAblity.FindChild("IfUpAblity/iconpos").GetComponent<UISprite>().spriteName = spriteName;
		base.StartCoroutine(this.UpAbiltyPlay(this.addAbiltyVaule));
	}

	private IEnumerator LoadBreakOutEffect(Transform effectPartner)
	{
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1073", Resource_Type.Resource_Effect));
		MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1073", effectPartner, Resource_Type.Resource_Effect, true);
		yield break;
	}

	/// <summary>
	/// Counts the gain up over about SHOWTIME seconds by starting one flying icon per step. It then
	/// ends the breakout, flies a summary icon to the top bar slot for the staff type and adds the
	/// gain to that slot.
	/// </summary>
	private IEnumerator UpAbiltyPlay(int playVaule)
	{
		this.addAbiltyPan = 0f;
		MainScripts.musicManage.LowerBackVolume(true);
		MainScripts.musicManage.PlaySingleMusic(eMusicState.music1031);
		Transform iconpos = this.upAblity.FindChild("IfUpAblity/iconpos");
		iconpos.gameObject.SetActive(true);
		Transform playshow = this.upAblity.FindChild("IfUpAblity/playshow");
		// Steps are spread over 5 seconds but never shorter than 0.1 seconds. A gain of 20 gives
		// 0.25 seconds and 20 steps of 1. A gain of 100 gives 0.05, clamped to 0.1, so 50 steps of
		// 2.
		float eachTime = this.SHOWTIME / (float)playVaule;
		Debug.Log("eachTime" + eachTime);
		if (eachTime < 0.1f)
		{
			eachTime = 0.1f;
		}
		Debug.Log("eachTime" + eachTime);
		// For a gain of 0, eachTime is infinite, addVauleEach is NaN, and the loop below does not
		// run. The routine goes straight to the closing animation.
		int addTimes = (int)(this.SHOWTIME / eachTime);
		float addVauleEach = (float)playVaule / (float)addTimes;
		Debug.Log("addVauleEach" + addVauleEach);
		int count = 0;
		float time = Time.time;
		float addpan = 0f;
		// Each icon routine runs for about 1.6 seconds on its own, so several of them overlap.
		// Their additions reach addAbiltyPan after this loop's timing, not in step with it.
		while (addpan < (float)playVaule)
		{
			count++;
			addpan += addVauleEach;
			base.StartCoroutine(this.UpAbiltyPlayItem(addVauleEach, playVaule));
			yield return new WaitForSeconds(eachTime);
		}
		Debug.LogError("cout" + count);
		Debug.LogError("time" + (Time.time - time));
		// The 1.4 second wait lets the last icons land before the breakout effect is removed.
		yield return new WaitForSeconds(1.4f);
		Transform staffShow = this.upAblity.FindChild("IfUpAblity/staffShow");
		Transform breakOutEffect = staffShow.FindChild("player/breakOut");
		UnityEngine.Object.Destroy(breakOutEffect.gameObject);
		staffShow.FindChild("player/role").GetComponent<Role>().Play("act1007", WrapMode.Loop, 1f);
		yield return new WaitForSeconds(0.5f);
		Transform iconFly = this.upAblity.FindChild("IfUpAblity/iconFly");
		iconFly.gameObject.SetActive(true);
		string spriteName = "up" + ((int)this.incidentStaff.staffType - 1);
		iconFly.GetComponent<UISprite>().spriteName = spriteName;
		iconFly.FindChild("Label").GetComponent<UILabel>().text = "+" + this.addAbiltyVaule;
		// The icon is moved under "IfUpAblity" so that converting the slot's world position with
		// InverseTransformPoint gives a target for the tween in that space.
		iconFly.parent = this.upAblity.FindChild("IfUpAblity");
		Transform target = null;
		// The four handled staff types map to the first three value slots and to slot 4. In PvP
		// the slots are found under the first player's area of the PvP top bar.
		if (CommonFunction.MakeGameType() == 2)
		{
			Transform m_pvpMakeGameTopBar = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar.transform;
			switch (this.incidentStaff.staffType)
			{
			case StaffType.Designer:
				target = m_pvpMakeGameTopBar.FindChild("vs_bg/player0/Value0");
				break;
			case StaffType.Artist:
				target = m_pvpMakeGameTopBar.FindChild("vs_bg/player0/Value1");
				break;
			case StaffType.Programmer:
				target = m_pvpMakeGameTopBar.FindChild("vs_bg/player0/Value2");
				break;
			case StaffType.Market:
				target = m_pvpMakeGameTopBar.FindChild("vs_bg/player0/Value4");
				break;
			}
		}
		else
		{
			Transform m_MakeGameTopBar = MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().m_makeGameTopBar.transform;
			switch (this.incidentStaff.staffType)
			{
			case StaffType.Designer:
				target = m_MakeGameTopBar.FindChild("AllValue0");
				break;
			case StaffType.Artist:
				target = m_MakeGameTopBar.FindChild("AllValue1");
				break;
			case StaffType.Programmer:
				target = m_MakeGameTopBar.FindChild("AllValue2");
				break;
			case StaffType.Market:
				target = m_MakeGameTopBar.FindChild("AllValue4");
				break;
			}
		}
		Vector3 movePos = iconFly.InverseTransformPoint(target.position);
		TweenPosition.Begin(iconFly.gameObject, 1f, movePos);
		yield return new WaitForSeconds(1f);
		// The exit button becomes usable only after the icon has landed. A new countdown starts
		// with it.
		this.upAblity.FindChild("IfUpAblity/ExitButton").GetComponent<UnityEngine.BoxCollider>().enabled = true;
		this.upAblity.FindChild("IfUpAblity/ExitButton").gameObject.SetActive(true);
		this.UpablityAuto();
		if (iconFly != null)
		{
			iconFly.gameObject.SetActive(false);
		}
		// The top bar index is staffType minus 2, while the gain is the value from the server
		// reply.
		if (CommonFunction.MakeGameType() == 2)
		{
			MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue((int)this.incidentStaff.staffType - 2, this.addAbiltyVaule, true);
		}
		else
		{
			MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue((int)this.incidentStaff.staffType - 2, this.addAbiltyVaule, true);
		}
		MainScripts.musicManage.LowerBackVolume(false);
		yield break;
	}

	/// <summary>
	/// Animates one icon up and down into the counter, then adds this step to the shared total,
	/// updates the label and bounces the counter icon.
	/// </summary>
	private IEnumerator UpAbiltyPlayItem(float addVauleEach, int endVaule)
	{
		Transform playshow = this.upAblity.FindChild("IfUpAblity/playshow");
		GameObject iconItem = playshow.FindChild("icon").gameObject;
		GameObject icon = UnityEngine.Object.Instantiate<GameObject>(iconItem);
		icon.transform.localPosition = new Vector3(-107f, 57f, 0f);
		icon.transform.parent = iconItem.transform.parent;
		icon.transform.localScale = new Vector3(1f, 1f, 1f);
		TweenPosition tp = icon.GetComponent<TweenPosition>();
		// The icon first rises along one column, then jumps to a second column and falls onto the
		// counter position at (86, -30).
		tp.from = new Vector3(-227f, 57f, 0f);
		tp.to = new Vector3(-227f, 141f, 0f);
		tp.duration = 0.4f;
		tp.Play(true);
		yield return new WaitForSeconds(0.4f);
		icon.transform.localPosition = new Vector3(86f, 141f, 0f);
		tp.ResetToBeginning();
		tp.from = new Vector3(86f, 141f, 0f);
		tp.to = new Vector3(86f, -30f, 0f);
		tp.duration = 1f;
		tp.enabled = true;
		tp.Play(true);
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(icon);
		// Clamped so that float accumulation cannot show more than the target. With a step of 2
		// and a target of 100 the label goes 2, 4, ..., 100.
		this.addAbiltyPan += addVauleEach;
		if (this.addAbiltyPan > (float)endVaule)
		{
			this.addAbiltyPan = (float)endVaule;
		}
		playshow.FindChild("numLabel").GetComponent<UILabel>().text = ((int)this.addAbiltyPan).ToString();
		Transform iconpos = this.upAblity.FindChild("IfUpAblity/iconpos");
		TweenPosition component = iconpos.GetComponent<TweenPosition>();
		iconpos.localPosition = new Vector3(86f, -30f, 0f);
		component.ResetToBeginning();
		component.duration = 0.1f;
		component.Play(true);
		yield return new WaitForSeconds(0.1f);
		// Short two-frame bounce: down 5 units for 0.1 seconds, then back to rest.
		iconpos.localPosition = new Vector3(86f, -35f, 0f);
		component.Play(false);
		yield return new WaitForSeconds(0.1f);
		iconpos.localPosition = new Vector3(86f, -30f, 0f);
		yield break;
	}

	/// <summary>
	/// Returns from the result view to the talk view with a closing line that depends on ifSuccess.
	/// </summary>
	private void SuperExitButton_Event()
	{
		MainScripts.musicManage.PlayButtonMusic();
		this.upAblity.FindChild("IfUpAblity").gameObject.SetActive(false);
		Transform talkpanel = this.upAblity.FindChild("talkpanel");
		talkpanel.gameObject.SetActive(true);
		// Sets the talk button's index to 1, the value that SuperTalkButton_Event treats as close
		// rather than accept.
		talkpanel.FindChild("Button").GetComponent<UIGameButtonMessage>().index = 1;
		if (this.ifSuccess)
		{
			talkpanel.FindChild("info").GetComponent<UILabel>().text = "游戏的" + this.upAblityName[(int)this.incidentStaff.staffType - 1] + "增加了，总算没有辜负你的信任，我现在已经开始期待这个游戏的最终表现了。";
		}
		else
		{
			talkpanel.FindChild("info").GetComponent<UILabel>().text = "之前估算的过于乐观了，导致这次挑战失败，但请放心，挑战不成功也不会对正在制作的游戏产生负面影响。";
		}
	}

	/// <summary>
	/// Calls MakeGameSpeenUpHandle in every mode. Only outside PvP is the staff's scene role then
	/// walked back to its start position.
	/// </summary>
	private void IncidentRoleReset()
	{
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().MakeGameSpeenUpHandle();
		if (CommonFunction.MakeGameType() == 2)
		{
			return;
		}
		Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		// Outside PvP the staff must have a scene role, otherwise the dictionary lookup throws.
		Role role = sceneStaffList[this.incidentStaff.m_SerialId];
		role.GoToPos(role.m_initialPos, RoleActionState.ReturnToBossIncidentBySupper);
	}

	/// <summary>
	/// Stops the countdown and destroys the panel. Clearing the field makes the next
	/// OpenUpAbityPanel build a new panel. The suit skill sequence goes on half a second later.
	/// </summary>
	private void CloseIncident()
	{
		base.StopCoroutine("AutoCloseBtn");
		LoadingResourceType.DestoryObject(this.superIncidentPanel);
		this.superIncidentPanel = null;
		base.Invoke("SuitSkillEndHandle", 0.5f);
	}

	/// <summary>
	/// Auto-close applies only when the game type equals CHAM_STYLE. Otherwise the panel waits for
	/// the player.
	/// </summary>
	private void UpablityAuto()
	{
		if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType != ConfigurationChange.CHAM_STYLE)
		{
			return;
		}
		// The countdown is started and stopped by its method name. Only coroutines started with
		// that string form can be stopped by StopCoroutine with the name, so both calls must keep
		// using it.
		base.StopCoroutine("AutoCloseBtn");
		this.autoHandle = new StaffSkillHandle.AutoHandle(this.TalkButton_Event1);
		this.autoLabel = this.upAblity.FindChild("tips");
		this.autoLabel.gameObject.SetActive(true);
		// With a start of 20 and the loop running while the value is 0 or more, the label shows 20
		// down to 0. The handler runs after about 21 seconds.
		this.autoScene = 20;
		base.StartCoroutine("AutoCloseBtn");
	}

	private void TalkButton_Event1()
	{
		this.SuperTalkButton_Event(1);
	}

	/// <summary>
	/// Styles the tip label, then counts down once per second and finally calls autoHandle, which
	/// closes the challenge.
	/// </summary>
	private IEnumerator AutoCloseBtn()
	{
		UILabel uiLable = this.autoLabel.GetComponent<UILabel>();
		uiLable.effectStyle = UILabel.Effect.Outline;
		uiLable.effectColor = CommonFunction.SetColor(255, 252, 190);
		uiLable.color = CommonFunction.SetColor(146, 38, 178);
		while (this.autoScene >= 0)
		{
			// If the label has been destroyed and ifAuto is false, the routine ends without
			// calling the handler.
			if (!(uiLable == null) || this.ifAuto)
			{
				uiLable.text = "自动关闭(" + this.autoScene + "s)";
				this.autoScene--;
				yield return new WaitForSeconds(1f);
				continue;
			}
			yield break;
		}
		this.autoHandle();
		yield break;
	}

	/// <summary>
	/// Overtime in scene play. It counts the scene's designers, artists and programmers, shows the
	/// boss's skill panel for 1 second, then gives each such staff a breakout worth 10 percent of
	/// the recorded value for its type split among staff of that type. Finally it resumes the
	/// game-making timer.
	/// </summary>
	public IEnumerator Skill_OT()
	{
		int[] recordMakeGameVaule = MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().recordMakeGameVaule;
		Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		int[] staffTypeNum = new int[3];
		int bossid = 0;
		foreach (Role role in sceneStaffList.Values)
		{
			if (role.staff.staffType == StaffType.Boss)
			{
				// If several scene roles are bosses, the last one in enumeration order is used for
				// the panel. With none, the id stays 0.
				bossid = role.staff.m_SerialId;
			}
			if (role.staff.staffType == StaffType.Designer)
			{
				staffTypeNum[0]++;
			}
			else if (role.staff.staffType == StaffType.Artist)
			{
				staffTypeNum[1]++;
			}
			else if (role.staff.staffType == StaffType.Programmer)
			{
				staffTypeNum[2]++;
			}
		}
		GameObject pvpSkillPanel = MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadPvpSkillPanel(bossid, "强制加班");
		yield return new WaitForSeconds(1f);
		MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().ClosePvpSkillPanel(pvpSkillPanel);
		int[] addVaule = new int[3];
		for (int i = 0; i < 3; i++)
		{
			// A type with no staff gets 0, which avoids dividing by zero. With a recorded value of
			// 200 and 2 designers, each designer gets (int)(200 * 0.1 / 2) = 10.
			addVaule[i] = ((staffTypeNum[i] > 0) ? ((int)((float)recordMakeGameVaule[i] * 0.1f / (float)staffTypeNum[i])) : 0);
			Debug.LogError(addVaule[i]);
			Debug.LogError("staffTypeNum" + staffTypeNum[i]);
			Debug.LogError("recordMakeGameVaule" + recordMakeGameVaule[i]);
		}
		float breakOutTime = 3f;
		foreach (Role role in sceneStaffList.Values)
		{
			// Bosses and market staff get no breakout. The breakout type is staffType minus 1.
			if (role.staff.staffType != StaffType.Boss && role.staff.staffType != StaffType.Market)
			{
				CreateGame_Data.BreakOutList_Read.BreakOutStaff breakOutStaff = new CreateGame_Data.BreakOutList_Read.BreakOutStaff();
				breakOutStaff.staffId = role.staff.m_SerialId;
				breakOutStaff.type = (byte)((int)role.staff.staffType - 1);
				int addValue = 0;
				switch (role.staff.staffType)
				{
				case StaffType.Designer:
					addValue = addVaule[0];
					break;
				case StaffType.Artist:
					addValue = addVaule[1];
					break;
				case StaffType.Programmer:
					addValue = addVaule[2];
					break;
				}
				breakOutStaff.addValue = addValue;
				// The download is awaited inside the loop, so each breakout starts only after the
				// bundle call returns. The breakouts themselves are not awaited and run together.
				yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1008", Resource_Type.Resource_Effect));
				base.StartCoroutine(MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().RolePlayBreakOut(role, breakOutStaff, breakOutTime, false));
			}
		}
		// The fixed 6 second wait is what keeps the timer stopped until the breakouts have played.
		yield return new WaitForSeconds(breakOutTime + 3f);
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
		yield break;
	}

	/// <summary>
	/// PvP overtime. It shows the boss's panel, sends three particles to the first player's first
	/// three value slots and adds a flat 10 percent of each recorded value, then closes the panel
	/// and resumes the timer.
	/// </summary>
	public IEnumerator PVPSkill_OT()
	{
		GameObject upAblity = Resources.Load("Windows/Skill/upAblity") as GameObject;
		int[] recordMakeGameVauleList = MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().recordMakeGameVaule;
		Dictionary<int, Staff> staffList = MainScripts.playDataManage.company.staffList;
		int[] staffTypeNum = new int[3];
		int bossid = 0;
		// Takes the first boss found in the full staff list, then stops looking.
		foreach (Staff staff in staffList.Values)
		{
			if (staff.staffType == StaffType.Boss)
			{
				bossid = staff.m_SerialId;
				break;
			}
		}
		GameObject pvpSkillPanel = MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadPvpSkillPanel(bossid, "强制加班");
		yield return new WaitForSeconds(1.5f);
		yield return base.StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1070_1_2", Resource_Type.Resource_Effect));
		GameObject effect1070_3 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
		GameObject effect1070_4 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
		GameObject effect1070_5 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
		effect1070_3.GetComponent<EffectHandle>().Auto_Destroy = true;
		effect1070_4.GetComponent<EffectHandle>().Auto_Destroy = true;
		effect1070_5.GetComponent<EffectHandle>().Auto_Destroy = true;
		// If the PvP top bar is gone, the panel is closed and the timer resumed without any gain,
		// and the particles just made are left to destroy themselves.
		if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar == null)
		{
			MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().ClosePvpSkillPanel(pvpSkillPanel);
			MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
			yield break;
		}
		Transform m_pvpMakeGameTopBar = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar.transform;
		Transform Value0 = m_pvpMakeGameTopBar.FindChild("vs_bg/player0/Value0");
		Transform Value1 = m_pvpMakeGameTopBar.FindChild("vs_bg/player0/Value1");
		Transform Value2 = m_pvpMakeGameTopBar.FindChild("vs_bg/player0/Value2");
		Vector3 uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value0.position);
		TweenPosition.Begin(effect1070_3, 0.3f, uiScreen_WorldPos);
		uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value1.position);
		TweenPosition.Begin(effect1070_4, 0.3f, uiScreen_WorldPos);
		uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value2.position);
		TweenPosition.Begin(effect1070_5, 0.3f, uiScreen_WorldPos);
		yield return new WaitForSeconds(0.3f);
		// The gain popups come from PvpSkillHandle.LoadUpAblity, not this class's own method. A
		// recorded value of 250 gives (int)(250 * 0.1) = 25.
		MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, Value0, (int)((float)recordMakeGameVauleList[0] * 0.1f));
		MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, Value1, (int)((float)recordMakeGameVauleList[1] * 0.1f));
		MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, Value2, (int)((float)recordMakeGameVauleList[2] * 0.1f));
		MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(0, (int)((float)recordMakeGameVauleList[0] * 0.1f), true);
		MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(1, (int)((float)recordMakeGameVauleList[1] * 0.1f), true);
		MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(2, (int)((float)recordMakeGameVauleList[2] * 0.1f), true);
		yield return new WaitForSeconds(0.5f);
		MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().ClosePvpSkillPanel(pvpSkillPanel);
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
		yield break;
	}

	/// <summary>
	/// Handing back to SuitSkillHandle.SuitSkillEvent lets the suit skill sequence continue. The
	/// buff, support and challenge routines all end here, the challenge through CloseIncident's
	/// delayed call.
	/// </summary>
	public void SuitSkillEndHandle()
	{
		base.StartCoroutine(MainScripts.GetAnchor.GetComponent<SuitSkillHandle>().SuitSkillEvent());
	}

	/// <summary>
	/// Signature of the countdown callback stored in autoHandle.
	/// </summary>
	public delegate void AutoHandle();
}
