/*
 * Builds the market-intelligence sub-panel inside the intelligence window. In editor mode it loads
 * from resources; otherwise it loads from an asset bundle. Either way it shows the channel tab
 * first. ClickChooseMarketIntelligence colors the tab labels, switches views, sets the description
 * and draws bars from the market lists in ClientSocketData. The channel tab fills up to ten
 * vertical bars. The theme and type tabs share ThemeView, with up to five horizontal bars.
 * GetLineLenth turns each share into a bar fraction on a curve that flattens as the share grows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MarketIntelligenceHandle : MonoBehaviour {

	public GameObject m_MarketIntelligencePanel;
	GameObject incidentShowevent;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void OpenMarketIntelligencePanel()
	{
		if(MainScripts.isEditor)
		{
			if(m_MarketIntelligencePanel==null)
			{
				// The parent is the anchor's "IntelligencePanel" child, so the intelligence window
				// must already exist and carry that name.
				LoadingResourceType.GetResourceLoad(out m_MarketIntelligencePanel, "Windows/Intelligence/MaketIntelligencePanel", MainScripts.GetAnchor.transform.FindChild("IntelligencePanel"), true);
			}
			ClickChooseMarketIntelligence (0);
		}
		else
		{
			StartCoroutine(LoadMarketIntelligence(0));  
		}

	}

	IEnumerator LoadMarketIntelligence(int temp)
	{
		yield return   StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "MaketIntelligencePanel", Resource_Type.Resource_Windows));
		m_MarketIntelligencePanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("MaketIntelligencePanel", MainScripts.GetAnchor.transform.FindChild("IntelligencePanel"), Resource_Type.Resource_Windows, true);

		ClickChooseMarketIntelligence (0);
	}

	/// <summary>
	/// Index 0 is channels, 1 is themes and 2 is types. The selected label is white and the others
	/// are dark blue.
	/// </summary>
	void ClickChooseMarketIntelligence(int index){

		m_MarketIntelligencePanel.transform.FindChild ("Button/Channel/Channel/Label").GetComponent<UILabel> ().color = index==0? new Color (1,1,1) : new Color (0/255.0f, 67.0f/255.0f, 116.0f/255.0f);
		m_MarketIntelligencePanel.transform.FindChild ("Button/theme/theme/Label").GetComponent<UILabel> ().color = index==1? new Color (1,1,1) : new Color (0/255.0f, 67.0f/255.0f, 116.0f/255.0f);
		m_MarketIntelligencePanel.transform.FindChild ("Button/Type/Type/Label").GetComponent<UILabel> ().color = index==2? new Color (1,1,1) : new Color (0/255.0f, 67.0f/255.0f, 116.0f/255.0f);
		switch (index){

		case 0:

			m_MarketIntelligencePanel.transform.FindChild ("Button/Channel/Channel").gameObject.GetComponent<UIToggle>().isChecked=true;
			m_MarketIntelligencePanel.transform.FindChild ("ChannelView").gameObject.SetActive (true);
			m_MarketIntelligencePanel.transform.FindChild ("ThemeView").gameObject.SetActive (false);
			m_MarketIntelligencePanel.transform.FindChild ("bg/description").GetComponent<UILabel> ().text="渠道的热度决定了在上面销售游戏时的销量，与利润抽成";
			Transform channelView=m_MarketIntelligencePanel.transform.FindChild ("ChannelView");
			// Unlike the theme and type tabs, channel slots past the end of the list are left as
			// they are, not hidden.
			for(int i=0;i<10;i++)
			{
				if(i<ClientSocketData.createGameData.marketIntelligence_Read.marketChannelInfoList.Count)
				{
					CreateGame_Data.MarketInfo temp=ClientSocketData.createGameData.marketIntelligence_Read.marketChannelInfoList[i];

					Debug.Log ("info = "+temp.pecentage+"="+GetLineLenth(temp.pecentage));

					// Shares are in hundredths of a percent. Example: 2550 gives GetLineLenth
					// 0.43, a bar height of (int)(210*0.43)=90 and the label "25.5%".
					channelView.FindChild ("channel"+i+"/line").GetComponent<UISprite>().SetDimensions(56,(int)(210*GetLineLenth(temp.pecentage)));
					channelView.FindChild ("channel"+i+"/chanelName").GetComponent<UILabel>().text=	MainScripts.GetDataBase.channel[temp.id].m_name;
					channelView.FindChild ("channel"+i+"/name").GetComponent<UILabel>().text=(temp.pecentage/100.0f)+"%";
					// A zero share hides the bar instead of drawing it with zero height.
					if(temp.pecentage==0)
					{
						channelView.FindChild ("channel"+i+"/line").gameObject.SetActive(false);
					}
					else
					{
						channelView.FindChild ("channel"+i+"/line").gameObject.SetActive(true);
					}
				}
			}
			break;
		case 1:
			m_MarketIntelligencePanel.transform.FindChild ("Button/theme/theme").gameObject.GetComponent<UIToggle>().isChecked=true;
			m_MarketIntelligencePanel.transform.FindChild ("ChannelView").gameObject.SetActive (false);
			m_MarketIntelligencePanel.transform.FindChild ("ThemeView").gameObject.SetActive (true);
			m_MarketIntelligencePanel.transform.FindChild ("bg/description").GetComponent<UILabel> ().text="当前市场上各主题所占的比例，占比将影响游戏的销量";
			Transform themeView=m_MarketIntelligencePanel.transform.FindChild ("ThemeView");
			for(int i=0;i<5;i++)
			{
				if(i<ClientSocketData.createGameData.marketIntelligence_Read.marketThemeInfoList.Count)
				{
					CreateGame_Data.MarketInfo temp=ClientSocketData.createGameData.marketIntelligence_Read.marketThemeInfoList[i];


					Debug.Log ("info.id ="+temp.id);
					Debug.Log ("info = "+temp.pecentage);
					// Bars grow to the right, up to 420 wide at fraction 1. The value label is
					// then placed at the bar's end, offset by -140.
					themeView.FindChild ("theme"+i+"/line").GetComponent<UISprite>().SetDimensions((int)(420*GetLineLenth(temp.pecentage)),71);
					themeView.FindChild ("theme"+i+"/themeName").GetComponent<UILabel>().text=	MainScripts.GetDataBase.typeexpand[temp.id].m_name;
					themeView.FindChild ("theme"+i+"/name").GetComponent<UILabel>().text=(temp.pecentage/100.0f)+"%";
					themeView.FindChild ("theme"+i+"/name").transform.localPosition=new Vector3(-140+420*GetLineLenth(temp.pecentage),36,0);
					if(temp.pecentage==0)
					{
						themeView.FindChild ("theme"+i+"/line").gameObject.SetActive(false);
					}
					else
					{
						themeView.FindChild ("theme"+i+"/line").gameObject.SetActive(true);
					}
					
				}
				else
				{
					// Slots with no data are hidden whole, label included.
					themeView.FindChild ("theme"+i).gameObject.SetActive(false);
				}
			}
			break;
		case 2:
			m_MarketIntelligencePanel.transform.FindChild ("Button/Type/Type").gameObject.GetComponent<UIToggle>().isChecked=true;
			m_MarketIntelligencePanel.transform.FindChild ("ChannelView").gameObject.SetActive (false);
			// The type tab reuses ThemeView and overwrites the same five slots the theme tab
			// fills.
			m_MarketIntelligencePanel.transform.FindChild ("ThemeView").gameObject.SetActive (true);
			m_MarketIntelligencePanel.transform.FindChild ("bg/description").GetComponent<UILabel> ().text="当前市场上各类型所占的比例，占比将影响游戏的销量";
			Transform themeView1=m_MarketIntelligencePanel.transform.FindChild ("ThemeView");
			for(int i=0;i<5;i++)
			{
				if(i<ClientSocketData.createGameData.marketIntelligence_Read.marketTypeInfoList.Count)
				{
					CreateGame_Data.MarketInfo temp=ClientSocketData.createGameData.marketIntelligence_Read.marketTypeInfoList[i];

					Debug.Log ("info = "+temp.pecentage);
					themeView1.FindChild ("theme"+i+"/line").GetComponent<UISprite>().SetDimensions((int)(420*GetLineLenth(temp.pecentage)),71);
					themeView1.FindChild ("theme"+i+"/name").transform.localPosition=new Vector3(-140+420*GetLineLenth(temp.pecentage),36,0);
					themeView1.FindChild ("theme"+i+"/themeName").GetComponent<UILabel>().text=	MainScripts.GetDataBase.typeexpand[temp.id].m_name;
					themeView1.FindChild ("theme"+i+"/name").GetComponent<UILabel>().text=(temp.pecentage/100.0f)+"%";
					if(temp.pecentage==0)
					{
						themeView1.FindChild ("theme"+i+"/line").gameObject.SetActive(false);
					}
					else
					{
						themeView1.FindChild ("theme"+i+"/line").gameObject.SetActive(true);
					}
				}
				else
				{
					themeView1.FindChild ("theme"+i).gameObject.SetActive(false);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Integer division drops the hundredths first, so 1999 becomes 19. Each band of ten points
	/// then adds less: 0.18, 0.17, 0.16, 0.14, 0.12, 0.08, 0.06, 0.04, 0.03 and 0.02. This makes
	/// small shares look longer. Example: 45 gives 0.65+5*0.012=0.71. Negative values and values of
	/// 100 or more match no band and return 1.0.
	/// </summary>
	float GetLineLenth(int pecentage){

		pecentage /= 100;
		Debug.Log (pecentage);

		if(pecentage>=0&&pecentage<=10)
		{
			return 0.0f+pecentage*0.18f/10.0f;

		}
		else if(pecentage>10&&pecentage<=20)
		{
			return 0.18f+(pecentage-10)*0.17f/10.0f;
		}
		else if(pecentage>20&&pecentage<=30)
		{
			return 0.35f+(pecentage-20)*0.16f/10.0f;
		}
		else if(pecentage>30&&pecentage<=40)
		{
			return 0.51f+(pecentage-30)*0.14f/10.0f;
		}
		else if(pecentage>40&&pecentage<=50)
		{
			return 0.65f+(pecentage-40)*0.12f/10.0f;
		}
		else if(pecentage>50&&pecentage<=60)
		{
			return 0.77f+(pecentage-50)*0.08f/10.0f;
		}
		else if(pecentage>60&&pecentage<=70)
		{
			return 0.85f+(pecentage-60)*0.06f/10.0f;
		}
		else if(pecentage>70&&pecentage<=80)
		{
			return 0.91f+(pecentage-70)*0.04f/10.0f;
		}
		else if(pecentage>80&&pecentage<=90)
		{
			return 0.95f+(pecentage-80)*0.03f/10.0f;
		}
		else if(pecentage>90&&pecentage<100)
		{
			return 0.98f+(pecentage-90)*0.02f/10.0f;
		}
		else{
			return 1.00f;
		}
	}

	/// <summary>
	/// Hides the shared mask, plays the close sound and destroys the panel.
	/// </summary>
	void CloseMarketIntelligencePanel(){
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
		MainScripts.musicManage.PlaySingleMusic ("music1003");
		LoadingResourceType.DestoryObject (m_MarketIntelligencePanel);
	}
}
