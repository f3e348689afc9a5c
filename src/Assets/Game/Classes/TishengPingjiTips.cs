/*
 * Shows the state of two limited-time gifts and forwards a button choice to another view. On
 * Start, each gift effect plays "noBuy" when its stored spring festival state is 0 and "isBuy" for
 * any other value. A click opens the chosen view through a component on the anchor object, then
 * destroys this popup.
 */
using UnityEngine;

public class TishengPingjiTips : MonoBehaviour {

    public StateEffectManager _超级礼包;
    public StateEffectManager _神秘礼包;
    ///
    /// 初始化数据
    /// 
    void Start()
    {
        
        Init();
        
    }
    ///
    ///更新
    /// 
    void Update()
    {

    }
    ///
    ///模板档次加成的 初始化
    /// 
    void Init()
    {
        //刷新限时礼包状态
        if (ClientSocketData.springFestival_Data.mysteriousGiftState_Read.state == 0)
        {
            _神秘礼包.Play("noBuy");
        }
        else
        {
            _神秘礼包.Play("isBuy");
        }
        if (ClientSocketData.springFestival_Data.sGiftState_Read.state == 0)
        {
            _超级礼包.Play("noBuy");
        }
        else
        {
            _超级礼包.Play("isBuy");
        }
    }



    ///
    ///功能选择
    /// 
    public void TiShenPingji_ClickButton(int index)
    {
        // Index 0 calls OpenRecruitBtn, 1 opens the welfare view at page 0, 2 OpenSuperGift and 3
        // OpenSecretGift; any other index opens nothing.
        switch (index)
        {
            case 0:
                MainScripts.GetAnchor.GetComponent<MainViewHandle>().OpenRecruitBtn();
                break;
            case 1:
                MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().OpenWelfareViewHandle(0);
                break;
            case 2:
                MainScripts.GetAnchor.GetComponent<BusinessHandle>().OpenSuperGift();
                break;
            case 3:
                MainScripts.GetAnchor.GetComponent<BusinessHandle>().OpenSecretGift();
                break;
            default:
                
                break;
        }
        // This runs for every index, including unmatched ones, so each click closes the popup.
        TiShenPingji_Close();
    }
    ///
    ///关闭
    /// 
    public void TiShenPingji_Close()
    {
        Destroy(gameObject);
    }
}
