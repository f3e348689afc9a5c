/*
 * Shows the promotion result panel after a promotion choice has been confirmed.
 * OpenPopularizeResultHandle reads the shared isNeedPopularizeStyle value. PopularizeSelectHandle
 * resets that value to -1 or 0 and sets it to a matching style 1 to 3. The panel is built only
 * when the value is positive and no panel exists yet. The panel and its event child are loaded
 * from Resources in the editor or from asset bundles otherwise, and both paths end in
 * initViewData. The OK button hands control back to the sales display and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 推广系统展示相关
/// </summary>


public class PopularizeResultHandle : MonoBehaviour {


    public GameObject m_PopularizeResultPanel;     //推广系统面板

    GameObject eventPanel;

    /// <summary>
    /// Title sprite names indexed by style minus one, so styles 1 to 3 map to entries 0 to 2; style
    /// 2, for example, picks the second entry.
    /// </summary>
    string[] tuiguangStr = { "y_title_Media","y_title_activities","y_title_Endorsement"};

    /// <summary>
    /// Copied from the shared data when the panel opens. It stays -1 until then, and after loading
    /// it chooses the event prefab, the animation and the title.
    /// </summary>
    int isShowType=-1;
    // Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 打开推广系统画面
    /// </summary>
    public void OpenPopularizeResultHandle() {

        isShowType = ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle;
        //需要播放动画
        if (isShowType>0)
        {
            if (m_PopularizeResultPanel == null)
            {
                if (MainScripts.isEditor)
                {
                    ResultPopularizePanel_editor();
                }
                else
                {
                    StartCoroutine(ResultPopularizePanel_Ie());
                }
            }
        }
        Debug.LogWarning("!PopularizeList.Contains(1)直接跳过");

    }

    /// <summary>
    /// 游戏推广展示
    /// </summary>
    void ResultPopularizePanel_editor()
{
    LoadingResourceType.GetResourceLoad(out m_PopularizeResultPanel, "Windows/MakeGameView/ResultPopularizePanel", MainScripts.GetAnchor.transform, true);

    // The event prefab name is "popularizeEvent100" followed by the style, so style 2 loads
    // popularizeEvent1002. It is parented under the result panel, which must therefore be loaded
    // first.
    LoadingResourceType.GetResourceLoad(out eventPanel, "Windows/MakeGameView/popularize/popularizeEvent100" + isShowType, m_PopularizeResultPanel.transform, true);

    initViewData();
}
    IEnumerator ResultPopularizePanel_Ie() {


        // Each bundle is fully downloaded before its object is instantiated. The event panel needs
        // the result panel as its parent, so these four steps must run in this order.
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "ResultPopularizePanel", Resource_Type.Resource_Windows));
        m_PopularizeResultPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("ResultPopularizePanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);

        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"popularizeEvent100" + isShowType,Resource_Type.Resource_Windows));
        eventPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("popularizeEvent100"+isShowType, m_PopularizeResultPanel.transform, Resource_Type.Resource_Windows, true);

        initViewData();
    }

    void initViewData() {
             
            // Both the animation index and the title lookup use isShowType - 1, which relies on
            // isShowType being 1 to 3 as checked in OpenPopularizeResultHandle.
            MainScripts.GetAnchor.GetComponent<PopularizeEvent>().Play(eventPanel.transform,isShowType-1);
            m_PopularizeResultPanel.transform.Find("contents/title").GetComponent<UISprite>().spriteName = tuiguangStr[isShowType - 1];
    
    }


    /// <summary>
    /// 游戏发售OK按钮点击
    /// </summary>
    public void PopularizeResultOkBtnClick()
    {
        // The sales display resumes before the panel is destroyed. Clearing the field lets the
        // next OpenPopularizeResultHandle call build a fresh panel.
        MainScripts.GetAnchor.GetComponent<SaleGamePaneHandle>().continueShowSales();
        if (m_PopularizeResultPanel != null)
        {
            LoadingResourceType.DestoryObject(m_PopularizeResultPanel);
            m_PopularizeResultPanel = null; 
        }
    }



}
