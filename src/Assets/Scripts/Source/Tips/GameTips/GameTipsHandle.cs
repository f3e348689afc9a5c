/*
 * Shows a promotion tips window and, from it, opens one of four other screens. ShowPromoteTips
 * first closes the sales result, game summary and company views. It then loads the window only if
 * it is not already held. GoToPromote opens the chosen screen and then destroys the window through
 * Exit_PromoteTips.
 */
using UnityEngine;


public class GameTipsHandle : MonoBehaviour 
{
    private GameObject PromoteTips;
    private void ShowPromoteTips()//打开推广的窗口
    {
        MainScripts.GetAnchor.GetComponent<ResultSalesHandle>().ResultSalesOkBtnClick();
        MainScripts.GetAnchor.GetComponent<GameSummaryHandle>().GameSummaryCloseBtnClick();
        MainScripts.GetAnchor.GetComponent<CompanyViewHanle>().CloseCompanyView();
        
        if (PromoteTips == null)
        {
            LoadingResourceType.GetResourceLoad(out PromoteTips, "Windows/Tips/PromoteTips", MainScripts.GetAnchor.transform, true);
        }

    }
    /// <summary>
    /// An index outside 1 to 4 opens nothing, but the window is still closed.
    /// </summary>
    private void GoToPromote(int index) //明星产品 签约明星 计划案 礼券
    {
        switch (index)
        {
            case 1:
                MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().OpenBossFoster();
                break;
            case 2:
                MainScripts.GetAnchor.GetComponent<UIStaffFosterHandle>().OpenStaffFoster(-1);
                break;
            case 3:
                MainScripts.GetAnchor.GetComponent<DecisionViewHandle>().OpenDecisionView(2);
                break;
            case 4:
                MainScripts.GetAnchor.GetComponent<ShopHandle>().OpenShopPanel();
                break;
        }
        Exit_PromoteTips();
    }
    public void Exit_PromoteTips()
    {
        LoadingResourceType.DestoryObject(PromoteTips);
    }

}
