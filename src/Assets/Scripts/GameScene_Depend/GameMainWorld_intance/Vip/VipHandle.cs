/*
 * Drives the VIP purchase panel, the VIP requirement tip and the main-screen VIP icon from the
 * server's VIP-day data. The tier is taken from vipBuyDay matching one of the purchase costs 12,
 * 30 or 45 (tiers 1 to 3), and vipSurDay (days remaining) decides whether VIP is active.
 * UpdateVipPanel shows the lock state, the remaining days and the tier icon, greys out lower-tier
 * buy buttons and writes region-specific price labels picked by the company's area. ShowVipTips
 * maps a feature index to its required tier and compares it with VipLevle to choose the text and
 * button action; button index 1 leads back into the purchase panel.
 */
using UnityEngine;
using System.Collections;

public class VipHandle : MonoBehaviour
{
	public GameObject m_VipPanel;       
	private GameObject m_vipTips;
	private GameObject m_vipLoginRew;

    /// <summary>
    /// Price label tables indexed by tier minus one (0 is VIP1, 2 is VIP3). Each needs three
    /// entries for the loop in UpdateVipPanel.
    /// </summary>
    string[] ChinaPurCost = new string[3] { "￥12", "￥30", "￥45"};
    string[] TaiWanPurCost = new string[3] { "NT$60", "NT$150", "NT$210"};
    string[] HongKongPurCost = new string[3] { "HK$15", "HK$38", "HK$53" };
    string[] SingPurCost = new string[3] { "S$2.58", "S$5.98", "S$8.98"};

	/// <summary>
	/// vipBuyDay values that identify each tier. VipLevle repeats the same numbers as literals, so
	/// both places must change together.
	/// </summary>
	int BUYCOST_VIP1 = 12;
	int BUYCOST_VIP2 = 30;
	int BUYCOST_VIP3 = 45;
	
	public void OpenVip()
	{
        MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().OpenPayCheckArea();
		// The panel prefab is loaded here only in the editor and only while no panel is held.
		// UpdateVipPanel returns early whenever m_VipPanel is null.
		if (m_VipPanel == null && MainScripts.isEditor)
		{
			LoadingResourceType.GetResourceLoad(out m_VipPanel, "Windows/Vip/VipBuyPanel", MainScripts.GetAnchor.transform, true);
		}
		

        UpdateVipPanel();
	}
	
	//更新VIP信息
	public void UpdateVipPanel()
	{
		if (m_VipPanel == null)
			return;
		int day = ClientSocketData.companyData.vipDay_Read.vipSurDay;  //VIP剩余天数
		int cost = ClientSocketData.companyData.vipDay_Read.vipBuyDay;  //当前VIP创建天数
		
		// Zero or negative remaining days shows the lock and hides the remaining-days info. The
		// buy buttons are not touched on this branch.
		if (day <= 0)   // 没解锁
		{
			m_VipPanel.transform.FindChild("VipBuy/info/Lock").gameObject.SetActive(true);
			m_VipPanel.transform.FindChild("VipBuy/info/surInfo").gameObject.SetActive(false);
		}
		else    //已解锁                        
		{
			m_VipPanel.transform.FindChild("VipBuy/info/Lock").gameObject.SetActive(false);
			m_VipPanel.transform.FindChild("VipBuy/info/surInfo").gameObject.SetActive(true);
			m_VipPanel.transform.FindChild("VipBuy/info/surInfo/surDay").GetComponent<UILabel>().text = day.ToString();
			string chose = string.Empty;
			// Owning a tier greys out buying lower tiers: VIP2 disables vip1, and VIP3 disables
			// vip1 and vip2. A vipBuyDay matching no tier leaves chose empty, so the icon sprite
			// name is cleared.
			if (cost == BUYCOST_VIP1)    //vip1
			{
				chose = "icon9031";

			}
			else if (cost == BUYCOST_VIP2) //vip2
			{
				chose = "icon9032";
				m_VipPanel.transform.FindChild("VipBuy/btn/vip1").GetComponent<BoxCollider>().enabled = false;
                m_VipPanel.transform.FindChild("VipBuy/btn/vip1/Background").GetComponent<UISprite>().spriteName = "g_Button2";
			}
			else if (cost == BUYCOST_VIP3)  //vip3
			{
				chose = "icon9033";
				m_VipPanel.transform.FindChild("VipBuy/btn/vip1").GetComponent<BoxCollider>().enabled = false;
                m_VipPanel.transform.FindChild("VipBuy/btn/vip1/Background").GetComponent<UISprite>().spriteName = "g_Button2";
				m_VipPanel.transform.FindChild("VipBuy/btn/vip2").GetComponent<BoxCollider>().enabled = false;
                m_VipPanel.transform.FindChild("VipBuy/btn/vip2/Background").GetComponent<UISprite>().spriteName = "g_Button2";
			}
            m_VipPanel.transform.FindChild("VipBuy/info/surInfo/vipIcon").GetComponent<UISprite>().spriteName = chose;
		}
		
		//显示购买界面上的花费
		int area = MainScripts.playDataManage.company.companyInfo.area;   //购买地区
		// Area 1 or lower (including 0) uses the first table, areas 2 to 4 pick the others, and
		// any area above 4 keeps the default set before the checks. For example, area 3 with i = 1
		// labels vip2 as HK$38.
		for (int i = 0; i < 3; i++)
		{
			Transform vip = m_VipPanel.transform.FindChild("VipBuy/btn/vip" + (i + 1));
			string cos = ChinaPurCost[i];
            if (area <= 1)
            {
                cos = ChinaPurCost[i];
            }
            else if (area == 2)
            {
                cos = TaiWanPurCost[i];
            }
            else if (area == 3)
            {
                cos = HongKongPurCost[i];
            }
            else if (area == 4)
            {
                cos = SingPurCost[i];
            }
			vip.FindChild("Label").GetComponent<UILabel>().text = cos;
		}
	}
	
