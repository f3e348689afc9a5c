// The scene: what Unity's scene file holds (the objects and their components, the fields it sets), and its loading.
using System;
using UnityEngine;

/// <summary>
/// 场景：Main(MainScripts、表、网络、音乐)、SystemRoot/Camera/Anchor(所有的Handle)、SceneRoot(ScencShow、场景相机、声音)、A*
/// </summary>
public static class GameScene
{
    /// <summary>
    /// 代码用MainScripts.GetAnchor.GetComponent&lt;X&gt;()取到的Handle，按名字找，还没进编译的跳过
    /// </summary>
    public static readonly string[] AnchorHandlers =
    {
        "AchieveViewHandle", "AdjustSchemeHandleNew", "AuthorizeChannelPanelHandle", "BackToLogin", "BusinessHandle", "CameraShake",
        "ChampionshipMatchHandle", "ChampionshipsHandle", "ChangeAccountHandle", "ChangeSceneHandle", "CommentGameHandle", "CompanyViewHanle",
        "CopyMakeGamePanel", "CreateGameEventHandle", "DayRankHandle", "DecisionViewHandle", "EngineUpgradeViewhHandle", "EquipHandle",
        "FinishGameDevelopHandle", "FriendInfoHandle", "FriendViewHandle", "FuncitonExplainHandle", "GameShowListHandle", "GameShowPanelHandle",
        "GameSummaryHandle", "GameTipsHandle", "GuideOtherHandle", "IncidentEvent", "IntelligenceViewHandle", "InvasionCity", "InviteFriendHandle",
        "LinkLoadingHandle", "LoadingAssetBundle", "LoadingHandle", "MailPanelHandle", "MainViewHandle", "MakeGameTopBarHandle", "MakeNewGameHandle",
        "MarketIntelligenceHandle", "NewsHandle", "OutSideShowPanelHandle", "OutsideSelectPanelHandle", "PlayerDetailInfoHandle", "PopularizeEvent",
        "PopularizeResultHandle", "PopularizeSelectHandle", "PrizePresentationHandle", "PurchaseJewelHandle", "PurchasePowerHandle", "PvpMakeGamePane",
        "PvpMakeGameTopBarHandle", "PvpResultSellGamePanel", "PvpSkillHandle", "RankViewHandle", "ResearchPanelHandle", "ResultSalesHandle",
        "RewardShareHandle", "RoleTalk", "SaleGamePaneHandle", "SelectChannelHandle", "Share", "ShopHandle", "SpringFestivalHandle", "StaffActionEvent",
        "StaffRecruitment", "StaffSellPanelHandle", "StaffSkillHandle", "StaffStateHandle", "StaffTeamSkillHandle", "SuitSkillHandle", "TaskDataHandle",
        "UIActiveHandle", "UIBattleHandle", "UIBossFosterHandle", "UIGameLoginHandle", "UIGameMatchHandle", "UIGameStaffHandle", "UIGuideHandle", "UIIncidentHandle",
        "UIOutsourcing", "UIRegisterCompanyHandle", "UIStaffFile", "UIStaffFosterHandle", "UIStaffHandle", "UIStaffManage", "UITalkHandle", "UITaskHandle",
        "UITaskNewHandle", "UiStoryHandle", "UserCenterPanelHandle", "VersionHandle", "VipHandle", "WelfareViewHandle",
    };

