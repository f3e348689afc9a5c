/*
 * Holds the company's profile and five resource counters on the client, filled from packets
 * exposed by ClientSocketData. SetCompanyInfo copies the profile packet and maps the scene id to a
 * scene name. UpdateCompanyResource drains the queued resource packets, overwrites the counters
 * and passes each packet's update flag to MainViewHandle. Before a flag-10 packet carrying key 5
 * is applied, ChongZhiUmeng reports a purchase to Umeng based on how far that value rose.
 */
using static Company_Data;
using System.Collections.Generic;
using UnityEngine;
public class CompanyInfo {
	public string m_CompanyName;
	public int m_CompanyId;
	public int m_CompanyLevel;
	public int m_CompanyExp;
	public int m_CompanyIcon;
	public int m_CompanySceneId;
	public string m_CompanyScene;
	public byte isBand;		//是否担保
	public byte area;
	
	public Dictionary<CompanyResource,long> companyResource;
	
	public int vipSurDay;

	public CompanyInfo()
	{
		// Seeding all five keys with 0 lets callers index them before the first resource packet
		// arrives.
		companyResource = new Dictionary<CompanyResource, long>();
		companyResource.Add(CompanyResource.CompanyEnergy, 0);
		companyResource.Add(CompanyResource.CompanyFans, 0);
		companyResource.Add(CompanyResource.CompanyFund, 0);
		companyResource.Add(CompanyResource.CompanyMasonry, 0);
		companyResource.Add(CompanyResource.CompanyStudy, 0);
	}
	//清空数据
	public void CleanData(){
		// Resets the profile fields only; companyResource, area and m_CompanyScene keep their
		// values.
		m_CompanyId = 0;
		m_CompanyName = string.Empty;
		m_CompanyLevel = 0;
		m_CompanyExp = 0;
		m_CompanySceneId = 0;
		m_CompanyIcon = 0;
		isBand = 0;
		vipSurDay = 0;
	}

	/// <summary>
	/// 设置公司信息
	/// </summary>
	public void SetCompanyInfo()
	{
		CompanyInfo_Read CompanyInfoRead = ClientSocketData.companyData.companyInfo_Read;
		m_CompanyId = CompanyInfoRead.playId;
		m_CompanyName = CompanyInfoRead.companyName;
		m_CompanyLevel = CompanyInfoRead.lv;
		m_CompanyExp = CompanyInfoRead.exp;
		m_CompanySceneId = CompanyInfoRead.sceneId;
		m_CompanyIcon = CompanyInfoRead.companyIcon;
		area= CompanyInfoRead.area;
		isBand = CompanyInfoRead.ifBind;
		// Scene ids 1, 2 and 3 map to the names shown; any other id leaves m_CompanyScene as it
		// was.
		switch (m_CompanySceneId)
		{
		case 1:
			//在原画中的名字
			m_CompanyScene = "1002";
			break;
		case 2:
			m_CompanyScene = "1001";
			break;
		case 3:
			m_CompanyScene = "1003";
			break;
		}
	}

	/// <summary>
	/// 设置公司信息
	/// </summary>
	public void SetCompanyInfo(int companyId, string name, int Lv, int Exp, int Icon)
	{
		// This overload sets only id, name, level, experience and icon; scene, area and the bind
		// flag are untouched.
		m_CompanyId = companyId;
		m_CompanyName = name;
		m_CompanyLevel = Lv;
		m_CompanyExp = Exp;
		m_CompanyIcon = Icon;
	}

	/// <summary>
	/// 更新公司资源
	/// </summary>
	public void UpdateCompanyResource()
	{
		// Count is read once, so only packets already queued when the call starts are processed;
		// later arrivals wait for the next call.
		int count = ClientSocketData.companyData.companyQueue.Count;
		for(int i=0;i<count;i++){
			CompanyResource_Read CompanyResourceRead = (CompanyResource_Read)ClientSocketData.companyData.companyQueue.Dequeue();
			// The purchase check runs before the loop below, because ChongZhiUmeng measures the
			// gain against the stored CompanyMasonry value that the loop is about to overwrite.
			if(CompanyResourceRead.updateResFlag == 10 && CompanyResourceRead.companyResource.ContainsKey(5)){
				ChongZhiUmeng(CompanyResourceRead);
			}
			foreach (int key in CompanyResourceRead.companyResource.Keys)
			{
				// The indexer adds or overwrites, so keys outside the five seeded ones are stored
				// as well.
				companyResource[(CompanyResource)key] = CompanyResourceRead.companyResource[key];
			}
			int flag = CompanyResourceRead.updateResFlag;
			GameObject Anchor = MainScripts.GetAnchor;
			MainViewHandle m_MainViewHandle = Anchor.GetComponent<MainViewHandle>();
			// The UI is refreshed once per packet, with that packet's flag.
			m_MainViewHandle.UpdateResourceInfoMessage(flag);
		}
	}

	private void ChongZhiUmeng(CompanyResource_Read companyResource_Read){
		long newJuanOld = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
		long newJuanNew = companyResource_Read.companyResource[5];
		// For example, a rise of 1200 on the App Store platform reports 98. On any other platform
		// the same rise reports 100, because the thresholds there are 5000 and 1000.
		long newJuanResult = newJuanNew - newJuanOld;
		Debug.LogError("充值了"+newJuanResult+"钻石");
		long moeny = 0;
		if(ClientSocketData.platform == PlatformType.APPSTORE){
			if(newJuanResult >= 3000){
				moeny = 258;
				Umeng.GA.Pay((double)moeny, Umeng.GA.PaySource.AppStore, 3000f);
				Umeng.Analytics.Event("button17");
			}else if(newJuanResult >= 1100){
				moeny = 98;
				Umeng.GA.Pay((double)moeny, Umeng.GA.PaySource.AppStore, 1100f);
				Umeng.Analytics.Event("button16");
			}else{
				moeny = 6;
				Umeng.GA.Pay((double)moeny, Umeng.GA.PaySource.AppStore, 60f);
				Umeng.Analytics.Event("button15");
			}
		}else if(newJuanResult >= 5000){
			moeny = 500;
			Umeng.GA.Pay((double)moeny, Umeng.GA.PaySource.AppStore, 6000f);
			Umeng.Analytics.Event("button17");
		}else if(newJuanResult >= 1000){
			moeny = 100;
			Umeng.GA.Pay((double)moeny, Umeng.GA.PaySource.AppStore, 1100f);
			Umeng.Analytics.Event("button16");
		}else{
			moeny = 10;
			Umeng.GA.Pay((double)moeny, Umeng.GA.PaySource.AppStore, 100f);
			Umeng.Analytics.Event("button15");
		}

	}

	/// <summary>
	/// 设置大R等级和经验
	/// </summary>
	/// <param name="lv">Lv.</param>
	/// <param name="exp">Exp.</param>
	public void SetLvAndExp(int lv, int exp)
	{
		Debug.LogError("lv" +lv+"exp"+exp);
		m_CompanyLevel = lv;
		m_CompanyExp = exp;
	}
}
