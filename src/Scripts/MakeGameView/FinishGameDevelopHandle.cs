/*
 * Shows the end-of-development panel, guarded by the isOpenFinish flag, which is set here and not
 * cleared in this class. OpenFinishGameDevelopHandle calls ToolSet.RestoreSpeen, pauses the making
 * flow and loads the panel through LoadingResourceType in the editor or from an asset bundle
 * otherwise; both paths end in initViewData. initViewData fills name, theme, style and the three
 * scores, then showEffectHandle reveals the score rows one second apart and marks each score above
 * its stored maximum with an effect and, 2s later, a new-record icon. Once the reveal ends the OK
 * button is enabled, CHAM_STYLE games close after a countdown, and closing destroys the panel and
 * opens CommentGameHandle.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FinishGameDevelopHandle : MonoBehaviour {

	// 特效播放时间
	private const float EFFECT_PLAY_TIME = 3;

	/// <summary>
	/// Instantiated panel; null until loading finishes and again after FinishGameDevelopOkBtnClick
	/// destroys it.
	/// </summary>
	private GameObject m_FinishGameDevelopPanel;

	void Start () {
	}

	void Update () {}

	public void OpenFinishGameDevelopHandle(){
		// The flag is set before loading starts, so a second call during the asynchronous bundle
		// load returns at once.
		if(ClientSocketData.createGameData.newGameDataManager.isOpenFinish)
		{
			return;
		}

        ToolSet.RestoreSpeen();
		ClientSocketData.createGameData.newGameDataManager.isOpenFinish = true;
		// Pauses the making flow so any scheduled stage call is held while this panel is open.
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(true);
		// If a panel instance already exists, nothing is loaded and initViewData is not run again.
		if(m_FinishGameDevelopPanel == null){
			if(MainScripts.isEditor)
			{
				FinishGameDevelopPanel_editor();
			}
			else
			{
                StartCoroutine(FinishGameDevelopPanel_Ie());
			}
		}
	}

	private void FinishGameDevelopPanel_editor()
	{
		// 加载界面资源
		LoadingResourceType.GetResourceLoad(out m_FinishGameDevelopPanel,"Windows/MakeGameView/FinishGameDevelopPanel",MainScripts.GetAnchor.transform,true);
		initViewData();
	}

	private IEnumerator FinishGameDevelopPanel_Ie()
	{
		// 加载界面资源
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"FinishGameDevelopPanel",Resource_Type.Resource_Windows));
		m_FinishGameDevelopPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("FinishGameDevelopPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
		initViewData();
	}


    //播放恭喜完成了一款游戏开发。
    private IEnumerator OpenViewEffect()
    {
        // Two copies of effect1056 are placed at x = +300 and -300, the one on the right turned
        // about Y; music volume returns to 1 after EFFECT_PLAY_TIME.
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1056", Resource_Type.Resource_Effect));
        GameObject m_Effect1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1056", m_FinishGameDevelopPanel.transform, Resource_Type.Resource_Effect, true);
        GameObject m_Effect2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1056", m_FinishGameDevelopPanel.transform, Resource_Type.Resource_Effect, true);
        m_Effect1.transform.localRotation = Quaternion.Euler(0, 183.6934f, 0);
        m_Effect2.transform.localPosition = new Vector3(-300, 0, 0);
        m_Effect1.transform.localPosition = new Vector3(300, 0, 0);
        MainScripts.musicManage.bgVolume = 0.3f;
        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1033);
        yield return new WaitForSeconds(EFFECT_PLAY_TIME);
        MainScripts.musicManage.bgVolume = 1;
    }

	private void initViewData()//数据展示
	{
		// The rows start hidden and the OK button starts disabled with the g_Button2 sprite;
		// showEffectHandle reveals the rows in turn and enables the button again.
		MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGuide(2);
		
		if(m_FinishGameDevelopPanel != null){
			m_FinishGameDevelopPanel.transform.Find("contents/okBtn/Sprite").transform.GetComponent<UISprite>().spriteName = "g_Button2";
			m_FinishGameDevelopPanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = false;
			m_FinishGameDevelopPanel.transform.Find("contents/Items/Item1").gameObject.SetActive(false);
			m_FinishGameDevelopPanel.transform.Find("contents/Items/Item2").gameObject.SetActive(false);
			m_FinishGameDevelopPanel.transform.Find("contents/Items/Item3").gameObject.SetActive(false);

            StartCoroutine(OpenViewEffect());
            
            m_FinishGameDevelopPanel.transform.Find("contents/gameNameTxt").GetComponent<UILabel>().text = "— " + ClientSocketData.createGameData.newGameDataManager.curGameName + " —";
            m_FinishGameDevelopPanel.transform.Find("contents/themeTxt").GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.curTheme.m_name;
            m_FinishGameDevelopPanel.transform.Find("contents/styleTxt").GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.curStyle.m_name;

			// Each score passes through ToolSet.RegularizationIntValue and is drawn by
			// ToolSet.setTextNumToPicture into its row's value object while the row is still
			// hidden.
			ToolSet.setTextNumToPicture(m_FinishGameDevelopPanel.transform.Find("contents/Items/Item1/quwenValue").gameObject,ToolSet.RegularizationIntValue(ClientSocketData.createGameData.progressDetailHandle_Read.funNum),25);
			ToolSet.setTextNumToPicture(m_FinishGameDevelopPanel.transform.Find("contents/Items/Item2/huamianValue").gameObject,ToolSet.RegularizationIntValue(ClientSocketData.createGameData.progressDetailHandle_Read.artNum),25);
			ToolSet.setTextNumToPicture(m_FinishGameDevelopPanel.transform.Find("contents/Items/Item3/wendingxingValue").gameObject,ToolSet.RegularizationIntValue(ClientSocketData.createGameData.progressDetailHandle_Read.stabilityNum),25);

            StartCoroutine(showEffectHandle());	
		}
		
	}

	private IEnumerator showEffectHandle()
	{
		if(m_FinishGameDevelopPanel == null) yield break;

		// effect1015 is downloaded before any row appears, so the first row waits on that load.
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1015",Resource_Type.Resource_Effect));
        GameObject m_Effect=null;

        m_FinishGameDevelopPanel.transform.Find("contents/Items/Item1").gameObject.SetActive(true);
		// A row shows a record only when its score exceeds the stored maximum and gameNum is above
		// 1. E.g. funNum 120 against funMax 100 with gameNum 3 places the effect and shows
		// 0_newRecordIcon 2s later.
		if(ClientSocketData.createGameData.progressDetailHandle_Read.funNum 
		   > ClientSocketData.createGameData.hasGameDetail_Read.funMax && ClientSocketData.createGameData.hasGameDetail_Read.gameNum > 1
           && m_FinishGameDevelopPanel!=null)
		{
			m_Effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1015",m_FinishGameDevelopPanel.transform.Find("contents/values"),Resource_Type.Resource_Effect,true);
			m_Effect.transform.localPosition = new Vector3(258.1907f,-25f,0);
			m_Effect.transform.localRotation = Quaternion.Euler(0f,0f,0f);
			m_Effect.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
			Invoke("showNewRecord0",2f);
		}
		yield return new WaitForSeconds(1f);

		m_FinishGameDevelopPanel.transform.Find("contents/Items/Item2").gameObject.SetActive(true);
		if(ClientSocketData.createGameData.progressDetailHandle_Read.artNum 
		   > ClientSocketData.createGameData.hasGameDetail_Read.artMax && ClientSocketData.createGameData.hasGameDetail_Read.gameNum > 1
           && m_FinishGameDevelopPanel != null)
		{
			m_Effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1015",m_FinishGameDevelopPanel.transform.Find("contents/values"),Resource_Type.Resource_Effect,true);
			m_Effect.transform.localPosition = new Vector3(256.1711f,-95f,0);
			m_Effect.transform.localRotation = Quaternion.Euler(0f,0f,0f);
			m_Effect.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
			Invoke("showNewRecord1",2f);
		}
		yield return new WaitForSeconds(1f);

		m_FinishGameDevelopPanel.transform.Find("contents/Items/Item3").gameObject.SetActive(true);
		if(ClientSocketData.createGameData.progressDetailHandle_Read.stabilityNum 
		   > ClientSocketData.createGameData.hasGameDetail_Read.stabilizeMax && ClientSocketData.createGameData.hasGameDetail_Read.gameNum > 1
           && m_FinishGameDevelopPanel != null)
		{
			m_Effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1015",m_FinishGameDevelopPanel.transform.Find("contents/values"),Resource_Type.Resource_Effect,true);
			m_Effect.transform.localPosition = new Vector3(256.1204f,-160f,0);
			m_Effect.transform.localRotation = Quaternion.Euler(0f,0f,0f);
			m_Effect.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
			Invoke("showNewRecord2",2f);
		}


		// CHAM_STYLE games get the auto-closing button; other types only switch the sprite to
		// g_Button1 and enable the collider.
		if(m_FinishGameDevelopPanel != null){
			if(ClientSocketData.createGameData.progressDetailHandle_Read.gameType == ConfigurationChange.CHAM_STYLE)
			{
				StartCoroutine(SetAutoClose());
				m_FinishGameDevelopPanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
			}
			else
			{
				m_FinishGameDevelopPanel.transform.Find("contents/okBtn/Sprite").transform.GetComponent<UISprite>().spriteName = "g_Button1";
				m_FinishGameDevelopPanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}

	/// <summary>
	/// Counts down from 3 with a one-second wait per step while the count is at least 0, so four
	/// seconds pass before FinishGameDevelopOkBtnClick runs.
	/// </summary>
	private IEnumerator SetAutoClose()
	{
		m_FinishGameDevelopPanel.transform.Find("contents/okBtn/Sprite").transform.GetComponent<UISprite>().spriteName = "g_Button1";
		UILabel label = m_FinishGameDevelopPanel.transform.Find("contents/okBtn/Label").GetComponent<UILabel>();
		
		label.effectStyle = UILabel.Effect.Outline;
		label.effectColor = CommonFunction.SetColor(255,252,190);
		label.color = CommonFunction.SetColor(146,38,178);
		int sence = 3;
		label.text = "自动关闭（"+sence+"秒)";
		
		while(sence >= 0)
		{
			yield return new WaitForSeconds(1f);
			sence--;
			label.text = "自动关闭（"+sence+"秒)";
		}
		FinishGameDevelopOkBtnClick();
	}
	
	private void showNewRecord0(){
		m_FinishGameDevelopPanel.transform.Find("contents/values/0_newRecordIcon").gameObject.SetActive(true);
	}
	
	private void showNewRecord1(){
		m_FinishGameDevelopPanel.transform.Find("contents/values/1_newRecordIcon").gameObject.SetActive(true);
	}
	
	private void showNewRecord2(){
		m_FinishGameDevelopPanel.transform.Find("contents/values/2_newRecordIcon").gameObject.SetActive(true);
	}

	/// <summary>
	/// Pending record-icon calls are cancelled first because they look up children of the panel
	/// destroyed next.
	/// </summary>
	private void FinishGameDevelopOkBtnClick()
	{
		CancelInvoke("showNewRecord0");
		CancelInvoke("showNewRecord1");
		CancelInvoke("showNewRecord2");

		LoadingResourceType.DestoryObject(m_FinishGameDevelopPanel);
		m_FinishGameDevelopPanel = null;
		MainScripts.GetAnchor.GetComponent<CommentGameHandle>().OpenCommentGameHandle();
	}
}