	//解锁VIP
	public IEnumerator UnlockVip()
	{
		// Streams the effect bundle and plays it under OpenEffect with Auto_Destroy set. It then
		// waits 2.2 seconds before refreshing the panel so the new state appears after the effect.
		if (m_VipPanel == null)
			yield break;
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1097", Resource_Type.Resource_Effect));
		Transform OpenEffect = m_VipPanel.transform.FindChild("VipBuy/info/OpenEffect");
		GameObject effect1097 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1097", OpenEffect, Resource_Type.Resource_Effect,true);
		effect1097.GetComponent<EffectHandle>().Auto_Destroy = true;
		yield return new WaitForSeconds(2.2f);//特效播放完 更新显示
        UpdateVipPanel();
	}
	
	//更新主界面上的VIP图标的显示
	public void UpdateMainVipIcon()
	{
        // Returns without changing the main-screen icon while no VIP days remain. The main pane
        // must still exist, because the icon is looked up before that check.
        int day = ClientSocketData.companyData.vipDay_Read.vipSurDay;
        int cost = ClientSocketData.companyData.vipDay_Read.vipBuyDay;
        Transform VIPIcon = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Left-Btns/vip");
		if (day <= 0)
		{
			return;
		}
		else
		{
			// An unmatched vipBuyDay falls back to the tier-3 icon here, unlike UpdateVipPanel,
			// which clears the icon in that case.
			string chose = "icon9033";
			if (cost == BUYCOST_VIP1)    //vip1
			{
				chose = "icon9031";
				
			}
			else if (cost == BUYCOST_VIP2) //vip2
			{
				chose = "icon9032";
			}
			else if (cost == BUYCOST_VIP3)  //vip3
			{
				chose = "icon9033";
			}
			VIPIcon.FindChild("bg").GetComponent<UISprite>().spriteName = chose;
		}
	}
	
