/*
 * Client-side message layer for the equipment, backpack and shop features of the game. Equip_Data
 * keeps one request object and one response object per operation as public fields. Callers fill a
 * request's fields and call Send with a Write_Cache; Send frames the payload with the equip module
 * id and a protocol id, then hands the buffer to the shared game socket. When a reply arrives,
 * ReceiveEquipData is called with its command id and routes the socket's read cache to the
 * matching Read method, which overwrites that response object's fields in place. Equipment pushes
 * are the exception: each one is parsed into a new object and queued. ItemType and EquipType are
 * the client records for backpack entries, and ItemType resolves its static template from
 * GetDataBase.item by base id.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using static MainScripts;

/// <summary>
/// Holds a paired _Write/_Read instance for each equipment operation. The _Read instances live as
/// long as this object and each new reply overwrites the previous one, so a value read from a field
/// is only the most recent reply of that kind.
/// </summary>
public class Equip_Data
{
    /// <summary>
    /// 请求装备数据.背包
    /// </summary>
    public EquitList_Write equitList_Write = new EquitList_Write();
    public EquitList_Read equitList_Read = new EquitList_Read();

    /// <summary>
    /// 使用装备.进入背包
    /// </summary>
    public EquitUse_Write equitUse_Write = new EquitUse_Write();
    public EquitUse_Read equitUse_Read = new EquitUse_Read();

    /// <summary>
    /// 出售物品
    /// </summary>
    public SellItem_Write sellItem_Write = new SellItem_Write();
    public SellItem_Read sellItem_Read = new SellItem_Read();

    /// <summary>
    /// 扩充背包
    /// </summary>
    public Extendbackpack_Write etendBackpack_Write = new Extendbackpack_Write();
    public ExtendBackpack_Read extendBackpack_Read = new ExtendBackpack_Read();

    /// <summary>
    /// 装备强化
    /// </summary>
    public EquipIntensify_Write equipIntensify_Write = new EquipIntensify_Write();
    public EquipIntensify_Read equipIntensify_Read = new EquipIntensify_Read();

    /// <summary>
    /// 装备激活套装
    /// </summary>
    public EquipSuitActive_Write equipSuitActive_Write = new EquipSuitActive_Write();
    public EquipSuitActive_Read equipSuitActive_Read = new EquipSuitActive_Read();

    /// <summary>
    /// 新手装备推送
    /// </summary>
    public Queue<EquipAdd_Read> equipAdd_ReadQueue = new Queue<EquipAdd_Read>();
    public EquipAdd_Write equipAdd_Write = new EquipAdd_Write();
    /// <summary>
    /// Points at the most recently received push, which is also the last element enqueued.
    /// </summary>
    public EquipAdd_Read equipAdd_Read = new EquipAdd_Read();


    /// <summary>
    /// 装备商店列表
    /// </summary>
    public EquipShopList_Write equipShopList_Write = new EquipShopList_Write();
    public EquipShopList_Read equipShopList_Read = new EquipShopList_Read();

    /// <summary>
    /// 装备商店刷新
    /// </summary>
    public EquipRefresh_Write equipRefresh_Write = new EquipRefresh_Write();
    public EquipRefresh_Read equipRefresh_Read = new EquipRefresh_Read();

    /// <summary>
    /// 商店购买
    /// </summary>
    public EquipBuy_Write equipBuy_Write = new EquipBuy_Write();
    public EquipBuy_Read equipBuy_Read = new EquipBuy_Read();

    /// <summary>
    /// 金宝箱挑战
    /// </summary>
    public SurperChallenge_Write surperChallenge_Write= new SurperChallenge_Write();
    public SurperChallenge_Read surperChallenge_Read = new SurperChallenge_Read();

    /// <summary>
    /// 请求清理背包
    /// </summary>

    public GetPickFull_Write getPickFull_Write = new GetPickFull_Write();
    public GetPickFull_Read getPickFull_Read = new GetPickFull_Read();


    public PickFull_Write pickFull_Write = new PickFull_Write();
    public PickFull_Read pickFull_Read = new PickFull_Read();

    /// <summary>
    /// 商店购买
    /// </summary>
    public BuyShopItem_Write buyShopItem_Write= new BuyShopItem_Write();
    public BuyShopItem_Read buyShopItem_Read = new BuyShopItem_Read();





    /// <summary>
    /// Dispatches a received equip-module reply by its command id. Every case reads from the game
    /// connection's shared readCache, which must already be positioned at the start of the payload
    /// for nCmd. A command with no matching case reads nothing and leaves all fields unchanged.
    /// </summary>
    public void ReceiveEquipData(int nCmd)
    {
        Debug.Log("ReceiveStaffData" + nCmd);

        switch (nCmd)
        {
            case (int)Equip_Protocol.s_EquipList:
                equitList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Equip_Protocol.s_UserEquip:
                equitUse_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Equip_Protocol.s_SellItem:
                sellItem_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Equip_Protocol.s_ExtendBackpack:
                extendBackpack_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Equip_Protocol.s_EquipIntensify:
                equipIntensify_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Equip_Protocol.s_EquipSuitActive:
                equipSuitActive_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Equip_Protocol.s_EquipAdd:
                // A fresh object per push is needed because the queue stores references. Reusing
                // equipAdd_Read would make every queued entry the same object, holding only the
                // latest push's data.
                equipAdd_Read =new EquipAdd_Read();
                equipAdd_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);

                equipAdd_ReadQueue.Enqueue(equipAdd_Read);

                break;
            case (int)Equip_Protocol.s_EquipShopList:
                equipShopList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Equip_Protocol.s_EquipRefresh:
                equipRefresh_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;

            case (int)Equip_Protocol.s_EquipBuy:
                equipBuy_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Equip_Protocol.s_SurperChallenge:
                surperChallenge_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;

            case (int)Equip_Protocol.s_GetPickFull:
                getPickFull_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Equip_Protocol.s_PickFull:
                pickFull_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Equip_Protocol.s_BuyShopItem:
                buyShopItem_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    //------------------------------------------------------------------
    //-- 装备数据列表

    //请求数据
    public class EquitList_Write : WriteMessage
    {
        public EquitList_Write()
        {
        }
    }

    //列表
    public class EquitList_Read : ReadMessage
    {

        //长度
        public short itemLen;
        public short equipLen;
        /// <summary>
        /// row starts at 3 until the first list reply overwrites it.
        /// </summary>
        public short row = 3;
        public Dictionary<int, ItemType> itemList = new Dictionary<int,ItemType>();
        public EquitList_Read()
        {

        }
        /// <summary>
        /// Wire order is row (short), item count (short), that many item records of three ints,
        /// equip count (short), then that many equip records of three ints, two shorts and a byte.
        /// Reading out of this order misaligns every later field.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            
            row = cache.ReadShort();

            // A new dictionary per reply keeps entries from an earlier list from lingering. Code
            // holding the previous dictionary reference keeps the old snapshot.
            itemList = new Dictionary<int, ItemType>();

            itemLen = cache.ReadShort();
            Debug.Log("itemLen" + itemLen);


            for (int i = 0; i < itemLen; i++)
            {
                ItemType item = new ItemType();

                item.s_id = cache.ReadInt();
                Debug.Log("item.s_id" + item.s_id);
                item.b_id = cache.ReadInt();
                Debug.Log("item.b_id" + item.b_id);
                item.num = cache.ReadInt();
                Debug.Log(" num" + item.num);
                // type 2 marks a plain item and type 1 an equipment piece, the same split
                // ItemType.init derives from the template's m_type.
                item.type = 2;
                item.InitTemplate();

                // Items and equipment share one dictionary keyed by server id. Dictionary.Add
                // throws ArgumentException on a repeated key, so a reply whose s_id values
                // collide, even across the two sections, stops parsing midway.
                itemList.Add(item.s_id, item);

            }

            equipLen = cache.ReadShort();
            Debug.Log("equipLen" + equipLen);

            for (int i = 0; i < equipLen; i++)
            {
                ItemType equip = new ItemType();
                equip.s_id = cache.ReadInt();
                Debug.Log("equip.s_id" + equip.s_id);
                equip.b_id = cache.ReadInt();
                Debug.Log("equip.b_id" + equip.b_id);
                equip.num = cache.ReadInt();
                Debug.Log(" num" + equip.num);
                equip.type = 1;

                // Only equipment records carry level, grade and state; item records keep
                // ItemType's defaults of 1, 1 and 0.
                equip.level = cache.ReadShort();
                Debug.Log(" equip.level" + equip.level);
                equip.grade = cache.ReadShort();
                Debug.Log(" equip.grade" + equip.grade);
                equip.state = cache.ReadByte();
                equip.InitTemplate();
                itemList.Add((int)equip.s_id, equip);
            }
        }
    }

    /// <summary>
    /// One value change of a given type. Because it is a struct stored in arrays, its fields can be
    /// written in place through changeVaule[i], which the Read methods below rely on.
    /// </summary>
    public struct ChangeVaule
    {
        public byte type;
        public int vaule;
    }


    //-------------------------------------------
    //请求使用物品.穿脱装备，使用道具
    public class EquitUse_Write : WriteMessage
    {
        public byte useType;
        public int s_id;
        public int staffId;
        public EquitUse_Write()
        {
        }


        /// <summary>
        /// The body is useType (byte), s_id (int) and staffId (int). The GetLenght arguments (1, 0,
        /// 2, 0) match one byte and two ints, following the pattern in every Send here where the
        /// first argument counts bytes and the third counts ints. Adding a field means updating
        /// both the writes and these counts.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = SocketFunction.GetLenght(1, 0, 2, 0);
            // BeginWrite and EndWrite receive the same length; the module id GameModel.s_Equip
            // plus the protocol id select the server-side operation for this body.
            cache.BeginWrite(length, (int)GameModel.s_Equip, (int)Equip_Protocol.s_UserEquip);
            cache.WriteByte(useType);
            cache.WriteInt(s_id);
            cache.WriteInt(staffId);
            cache.EndWrite(length);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class EquitUse_Read : ReadMessage
    {
        //请求结果
        public byte result;


        public byte useType;
        public int s_id;
        public int staffId;



        public EquitUse_Read()
        {
        }

        /// <summary>
        /// The reply echoes the request: a result byte first, then useType, s_id and staffId in the
        /// same order the request wrote them.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);

            useType = cache.ReadByte();
            Debug.Log("useType" + useType);

            s_id = cache.ReadInt();
            Debug.Log("s_id" + s_id);




            staffId = cache.ReadInt();
            Debug.Log("staffId" + staffId);


        }
    }



    //--------------------------------------
    //出售物品

    public class SellItem_Write : WriteMessage
    {
        /// <summary>
        /// 出售类型：1装备 2物品
        /// </summary>
        public byte sellType;
        public int s_id;
        public int num;
        public SellItem_Write()
        {
        }


        /// <summary>
        /// The body has the same byte-int-int layout as EquitUse_Write, so the length counts match
        /// at (1, 0, 2, 0).
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = SocketFunction.GetLenght(1, 0, 2, 0);

            cache.BeginWrite(length, (int)GameModel.s_Equip, (int)Equip_Protocol.s_SellItem);
            cache.WriteByte(sellType);
            cache.WriteInt(s_id);
            cache.WriteInt(num);
            Debug.Log(num);
            cache.EndWrite(length);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class SellItem_Read : ReadMessage
    {

        //请求结果
        public byte result;
        public byte sellType;
        public int s_id;
        public int num;

        public SellItem_Read()
        {
        }

        /// <summary>
        /// Reads a result byte, then the echoed sellType, s_id and num; num is taken from the
        /// reply, not from the request.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            sellType = cache.ReadByte();
            s_id = cache.ReadInt();
            num = cache.ReadInt();
        }
    }

    //---------------------------------
    //--扩充背包
    public class Extendbackpack_Write : WriteMessage
    {
        public int extendRow;

        public Extendbackpack_Write()
        {
        }

        /// <summary>
        /// The body is the single int extendRow, hence GetLenght(0, 0, 1, 0).
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(length, (int)GameModel.s_Equip, (int)Equip_Protocol.s_ExtendBackpack);
            cache.WriteInt(extendRow);
            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class ExtendBackpack_Read : ReadMessage
    {
        //请求结果
        public byte result;
        public int row;

        public ExtendBackpack_Read()
        {
        }

        /// <summary>
        /// row is read as an int here, while EquitList_Read reads its row as a short; each must
        /// follow its own reply's layout.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
            row = cache.ReadInt();
            Debug.Log("row" + row);

        }
    }

    //--------------------------------------
    //--装备强化
    public class EquipIntensify_Write : WriteMessage
    {
        public byte IntensifyType;
        public int s_id;
        public EquipIntensify_Write()
        {
        }


        /// <summary>
        /// One byte and one int are written, hence (1, 0, 1, 0).
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = SocketFunction.GetLenght(1, 0, 1, 0);
            cache.BeginWrite(length, (int)GameModel.s_Equip, (int)Equip_Protocol.s_EquipIntensify);
            cache.WriteByte(IntensifyType);
            Debug.Log("IntensifyType" + IntensifyType);
            cache.WriteInt(s_id);
            Debug.Log("s_id" + s_id);

            cache.EndWrite(length);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class EquipIntensify_Read : ReadMessage
    {
        //请求结果
        public byte result;

        public int s_id;
        public byte IntensifyType;
        public short IntensifyVaule;
        public EquipIntensify_Read()
        {
        }

        /// <summary>
        /// Layout is result byte, s_id int, IntensifyType byte, then IntensifyVaule short. Unlike
        /// the request, s_id comes before the type byte here.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
            s_id = cache.ReadInt();
            Debug.Log("s_id" + s_id);
            IntensifyType = cache.ReadByte();
            Debug.Log("IntensifyType" + IntensifyType);
            IntensifyVaule = cache.ReadShort();
            Debug.Log("IntensifyVaule" + IntensifyVaule);
        }
    }




    //-----------------------------
    //--装备套装激活
   public class SuitActive
    {
        public int base_suit;
        public int startStaff;
        public int toStaff;
        public short len;
        public ChangeVaule[] changeVaule;
    
    }

    public class EquipSuitActive_Write : WriteMessage
    {
        public byte type;
        public EquipSuitActive_Write()
        {
        }


        /// <summary>
        /// Only the type byte is sent, hence (1, 0, 0, 0).
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = SocketFunction.GetLenght(1, 0, 0, 0);
            cache.BeginWrite(length, (int)GameModel.s_Equip, (int)Equip_Protocol.s_EquipSuitActive);
            cache.WriteByte(type);

            cache.EndWrite(length);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class EquipSuitActive_Read : ReadMessage
    {

        public short len;
        public List<SuitActive> suitActiveList = new List<SuitActive>();

        public EquipSuitActive_Read()
        {
        }

        /// <summary>
        /// The layout has two levels: a short count of entries, and for each entry three ints
        /// followed by a short count of (byte, int) change pairs. A zero entry count gives an empty
        /// list, and a zero pair count gives an empty array, not null.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            suitActiveList = new List<SuitActive>();
            len = cache.ReadShort();
            Debug.Log("len" + len);
            for (int i = 0; i < len; i++)
            {
                SuitActive suitActive = new SuitActive();
                suitActive.base_suit = cache.ReadInt();
                Debug.Log("suitActive.base_suit" + suitActive.base_suit);
                suitActive.startStaff = cache.ReadInt();
                Debug.Log("suitActive.startStaff" + suitActive.startStaff);
                suitActive.toStaff = cache.ReadInt();
                Debug.Log("suitActive.toStaff" + suitActive.toStaff);
                suitActive.len = cache.ReadShort();
                // The array is sized from the wire count before filling; its struct elements start
                // zeroed and are then written in place.
                suitActive.changeVaule = new ChangeVaule[suitActive.len];
                for (int j = 0; j < suitActive.len;j++ )
                {
                   suitActive.changeVaule[j].type = cache.ReadByte();
                    Debug.Log(" suitActive.changeVaule[j].type " + suitActive.changeVaule[j].type);
                   suitActive.changeVaule[j].vaule = cache.ReadInt();
                    Debug.Log(" suitActive.changeVaule[j].vaule " + suitActive.changeVaule[j].vaule);
                
                }

                suitActiveList.Add(suitActive);
            }




        }
    }



    //-----------------------------------------
    //--新手装备推送逻辑服到客户端 
    public struct EquipAddType
    {

        public int s_id;
        public int b_id;
        public int num;
        public byte type;
       
      
    }
    public class EquipAdd_Write : WriteMessage
    {
        public EquipAdd_Write()
        {
        }
    }

    public class EquipAdd_Read : ReadMessage
    {

        public short len;
        public List<EquipAddType> equipAddList;
        public EquipAdd_Read()
        {
        }

        /// <summary>
        /// Layout is a short count, then for each record s_id, b_id and num as ints and type as a
        /// byte. equipAddList stays null until the first Read, since the field has no initializer.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            equipAddList= new List<EquipAddType>();
            len = cache.ReadShort();
            Debug.Log("len" + len);
            for (int i = 0; i < len; i++)
            {
                EquipAddType equipAdd;
                equipAdd= new EquipAddType();
                equipAdd.s_id = cache.ReadInt();
                equipAdd.b_id = cache.ReadInt();
                Debug.Log("b_id" + equipAdd.b_id);
                equipAdd.num =cache.ReadInt();
                Debug.Log("equipAdd.num" + equipAdd.num);
                equipAdd.type = cache.ReadByte();

                equipAddList.Add(equipAdd);

            }
           


        }
    }
    //----------------------------------
    //--装备商店列表
    public class EquipShopItemType
    {
        public int s_id;
        public int b_id;
        public int num;
        public short discount;
        public byte costType;
        public int cost;
        public byte state;
    }

    public class EquipShopList_Write : WriteMessage
    {
        public EquipShopList_Write()
        {
        }
        public void Send(Write_Cache cache)
        {
            // The request is only the header with an empty body, so all counts are zero.
            int length = SocketFunction.GetLenght(0, 0, 0, 0);

            cache.BeginWrite(length, (int)GameModel.s_Equip, (int)Equip_Protocol.s_EquipShopList);

            cache.EndWrite(length);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class EquipShopList_Read : ReadMessage
    {
        public short len;
        public List<EquipShopItemType> equipShopItemList;
        public int refreshNum;//已刷新次数
        public int freeRefreshCount;
        public EquipShopList_Read()
        {
        }

        /// <summary>
        /// Shop entries come first and refreshNum and freeRefreshCount follow the whole list, so
        /// those two can only be read after all len entries are consumed.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            equipShopItemList = new List<EquipShopItemType>();
            len = cache.ReadShort();
            Debug.Log("len" + len);

            for (int i = 0; i < len; i++)
            {
                EquipShopItemType equipShopItem = new EquipShopItemType();
                equipShopItem.s_id = cache.ReadInt();
                equipShopItem.b_id = cache.ReadInt();
                equipShopItem.num = cache.ReadInt();
                equipShopItem.discount= cache.ReadShort();
                equipShopItem.costType = cache.ReadByte();
                equipShopItem.cost = cache.ReadInt();
                equipShopItem.state = cache.ReadByte();

                equipShopItemList.Add(equipShopItem);
            }
            refreshNum = cache.ReadInt();
            Debug.Log("refreshNum" + refreshNum);

            freeRefreshCount= cache.ReadInt();
            Debug.LogError("商店freeRefreshCount" + freeRefreshCount);


        }
    }
     //刷新
    public class EquipRefresh_Write : WriteMessage
    {
        public EquipRefresh_Write()
        {
        }
        /// <summary>
        /// A header-only request like EquipShopList_Write. Its reply carries only a result byte, so
        /// the refreshed list is not part of that reply.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = SocketFunction.GetLenght(0, 0, 0, 0);

            cache.BeginWrite(length, (int)GameModel.s_Equip, (int)Equip_Protocol.s_EquipRefresh);

            cache.EndWrite(length);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class EquipRefresh_Read : ReadMessage
    {
        public byte result;
       
        public EquipRefresh_Read()
        {
        }

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);

        }
    }

    public class EquipBuy_Write : WriteMessage
    {
        public int s_id;
        public EquipBuy_Write()
        {
        }
        /// <summary>
        /// Sends the shop entry's s_id as one int; the reply echoes it after a result byte.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = SocketFunction.GetLenght(0, 0, 1,0);

            cache.BeginWrite(length, (int)GameModel.s_Equip, (int)Equip_Protocol.s_EquipBuy);

            cache.WriteInt(s_id);

            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);

        }

    }

    public class EquipBuy_Read : ReadMessage
    {
        public byte result;
        public int s_id;
        public EquipBuy_Read()
        {
        }

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
            s_id = cache.ReadInt();
            Debug.Log("s_id" + s_id);

        }
    }



    //金宝箱挑战
    public class SurperChallenge_Write : WriteMessage
    {
        public int s_id;
        public SurperChallenge_Write()
        {
        }
        /// <summary>
        /// Same one-int body as EquipBuy_Write, under the s_SurperChallenge protocol id.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = SocketFunction.GetLenght(0, 0, 1,0);

            cache.BeginWrite(length, (int)GameModel.s_Equip, (int)Equip_Protocol.s_SurperChallenge);

            cache.WriteInt(s_id);

            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }

    }

    public class SurperChallenge_Read : ReadMessage
    {
        public byte result;
        public short len;
        public ChangeVaule[] changeVaule;

        public SurperChallenge_Read()
        {
        }

        /// <summary>
        /// Reads a result byte, then a short count of (byte type, int value) pairs. A count of 0
        /// yields an empty array rather than null, and a negative count makes the array allocation
        /// throw OverflowException.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
            len = cache.ReadShort();
            Debug.Log("s_id" + len);
            changeVaule = new ChangeVaule[len];
            for (int i = 0; i < len;i++)
            {
                changeVaule[i].type = cache.ReadByte();
                Debug.Log("changeVaule[i].type " + changeVaule[i].type);
                changeVaule[i].vaule = cache.ReadInt();
                Debug.Log("changeVaule[i].vaule " + changeVaule[i].vaule);
            }
        }
    }


    //请求清理背包
    public class GetPickFull_Write : WriteMessage
    {
        public byte type;

        public GetPickFull_Write()
        {
        }
        /// <summary>
        /// A single type byte is sent, hence (1, 0, 0, 0); the reply is only a result byte.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = SocketFunction.GetLenght(1, 0, 0, 0);

            cache.BeginWrite(length, (int)GameModel.s_Equip, (int)Equip_Protocol.s_GetPickFull);
            cache.WriteByte(type);

            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }

    }

    public class GetPickFull_Read : ReadMessage
    {
        public byte result;

        public GetPickFull_Read()
        {
        }

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
        }
    }

    //清除物品
    public class PackFullType
    {
        public int baseId;
        public int num;
    }
    public class PickFull_Write : WriteMessage
    {
        public PickFull_Write()
        {
        }
    }

    public class PickFull_Read : ReadMessage
    {
        public short len;
        public PackFullType[] packFullArray;

        /// <summary>
        /// len starts at 0, while packFullArray stays null until the first Read.
        /// </summary>
        public PickFull_Read()
        {
            len = 0;
        }

        public void Read(Read_Cache cache)
        {
            len = cache.ReadShort();
            Debug.Log("len" + len);
            Debug.LogError("pickFull_Read+++++++++++++++++++++++++++++++++++++++++++++++++++");


            packFullArray = new PackFullType[len];
            // The loop bound is the array length, which equals len. Each slot must be created
            // explicitly because an array of a class type starts with null elements.
            for (int i = 0; i < packFullArray.Length; i++)
            {
                packFullArray[i] = new PackFullType();
                packFullArray[i].baseId = cache.ReadInt();
                Debug.LogError(" packFullArray[i].baseId" + packFullArray[i].baseId);
                packFullArray[i].num = cache.ReadInt();
                Debug.LogError(" packFullArray[i].num" + packFullArray[i].num );
            }
        }
    }

    public class BuyShopItem_Write : WriteMessage
    {
        public int id;
        public int num;
        public BuyShopItem_Write()
        {
        }
        /// <summary>
        /// The body is id then num as two ints, so (0, 0, 2, 0); the reply echoes both after its
        /// result byte.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = SocketFunction.GetLenght(0, 0, 2, 0);

            cache.BeginWrite(length, (int)GameModel.s_Equip, (int)Equip_Protocol.s_BuyShopItem);

            cache.WriteInt(id);
            cache.WriteInt(num);
            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);

        }

    }

    public class BuyShopItem_Read : ReadMessage
    {
        public byte result;
        public int id;
        public int num;
        public BuyShopItem_Read()
        {
        }

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
            id = cache.ReadInt();
            Debug.Log("id" + id);
            num = cache.ReadInt();
            Debug.Log("num" + num);

        }
    }
}

/// <summary>
/// Client record for one backpack entry, used for both items (type 2) and equipment (type 1), with
/// its static template cached in itemTemplate.
/// </summary>
public class ItemType
{
    public int s_id;// 服务器id
    public int b_id;// 基础id
    public int num;
    public int type;
    public short level=1;
    public short grade=1;
    public byte state=0;

    public BaseItemTemplate itemTemplate;


    /// <summary>
    /// Resets the same values the field initializers set. A new ItemType therefore has s_id 0, b_id
    /// 0, num 0, type 0, level 1, grade 1 and state 0, with itemTemplate null.
    /// </summary>
    public ItemType()
    {
        s_id = 0;
        b_id = 0;
        num = 0;
        type = 0;
        level = 1;
        grade = 1;
        state = 0;

    }

    /// <summary>
    /// Sets the ids and count, then derives type from the template: m_type 1 gives type 1 and any
    /// other value gives 2, so a b_id whose template has m_type 3 becomes a plain item. b_id must
    /// exist in GetDataBase.item, since it is indexed directly before InitTemplate runs.
    /// </summary>
    public void init(int s_id, int b_id, int num)
    {
        this.s_id = s_id;
        this.b_id = b_id;
        this.num = num;

        int m_type = GetDataBase.item[b_id].m_type;
        if (m_type == 1)
        {
            this.type = 1;
        }
        else
        { this.type = 2; }
        InitTemplate();

    }

    //装备初始化
    public void init(int b_id, int num)
    {
        this.b_id = b_id;
        this.num = num;
        int m_type = GetDataBase.item[b_id].m_type;
        if (m_type == 1)
        {
            this.type = 1;
        }
        else
        { this.type = 2; }
        InitTemplate();

    }


    /// <summary>
    /// When b_id is missing from GetDataBase.item, this logs and returns, leaving itemTemplate as
    /// it was (null on a fresh object). Code using itemTemplate must therefore handle null.
    /// </summary>
    public void InitTemplate()
    {
        if (!GetDataBase.item.ContainsKey(b_id))
        {
            UnityEngine.Debug.LogError("找不到道具" + b_id);
            return;
        }
        itemTemplate = GetDataBase.item[b_id];
    }



}

/// <summary>
/// A standalone equipment record with the same ids as ItemType but no type field and no template
/// lookup. level starts at 0 here rather than ItemType's 1.
/// </summary>
public class EquipType
{
    public int s_id;// 服务器id
    public int b_id;// 基础id
    public int num;

    public short level = 0;
    public short grade = 1;
    public byte state = 0; //状态，是否穿戴
    public BaseItemTemplate itemTemplate;


    public EquipType()
    {
        s_id = 0;
        b_id = 0;
        num = 0;
        level = 0;
        grade = 1;
        state = 0;
       

    }
}
