/*
 * Holds the make-game copy panel's hooks, most of which only write a log line.
 * CopyMakeGame_ProgressDetailHandle caches the current progress packet and, for game type 2, finds
 * the top bar by scene path if it was not assigned. CopyMakeGame_NewGame does nothing until that
 * cache is set, and CopyMakeGame_UIClose clears it again. The progress packet therefore has to be
 * handled before a new game is logged.
 */
using UnityEngine;
using System.Collections;

public class CopyMakeGamePanel : MonoBehaviour {
	
    public Transform m_makeGamepanel;
	public Transform m_MakeGameTopBar;
	/// <summary>
	/// Set by CopyMakeGame_ProgressDetailHandle and cleared by CopyMakeGame_UIClose; null means no
	/// progress packet is cached.
	/// </summary>
	private CreateGame_Data.ProgressDetailHandle_Read ProgressDetail;
	private System.Collections.Generic.List<BaseChanelTemplate> channelValueList = new System.Collections.Generic.List<BaseChanelTemplate>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CopyMakeGame_ProgressDetailHandle(){
		ProgressDetail = ClientSocketData.createGameData.progressDetailHandle_Read;
		Debug.Log("制作游戏过程中掉线..."+ProgressDetail.gameType);
		if(ProgressDetail.gameType == 2){
			// An assigned reference is kept; the lookup by path happens only when it is unset.
			if(m_MakeGameTopBar == null){
				m_MakeGameTopBar = GameObject.Find("Copy_MakeGame_Panel/Stage2/MakeGameTopBar").transform;
			}


			if(ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel == null){
				Debug.Log("掉线..........");
			}
			Debug.Log("ProgressDetail.progressNum..."+ProgressDetail.progressNum);
			if(ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_1){
				Debug.Log("================"+ClientSocketData.createGameData.progressDetailHandle_Read.funNum);
			}
		}
		
	}
	
	public void CopyMakeGame_NewGame(){
		if(ProgressDetail == null){
			return;
		}
		Debug.Log("建立新游戏..."+ProgressDetail.gameType+ "ClientSocketData.createGameData.createGame_Read.result:"+ClientSocketData.createGameData.createGame_Read.result);
		// Logs only for game type 2 when the create-game result is 0.
		if(ProgressDetail.gameType == 2 && ClientSocketData.createGameData.createGame_Read.result == 0){
			Debug.Log("================"+ClientSocketData.createGameData.progressDetailHandle_Read.funNum);
		}
	}
	
	public void CopyMakeGame_initSelectPublishView(){
		Debug.Log("渠道显示");
	}
	
	public void CopyMakeGame_initGameName(){
		Debug.Log("研究的第几款游戏");
	}
	
	public void CopyMakeGame_Design(){
		Debug.Log("设计");
	}
	
	public void CopyMakeGame_SlectChannel(){
		Debug.Log("选择渠道");
	}
	
	public void CopyMakeGame_Popularize(){
		Debug.Log("推广");
	}

	public void CopyMakeGame_Sale(){
		Debug.Log("结算");
	}

	public void CopyMakeGame_FinishGame(){
		Debug.Log("游戏制作完成");
	}

	public void CopyMakeGame_ChannelBuy(){
		Debug.Log("渠道授权");
	}

	public void CopyMakeGame_BreakOutList(){
		Debug.Log("爆发的员工列表");
	}

	public void CopyMakeGame_CreateGameEventChange(){
		Debug.Log("突发事件影响的值");
	}

	public void CopyMakeGame_OutSideList(){
		Debug.Log("外包列表");
	}

	public void CopyMakeGame_SelectOutSide(){
		Debug.Log("选择外包人");
	}

	public void CopyMakeGame_friendSaleRecord(){
		Debug.Log("好友最高销量列表");
	}

	public void CopyMakeGame_MarketIntelligence(){
		Debug.Log("市场渠道占有率，市场占有率， 前端不请求  后端推送");
	}

	public void CopyMakeGame_StopMakeGame(){
		Debug.Log("终止游戏制作");
	}

	public void CopyMakeGame_QuestShaloEffect(){
		Debug.Log("游戏制作进行完立项阶段，通知服务端改发光的就发光了");
	}
	public void CopyMakeGame_Triger(){
		Debug.Log("触发随机事件");
	}

	public void CopyMakeGame_Sure(){
		Debug.Log("确定增强事件");
	}
	/// <summary>
	/// Reads three counters from the progress packet, then yields ten times for 0.1 s each, about
	/// one second in all.
	/// </summary>
	IEnumerator SetMakeGameOne(){
		int artNum = ClientSocketData.createGameData.progressDetailHandle_Read.artNum;
		int attentionNum = ClientSocketData.createGameData.progressDetailHandle_Read.attentionNum;
		int funNum = ClientSocketData.createGameData.progressDetailHandle_Read.funNum;
		for(int i = 0 ;i < 10; i++){
			yield return new WaitForSeconds(0.1f);
		}


	}
	void CopyMakeGame_UIClose(){
		ProgressDetail = null;
	}
}