	//发送更新个人战力信息消息
	public void SendUpdatePowerInfo()
	{
		ClientSocketData.companyData.companyPowerInfo_Write.send (ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	
	void BuyVipClick(int index)
	{
		//消耗几元就把几发到服务器接口
		switch (index)
		{
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		}
		//购买VIP接口
		ClientSocketData.companyData.addMoreResource_Write.type = (short)index;
		ClientSocketData.companyData.addMoreResource_Write.send ();
	}
	
	void ExitVipPanle()
	{
		LoadingResourceType.DestoryObject(m_VipPanel);
		m_VipPanel = null;
		
		// 每日首冲显示界面
		if (MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().vipLoginFlag == 1)
		{
			MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().vipLoginFlag = 0;
			MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().VipLoginRewHandle();
		}
	}
	
	//==============VIP提示==============//
	public void ShowVipTips (int index)
	{
		if (m_vipTips == null && MainScripts.isEditor)
		{
			LoadingResourceType.GetResourceLoad(out m_vipTips, "Windows/Vip/VipTips", MainScripts.GetAnchor.transform, true);
		}
		
		int vipDay = ClientSocketData.companyData.vipDay_Read.vipSurDay; //剩余天数
		
		string name = string.Empty;
		string iconName = "info" + index + "_";
		
		//等级
        int vipLevel = VipLevle();
		
		bool isUnLock = false;
		int hightVip = 0;
		
		// Feature indices 1 to 10 map to required tiers: 5, 7 and 8 need VIP3, 6 and 9 need VIP1,
		// and the rest need VIP2. An index outside 1 to 10 keeps hightVip at 0, which every player
		// passes, and leaves the title sprite empty.
		switch (index)
		{
		case 1:
			hightVip = 2;
            break;
		case 2:
			hightVip = 2;
           break;
		case 3:
			hightVip = 2;
         break;
		case 4:
			hightVip = 2;
          break;
		case 5:
			hightVip = 3;
            break;
		case 6:
			hightVip = 1;
            break;
		case 7:
			hightVip = 3;
            break;
		case 8:
			hightVip = 3;
            break;
		case 9:
			hightVip = 1;
            break;
		case 10:
			hightVip = 2;
           break;
		}
		
		//需求vip等级图标
		string levelIcon = string.Empty;
		if (hightVip == 1)
		{
            levelIcon = "icon9031";
		}
		else if (hightVip == 2)
		{
			levelIcon = "icon9032";
		}
		else if (hightVip == 3)
		{
			levelIcon = "icon9033";
		}
		
		//显示加成标题
        m_vipTips.transform.FindChild("bg/viptitle").GetComponent<UISprite>().spriteName = levelIcon;
		
		
		
		if (vipLevel >= hightVip)
		{
			isUnLock = true;
		}
		
		// Unlocked shows child info{index}_0 with button index 0, which only closes. Locked shows
		// info{index}_1 with button index 1, which VipTips_BtnClick turns into opening the
		// purchase panel. For example, index 6 at VIP level 0 activates InfoText/info6_1.
		if (isUnLock)
		{
			iconName += "0";
			
			m_vipTips.transform.FindChild("button/Button/Label").GetComponent<UILabel>().text = "确定";
			m_vipTips.transform.FindChild("button/Button").GetComponent<UIGameButtonMessage>().index = 0;
		}
		else
		{
			iconName += "1";
			
			m_vipTips.transform.FindChild("button/Button/Label").GetComponent<UILabel>().text = "前往开通";
			name += "\n你尚未开通";
			m_vipTips.transform.FindChild("button/Button").GetComponent<UIGameButtonMessage>().index = 1;
		}
		

        // Only the chosen InfoText child is activated; other children are not touched.
        m_vipTips.transform.FindChild("InfoText/" + iconName).gameObject.SetActive(true);
	}
	
	//VIP提示按钮点击
	void VipTips_BtnClick(int index)
	{
		switch(index)
		{
		case 0:
			CloseVipTips();
			break;
		case 1:
			CloseVipTips();
			LoadingResourceType.CleanRecordObj();
			OpenVip();
			break;
		}
	}
	
	void CloseVipTips()
	{
		LoadingResourceType.DestoryObject(m_vipTips);
	}

	
	//==============//每日首充显示界面==============//
	public void LoginRewPanel()
	{
		LoadingResourceType.GetResourceLoad (out m_vipLoginRew, "Windows/Vip/VipLoginRewPanel", MainScripts.GetAnchor.transform, true);
		UpdateVipLoginRew();
	}
	
	void UpdateVipLoginRew()
	{
		
	}
	
	public void CloseVipLoginRew()
	{
		LoadingResourceType.DestoryObject (m_vipLoginRew);
	}

	/// <summary>
	/// Maps vipBuyDay to a tier: 12 gives 1, 30 gives 2, 45 gives 3, and anything else gives 0.
	/// Remaining days are not consulted here.
	/// </summary>
	public int VipLevle()
	{
		int cost = ClientSocketData.companyData.vipDay_Read.vipBuyDay;
		int vipLevel = 0;
		if (cost == 12)    //vip1
		{
			vipLevel = 1;
		}
		else if (cost == 30) //vip2
		{
			vipLevel = 2;
		}
		else if (cost == 45)  //vip3
		{
			vipLevel = 3;			
		}
		return vipLevel;
	}
}
