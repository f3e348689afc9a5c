/*
 * Runs the shop window: it loads the panel prefab, asks the server for the shop list, builds a
 * three-column grid of goods slots and fills them from ClientSocketData.equip_Data. OpenShopPanel
 * creates empty slots named "shopGoodsItem" plus their index. UpdateShopPanel later fills them by
 * those names, so it relies on the slots already existing. When a refresh was requested,
 * UpdateShopPanel instead runs RefreshHandle, which builds new slots and animates them into place.
 * Each slot carries its entry's s_id in its UIFlag and button indexes, and later purchase and
 * sellout lookups match against that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//商店控制类
public class ShopHandle : MonoBehaviour
{  
    //载入相关预设文件
    GameObject m_ShopPanel=null;//商店面板

    void Start()
    {

    }

    void Update()
    {

    }

    //打開商城界面
    public void OpenShopPanel()
    {
        // Opening clears any pending refresh, so the next list update fills the slots in place
        // instead of rebuilding them.
        ifRefresh = false;
        if (m_ShopPanel == null)
             LoadingResourceType.GetResourceLoad(out m_ShopPanel, "Windows/Equip/shopPanel",MainScripts.GetAnchor.transform,true);     
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMask();
        // Sends the shop list request. The slots are then created right away, sized by whatever
        // shopList.len holds at this moment.
        ClientSocketData.equip_Data.equipShopList_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        LoadShopGoodsItem();        
    }

    //关闭商店界面
    void CloseShopPanel()
    {
        LoadingResourceType.DestoryObject(m_ShopPanel);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().closeMask();
    }

    /// <summary>
    /// 加载商店商品数据
    /// </summary>
    public void LoadShopGoodsData()
    {
        UpdateShopPanel();
    }

    void LoadShopGoodsItem()
    {
        Equip_Data.EquipShopList_Read shopList = ClientSocketData.equip_Data.equipShopList_Read;
        GameObject shopGoodsItem = Resources.Load("Windows/Equip/shopGoodsItem") as GameObject;       
        Transform goodsList = m_ShopPanel.transform.FindChild("goodsList");
        for (int i = 0; i < shopList.len; i++)
        {
            GameObject shopGoodsObj = (GameObject)GameObject.Instantiate(shopGoodsItem);
            shopGoodsObj.transform.parent = goodsList;
            shopGoodsObj.transform.localScale = Vector3.one;
            // Places slots in rows of three, 185 apart, each row 182 lower; e.g. i = 4 gives (185,
            // -182), the middle of the second row.
            shopGoodsObj.transform.localPosition = new Vector3(i%3*185,i/3*-182,0);
            shopGoodsObj.name = "shopGoodsItem"+i;
            // UIFlag later receives the entry's s_id, so a slot can be found by item rather than
            // by position.
            shopGoodsObj.AddComponent<UIFlag>();
        }
    }

    public void UpdateShopPanel()
    {
        // After a refresh click, the grid is rebuilt and animated by RefreshHandle rather than
        // updated in place.
        if (ifRefresh)
        {
            StartCoroutine(RefreshHandle());
            return;
        }
        // A new list is assigned before the panel check, so shopItemList is not null after this
        // runs, even with no panel loaded.
        shopItemList = new List<GameObject>();
        if (m_ShopPanel == null)
            return;
        Equip_Data.EquipShopList_Read shopList = ClientSocketData.equip_Data.equipShopList_Read;
        Transform goodsList = m_ShopPanel.transform.FindChild("goodsList");
        for (int i = 0; i < shopList.len; i++)
        {
            Equip_Data.EquipShopItemType shopItem = shopList.equipShopItemList[i];
            // Relies on LoadShopGoodsItem having created a slot with this name for every index
            // below shopList.len.
            Transform shopGoodsItem = goodsList.FindChild("shopGoodsItem"+i);
            LoadItemInfo(shopItem, shopGoodsItem);
            shopItemList.Add(shopGoodsItem.gameObject);
        }
        //刷新价格
        int cost = (shopList.refreshNum + 1) * 50;
        // The paid refresh costs 50 times one more than refreshNum; e.g. refreshNum 2 shows
        // "X150".
        m_ShopPanel.transform.FindChild("refreshButton/num").GetComponent<UILabel>().text = "X" + cost;
        
        //刷新按钮禁用状态检查
        if (MainScripts.playDataManage.company.companyInfo.vipSurDay > 0)
        {
            // With vipSurDay above zero, one free refresh is allowed. A freeRefreshCount of 0
            // leaves 1 and shows the free button; a count of 1 or more shows the paid button
            // instead. Without vipSurDay the paid button is shown.
            int freeRefresh = ClientSocketData.equip_Data.equipShopList_Read.freeRefreshCount;
            int surFreeRefresh = 1 - freeRefresh;
            if (surFreeRefresh > 0)
            {
                m_ShopPanel.transform.FindChild("freeRefreshButton").gameObject.SetActive(true);
                m_ShopPanel.transform.FindChild("refreshButton").gameObject.SetActive(false);
            }
            else
            {
                m_ShopPanel.transform.FindChild("freeRefreshButton").gameObject.SetActive(false);
                m_ShopPanel.transform.FindChild("refreshButton").gameObject.SetActive(true);
            }
        }
        else {
            m_ShopPanel.transform.FindChild("freeRefreshButton").gameObject.SetActive(false);
            m_ShopPanel.transform.FindChild("refreshButton").gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Fills one slot from a shop entry. The cost button, the background button and the UIFlag all
    /// get the entry's s_id, which ShowBuyEffect and SetShopGoodsItemBuyState later compare
    /// against.
    /// </summary>
    void LoadItemInfo(Equip_Data.EquipShopItemType shopItem, Transform shopGoodsItem)
    {      
        //设置索引
        shopGoodsItem.FindChild("goods/cost").GetComponent<UIGameButtonMessage>().index = shopItem.s_id;
        shopGoodsItem.GetComponent<UIFlag>().flag = shopItem.s_id;
        shopGoodsItem.FindChild("bg").GetComponent<UIGameButtonMessage>().index = shopItem.s_id;
        BaseItemTemplate info = MainScripts.GetDataBase.item[shopItem.b_id];
        //名称
        shopGoodsItem.FindChild("goods/name").GetComponent<UILabel>().text = info.m_name;
        //图标
        shopGoodsItem.FindChild("goods/icon").GetComponent<UISprite>().spriteName = info.m_icon;
        //数量
        shopGoodsItem.FindChild("goods/num").GetComponent<UILabel>().text = "X"+shopItem.num.ToString();
        //花费
        string priceType = shopItem.costType == 1 ? "z_ico_gold" : "z_ico_Diamonds";
        // A costType of 1 picks the gold sprite; any other value picks the diamond sprite.
        shopGoodsItem.FindChild("goods/cost/costType").GetComponent<UISprite>().spriteName = priceType;
        shopGoodsItem.FindChild("goods/cost/num").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(shopItem.cost).ToString();
       //是否售完
        if(shopItem.state == 0)
             shopGoodsItem.FindChild("goods/sellout").gameObject.SetActive(false);
        else
             shopGoodsItem.FindChild("goods/sellout").gameObject.SetActive(true);
        //折扣
        Transform discount = shopGoodsItem.FindChild("goods/discount");
        // Discounts below 10 show the sprite named "z-dz" plus the value, e.g. 8 gives "z-dz8"; 10
        // or more hides the badge.
        if (shopItem.discount < 10)
        {
            discount.gameObject.SetActive(true);
            discount.GetComponent<UISprite>().spriteName = "z-dz"+shopItem.discount;
        }
               
        else
            discount.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the grid after a refresh. It updates the refresh price and buttons as
    /// UpdateShopPanel does, creates SHOPMAXCOUNT new slots stacked at one start point and destroys
    /// the previous slots. It then tweens the new slots into the grid one at a time.
    /// </summary>
    IEnumerator RefreshHandle()
    {
        GameObject shopGoodsItem = Resources.Load("Windows/Equip/shopGoodsItem") as GameObject;
        Equip_Data.EquipShopList_Read shopList = ClientSocketData.equip_Data.equipShopList_Read;
        //刷新价格
        int refreshCost = (shopList.refreshNum + 1) * 50;
        m_ShopPanel.transform.FindChild("refreshButton/num").GetComponent<UILabel>().text = "X" + refreshCost;

        //刷新按钮禁用状态检查
        if (MainScripts.playDataManage.company.companyInfo.vipSurDay > 0)
        {
            int freeRefresh = ClientSocketData.equip_Data.equipShopList_Read.freeRefreshCount;
            int surFreeRefresh = 1 - freeRefresh;
            if (surFreeRefresh > 0)
            {
                m_ShopPanel.transform.FindChild("freeRefreshButton").gameObject.SetActive(true);
                m_ShopPanel.transform.FindChild("refreshButton").gameObject.SetActive(false);
            }
            else
            {
                m_ShopPanel.transform.FindChild("freeRefreshButton").gameObject.SetActive(false);
                m_ShopPanel.transform.FindChild("refreshButton").gameObject.SetActive(true);
            }
        }
        else
        {
            m_ShopPanel.transform.FindChild("freeRefreshButton").gameObject.SetActive(false);
            m_ShopPanel.transform.FindChild("refreshButton").gameObject.SetActive(true);
        }

        Transform goodsList = m_ShopPanel.transform.FindChild("goodsList");

        List<GameObject> itemList = new List<GameObject>();
        // Builds SHOPMAXCOUNT slots rather than shopList.len, so the list must hold at least that
        // many entries.
        for (int i = 0; i < SHOPMAXCOUNT; i++)
        {
            GameObject _shopGoodsObj = (GameObject)GameObject.Instantiate(shopGoodsItem);
            _shopGoodsObj.transform.parent = goodsList;
            _shopGoodsObj.transform.localScale = Vector3.one;
            // New slots start stacked at (-220, -68); the tweens below move them to their grid
            // positions.
            _shopGoodsObj.transform.localPosition = new Vector3(-220, -68, 0);
            _shopGoodsObj.name = "shopGoodsItem" + i;
            _shopGoodsObj.AddComponent<UIFlag>();
            LoadItemInfo(shopList.equipShopItemList[i], _shopGoodsObj.transform);
            itemList.Add(_shopGoodsObj);
        }
        // The previous slots are found through shopItemList rather than by name, because the new
        // slots reuse the same names.
        for (int i = shopItemList.Count-1; i >= 0; i--)
        {
            if (shopItemList[i].gameObject != null)
            {
                Destroy(shopItemList[i].gameObject);
            }
        }

        //飞到目标点动画效果
        for (int i = 0; i < itemList.Count; i++)
        { 
            //移动的结束点
            Vector3 pos = new Vector3(i % 3 * 185, i / 3 * -182, 0);
            //移动间隔为0.08秒
            TweenPosition.Begin(itemList[i], 0.15f, pos);
            // Each tween lasts 0.15 s and starts 0.08 s after the previous one, so six slots
            // finish about 0.55 s after the first one starts.
            yield return new WaitForSeconds(0.08f);
        }
        // Only once every tween has started does shopItemList point at the new slots.
        shopItemList = itemList;
    }

    /// <summary>
    /// Waits waitTime seconds and then destroys obj; it has effect only when run through
    /// StartCoroutine.
    /// </summary>
    IEnumerator destoryObj(GameObject obj, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(obj);
    }

    /// <summary>
    /// Slot objects of the grid currently shown; RefreshHandle destroys these before swapping in
    /// its own list.
    /// </summary>
    List<GameObject> shopItemList;
    /// <summary>
    /// s_id of the entry last clicked, sent by ClickBuyShopItem.
    /// </summary>
    int ClickShopItemId;
    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="s_Id"></param>
    void BuyGoods(int s_Id)
    {
        // Fills the shared buy request with the s_id and sends it through the game connection's
        // write cache.
        Equip_Data.EquipBuy_Write equipBuy_Write= ClientSocketData.equip_Data.equipBuy_Write;
        equipBuy_Write.s_id = s_Id;
        equipBuy_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    public void BuyGoodsHandle()
    {
        Equip_Data.EquipBuy_Read equipBuy_Read = ClientSocketData.equip_Data.equipBuy_Read;   
        // Any nonzero result leaves both the list and the grid unchanged.
        if (equipBuy_Read.result != 0)
        {
            return;
        }
        Equip_Data.EquipShopList_Read equipShopList_Read = ClientSocketData.equip_Data.equipShopList_Read;
        //设置为已购买状态
        for (int i = 0; i < equipShopList_Read.equipShopItemList.Count; i++)
        {
            Equip_Data.EquipShopItemType shopItem = equipShopList_Read.equipShopItemList[i];
            // Only the first entry with the bought s_id is set to state 1 and animated.
            if (shopItem.s_id == equipBuy_Read.s_id)
            {
                Debug.Log(equipShopList_Read.equipShopItemList[i].state);
                shopItem.state = 1;
                Debug.Log(equipShopList_Read.equipShopItemList[i].state);
                StartCoroutine(ShowBuyEffect(shopItem.s_id));
                break;
            }
        }
    }

    /// <summary>
    /// Handles each slot whose UIFlag matches the s_id. It waits for the effect bundle to download,
    /// then attaches the effect under the slot's discountEffect node with a play time of 1 and auto
    /// destroy. The sellout mark is shown 0.2 s later.
    /// </summary>
    IEnumerator ShowBuyEffect(int s_id)
    {
        Transform goodsList = m_ShopPanel.transform.FindChild("goodsList");
        for (int i = 0; i < SHOPMAXCOUNT; i++)
        {
            Transform shopGoodsItem = goodsList.FindChild("shopGoodsItem" + i);
            if (shopGoodsItem.GetComponent<UIFlag>().flag == s_id)
            { 
                //显示“购买动画”
                Transform discountEffect = shopGoodsItem.transform.FindChild("goods/discountEffect");

                // 下载 effect 
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1081", Resource_Type.Resource_Effect));

                GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1081", discountEffect, Resource_Type.Resource_Effect, true);
                EffectHandle effectHandle = effect.AddComponent<EffectHandle>();
                effectHandle.play_time = 1;
                effectHandle.Auto_Destroy = true;
                yield return new WaitForSeconds(0.2f);
                shopGoodsItem.FindChild("goods/sellout").gameObject.SetActive(true);
            }
        }
    }

    //根据状态设置购买状态
    public void SetShopGoodsItemBuyState(int baseId,bool isSellOut)
    {
        // Compares baseId against each slot's UIFlag, which LoadItemInfo sets to the entry's s_id.
        // Only the first match is updated, and only the first SHOPMAXCOUNT slots are searched.
        Transform goodsList = m_ShopPanel.transform.FindChild("goodsList");
        for (int i = 0; i < SHOPMAXCOUNT; i++)
        {
            Transform shopGoodsItem = goodsList.FindChild("shopGoodsItem" + i);
            if (shopGoodsItem.GetComponent<UIFlag>().flag == baseId)
            {
                if (isSellOut == true)
                {
                    shopGoodsItem.FindChild("goods/sellout").gameObject.SetActive(true);
                }
                else {
                    shopGoodsItem.FindChild("goods/sellout").gameObject.SetActive(false);
                }
                break;
            }
        }
    }

    /// <summary>
    /// index is an s_id, not a grid position: it is stored for a later buy and used to find the
    /// entry. An item template with m_type 0 opens the equipment tips; any other type opens the
    /// item tips.
    /// </summary>
    void ShopItemClick(int index)
    {
        ClickShopItemId = index;       
        Equip_Data.EquipShopList_Read equipShopList_Read = ClientSocketData.equip_Data.equipShopList_Read;
        Equip_Data.EquipShopItemType shopItem = equipShopList_Read.equipShopItemList.Find(item => item.s_id == index);
        if (MainScripts.GetDataBase.item[shopItem.b_id].m_type == 0)//装备类型商品
        {
            ShowShopEquipTips(shopItem);
        }
        else//普通道具类型商品
        {
            ShowShopItemTips(shopItem);        
        }
    }

    void ShowShopEquipTips(Equip_Data.EquipShopItemType equipShopItemType)
    {
        BaseItemTemplate itemTemplate = MainScripts.GetDataBase.item[equipShopItemType.b_id];
        Transform equipTips = m_ShopPanel.transform.FindChild("Tips/equipTips");
        equipTips.gameObject.SetActive(true);

        string tips = "[004375]装备属性："+itemTemplate.m_tips1 +"\n" + "套装效果：" + itemTemplate.m_tips2;
        equipTips.FindChild("equipInfo/info/Label").GetComponent<UILabel>().text = tips;
        equipTips.FindChild("equipInfo/icon").GetComponent<UISprite>().spriteName = itemTemplate.m_icon;
        equipTips.FindChild("equipInfo/name").GetComponent<UILabel>().text = itemTemplate.m_name;
        equipTips.FindChild("equipInfo/price/num").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(equipShopItemType.cost);
        string priceType = equipShopItemType.costType == 1 ? "z_ico_gold" : "z_ico_Diamonds";
        equipTips.FindChild("equipInfo/price/priceType").GetComponent<UISprite>().spriteName = priceType;
        //是否售完
        if (equipShopItemType.state == 0)
            equipTips.FindChild("button/buy").gameObject.SetActive(true);
        else
            equipTips.FindChild("button/buy").gameObject.SetActive(false);
    } 

    void CloseShowEquipTips()
    {
        m_ShopPanel.transform.FindChild("Tips/equipTips").gameObject.SetActive(false);
    }

    void ShowShopItemTips(Equip_Data.EquipShopItemType equipShopItemType)
    {
        BaseItemTemplate itemTemplate = MainScripts.GetDataBase.item[equipShopItemType.b_id];
        Transform itemTips = m_ShopPanel.transform.FindChild("Tips/ItemTips");
        itemTips.gameObject.SetActive(true);

        itemTips.FindChild("equipInfo/info/info").GetComponent<UILabel>().text = "[004375]道具用途："+itemTemplate.m_tips1;
        itemTips.FindChild("equipInfo/name").GetComponent<UILabel>().text = itemTemplate.m_name;
        itemTips.FindChild("equipInfo/icon").GetComponent<UISprite>().spriteName = itemTemplate.m_icon;
        itemTips.FindChild("equipInfo/from/from").GetComponent<UILabel>().text = "[004375]" + itemTemplate.m_tips2;
        itemTips.FindChild("equipInfo/price/num").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(equipShopItemType.cost);
        // The count is shown only for bundles of more than one; a count of 1 hides the label.
        if (equipShopItemType.num > 1)
        {
            itemTips.FindChild("equipInfo/num").GetComponent<UILabel>().text = "X" + equipShopItemType.num;
            itemTips.FindChild("equipInfo/num").gameObject.SetActive(true);
        }
        else {
            itemTips.FindChild("equipInfo/num").gameObject.SetActive(false);
        }
        string priceType = equipShopItemType.costType == 1 ? "z_ico_gold" : "z_ico_Diamonds";
        itemTips.FindChild("equipInfo/price/priceType").GetComponent<UISprite>().spriteName = priceType;
        //是否售完
        if (equipShopItemType.state == 0)
            itemTips.FindChild("button/buy").gameObject.SetActive(true);
        else
            itemTips.FindChild("button/buy").gameObject.SetActive(false);
    }

    void CloseShowItemTips()
    {
        m_ShopPanel.transform.FindChild("Tips/ItemTips").gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends the buy for the entry last opened through ShopItemClick and closes both tip panels,
    /// whichever one was shown.
    /// </summary>
    void ClickBuyShopItem()
    {
        BuyGoods(ClickShopItemId);
        CloseShowItemTips();
        CloseShowEquipTips();
    }

    //刷新商店
    void RefreshShopClick() 
    {
        // Flags the next list update as a refresh, so UpdateShopPanel rebuilds the grid with
        // RefreshHandle.
        ifRefresh = true;
        ClientSocketData.equip_Data.equipRefresh_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    bool ifRefresh = false;
    /// <summary>
    /// Number of slots that RefreshHandle creates and that ShowBuyEffect and
    /// SetShopGoodsItemBuyState search by name.
    /// </summary>
    int SHOPMAXCOUNT = 6;
}
