/*
 * Sends a platform account, platform id and password on the clientTcp connection, and parses the
 * one-int reply into resoult. The message classes start with sentinel defaults, so unset fields
 * can be told apart from received ones.
 */
using UnityEngine;

public class Recruitment_Data
{
    public Read_Recruitment_Data_test readRecruitmentDatatest = new Read_Recruitment_Data_test();
    public Write_Recruitment_Data_test writeRecruitmentDatatest = new Write_Recruitment_Data_test();

    /// <summary>
    /// Writes account, id and password in that order. The two strings are also passed to GetLenght
    /// when the length is computed.
    /// </summary>
    public void SendRecruitment_Data_test(int nMainCmd, int nCmd,Write_Recruitment_Data_test ver, Write_Cache cache)
    {
        //单属性
        int nLenght = SocketFunction.GetLenght(0, 0, 1, 0,
          ver.PlatformAccount, ver.PlatformPass);
        Debug.Log("nLenght" + nLenght);
        cache.BeginWrite(nLenght, nMainCmd, nCmd);
        //属性
        cache.WriteString(ver.PlatformAccount);
        cache.WriteInt(ver.PlatformId);
        cache.WriteString(ver.PlatformPass);
        cache.EndWrite(nLenght);
        ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);

    }
    public void ReadRecruitment_Data_test(Read_Cache cache)
    {

        // The reply is a single int. Until a reply has been read, it stays at -1 from the
        // constructor.
        readRecruitmentDatatest.resoult = cache.ReadInt();
    	Debug.LogWarning (  "  readLoginDataVerify.resoult"+readRecruitmentDatatest.resoult );

    }


    public class Read_Recruitment_Data_test : ReadMessage
    {
        public int resoult;
        

        public Read_Recruitment_Data_test()
        {
            resoult = -1;
            
        }

    }

    public class Write_Recruitment_Data_test : WriteMessage
    {
        public string PlatformAccount;
        public int PlatformId;
        public string PlatformPass;

        public Write_Recruitment_Data_test()
        {
          PlatformAccount = string.Empty; 
          PlatformId =-1;
          PlatformPass = string.Empty; 
        }
        /// <summary>
        /// Returns 0 on every call, whatever the field values are.
        /// </summary>
        public int GetLenght()
        {
            int ss = 0;
            return ss;
        }
    }
}
