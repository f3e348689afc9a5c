/*
 * Opens the intelligence window, whose three tabs are rank, market and mail. In editor mode the
 * window comes from local resources; otherwise a coroutine first downloads an asset bundle and
 * then instantiates it. Both paths store the requested tab in currentIndex and then call
 * LoadWindowsOnfinished. That method selects the tab and updates the unread-mail marker. Selecting
 * a tab shrinks the sub-panel shown before to zero scale, opens or re-scales the chosen one, and
 * records it in m_currentView. Closing the window closes the mail panel, hides the shared mask,
 * plays a sound and destroys the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IntelligenceViewHandle : MonoBehaviour {

	public GameObject m_intelligenceView;

	/// <summary>
	/// The sub-panel on screen now, which is hidden by scaling rather than deactivated when another
	/// tab is chosen.
	/// </summary>
	public GameObject m_currentView;
	public int currentIndex;

	public void OpenIntelligenceView(int index=0){

		// Returns before the mask is shown when the main view reports that the news button can't
		// be used.
		if(!MainScripts.GetAnchor.GetComponent<MainViewHandle> ().IsCanUseButton (ButtonFlag.newsBtn)) {

			return;
		}
		Debug.Log ("OpenIntelligenceView");
		if(MainScripts.isEditor)
		{
			MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
			if(m_intelligenceView == null){
				// Loads the prefab only when no instance is held yet, so reopening reuses the
				// existing window.
				LoadingResourceType.GetResourceLoad(out m_intelligenceView, "Windows/Intelligence/IntelligencePanel", MainScripts.GetAnchor.transform, true);
			}
			// The name is set because the market sub-panel looks for a child called
			// "IntelligencePanel" under the anchor to use as its parent.
			m_intelligenceView.transform.name = "IntelligencePanel";
			currentIndex=index;
			LoadWindowsOnfinished();

		}
		else
		{
			StartCoroutine(LoadDecisionView(index));
		}
	}
	
	IEnumerator LoadDecisionView(int temp)
	{
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		// Waits for the bundle download to finish before instantiating from it.
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "IntelligencePanel", Resource_Type.Resource_Windows));        
		m_intelligenceView = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("IntelligencePanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
		m_intelligenceView.transform.name = "IntelligencePanel";
		currentIndex=temp;
		LoadWindowsOnfinished();

	}


	public void refreshNewsBtnNoSeeMailNum()
	{
		if(m_intelligenceView!=null)
		{
			// Any positive count shows the marker, and zero or less hides it.
			if(ClientSocketData.mail_Data.mailInform_Read.mailNum>0)
			{
				
				m_intelligenceView.
					transform.
					FindChild ("ChooseButton/Mail/Mail/NoSeePic").
					gameObject.
					SetActive(true);
			}
			else
			{
				m_intelligenceView.
					transform.
					FindChild ("ChooseButton/Mail/Mail/NoSeePic").
					gameObject.
					SetActive(false);
			}
		}
	}

	/// <summary>
	/// The tab is chosen first, then the marker is set on the window that now exists.
	/// </summary>
	void LoadWindowsOnfinished() {
		
		ChooseIntelligence (currentIndex);
		refreshNewsBtnNoSeeMailNum ();
	}

	void ChooseIntelligence(int index){


		if(m_currentView!=null)
		{
			// Shrinking to zero keeps the previous panel alive, so going back to its tab only
			// needs scale one again.
			m_currentView.transform.localScale=Vector3.zero;
		}

		Debug.Log ("ChooseIntelligence = "+index);
		Transform toggleButton=m_intelligenceView.transform.FindChild ("ChooseButton");
		// The chosen tab's label gets the light color and the other two get the dark blue; for
		// example, index 1 lights "Market" only.
		toggleButton.
			FindChild("Rank/name").
			gameObject.
				GetComponent <UILabel>().
				color=index==0?new Color(234.0f/255.0f, 246.0f/255.0f, 253.0f/255.0f):new Color(0/255.0f, 67.0f/255.0f, 116.0f/255.0f);

		toggleButton.
			FindChild("Market/name").
			gameObject.
				GetComponent <UILabel>().
				color=index==1?new Color(234.0f/255.0f, 246.0f/255.0f, 253.0f/255.0f):new Color(0/255.0f, 67.0f/255.0f, 116.0f/255.0f);

		toggleButton.
			FindChild("Mail/name").
			gameObject.
				GetComponent <UILabel>().
				color=index==2?new Color(234.0f/255.0f, 246.0f/255.0f, 253.0f/255.0f):new Color(0/255.0f, 67.0f/255.0f, 116.0f/255.0f);

		// An index outside 0 to 2 leaves all labels dark, shows no panel and keeps the old
		// m_currentView, even though that panel was just shrunk.
		switch(index)
		{
		case 0:
			toggleButton.FindChild("Rank/Rank").gameObject.GetComponent<UIToggle>().isChecked=true;
			if(MainScripts.GetAnchor.GetComponent<RankViewHandle>().m_rankPanel==null)
			{
				MainScripts.GetAnchor.GetComponent <RankViewHandle>().OpenRankViewHandle(0);
			}
			else
			{
				MainScripts.GetAnchor.GetComponent <RankViewHandle>().m_rankPanel.transform.localScale=Vector3.one;
			}
			m_currentView=MainScripts.GetAnchor.GetComponent <RankViewHandle>().m_rankPanel;


			break;
		case 1:
			toggleButton.FindChild("Market/Market").gameObject.GetComponent<UIToggle>().isChecked=true;
			if(MainScripts.GetAnchor.GetComponent<MarketIntelligenceHandle>().m_MarketIntelligencePanel==null)
			{
				MainScripts.GetAnchor.GetComponent<MarketIntelligenceHandle>().OpenMarketIntelligencePanel();
			}
			else
			{
				MainScripts.GetAnchor.GetComponent<MarketIntelligenceHandle>().m_MarketIntelligencePanel.transform.localScale=Vector3.one;
			}
			m_currentView=MainScripts.GetAnchor.GetComponent <MarketIntelligenceHandle>().m_MarketIntelligencePanel;
			

			break;
		case 2:
			toggleButton.FindChild("Mail/Mail").gameObject.GetComponent<UIToggle>().isChecked=true;
			if(MainScripts.GetAnchor.GetComponent<MailPanelHandle>().m_MailPanel==null)
			{
				MainScripts.GetAnchor.GetComponent<MailPanelHandle>().OpenMailHandle();
			}
			else
			{
				MainScripts.GetAnchor.GetComponent<MailPanelHandle>().m_MailPanel.transform.localScale=Vector3.one;
			}
			m_currentView=MainScripts.GetAnchor.GetComponent<MailPanelHandle>().m_MailPanel;
			break;
		}


	}

	/// <summary>
	/// Closes the mail panel before the window that contains it is destroyed, then hides the mask
	/// and plays the close sound.
	/// </summary>
	void CloseIntelligenceView(){

		MainScripts.GetAnchor.GetComponent<MailPanelHandle>().MailPanelCloseBtnClick();
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
		MainScripts.musicManage.PlaySingleMusic ("music1003");
		LoadingResourceType.DestoryObject (m_intelligenceView);
	}
}
