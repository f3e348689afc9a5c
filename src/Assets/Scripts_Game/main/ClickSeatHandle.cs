/*
 * Handles a click on a seat or table in the office scene. The click is ignored while resources are
 * loading, while a game or outsourcing job is in progress, or when the UI camera ray hits a
 * collider. Otherwise type and position are parsed from the object name. Position 1 opens staff
 * selection directly. Any other seat opens selection if bought, the purchase window if the company
 * level allows, or else a tip giving the level needed.
 */
using UnityEngine;

/// <summary>
/// 在场景墙壁上显示Ui界面
/// </summary>
public class ClickSeatHandle : MonoBehaviour {

		public static int a;
		/// <summary>
		/// Shared by every instance; the first Start that finds it null looks it up.
		/// </summary>
		private static Camera uiCamera;
		// Use this for initialization
		void Start () {
				if(uiCamera==null){
						Debug.LogError ("uiCamera == null");
            		    uiCamera = GameObject.Find("SystemRoot/Camera").GetComponent<Camera>();     
				}
		}

		/// <summary>
		/// 鼠标抬起，点击游戏对象
		/// </summary>
		void OnMouseUp(){
				if(!MainScripts.isStart){ //完成资源表初始化
						    return;
				}

				Debug.Log("OnMouseUp"+name);
				if (ClientSocketData.createGameData.newGameDataManager.isMakeGame) {
						Debug.Log("正在制作游戏不处理场景点击");
						return;
				}
				
				if (MainScripts.GetAnchor.GetComponent<UIOutsourcing>().isPlayOutSourcing()) {
						Debug.Log("正在制作外包");
						return;
				}

				//屏蔽背景UI按钮操作
				RaycastHit hit;
				Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
				// A hit on any collider under the pointer ends handling, so clicks on UI do not
				// reach the seat.
				if(Physics.Raycast(ray,out hit))				
				{
						GameObject obj=hit.collider.gameObject;
						if(obj!=null)
						{
								return;
						}
				}				
				//"seat_1_1
				string objName=this.gameObject.name;
				objName=objName.Replace("seat",string.Empty);
				objName=objName.Replace("table",string.Empty);
				// For example, "seat2_3" becomes "2_3", giving type 2 and pos 3. Only single
				// digits are read.
				int type= int.Parse(objName.Substring(0,1));
				int pos= int.Parse(objName.Substring(2,1));
				Debug.Log("type"+type+"pos"+pos);
				if(pos>1){
						if (MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().SeatIsUnlock(type,pos)) {
								//开启选择界面处理逻辑
								MainScripts.GetAnchor.GetComponent<StaffStateHandle>().ClickSeat(type,pos,this.gameObject);
						}else {
								if (MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().IsUnlockLv(type,pos)) {
										//开启购买座位
										StartCoroutine(MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().OpenBuySeat(type,pos));
								}else{
										//提示
										int seatPos=MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().SeatPosId(type,pos);
										int needSLv=MainScripts.GetDataBase.place[seatPos].m_lv;
										string tipsTxt=MainScripts.GetDataBase.cues[10076].m_text;
										tipsTxt=tipsTxt.Replace("{0}",needSLv.ToString());
										MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(tipsTxt);
										return;
								}
						}
				}else{
						MainScripts.GetAnchor.GetComponent<StaffStateHandle>().ClickSeat(type,pos,this.gameObject);
				}
		}
}
