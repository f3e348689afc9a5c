/*
 * Client-side messages for staff recruitment. ReceiveDStaffRecruitmentData routes each sub-command
 * to a Read method of this class, which parses the body from the game connection's read cache into
 * the two long-lived reader objects held below. The Send methods frame requests on the same
 * connection. The recruit request and its reply share a handshake through
 * readStaffRecruitmentDataType.type: sending sets it to send and blocks further sends, and reading
 * the reply sets it to receive. As a result, only one recruit request is outstanding at a time.
 */
using UnityEngine;
using System.Collections.Generic;
//员工招聘
public class StaffRecruitment_Data
{
    public Write_StaffRecruitment_Data_Interface writeStaffRecruitmentDataInterface = new Write_StaffRecruitment_Data_Interface();
    public Read_StaffRecruitment_Data_Interface readStaffRecruitmentDataInterface = new Read_StaffRecruitment_Data_Interface();

    public Write_StaffRecruitment_Data_Type writeStaffRecruitmentDataType = new Write_StaffRecruitment_Data_Type();
    public Read_StaffRecruitment_Data_Type readStaffRecruitmentDataType = new Read_StaffRecruitment_Data_Type();

    public StaffRecruitment_Data()
    {
 
    }


    /// <summary>
    /// Sub-commands without a case fall through with nothing read.
    /// </summary>
    public void ReceiveDStaffRecruitmentData(int m_nCmd)
    {
        switch (m_nCmd)
        {
            case (int)eStaffRecruitmentCmd.eStaffRecruitment_Date_Interface:
                ReadStaffRecruitment_Data_Interface(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eStaffRecruitmentCmd.eStaffRecruitment_Date_Type:
                ReadStaffRecruitment_Data_Type(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eStaffRecruitmentCmd.eStaffRecruitment_Date_Tip:
                ReadStaffRecruitment_Data_Tip(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    //得到招聘界面的数据请求
    public void SendStaffRecruitment_Date_Interface(int nMainCmd, int nCmd, Write_StaffRecruitment_Data_Interface ver,Write_Cache cache)
    {
        // Sends an empty-body request; nMainCmd and nCmd come from the caller.
        Debug.Log("SendStaffRecruitment_Date_Interface");
        int nlen = SocketFunction.GetLenght();
        cache.BeginWrite(nlen, nMainCmd, nCmd);
        cache.EndWrite(nlen);
        ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }


    //得到招聘界面的数据返回
    public void ReadStaffRecruitment_Data_Interface(Read_Cache cache)
    {
        // The price array is replaced on each reply and sized by the received len.
        readStaffRecruitmentDataInterface.len  = cache.ReadShort();
        readStaffRecruitmentDataInterface.price = new StaffRecruitmentPrice[readStaffRecruitmentDataInterface.len];
 
        for (int j = 0; j < readStaffRecruitmentDataInterface.len; j++)
        {
            
            readStaffRecruitmentDataInterface.price[j] = new StaffRecruitmentPrice();
            byte index = cache.ReadByte();
     
            // Byte 1, 2 or 3 selects the recruitment type. Any other value leaves type at the
            // enum's default, while the three ints below are still read so the stream stays
            // aligned.
            switch (index)
            {
                case 1:
                    readStaffRecruitmentDataInterface.price[j].type = eRecruitmentType.EmployeeReferrals;//内推
           
                    break;
                case 2:
                    readStaffRecruitmentDataInterface.price[j].type = eRecruitmentType.JobFair;//招聘会
          
                    break;
                case 3:
                    readStaffRecruitmentDataInterface.price[j].type = eRecruitmentType.Headhunters;//高级猎头
    
                    break;
            }

            readStaffRecruitmentDataInterface.price[j].onePrice = cache.ReadInt();
            readStaffRecruitmentDataInterface.price[j].fivePrice = cache.ReadInt();
            readStaffRecruitmentDataInterface.price[j].FreeTime = cache.ReadInt();
            Debug.Log(readStaffRecruitmentDataInterface.price[j].FreeTime + "t" + index);
            // Assigned inside the loop, so a reply with len 0 leaves record unchanged.
            readStaffRecruitmentDataInterface.record = MessageRecord.record;
        }

        Debug.Log("resoult");
    }


   


    /// <summary>
    /// One entry per recruitment type in the interface reply, filled in the order type byte,
    /// onePrice, fivePrice, FreeTime.
    /// </summary>
    public class StaffRecruitmentPrice
    {
        public eRecruitmentType type;
        public int onePrice;
        public int fivePrice;
        public int FreeTime;
    }

    public class Read_StaffRecruitment_Data_Interface : ReadMessage
    {
        public short len;
        public StaffRecruitmentPrice[] price;
        public Read_StaffRecruitment_Data_Interface()
        {
            // Starts at -1, so until a reply has been read len stays negative. Every read replaces
            // it with the wire length.
            len = -1;
        }
    }
    public class Write_StaffRecruitment_Data_Interface : WriteMessage
    {
        public Write_StaffRecruitment_Data_Interface() { }
    }



    //招聘员工请求
    public void SendStaffRecruitment_Date_Type(int nMainCmd, int nCmd, Write_StaffRecruitment_Data_Type ver, Write_Cache cache)
    {
        // While a previous recruit request has no reply yet, this returns without sending
        // anything.
        if (readStaffRecruitmentDataType.type == ProcessMessageType.send)
        {
            Debug.LogError("ProcessMessageType.send......return...");
            return;
        }
        // Set before writing, so a second call made before the reply is read is rejected by the
        // guard above.
        readStaffRecruitmentDataType.type = ProcessMessageType.send;
        Debug.Log("SendStaffRecruitment_Date_Interface");
        int nlen = SocketFunction.GetLenght(2);
        cache.BeginWrite(nlen, nMainCmd, nCmd);
        // Each enum goes out as one byte, matching the 2 passed to GetLenght. The byte cast keeps
        // only the low 8 bits.
        cache.WriteByte((byte)ver.m_ntype);
        cache.WriteByte((byte)ver.num);
        cache.EndWrite(nlen);
        ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);

    }
    //==招聘员工返回
    public void ReadStaffRecruitment_Data_Type(Read_Cache cache)
    {
        readStaffRecruitmentDataType.results = cache.ReadByte();

        Debug.Log("readStaffRecruitmentDataType.results..." + readStaffRecruitmentDataType.results);
        readStaffRecruitmentDataType.len = cache.ReadShort();
        Debug.Log("招聘人数" + readStaffRecruitmentDataType.len);
        // The staff list is cleared and refilled in place.
        readStaffRecruitmentDataType.staffrec.Clear();
        staffRec st;
        // Each entry is a running id, a staff id, then a short count and that many ints stored in
        // jinengID.
        for (int i = 0; i < readStaffRecruitmentDataType.len; i++)
        {
            st = new staffRec();
            st.Runningid = cache.ReadInt();
            st.staffid = cache.ReadInt();
            st.len = cache.ReadShort();
            st.jinengID = new int[st.len];
            for (int j = 0; j < st.len; j++)
            {
                st.jinengID[j] = cache.ReadInt();
            }

            // staffRec is a struct, so Add stores a copy of st; the jinengID array inside it is
            // still shared by reference.
            readStaffRecruitmentDataType.staffrec.Add(st);
        }
        // Set last, after the whole list is filled, which lets SendStaffRecruitment_Date_Type send
        // again.
        readStaffRecruitmentDataType.type = ProcessMessageType.receive;
        Debug.Log("ReadStaffRecruitment_Data_Type");
    }



    public struct staffRec
    {
        public int staffid;
        public int Runningid;
        public int len;
        public int[] jinengID;
    }

    public class Read_StaffRecruitment_Data_Type : ReadMessage
    {
       
        public byte results;
        public short len;
        public List<staffRec> staffrec;
     
        public Read_StaffRecruitment_Data_Type()
        {
            results = 0;
            len = -1;
            staffrec = new List<staffRec>();
            // Starts at none, so the first recruit request passes the send guard.
            type = ProcessMessageType.none;
        }
      
       
       
    }
    public class Write_StaffRecruitment_Data_Type : WriteMessage
    {
        public eRecruitmentType m_ntype;
        public eRecruitmentNum num;
     
        public Write_StaffRecruitment_Data_Type()
        {
            // Both fields start at their none values; callers set them before
            // SendStaffRecruitment_Date_Type writes them as bytes.
            m_ntype = eRecruitmentType.none;
            num = eRecruitmentNum.none;
        
        }
        
    }

    /// <summary>
    /// Consumes nothing from the cache and only logs that the tip sub-command arrived.
    /// </summary>
    public void ReadStaffRecruitment_Data_Tip(Read_Cache cache)
    {
        Debug.Log("ReadStaffRecruitment_Data_Tip.....");
    }

    public class Read_StaffRecruitment_Data_tip : ReadMessage
    {
      
        public  Read_StaffRecruitment_Data_tip()
        {

        }

    }
}
