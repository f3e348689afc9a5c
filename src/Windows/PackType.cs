/*
 * Drives one backpack slot: it keeps the item's ids, type, state and count, and toggles the slot's
 * "lock" and "goods" children and the icon and count labels under "goods". SetData fills the slot
 * from an ItemType and SetNum updates or empties it. Both look the icon up in
 * MainScripts.GetDataBase and then hand it to SetGoods, which draws it.
 */
using UnityEngine;

public class PackType : MonoBehaviour
{
    private int index;//在背包中的位置
    ///物品S_ID，区分唯一道具
    public int s_id;
    ///物品b_id
    public int b_id;
    ///物品类型
    public int type;
    ///物品状态
    public int state;
    public int num;

    public EquipType equipType;

    public ItemType itemType;
    /// <summary>
    /// State 0 hides both lock and goods, and state 1 shows only the lock. Any other state changes
    /// no child objects. type is reset to 0 in every case.
    /// </summary>
    public void Init(int state)
    {
        this.state = state;
        type = 0;
        switch (state)
        {
            case 0:
                transform.FindChild("lock").gameObject.SetActive(false);
                transform.FindChild("goods").gameObject.SetActive(false);
                break;
            case 1:
                transform.FindChild("lock").gameObject.SetActive(true);
                transform.FindChild("goods").gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 清除物品
    /// </summary>
    public void ClearPack()
    {
        // Resets to state 0 so the lock and goods are hidden, then zeroes the ids; itemType and
        // num keep their old values.
        Init(0);
        s_id = 0;
        b_id = 0;
    }

    /// <summary>
    /// 设置物品
    /// </summary>
    public void SetData(ItemType itemType, int num)
    {
        this.itemType = itemType;
        s_id = itemType.s_id;
        b_id = itemType.b_id;
        type = itemType.type;
        state = 0;
        this.num = num;
        string icon = MainScripts.GetDataBase.item[itemType.b_id].m_icon;
        // Type 1 takes its icon from the refine table at b_id + grade - 1; e.g. b_id 100 with
        // grade 3 reads refine[102].
        if (type == 1)//如果为装备类原料
            icon = MainScripts.GetDataBase.refine[itemType.b_id + itemType.grade-1].m_icon;
        SetGoods(icon, this.num);
    }

    /// <summary>
    /// 设置数量
    /// </summary>
    /// <param name="num"></param>
    public void SetNum(int num)
    {
        this.num = num;
        // A count of zero or less empties the slot instead of redrawing it. Otherwise the icon is
        // recomputed from the stored itemType, so SetData must have run first.
        if (num <= 0)
        {
            ClearPack();
        }
        else {
            string icon = MainScripts.GetDataBase.item[itemType.b_id].m_icon;
            if (type == 1)//如果为装备类原料
                icon = MainScripts.GetDataBase.refine[itemType.b_id + itemType.grade-1].m_icon;
            SetGoods(icon, this.num);
        }
        
    }

    /// <summary>
    /// 设置物品数据
    /// </summary>
    /// <param name="icon">icon名称</param>
    /// <param name="num">数量</param>
    public void SetGoods(string icon, int num)
    {
        Transform goods = transform.FindChild("goods");
        goods.gameObject.SetActive(true);
        goods.transform.FindChild("icon").GetComponent<UISprite>().spriteName = icon;
        // The count label is hidden for zero or negative counts and otherwise shows "X" plus the
        // count, e.g. "X5".
        if (num <= 0)
        {
            goods.transform.FindChild("num").gameObject.SetActive(false);
        }
        else
        {
            goods.transform.FindChild("num").gameObject.SetActive(true);
            goods.transform.FindChild("num").GetComponent<UILabel>().text = "X" + num.ToString();
        }
    }

    public int nType
    {
        set
        {
            type = value;
            if (type == 0)
            {
                
            }
        }
    }

    public int Index
    {
        set
        {
            index = value;
        }
        get
        {
            return index;
        }
    }
}
