/*
 * Runs the company registration screen. After an opening effect plays, it loads the registration
 * window. The player swipes through five boss portraits and a carousel of twenty icons, then
 * enters or gets a random name, which is checked and sent as a create-role request. On a success
 * result it plays a letter-by-letter logo animation, enters the game and destroys the window.
 * Update turns a press on "bossList" or "iconList" and its release into a swipe.
 * OpenRegisterCompany must run first, because it sets the window and panel fields that the click
 * and swipe handlers read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIRegisterCompanyHandle : MonoBehaviour {
	private GameObject RegisterCompany;
	private Transform LogoPanel;
	private Transform CompanyNamePanel;
	private List<GameObject> logoFontList;
	//boss的id
	private int bossId;
	public string CompanyName = "阿斯顿";
	public int logoImage;
	/// <summary>
	/// Set only by a success result in RegisterCompanyResuleHandle; LoadCompanyIcon clears it and
	/// returns early when it is set.
	/// </summary>
	private bool ifFirtCreatCompany;

	void Start () {
		ifFirtCreatCompany = false;
	}

	void Update () {
		// F1 and F2 set the global time scale to 1 or 8, which also speeds up every WaitForSeconds
		// and tween in this flow.
		if(Input.GetKeyDown(KeyCode.F1))
		{
			Time.timeScale=1;
		}
		if(Input.GetKeyDown(KeyCode.F2))
		{
			Time.timeScale=8;
		}
		if(Input.GetMouseButtonDown(0))
		{
			// UICamera.lastHit is the object under the last NGUI raycast. A press counts only on
			// objects named bossList or iconList, and clickType records which one was pressed.
			if(UICamera.lastHit.transform != null && UICamera.lastHit.transform.name == "bossList")
			{
				isPress = true;
				clickPos = Input.mousePosition;
				clickType = 1;
			}
			if(UICamera.lastHit.transform != null && UICamera.lastHit.transform.name == "iconList")
			{
				isPress = true;
				clickPos = Input.mousePosition;
				clickType = 2;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			// A release with no matching press is ignored.
			if(!isPress)
			{
				return;
			}
			isPress = false;
			float moveX = Input.mousePosition.x - clickPos.x;
			// isPress is cleared before this check, so a swipe made while a boss slide is running
			// is dropped rather than queued.
			if(moveFlag)
			{
				return;
			}
			// A drag of more than 35 pixels right moves right (flag 1); more than 35 left moves
			// left (flag 0); anything shorter does nothing.
			if(moveX > 35f)
			{
				if(clickType == 1)
				{
					StartCoroutine(MoveBossPlay(1));
				}
				else if(clickType == 2)
				{
					MoveIcon(1);
				}
			}
			else if(moveX < -35f)
			{
				if(clickType == 1)
				{
					StartCoroutine(MoveBossPlay(0));
				}
				else if(clickType == 2)
				{
					MoveIcon(0);
				}
			}
		}
	}

	/// <summary>
	/// Starts the opening effect without waiting for it, then waits a fixed 34 seconds of scaled
	/// time (about 4.25 real seconds at time scale 8). It then removes the effect by name and opens
	/// the registration window.
	/// </summary>
	public IEnumerator FirstRegisterGame()
	{
		//出现开场动画
		StartCoroutine(ShowOpenAnimation());

		yield return new WaitForSeconds(34f);
		//打开注册公司页面
		//删除特效
		MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().RemoveEffect("effect1049");
		StartCoroutine(OpenRegisterCompany());
		yield break;
	}

	private IEnumerator ShowOpenAnimation()
	{
		MainScripts.musicManage.PlayBackMusic(eMusicState.music1032, true);
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1049",Resource_Type.Resource_Effect));
		GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1049",MainScripts.GetAnchor.transform,Resource_Type.Resource_Effect,true);
		effect.GetComponent<EffectHandle>().Auto_Destroy = true;
		BoxCollider box = effect.AddComponent<BoxCollider>();
		// Gives the effect a 1500 by 1500 collider, so raycasts over that area hit the effect
		// object.
		box.size = new Vector3(1500f,1500f,0);
	}

	//点击确定
	private void VerifyBoss_Click ()
	{
		RegisterCompany.transform.FindChild("ChooseBossPanel").gameObject.SetActive(false);
		CompanyNamePanel.gameObject.SetActive(true);
		// Integer Random.Range excludes its upper bound, so this gives 1 to 20, the same range as
		// MAXCOUNT.
		logoImage = Random.Range(1,21);
		// InitIcon draws its own random icon and builds the carousel around that value.
		InitIcon();
	}

	/// <summary>
	/// Resets swipe state and creates the window on first use only. In the editor it is loaded from
	/// resources; otherwise the bundle is downloaded before it is instantiated. Later calls reuse
	/// the window and show only the boss panel, with the first boss selected.
	/// </summary>
	public IEnumerator OpenRegisterCompany()
	{
		nowBossIndex = 0;
		isPress = false;
		moveFlag = false;
		ifFirtCreatCompany = false;
		if(RegisterCompany == null)
		{
			if(MainScripts.isEditor)
			{
				LoadingResourceType.GetResourceLoad(out RegisterCompany,"Windows/Login/RegisterCompany",MainScripts.GetAnchor.transform,true);
			}
			else
			{
				yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"RegisterCompany",Resource_Type.Resource_Windows));
				RegisterCompany = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("RegisterCompany",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
			}     
		}
       
        LogoPanel = RegisterCompany.transform.FindChild("LogoPanel");
        CompanyNamePanel = RegisterCompany.transform.FindChild("CompanyNamePanel");
		RegisterCompany.transform.FindChild("ChooseBossPanel").gameObject.SetActive(true);
		RegisterCompany.transform.FindChild("CompanyNamePanel").gameObject.SetActive(false);
		RegisterCompany.transform.FindChild("LogoPanel").gameObject.SetActive(false);
		CheckBoss(0);
	}
	/// <summary>
	/// 设置bossId
	/// </summary>
	/// <param name="index">当前boss界面的位置，从0开始</param>
	private void CheckBoss(int index)
	{
		// Boss ids step by 10 from 10001, so positions 0 to 4 give 10001, 10011, 10021, 10031 and
		// 10041.
		bossId = 10001+index*10;
		Debug.Log("bossId"+bossId);
	}

	/// <summary>
	/// Counts width units: each character in IsChineseLetter's range counts 2 and any other counts
	/// 1. For example, two such characters followed by "ab" give 2+2+1+1 = 6.
	/// </summary>
	private int CountNameLen(string name)
	{
		int nameLen = 0;
		int len = name.Length;

		for(int i=0;i<len;i++)
		{     
			if(IsChineseLetter(name[i]))
			{
				nameLen +=2;
			}
			else
			{
				nameLen++;
			}
		}
		return nameLen;
	}

	private void CreatCompany_Event()
	{
		string checkName = CompanyNamePanel.FindChild("nameInput/Label").GetComponent<UILabel>().text;
		int length1 = checkName.Length;
		int length2 = CountNameLen(checkName);
		// The name is rejected if filtering it through GetValidWords leaves a string that no
		// longer contains the whole name.
		string validWords = CommonFunction.GetValidWords(checkName);
        if (!validWords.Contains(checkName))
		{
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("创建失败",MainScripts.GetDataBase.cues[10008].m_text,TipClickOk_Type.type_none,false);
            return;
        }

		// The allowed width is 4 to 8 units, which means 2 to 4 ideographs, or 4 to 8 other
		// characters, or a mix.
		if(length2 < 4)
		{
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败",MainScripts.GetDataBase.cues[10007].m_text,TipClickOk_Type.type_none,false);
			return;
		}
		if(length2 > 8)
		{
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败",MainScripts.GetDataBase.cues[10007].m_text,TipClickOk_Type.type_none,false);
			return;
		}

		CompanyName = CompanyNamePanel.FindChild("nameInput/Label").GetComponent<UILabel>().text;

        Login_Data.Write_Login_Data_CreateRole writeLoginData = new Login_Data.Write_Login_Data_CreateRole();
		Login_Data.Read_Login_Data_GameServerList gameServerListData = ClientSocketData.loginData.readLoginDataGameServerList;
        Login_Data.Read_Login_Data_GameServerList_List[] array = ClientSocketData.loginData.readLoginDataGameServerList.list;
        Login_Data.Read_Login_Data_GameServerList_List tar = null;

        // Looks for the server list entry whose id matches the chosen server. If several match,
        // the last one wins, and if none matches, nothing is sent.
        foreach (Login_Data.Read_Login_Data_GameServerList_List item in array)
        {
            if (item.gameServerID == MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().serverId)
            {
                tar = item;
            }
        }
        if (tar == null)
        {
            Debug.LogError("找不到改服务器");
            return;
        }
        writeLoginData.name = CompanyName;
        writeLoginData.platformAccount = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo.playAccount;
		// On the Ios_PP platform the account comes from returnPPAccount instead of playerInfo.
		if(ClientSocketData.platform== PlatformType.Ios_PP)
		{
			writeLoginData.platformAccount = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().returnPPAccount();
		}
        writeLoginData.platformAccountId = tar.PlatformAccountId;
        writeLoginData.platformAccountStr = tar.PlatformAccountStr;
        writeLoginData.serverMark = (short)tar.gameServerID;
        writeLoginData.image = logoImage;
		writeLoginData.bossID = bossId;
		// ismachine is 0 when the account string equals the device string, and 1 otherwise.
		if(writeLoginData.platformAccount == CommonFunction.DeviceStr())
		{
			writeLoginData.ismachine = 0;
		}
		else 
		{
			writeLoginData.ismachine = 1;
		}
		writeLoginData.platformId = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().PlatformId;
		Debug.Log("name"+CompanyName+" platformAccountId "+writeLoginData.platformAccountId+"serverMark"+writeLoginData.serverMark+"bossId"+bossId);
        // The server's reply is handled in RegisterCompanyResuleHandle.
        ClientSocketData.loginData.SendLogin_Data_CreatRole(10, 3, writeLoginData, ClientSocketData.clientTcp_Game.clientTcp.writeCache, ClientSocketData.clientTcp_Game);
	}

	/// <summary>
    /// 更新图标
    /// </summary>
    /// <param name="icon">･图标</param>
    private void UpdateCompanyIcon(int icon)
    {
		// Icon sprites are named by their number as a string, from "1" to "20".
		RegisterCompany.transform.FindChild("CompanyNamePanel/CompanyIcon/icon").GetComponent<UISprite>().spriteName = icon.ToString();
    }

	/// <summary>
    /// 更换图标
    /// </summary>
    /// <param name="flag">0.左 1.右</param>
    private void ChangeIcon(int flag)
    {
        // Wraps within 1..MAXCOUNT: going left from 1 gives 20, and going right from 20 gives 1.
        if (flag == 0 ) //左
        {
			if(logoImage == 1)
			{
				logoImage = MAXCOUNT;
			}
			else
			{
				logoImage--;
			}
        }
        else //右
        {
			if(logoImage == MAXCOUNT)
			{
				logoImage = 1;
			}
			else
			{
				logoImage++;
			}
        }
        UpdateCompanyIcon(logoImage);
    }

	/// <summary>
	/// 随机生成公司名称
	/// </summary>
	void RandomName()
	{
		// Picks a random base name from entries 1..Count and a suffix from entries 1..maxSecond.
		// Indexing this way requires the keys of name to run from 1 to Count.
		int length = MainScripts.GetDataBase.name.Count;
		int maxSecond = 1;
		foreach(BaseNameTemplate second in MainScripts.GetDataBase.name.Values)
		{
			// The first entry whose suffix is "0" ends the suffix range, so the entry before it is
			// the last usable suffix. If no entry has "0", only entry 1 is used.
			if(second.m_add=="0")
			{
				maxSecond = second.m_Id-1;
				break;
			}
		}
		int randomFrist = Random.Range(1,length+1);
   		int randomSecond = Random.Range(1,maxSecond+1);
		string realName = (string)MainScripts.GetDataBase.name[randomFrist].m_name;
		string nameAdd = (string)MainScripts.GetDataBase.name[randomSecond].m_add;
		string nameinput = realName+nameAdd;
		CompanyNamePanel.FindChild("nameInput/Label").GetComponent<UILabel>().text = nameinput;
	}


	public void GotoGame()
	{
		Login_Data.Write_Login_Data_EnterGame temp = new Login_Data.Write_Login_Data_EnterGame();
	}


	/// <summary>
	/// Reads the stored create-role reply. Result 0 is success and starts the logo sequence; codes
	/// 3, 4, 5, 6 and 9 show a failure prompt; any other code is ignored.
	/// </summary>
	public void RegisterCompanyResuleHandle()
	{
		Login_Data.Read_Login_Data_CreateRole reader = ClientSocketData.loginData.readLoginDataCreateRole;
		switch (reader.result) {
		case 0:
			ifFirtCreatCompany = true;
			ShowLogo();
			break;
		case 3:
			//提示公司名称已经存在
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败","角色名称已经被使用",TipClickOk_Type.type_none,false);
			break;
		case 4:
			
			//提示字符
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败","非法字符",TipClickOk_Type.type_none,false);
			break;
		case 5:
			//觉得公司名过短
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败","名字过短",TipClickOk_Type.type_none,false);
			break;
		case 6:
			//已经创建角色，公司信息为有数据
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败","用户已经创建角色",TipClickOk_Type.type_none,false);
			break;
		case 9:
			//名字太长
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败","名字太长",TipClickOk_Type.type_none,false);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Hides the name panel and shows the background and logo panel. LoadLogoText must build the
	/// hidden letters before ShowLogoText reveals them.
	/// </summary>
	public void ShowLogo()
	{
		MainScripts.musicManage.StopBackMusic();
		RegisterCompany.transform.FindChild("bg").gameObject.SetActive(true);
		LogoPanel.gameObject.SetActive(true);
		CompanyNamePanel.gameObject.SetActive(false);
		LoadLogoText();
		StartCoroutine(ShowLogoText());

	}

	/// <summary>
	/// Timing in scaled seconds: 0.1 per letter, then 0.3 before the logo, 1 before the effect, 2
	/// before the shrink tween and 1.5 before entering the game. A four-letter name takes 5.2
	/// seconds in total.
	/// </summary>
	private IEnumerator ShowLogoText()
	{
		MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().SetSceneCameraEnable(true);
		MainScripts.musicManage.PlaySingleMusic("music1001");
		float time1 = 0.1f;

		foreach(GameObject fontItem in logoFontList)
		{
			fontItem.gameObject.SetActive(true);
			yield return new WaitForSeconds(time1);
		}

		yield return new WaitForSeconds(0.3f);

		LogoPanel.FindChild("LogoText/Logo").gameObject.SetActive(true);

		yield return new WaitForSeconds(1f);
		LogoPanel.FindChild("effect/effect1001").gameObject.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		TweenScale ts = LogoPanel.GetComponent<TweenScale>();
		ts.to = Vector3.zero;
		ts.enabled = true;

		yield return new WaitForSeconds(1.5f);
		MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().CreatAfterEnterGame();
		// The window is destroyed only after CreatAfterEnterGame has been called.
		LoadingResourceType.DestoryObject(RegisterCompany);

	}

	/// <summary>
	/// 小写英文 f,i,l,j,r,t 宽度-8
	/// 小写英文 m,w 宽度+10
	/// </summary>
	/// <returns>没有或者大写返回0</returns>
	/// <param name="letter">Letter.</param>
	private int isLittleLetter(char letter)
	{
		// Returns a width adjustment: -8 for the narrow lowercase letters f, i, l, j, r and t, +10
		// for m and w, and 0 for anything else, including uppercase.
		string str = letter.ToString();
	
		string[] array1 = {"f","i","l","j","r","t"};
		foreach (string item in array1) 
		{
			if(str.Equals(item))
			{
				return -8;
			}
		}
		string[] array2 = {"w","m"};
		foreach(string item in array2)
		{
			if(str.Equals(item))
			{
				return 10;
			}
		}
		return 0;
	}

	/// <summary>
	/// Creates one hidden letter object per character of CompanyName, laid out left to right
	/// starting at x = 138.
	/// </summary>
	void LoadLogoText()
	{
		logoFontList = new List<GameObject>();
		Transform logoText = LogoPanel.FindChild("LogoText");
		GameObject logoFontPre = Resources.Load("Windows/Login/LogoFont") as GameObject;
		int length = CompanyName.Length;

		LogoPanel.FindChild("LogoText/Logo").GetComponent<UISprite>().spriteName = logoImage.ToString();
		int Mid = 0;
		Mid+=138;
		for(int i=0;i<length;i++)
		{
			GameObject item = GameObject.Instantiate(logoFontPre)as GameObject;
			item.name = "LogoFont"+i;
			item.transform.parent = logoText;
			item.transform.localScale = new Vector3(1f,1f,1f);
			item.transform.localPosition = new Vector3(Mid,0,0);
			// The step to the next letter is half of this letter's width plus half of the next
			// one's, so neighbouring letters sit by their average width. For "if" the first step
			// is (25-4)+(25-4) = 42; the last letter adds only its own half.
			int letterItemLen = IsChineseLetter(CompanyName[i])==true?ChinaSize/2:LetterSize/2;
			letterItemLen+=isLittleLetter(CompanyName[i])/2;
			int nextLetterLen = 0;
			if(i+1<length)
			{
				nextLetterLen = IsChineseLetter(CompanyName[i+1])==true?ChinaSize/2:LetterSize/2;
				nextLetterLen+=isLittleLetter(CompanyName[i+1])/2;
			}
			int letterLen = letterItemLen+nextLetterLen;
			Mid += letterLen;
			item.transform.FindChild("font").GetComponent<UILabel>().text = CompanyName[i].ToString();
			item.SetActive(false);
			logoFontList.Add(item);
		}

		int nameLen = CountNameLen(CompanyName);
		// Shifts the whole row left by half of the final Mid, which still includes the 138 start
		// offset.
		logoText.transform.localPosition = new Vector3(-(Mid)*0.5f,0,0);

		Transform effect = LogoPanel.FindChild("effect");
		StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1001",effect,true,false,false));
		// Name widths 4 to 8 set the effect's position and horizontal stretch; any other width
		// leaves the effect as it was.
		switch(nameLen)
		{
		case 4:
			effect.localPosition = new Vector3(0f,40,0);
			effect.localScale = new Vector3(0.9f,1f,1f);
			break;
		case 5:
			effect.localPosition = new Vector3(0f,40f,0f);
			effect.localScale = new Vector3(1.2f,1f,1f);
			break;
		case 6:
			effect.localPosition = new Vector3(0f,40f,0f);
			effect.localScale = new Vector3(0.9f,1f,1f);
			break;
		case 7:
			effect.localPosition = new Vector3(0f,40f,0f);
			effect.localScale = new Vector3(1.2f,1f,1f);
			break;
		case 8:
			effect.localPosition = new Vector3(0f,40f,0f);
			effect.localScale = new Vector3(1.2f,1f,1f);
			break;
		}
	}

	/// <summary>
	/// Builds a smaller copy of the logo and letters and attaches it to the main panel's top-left
	/// buttons when the main panel exists. Letters here use full widths of 90 or 50. The narrow or
	/// wide adjustment is added both before a letter is placed and in its width.
	/// </summary>
	void LoadMainPanelLogoText(string name)
	{
		List<GameObject> logoFontList = new List<GameObject>();
		GameObject logoPanel;
		LoadingResourceType.GetResourceLoad(out logoPanel,"Windows/Login/LogoPanel",MainScripts.GetAnchor.transform,false);
		logoPanel.transform.FindChild("LogoText/Logo").GetComponent<UISprite>().spriteName = this.logoImage.ToString();
		Transform logoText = logoPanel.transform.FindChild("LogoText");
		GameObject logoFontPre = Resources.Load("Windows/Login/LogoFont") as GameObject;
		int length = name.Length;
		int Mid = 0;
		Mid+=138;
		for(int i=0;i<length;i++)
		{
			GameObject item = GameObject.Instantiate(logoFontPre) as GameObject;
			item.name = "LogoFont"+i;
			item.transform.parent = logoText;
			item.transform.localScale = new Vector3(1f,1f,1f);
			Mid+=isLittleLetter(CompanyName[i]);
			item.transform.localPosition = new Vector3(Mid,0,0);
			int letterItemLen = IsChineseLetter(CompanyName[i])==true?90:50;
			letterItemLen+=isLittleLetter(CompanyName[i]);
			Mid += letterItemLen;
			item.transform.FindChild("font").transform.localPosition = Vector3.zero;
			item.transform.FindChild("font").GetComponent<UILabel>().text = CompanyName[i].ToString();
			item.transform.FindChild("font").GetComponent<Animator>().enabled = false;
			logoFontList.Add(item);
		}
		
		int nameLen = CountNameLen(CompanyName);
		// Centering here uses an estimate of 60 per width unit instead of the summed widths; width
		// 8 gives an offset of -(128+480)/2 = -304.
		logoText.transform.localPosition = new Vector3(-(128+nameLen*60)*0.5f,0,0);
		logoPanel.transform.localPosition = new Vector3(21.8f,282f,0f);
		logoPanel.transform.localScale = new Vector3(0.35f,0.35f,0.35f);
		Transform btns = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
		if(btns != null)
		{
			logoPanel.transform.parent = btns.FindChild("Top-Left-Btns");
		}
	}

	/// <summary>
	/// Copies the name and icon from the player's company data. A fresh registration has already
	/// shown its logo, so it just clears the flag and returns.
	/// </summary>
	public void LoadCompanyIcon()
	{
		CompanyName = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
		logoImage = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon;
		if(ifFirtCreatCompany)
		{
			ifFirtCreatCompany = false;
			return;
		}
		Debug.LogError("LoadCompanyIcon");
	}

	bool IsChineseLetter(char c)
	{
		// Covers only the range U+4E00 to U+9FBB of CJK Unified Ideographs. Other characters,
		// including full-width punctuation, count as narrow.
		if(c >= 0x4e00 && c <=0x9fbb)
		{
			return true;
		}
		return false;
	}


	float MoveTime = 0.5f;

	/// <summary>
	/// Seven boss slots from left to right, with slot 3 in the centre. Slots 0 and 6 lie beyond the
	/// visible five and are where copies enter and originals leave.
	/// </summary>
	Vector3[] movePos = new Vector3[] {new Vector3(-369f,45f,0f),
										new Vector3(-255,28f,0),
										new Vector3(-143f,13f,0),
										new Vector3(0,0,0),
										new Vector3(138,13f,0),
										new Vector3(259,29f,0),
										new Vector3(370,45f,0)};

	/// <summary>
	/// The scale for each slot in movePos, with 1 at the centre and smaller values toward the
	/// edges.
	/// </summary>
	Vector3[] posScale = new Vector3[] { 
		new Vector3(0.67072f,0.67072f,0),
		new Vector3(0.67072f,0.67072f,0),
		new Vector3(0.80288f,0.80288f,0),
		new Vector3(1,1,0),
		new Vector3(0.8028522f,0.8028522f,0),
		new Vector3(0.6707557f,0.6707557f,0),
		new Vector3(0.6707557f,0.6707557f,0),
	};

	bool isPress;
    /// <summary>
    /// 1 for a press on the boss list, 2 for a press on the icon list.
    /// </summary>
    int clickType;
	Vector3 clickPos = Vector3.one;
	/// <summary>
	/// Index (0 to 4) of the boss item in the centre slot; CheckBoss turns it into bossId.
	/// </summary>
	int nowBossIndex;
	/// <summary>
	/// True while a boss slide is tweening; Update ignores swipes until MoveBossPlay clears it.
	/// </summary>
	bool moveFlag = false;
	/// <summary>
	/// Full glyph widths used by LoadLogoText for ideographs and for other characters.
	/// </summary>
	int ChinaSize = 90;
	int LetterSize = 50;
	/// <summary>
	/// 滑动boss列表
	/// </summary>
    /// <param name="flag"> 0.左 1.右</param>
	IEnumerator MoveBossPlay(int flag)
	{
		Transform bossList = RegisterCompany.transform.FindChild("ChooseBossPanel/bossList");
        Transform bossTran = bossList.FindChild("bossItem" + nowBossIndex);
        bossTran.FindChild("chooseFlag").gameObject.SetActive(false);
		moveFlag = true;
		if(flag == 0)
		{
			// Each item i goes to slot compare+i, wrapped into 1..5. With nowBossIndex 0, items 0
			// to 4 sit in slots 3, 4, 5, 1 and 2, so item 0 is centred.
			int compare = 3-nowBossIndex;
			for(int i=0;i<5;i++)
			{
				Transform bossItem = bossList.FindChild("bossItem"+i);
				int index = compare+i;
				if(index>5)
				{
					index-=5;
				}
				else if(index<=0)
				{
					index+=5;
				}
				// The item leaving past slot 1 is cloned into slot 6 and slides into slot 5, while
				// the original slides out to slot 0 and is destroyed when its tween ends. The
				// clone keeps its name, so "bossItem"+i lookups find it afterwards.
				if(index == 1)
				{
					GameObject bossCopy = GameObject.Instantiate(bossItem.gameObject)as GameObject;
					bossCopy.transform.parent = bossItem.parent;
					bossCopy.transform.localScale = posScale[6];
					bossCopy.transform.localPosition = movePos[6];
					bossCopy.name = bossItem.name;
					TweenPosition.Begin(bossCopy.gameObject,MoveTime,movePos[5]);
					TweenScale.Begin(bossCopy.gameObject,MoveTime,posScale[5]);
					TweenPosition.Begin(bossItem.gameObject,MoveTime,movePos[index-1]);
					TweenScale.Begin(bossItem.gameObject,MoveTime,posScale[index-1]);
					
					GameObject.Destroy(bossItem.gameObject,MoveTime);
				}
				else
				{
					Vector3 targetPos = movePos[index-1];
					TweenPosition.Begin(bossItem.gameObject,MoveTime,targetPos);
					TweenScale.Begin(bossItem.gameObject,MoveTime,posScale[index-1]);
				}
			}
			// Sliding left brings the next item to the centre; the index wraps from 4 to 0.
			nowBossIndex ++;
			if(nowBossIndex>4)
			{
				nowBossIndex = 0;
			}
			yield return new WaitForSeconds(MoveTime);
			moveFlag = false;
            bossTran = bossList.FindChild("bossItem" + nowBossIndex);
		}
		else
		{
			int compare = 3-nowBossIndex;
			for(int i=0;i<5;i++)
			{
				Transform bossItem = bossList.FindChild("bossItem"+i);

				int index = compare+i;
				if(index>5)
				{
					index-=5;
				}
				else if(index<=0)
				{
					index+=5;
				}
				// Mirror of the left slide: the item in slot 5 exits to slot 6 and is destroyed,
				// while its clone enters from slot 0 to slot 1.
				if(index == 5)
				{
					GameObject bossCopy = GameObject.Instantiate(bossItem.gameObject)as GameObject;
					bossCopy.transform.parent = bossItem.parent;
					bossCopy.transform.localScale = posScale[0];
					bossCopy.transform.localPosition = movePos[0];
					bossCopy.name = bossItem.name;
					TweenPosition.Begin(bossCopy.gameObject,MoveTime,movePos[1]);
					TweenScale.Begin(bossCopy.gameObject,MoveTime,posScale[1]);
					TweenPosition.Begin(bossItem.gameObject,MoveTime,movePos[index+1]);
					TweenScale.Begin(bossItem.gameObject,MoveTime,posScale[index+1]);
					
					GameObject.Destroy(bossItem.gameObject,MoveTime);
				}
				else
				{
					Vector3 targetPos = movePos[index+1];
					TweenPosition.Begin(bossItem.gameObject,MoveTime,targetPos);
					TweenScale.Begin(bossItem.gameObject,MoveTime,posScale[index+1]);
				}
			}
			// Sliding right brings the previous item to the centre; the index wraps from 0 to 4.
			nowBossIndex --;
			if(nowBossIndex<0)
			{
				nowBossIndex=4;
			}
			yield return new WaitForSeconds(MoveTime);
			moveFlag = false;
            bossTran = bossList.FindChild("bossItem" + nowBossIndex);
		}
		CheckBoss(nowBossIndex);
	}

	/// <summary>
	/// Sets up the three visible icons and a fourth spare (icon3) used by MoveIcon. The centre icon
	/// shows logoImage and its neighbours show the wrapped previous and next numbers; for example,
	/// logoImage 1 gives 20, 1, 2.
	/// </summary>
	private void InitIcon()
	{
		Transform cnp = RegisterCompany.transform.FindChild("CompanyNamePanel/iconList");
		Icon0 = cnp.FindChild("icon0");
		Icon1 = cnp.FindChild("icon1");
		Icon2 = cnp.FindChild("icon2");
		WaitTran = cnp.FindChild("icon3");
		logoImage = Random.Range(1,21);
		int nextIndex = logoImage+1;
		if(nextIndex>MAXCOUNT)
		{
			nextIndex = 1;
		}
		int backIndex = logoImage-1;
		if(backIndex<=0)
		{
			backIndex=MAXCOUNT;
		}
		Icon1.FindChild("icon").GetComponent<UISprite>().spriteName = logoImage.ToString();
		Icon0.FindChild("icon").GetComponent<UISprite>().spriteName = backIndex.ToString();
		Icon2.FindChild("icon").GetComponent<UISprite>().spriteName = nextIndex.ToString();
	}

	/// <summary>
	/// Five icon slots with the centre at index 2; slots 0 and 4 are where the spare icon enters or
	/// an icon leaves.
	/// </summary>
	Vector3[] iconPosArray = new Vector3[]
	{
		new Vector3(-350,0,0),
		new Vector3(-182,0,0),
		new Vector3(0,0,0),
		new Vector3(179,0,0),
		new Vector3(350,0,0),
	};

	Transform Icon0;
	Transform Icon1;
	Transform Icon2;
	Transform WaitTran;
	/// <summary>
	/// Temporary holder used while rotating the four icon references.
	/// </summary>
	Transform replace;
	/// <summary>
	/// Number of company icons, numbered 1 to MAXCOUNT.
	/// </summary>
	int MAXCOUNT = 20;

	private void MoveIcon(int flag)
	{
		// A left swipe advances to the next icon. The right icon moves to the centre and the
		// others shift left. The spare takes the number after the new logoImage and slides in from
		// slot 4 to slot 3, and the icon that left becomes the new spare. For example, 20 becomes
		// 1 and the spare shows 2.
		if(flag==0)
		{
			TweenPosition.Begin(Icon2.gameObject,0.3f,iconPosArray[2]);
			TweenPosition.Begin(Icon0.gameObject,0.3f,iconPosArray[0]);
			TweenScale.Begin(Icon2.gameObject,0.3f,new Vector3(1,1,1));
			TweenPosition.Begin(Icon1.gameObject,0.3f,iconPosArray[1]);
			TweenScale.Begin(Icon1.gameObject,0.3f,new Vector3(0.8f,0.8f,0.8f));
			logoImage++;
			if(logoImage>MAXCOUNT)
			{
				logoImage = 1;
			}
			int nextIndex = logoImage+1;
			if(nextIndex>MAXCOUNT)
			{
				nextIndex = 1;
			}
			WaitTran.FindChild("icon").GetComponent<UISprite>().spriteName = nextIndex.ToString();
			WaitTran.localPosition = iconPosArray[4];
			WaitTran.localScale = new Vector3(0.8f,0.8f,0.8f);
			TweenPosition.Begin(WaitTran.gameObject,0.3f,iconPosArray[3]);
			replace = Icon0;
			Icon0 = Icon1;
			Icon1 = Icon2;
			Icon2 = WaitTran;
			WaitTran = replace;
		}
		else
		{
			TweenPosition.Begin(Icon2.gameObject,0.3f,iconPosArray[4]);
			TweenScale.Begin(Icon0.gameObject,0.3f,new Vector3(1,1,1));
			TweenPosition.Begin(Icon0.gameObject,0.3f,iconPosArray[2]);
			TweenPosition.Begin(Icon1.gameObject,0.3f,iconPosArray[3]);
			TweenScale.Begin(Icon1.gameObject,0.3f,new Vector3(0.8f,0.8f,0.8f));

			// A right swipe steps back with wrapping. For example, 1 becomes 20 and the spare,
			// entering from slot 0, shows 19.
			logoImage--;
			if(logoImage<=0)
			{
				logoImage = MAXCOUNT;
			}
			int backIndex = logoImage-1;
			if(backIndex<=0)
			{
				backIndex = MAXCOUNT;
			}			
			WaitTran.FindChild("icon").GetComponent<UISprite>().spriteName = backIndex.ToString();
			WaitTran.localPosition = iconPosArray[0];
			WaitTran.localScale = new Vector3(0.8f,0.8f,0.8f);
			TweenPosition.Begin(WaitTran.gameObject,0.3f,iconPosArray[1]);
            replace = Icon2;
			Icon2 = Icon1;
			Icon1 = Icon0;
			Icon0 = WaitTran;
			WaitTran = replace;
		}
	}

    private void SetGuidViewAdaptiveInterface()
	{
	}
}
