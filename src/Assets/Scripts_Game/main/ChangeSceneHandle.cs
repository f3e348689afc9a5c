/*
 * Runs the company office scene. It asks the server to move to the next scene, then loads that
 * scene's seats, camera and seat UI, and shows each seat's lock, purchase or staff state. Seat
 * state comes from two places: the cached server seat list in ClientSocketData and the place
 * table, both keyed by the 1-based position taken from seatLockName. LoadScene must run first,
 * because it sets Sence, UISence and uiSenceList, which UpdateAllUISence, UpdateSeatAlph and the
 * staff display all read. A purchase goes from OpenBuySeat to SureBuySeat, which sends the
 * request. BuyHandle takes the reply, plays the unlock effect and refreshes every seat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeSceneHandle : MonoBehaviour {

		private GameObject UISence;

		private float[] SceneCameraSize = {27.29f, 32.9f, 33.1f} ;

		/// <summary>
		/// Camera local positions chosen by UpdateCamera. Index 0 is used below the level of place
		/// entry 4, and index 1 at or above it.
		/// </summary>
		private Vector3[] SceneCameraPos ={ 
				new Vector3(-158.3656f,129.6901f,140.0956f),
				new Vector3(-201.6329f,150.9949f,162.3267f),
				new Vector3(-83.5f,49.20002f,64.90002f)
		};
		
		/// <summary>
		/// Rotations paired by index with SceneCameraPos and applied with them in UpdateCamera.
		/// </summary>
		private Vector3[] SceneCameraRotate ={ 
				new Vector3(33.68958f,134.8542f,1.034317f),
				new Vector3(33.68958f,134.8542f,1.034317f),
				new Vector3(29.99997f,131.1f,0.3000771f)
		};

		private int[] unlockArray;

		/// <summary>
		/// Seat names in "type_pos" form. A seat's 1-based position is its index plus one, so "4_2"
		/// is position 3. That position is used in server seat lists, purchase requests and place
		/// lookups. The order must match uiSenceList as filled by LoadUIsenceObj.
		/// </summary>
		private string[] seatLockName={"2_2","3_2","4_2","5_2","2_3","3_3","4_3","5_3"};
		/// <summary>
		/// Scene object that holds the desk, seat and deskLink meshes. LoadScene finds it, and
		/// UpdateSeatAlph and UnlockSeatHandle need it.
		/// </summary>
		private GameObject Sence;
		/// <summary>
		/// The eight seat UI objects in seatLockName order, built once together with UISence.
		/// </summary>
		private List<GameObject> uiSenceList;

		private string SHARDER_CUTOUT="Unlit/Transparent Cutout";
		private string SHARDER_LOCK ="Custom/Transparent Colored";
		/// <summary>
		/// 1-based position picked in OpenBuySeat and sent by SureBuySeat.
		/// </summary>
		private byte buyPos;
		private GameObject ButSeat;

		/// <summary>
		/// Cost shown by the last OpenBuySeat, reported by BuyHandle after a successful purchase.
		/// </summary>
		private int useZijin;

		//任务id，表示引导里面下属相关的任务
		//这些任务接取的时候不需要切换场景
		private int REMOVAL_FIRSTTASLID = 1000011;



		// Use this for initialization
		void Start () {
				unlockArray=new int[3]{1,2,3};
		}

		/// <summary>
		/// open close change scene view
		/// </summary>

		public void SendChangeScene(){
				// Requests the scene after the current one. The switch itself happens only when
				// the reply reaches ChangeScene_Handle.
				int curScencId=MainScripts.playDataManage.company.companyInfo.m_CompanySceneId;
				curScencId++;
				ClientSocketData.companyData.changeScene_Write.sceneId=(short)curScencId;
				ClientSocketData.companyData.changeScene_Write.send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		}

		/// <summary>
		/// 接收开始切换场景信息
		/// </summary>
		public void ChangeScene_Handle(){
				// Any nonzero result leaves the stored scene and the view unchanged.
				if (ClientSocketData.companyData.changeScene_Read.result!=0) {
						return;
				}
				int sceneId=ClientSocketData.companyData.changeScene_Read.sceneId;
				//保存场景
				MainScripts.playDataManage.company.companyInfo.m_CompanySceneId=sceneId;
				//播放切换场景动画
				string m_CompanyScene=string.Empty;
				// Maps the server scene id to a scene name. Ids other than 1, 2 and 3 leave the
				// name empty.
				switch (sceneId) {
				case 1:
						m_CompanyScene="1002";
						break;
				case 2:
						m_CompanyScene="1001";
						break;
				case 3:
						m_CompanyScene="1003";
						break;
				}
				// The transition runs as a coroutine, while the change button is hidden right
				// away.
				StartCoroutine(ChangeScenePlay(sceneId,m_CompanyScene));
				Transform trans=MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
				Transform changeBtn=trans.FindChild("Right-Btns/changeSceneBtn");
				changeBtn.gameObject.SetActive(false);
		}

		/// <summary>
		/// The effect and LoadScene are started without waiting for them. The six-second pause
		/// comes before staff are brought into the scene.
		/// </summary>
		private IEnumerator ChangeScenePlay(int sceneId,string m_CompanyScene){
				//load effect1046
				StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1046",MainScripts.GetAnchor.transform,true,true,false));
				//加载场景
				StartCoroutine(LoadScene(m_CompanyScene,sceneId));
				yield return new WaitForSeconds(6);
				//加载全部下属
				StartCoroutine(MainScripts.playDataManage.company.AllStaffEnterScene());
		}

		/// <summary>
		/// 加载场景处理
		/// </summary>
		public IEnumerator LoadSceneHandle(){
				Company company=MainScripts.playDataManage.company;
				// Waits until LoadScene finishes, including its one-second delay and the
				// pathfinding rescan.
				yield return StartCoroutine(LoadScene(company.companyInfo.m_CompanyScene,company.companyInfo.m_CompanySceneId));
		}



		/// <summary>
		/// SceneBg and the scene camera are always kept opposite: enabling the camera hides the
		/// background, and disabling it shows the background.
		/// </summary>
		public void SetSceneCameraEnable(bool isEnable){
				GameObject bg=MainScripts.GetAnchor.transform.FindChild("SceneBg").gameObject;
				bg.SetActive(!isEnable);
				Camera sceneCamera=MainScripts.GetScencRoot.transform.FindChild("SceneCamera").GetComponent<Camera>();
				sceneCamera.enabled=isEnable;
		}

		/// <summary>
		/// Loads the scene and ui ..
		/// </summary>
		/// <returns>The scene.</returns>
		public IEnumerator LoadScene(string scene,int sceneId){

				// Resets the scene rotation, replaces the seat object and sets the camera for the
				// company level. It builds the seat UI on first use, then rescans pathfinding one
				// second later.
				Sence=GameObject.Find("SceneRoot/Scene/scene/sence");
				SetSceneCameraEnable(true);
				Transform senceParent=MainScripts.GetScencRoot.transform.FindChild("Scene/scene");
				Sence.transform.localEulerAngles=Vector3.zero;
				
				GameObject seatObj = (GameObject)Resources.Load("sceneObj/seat");
				GameObject seatItem=Instantiate(seatObj) as GameObject;
				Transform seatParent=MainScripts.GetScencRoot.transform.FindChild("Scene/seat");
				//先删除老的
				foreach (Transform tran in seatParent.transform) {
						Destroy(tran.gameObject);
				}
				seatItem.transform.parent=seatParent;
				seatItem.name="seat";
				
				UpdateCamera();

				// The seat UI and uiSenceList are built only while UISence is null; later calls
				// reuse them.
				if(UISence==null){
						GameObject UiSenceObj = (GameObject)Resources.Load("sceneObj/senceUI");
						Transform UiSenceParent=MainScripts.GetScencRoot.transform.FindChild("Scene");
						UISence=Instantiate(UiSenceObj) as GameObject;
						UISence.transform.parent=UiSenceParent;
						LoadUIsenceObj();
				}

				// The pathfinding rescan runs one second after the seat object is placed.
				yield return new WaitForSeconds(1);
				UpdateChangeScan();

				yield break;
		}

		private void UpdateCamera(){
				Transform playCamera=MainScripts.GetScencRoot.transform.FindChild("SceneCamera");
				int curLv=MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
				byte key=5;
				byte lenId=0;
				// Checks place entry 4 (key 5 minus 1). A company at level 10 against a required 8
				// gets camera index 1; a lower level gets index 0.
				if (curLv>=MainScripts.GetDataBase.place[key-1].m_lv) {
						lenId=1;
				}
				playCamera.localPosition=SceneCameraPos[lenId];
				playCamera.localEulerAngles=SceneCameraRotate[lenId];
		}

		/// <summary>
		/// load ui obj
		/// </summary>
		private void LoadUIsenceObj(){
				// Collects uiseat2_2 to uiseat5_2, then uiseat2_3 to uiseat5_3, matching
				// seatLockName so index i means the same seat in both.
				uiSenceList=new List<GameObject>();
				for (int i=2; i<6; i++) {
						GameObject uiseat=UISence.transform.Find("uiseat"+i+"_2").gameObject;
						uiSenceList.Add(uiseat);
				}
				for (int i=2; i<6; i++) {
						GameObject uiseat=UISence.transform.Find("uiseat"+i+"_3").gameObject;
						uiSenceList.Add(uiseat);
				}
		}

	/// <summary>
	/// Updates all ui sence.
	/// </summary>
		public void UpdateAllUISence(){
				int curLv=MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;

				//寻找未来下一个解锁的位置
				int nextId = 100;
				// nextId becomes the id of the first place entry, in enumeration order, whose
				// level is above the company level. It stays 100 when there is none, so no seat is
				// level-locked.
				foreach (BasePlaceTemplate temp in MainScripts.GetDataBase.place.Values) {
						int lv=temp.m_lv;
						if (lv>curLv) {
								nextId=temp.m_Id;
								break;
						}
				}
				
				for (int i=0; i<8; i++) {
						string seatStr=seatLockName[i];

						Transform buyUi=UISence.transform.FindChild("unlockBtn/unlock"+seatLockName[i]);
						// Seats from index nextId-1 onward are level-locked. With nextId 4,
						// indices 3 to 7 show the lock with the level from place[i+1], and their
						// buy buttons are hidden.
						if ((i)>=(nextId-1)) {
								uiSenceList[i].gameObject.SetActive(true);
								uiSenceList[i].transform.FindChild("lock").gameObject.SetActive(true);
								uiSenceList[i].transform.FindChild("staffInfo").gameObject.SetActive(false);
								uiSenceList[i].transform.FindChild("lock/Label").GetComponent<UILabel>().text=MainScripts.GetDataBase.place[i+1].m_lv+"级开启";
								buyUi.gameObject.SetActive(false);
								continue;
						}
						//判断该位置是否解锁
						bool isUnlock=false;
						// A seat counts as unlocked only if the server seat list has an entry for
						// its position with state 1. A missing entry means locked.
						Company_Data.ChangeSeatList_Read seatlock=ClientSocketData.companyData.changeSeatList_Read;
						foreach (Company_Data.SeatType seattype in seatlock.seatTypeArray) {
								if(seattype.pos==(i+1)){
										if (seattype.state==1) {
												isUnlock=true;
										}
										break;
								}
						}

						// Unlocked seats hide the lock and the buy button but leave staffInfo as
						// it is. Reachable seats that are not yet bought hide staff info and show
						// the buy button.
						if (isUnlock) {
								UpdateSeatAlph(seatStr,false);
								uiSenceList[i].transform.FindChild("lock").gameObject.SetActive(false);
								buyUi.gameObject.SetActive(false);
						}else{
								UpdateSeatAlph(seatStr,true);
								uiSenceList[i].transform.FindChild("lock").gameObject.SetActive(false);
								uiSenceList[i].transform.FindChild("staffInfo").gameObject.SetActive(false);
								buyUi.gameObject.SetActive(true);
						}
				}
				UpdateCamera();
		}


		/// <summary>
		/// Updates the seat alph.
		/// </summary>
		/// <param name="seatName">Seat name.</param>
		private void UpdateSeatAlph(string seatName,bool isLock){
				string shaderStr=string.Empty;
				if (isLock) {
						shaderStr=SHARDER_LOCK;
						
				}else{
						shaderStr=SHARDER_CUTOUT;
				}

				// Scene parts are named with the seat name as a suffix, for example desk3_2 and
				// seat3_2.
				Transform desk=Sence.transform.FindChild("desk"+seatName);
				if(desk.gameObject.GetComponent<Renderer>().material.shader.name!=shaderStr)
				{
						desk.gameObject.GetComponent<Renderer>().material.shader=Shader.Find(SHARDER_CUTOUT);
						
				}

				Transform seat=Sence.transform.FindChild("seat"+seatName);
				if(seat.gameObject.GetComponent<Renderer>().material.shader.name!=shaderStr)
				{
						seat.gameObject.GetComponent<Renderer>().material.shader=Shader.Find(SHARDER_CUTOUT);
				}
				// Only seats 4_2 and 4_3 have an extra deskLink object to update.
				if (seatName.Equals("4_2")||seatName.Equals("4_3")) {
						Transform deskLink=Sence.transform.FindChild("deskLink"+seatName);
						if(deskLink.gameObject.GetComponent<Renderer>().material.shader.name!=shaderStr)
						{
								deskLink.gameObject.GetComponent<Renderer>().material.shader=Shader.Find(SHARDER_CUTOUT);
						}
				}
				
				
		}


		/// <summary>
		///购买座位
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="pos">Position.</param>
		public IEnumerator OpenBuySeat(int type,int pos){

				// The purchase window is created once. In the editor it comes from resources;
				// otherwise its bundle is downloaded first.
				if (ButSeat==null) {
						//获取UI资源
						if(MainScripts.isEditor){
								LoadingResourceType.GetResourceLoad (out ButSeat,"Windows/ScencShow/SenceBuy", MainScripts.GetAnchor.transform, true);
						}
						else
						{
								yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "SenceBuy", Resource_Type.Resource_Windows));
								ButSeat = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("SenceBuy", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
						}
				}
										   

				MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMask();
				string seat=type+"_"+pos;
			Debug.LogError("seat"+seat);
			// Converts type and pos to the 1-based position. If no name matches, buyPos keeps its
			// previous value.
			for (int i=0; i<seatLockName.Length; i++) {
						if (seatLockName[i].Equals(seat)) {
								buyPos=(byte)(i+1);
				Debug.LogError("buyPos"+buyPos);
			}
				}

				//获取位置需要资源数
				int cost=MainScripts.GetDataBase.place[buyPos].m_cost;
				// Kept for the analytics call in BuyHandle.
				useZijin=cost;
				ButSeat.transform.FindChild("info/info").GetComponent<UILabel>().text = CommonFunction.ResourceToStr (cost) + "解锁该位置";
		}

		/// <summary>
		/// Sures the buy seat.
		/// </summary>
		public void SureBuySeat(){
				// Sends the request before closing the window. The result arrives later in
				// BuyHandle.
				SendBuySeat (buyPos);
				CancleBuySeat ();
		}

		/// <summary>
		/// Cancles the buy seat.
		/// </summary>
		public void CancleBuySeat(){
				LoadingResourceType.DestoryObject (ButSeat);
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().closeMask();
		}

		public void SendBuySeat(byte pos){
				Company_Data.SceneBuy_Write seatWrite=ClientSocketData.companyData.sceneBuy_Write;
				seatWrite.pos=pos;
				seatWrite.send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		}

		/// <summary>
		/// 处理接收到购买场景服务器返回信息
		/// </summary>
		public void BuyHandle(){
				Company_Data.SceneBuy_Read buySeatRead=ClientSocketData.companyData.sceneBuy_Read;
				// A result of 1 ends handling with no local change.
				if (buySeatRead.result==1) {
				return;
		}
				//修改解锁信息
				Company_Data.SeatType[] seatArray=ClientSocketData.companyData.changeSeatList_Read.seatTypeArray;
				// Marks the matching entry of the cached seat list as unlocked, so SeatIsUnlock
				// and UpdateAllUISence see it at once. It then starts the unlock effect for that
				// position.
				for (int i=0; i<seatArray.Length; i++) {
						if(seatArray[i].pos==buySeatRead.pos) {
								seatArray[i].state=1;
								//更新当前解锁场景
				StartCoroutine(UnlockSeatHandle(buySeatRead.pos));
		}
	}
		// Reports the cost stored by the last OpenBuySeat.
		Umeng.GA.Use("1010",1,useZijin);
	}

	private IEnumerator UnlockSeatHandle(int pos){
		// pos is 1-based, so position 3 gives seatLockName[2], which is "4_2".
		string seat=seatLockName[pos-1];
		Transform seatItem=Sence.transform.FindChild("desk"+seat);
		
		// The effect bundle is downloaded first; the effect is then attached to the seat's desk at
		// its local origin.
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/"
                                                , "effect1066"                                      , Resource_Type.Resource_Effect));
        GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1066"
                                                , MainScripts.GetScencRoot.transform, Resource_Type.Resource_Effect, true);
		effect.GetComponent<EffectHandle>().Auto_Destroy=true;
		effect.transform.parent=seatItem;
		effect.transform.localPosition=new Vector3(0,0,0);

		// After two seconds the seat is drawn unlocked and all seat UI is refreshed.
		yield return new WaitForSeconds(2);
		UpdateSeatAlph(seat,false);
		UpdateAllUISence();
	}


		/// <summary>
		/// Seats the name.
		/// </summary>
		/// <returns>The name.</returns>
		/// <param name="type">Type.</param>
		/// <param name="pos">Position.</param>
		public int SeatPosId(int type,int pos){
				// Returns the 1-based position of type_pos, so (5, 3) gives 8. It returns 0 when
				// the name is not in seatLockName.
				string seat=type+"_"+pos;
				int seatPos=0;
				for (int i=0; i<seatLockName.Length; i++) {
						if (seatLockName[i].Equals(seat)) {
								seatPos=(byte)(i+1);
						}
				}
				return seatPos;
		}



		/// <summary>
		/// Determines whether this instance is unlock lv the specified type pos.
		/// </summary>
		/// <returns><c>true</c> if this instance is unlock lv the specified type pos; otherwise, <c>false</c>.</returns>
		/// <param name="type">Type.</param>
		/// <param name="pos">Position.</param>
		public bool IsUnlockLv(int type, int pos){
				//判断是否战未开启
				string seat=type+"_"+pos;
				int posId=0;
				for (int i=0; i<seatLockName.Length; i++) {
						if (seatLockName[i].Equals(seat)) {
								posId=(byte)(i+1);
						}
				}
				//判断是否达到解锁等级
				int curLv=MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
				if (curLv<MainScripts.GetDataBase.place[posId].m_lv) {
						return false;
				}
				return true;
		}

		/// <summary>
		/// Seats the type and pos .
		/// </summary>
		/// <returns>The is unlock.</returns>
		/// <param name="type">Type.</param>
		/// <param name="pos">Position.</param>
		public bool SeatIsUnlock(int type, int pos){
				string seat=type+"_"+pos;
				int posId=0;
				for (int i=0; i<seatLockName.Length; i++) {
						if (seatLockName[i].Equals(seat)) {
								posId=(byte)(i+1);
						}
				}
				// A name with no match (posId 0) counts as locked without searching the list.
				if (posId!=0) {
						Company_Data.SeatType[] seatType = ClientSocketData.companyData.changeSeatList_Read.seatTypeArray;
						for (int i = 0; i < seatType.Length; i++) {
								if (seatType[i].pos == posId) {
										if (seatType[i].state == 1) {
										return true;
								}
								}
						}
				}
				return false;
		}

		public void ShowSeatInfo(Staff staff){
			// Does nothing until the seat UI exists.
			if (UISence==null) {
				return;
			}
			StartCoroutine (ShowSeatInfo_Ie(staff));
		}

		private IEnumerator ShowSeatInfo_Ie(Staff staff){
		    int type=(int)staff.staffType;
		    int pos=staff.enterPos;
				// The UI object is found by staff type and entry position, for example uiseat3_2.
				Transform uiseat=UISence.transform.FindChild("uiseat"+type+"_"+pos);
				uiseat.gameObject.SetActive(true);
				uiseat.FindChild("lock").gameObject.SetActive(false);
				Transform staffInfo=uiseat.FindChild("staffInfo");
				staffInfo.gameObject.SetActive(true);
				staffInfo.FindChild("name").GetComponent<UILabel>().text="[555351]"+staff.m_Name;

				//组装UI
				if (staff.staffType == StaffType.Boss) {
						staffInfo.FindChild("start").gameObject.SetActive(false);
				} else {
						//判断技能等级来进行刷星星
						for(int i=1;i<=5;i++){
								Transform start=staffInfo.FindChild("start/start"+i);
								if (i==staff.grade) {
										StartCoroutine(ShowSeatStart(start,staff));
								}
								else{
										start.gameObject.SetActive(false);
								}
						}
				}
				yield break;
		}

		/// <summary>
		/// Shows the seat start.
		/// </summary>
		/// <returns>The seat start.</returns>
		/// <param name="start">Start.</param>
		/// <param name="staff">Staff.</param>
		private IEnumerator ShowSeatStart(Transform start,Staff staff){
				int grade=staff.grade;
				start.gameObject.SetActive(true);
				// Hides every star sprite first so they can be revealed one at a time.
				foreach (Transform tran in start.transform) {
						tran.GetComponent<UISprite>().enabled=false;
				}
				
				//根据等级的大小，种星星 1-5
				for(int i=0;i<grade;i++){
						Transform tran=start.FindChild("start"+i);
						//加载特效
						GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject("effect1067"
                                                                              ,tran, Resource_Type.Resource_Effect, true);
						effect.GetComponent<EffectHandle>().Auto_Destroy=true;
						tran.GetComponent<UISprite>().enabled=true;
						yield return new WaitForSeconds(0.15f);
				}

				LoadEffect1085(staff);
				yield break;
		}
		/// <summary>
		/// Loads the effect1085.
		/// </summary>
		/// <param name="staff">Staff.</param>
		public void LoadEffect1085(Staff staff){
				// Staff with state 0 get no suit effect.
				if (staff.state==0) {
						return;
				}
				int type=(int)staff.staffType;
				int pos=staff.enterPos;
				Transform uiseat=UISence.transform.FindChild("uiseat"+type+"_"+pos);
				Transform staffInfo=uiseat.FindChild("staffInfo");
				Transform start=staffInfo.FindChild("start/start"+staff.grade);

				// Destroys each star's children, including effects added by ShowSeatStart. It then
				// adds a looping effect if IfActiveSuit returns more than 0.
				for (int i=0; i<staff.grade; i++) {
						Transform tran=start.FindChild("start"+i);
						foreach (Transform trans in tran.transform) {
								Destroy(trans.gameObject);
						}
						if(staff.IfActiveSuit()>0){
								GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject("effect1085"
                                                                              , tran, Resource_Type.Resource_Effect, true);
								effect.GetComponent<EffectHandle>().isLoop=true;
								effect.GetComponent<EffectHandle>().ifLoopParticleSystem=true;
								effect.GetComponent<EffectHandle>().play_time=5;
						}
				}

		}

		public void HideSeatInfo(int type,int pos){

				// Does nothing before the seat UI exists.
				if (UISence==null) {
						return;
				}
				Transform uiseat=UISence.transform.FindChild("uiseat"+type+"_"+pos);
				uiseat.gameObject.SetActive(false);
		}

		/// <summary>
		/// Rebuilds the A* pathfinding graphs for the current scene. LoadScene calls this after
		/// placing seats.
		/// </summary>
		public void UpdateChangeScan(){
				//scan new from the game
				AstarPath.active.Scan();
		}

	
		//传递当前剧情任务数组
		//只有新的剧本中才提示切换场景
		/// <summary>
		/// Shows the and hide change sence icon.
		/// </summary>
		/// <returns><c>true</c>, if and hide change sence icon was shown, <c>false</c> otherwise.</returns>
		public bool ShowAndHideChangeSenceIcon(List<Task> storyTask){
				// Shows the icon only for scene ids below 2. While task REMOVAL_FIRSTTASLID is in
				// the task list, the result depends on that task not being archived. Otherwise it
				// depends on the first story task id being above it, so storyTask must not be
				// empty in that case.
				bool isShow=false;
				Dictionary<int, Task> taskList = MainScripts.playDataManage.taskManage.taskList;
				int curScencId=MainScripts.playDataManage.company.companyInfo.m_CompanySceneId;
				if (taskList.ContainsKey(REMOVAL_FIRSTTASLID)) {
						Task task = taskList[REMOVAL_FIRSTTASLID];
						if(task.taskState!=TaskState.TaskType_Archived&&curScencId<2){
								isShow=true;
								return isShow;
						}
				}else{
						if(storyTask[0].taskId>REMOVAL_FIRSTTASLID&&curScencId<2){
								isShow=true;
								return isShow;
						}
				}
				return isShow;
		}

		

		/// <summary>
		/// Cleans the scene.
		/// </summary>
		public void CleanScene(){
				// Removes the placed seat objects and, if it was built, the seat UI.
				Transform seatParent=MainScripts.GetScencRoot.transform.FindChild("Scene/seat");
				//先删除老的
				foreach (Transform tran in seatParent.transform) {
						Destroy(tran.gameObject);
				}
				if (UISence!=null) {
						LoadingResourceType.DestoryObject(UISence);
				}
		}
}