    /// <summary>
    /// 载入场景：先建好所有对象(未激活，不调Awake)并填好字段，再激活：所有Awake在任何Start之前，MainScripts的Awake先看到字段
    /// </summary>
    public static void Load()
    {
        // Removing before adding keeps exactly one subscription, since Load runs again from
        // LevelLoaded on every level load.
        EngineLoop.LevelLoaded -= LevelLoaded;
        EngineLoop.LevelLoaded += LevelLoaded;
        //预制体带着的脚本(代码不加它，预制体上有)：提升评级的提示窗口
        EngineLoop.PrefabScripts["Windows/Tips/TiShengPingJiTips"] = new[] { typeof(TishengPingjiTips) };
        // Root returns an inactive object, so everything built under it stays inactive in the
        // hierarchy until the roots are switched on at the end.
        GameObject systemRoot = Root("SystemRoot");
        GameObject uiCamera = Child(systemRoot, "Camera", typeof(Camera), typeof(UICamera));
        GameObject anchor = Child(uiCamera, "Anchor");
        foreach (string name in AnchorHandlers)
        {
            // Assembly.GetType with a bare name finds only global-namespace types in the assembly
            // that holds MainScripts.
            Type type = typeof(MainScripts).Assembly.GetType(name);
            if (type == null)
            {
                Debug.LogWarning("GameScene: " + name + " is not in the build, not on the Anchor");
                continue;
            }
            // Handlers are added one of each, in the list's order.
            anchor.AddComponent(type);
        }

        //Main建在Anchor之后(Start按建立的顺序)：登录的Handle先等连接，MainScripts.Start再连接登录服务器并挂上收消息的队列
        GameObject main = Root("Main");
        MainScripts mainScripts = main.AddComponent<MainScripts>();
        mainScripts.dataBase = main.AddComponent<DataBase>();
        mainScripts.clientSocket = main.AddComponent<ClientSocketData>();
        mainScripts.music = main.AddComponent<MusicManage>();
        // The anchor field points at the Anchor built above, which holds every handler added in
        // the loop.
        mainScripts.anchor = anchor;

        GameObject sceneRoot = Root("SceneRoot");
        ScencShow scencShow = sceneRoot.AddComponent<ScencShow>();
        Child(sceneRoot, "AudioListener", typeof(AudioSource));
        GameObject sceneCamera = Child(sceneRoot, "SceneCamera", typeof(Camera), typeof(SceneGestureHandle));
        Child(sceneRoot, "FeatureCamera", typeof(Camera));
        Child(sceneRoot, "referenceObj");
        // Child makes each part of the path as a new object, so this builds Scene, scene and
        // sence, and the tables and counters below hang under sence.
        GameObject sence = Child(sceneRoot, "Scene/scene/sence");
        //办公室里的桌子table{类型2-5}_{位置1-3}(ClickSeatHandle按名字取类型、位置)，老板桌和商店台(ScencShow按名字点)，各带碰撞体
        for (int type = 2; type < 6; type++)
        {
            for (int pos = 1; pos < 4; pos++)
            {
                Child(sence, "table" + type + "_" + pos, typeof(BoxCollider), typeof(ClickSeatHandle));
            }
        }
        Child(sence, "boss", typeof(BoxCollider));
        Child(sence, "shopTable", typeof(BoxCollider));
        scencShow.camera = sceneCamera.GetComponent<Camera>();
        scencShow.UIcamera = uiCamera.GetComponent<Camera>();
        mainScripts.scencRoot = sceneRoot;

        GameObject astar = Root("A*");
        astar.AddComponent<AstarPath>();

        // These four roots are the ones marked, filled and activated below; a root left out of
        // this array would stay inactive.
        GameObject[] roots = { main, systemRoot, sceneRoot, astar };
        foreach (GameObject root in roots)
        {
            EngineLoop.MarkScene(root);
        }
        //场景里设了引用的字段(其余Handle的公有字段是运行时加载的窗口，场景里为空)
        EngineLoop.FillNullFields(scencShow);
        // CopyMakeGamePanel is taken from the Anchor, so if its name was skipped as absent above,
        // this call is handed null.
        EngineLoop.FillNullFields(anchor.GetComponent<CopyMakeGamePanel>());
        foreach (GameObject root in roots)
        {
            // Activation runs in the array's order: Main, SystemRoot, SceneRoot, then A*.
            root.SetActive(true);
        }
    }

    /// <summary>
    /// Application.LoadLevel(切换账号回到登录)：Unity销毁场景里的对象，再载入场景；这里只有这一个场景
    /// </summary>
    static void LevelLoaded(string name)
    {
        // Only objects without a parent are destroyed; DestroyImmediate removes their children
        // with them, so every hierarchy is gone before Load builds it again.
        foreach (GameObject go in EngineLoop.AllObjects)
        {
            if (go.transform.parent == null)
            {
                UnityEngine.Object.DestroyImmediate(go);
            }
        }
        Load();
    }

    static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        // Deactivated right after creation, so nothing added to it later wakes before Load
        // activates it.
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// path下的对象(中间的对象一并建出)，带上components
    /// </summary>
    static GameObject Child(GameObject parent, string path, params Type[] components)
    {
        Transform t = parent.transform;
        // Every part makes a new object, even if a child with that name already exists, so two
        // calls sharing a prefix build two separate chains.
        foreach (string part in path.Split('/'))
        {
            GameObject go = new GameObject(part);
            // With false, the new object keeps its default local position, rotation and scale
            // under the parent.
            go.transform.SetParent(t, false);
            t = go.transform;
        }
        foreach (Type type in components)
        {
            // Components go only on the last object of the path; the intermediate objects stay
            // bare.
            t.gameObject.AddComponent(type);
        }
        return t.gameObject;
    }
}
