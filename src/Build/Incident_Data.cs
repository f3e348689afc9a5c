/*
 * Parses incident messages from the game connection and sends an incident confirmation.
 * ReceiveIncidentData routes two command codes to readers on the shared read cache.
 * TriggerIncident_Read sorts incoming incidents into two lists and raises ifOT, while
 * SureIncident_Write sends a one-byte result and SureIncident_Read stores the reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class Incident_Data
{
	public TriggerIncident_Read triggerIncident_Read = new TriggerIncident_Read ();
	public SureIncident_Read sureIncident_Read = new SureIncident_Read();
	public SureIncident_Write sureIncident_Write = new SureIncident_Write();

	/// <summary>
	/// Logs every code received. Codes other than the two below are ignored and nothing is read.
	/// </summary>
	public void ReceiveIncidentData( int nCmd )
	{
        Debug.Log("ReceiveIncidentData" + nCmd);
		switch (nCmd) {
		case (int)Net_Command.MSG_INCIDENT_TRIGGER: //收到触发事件信息
			triggerIncident_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case (int)Net_Command.MSG_INCIDENT_SURE: 
			//收到事件处理写消息
			sureIncident_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		}
	}

	//////////////////////触发事件//////////////////////
	public class TriggerIncident_Read 
	{
		public short len = 0;
		
		public List<incidentType> incidents; //事件信息
        public List<incidentType> teamSkillIncidents = new List<incidentType>();
		public bool ifOT = false; //决定是否显示OT界面
		/// <summary>
		/// Read never assigns incidentID or staffId, so both keep the -1 set in the constructor.
		/// </summary>
		public int incidentID = -1;		//潜规则ID
        public int staffId = -1;        //潜规则对应员工

        /// <summary>
        /// IDs 80 and 81 go to teamSkillIncidents. ID 85 sets ifOT and, since it is neither 80 nor
        /// 81, also goes to incidents.
        /// </summary>
        int SKILL_BAOZOU = 80;   //爆走
        int SKILL_WANWAN = 81;   //玩玩
        int INCIDENT_OT = 85;   //加班

        public TriggerIncident_Read()
		{
			this.len = 0;
			this.incidentID = -1;
			this.staffId = -1;
			this.incidents = new List<incidentType>();
		}


		public void Read(Read_Cache cache)
		{
			// Neither list is cleared and ifOT is never reset here. Entries therefore accumulate
			// across reads, and ifOT stays true once it has been set.
			len = cache.ReadShort();
            Debug.LogError("len" + len);

            for (int i=0;i<len;i++)
			{
                incidentType ity;
                ity = new incidentType();
                // Each entry is three ints read in order: id, staff, value.
                ity.incidentID = cache.ReadInt();
				ity.staffId = cache.ReadInt();
				ity.vaule = cache.ReadInt();
                Debug.LogError("incidentID" + ity.incidentID);
                Debug.LogError("staffId" + ity.staffId);
                Debug.Log("vaule" + ity.vaule);

                if (ity.incidentID == SKILL_BAOZOU || ity.incidentID == SKILL_WANWAN)  //如果是爆走或者玩玩技能
                {
                    teamSkillIncidents.Add(ity);   //存储到单独数组
                }
                else
                {
                    incidents.Add(ity); //加入到列表中
                }

                if (ity.incidentID == INCIDENT_OT)  //判断是否有加班
                { ifOT = true;}

            }
        }
    }
	
	//////////////////////处理事件处理发送消息///////////////
	public class SureIncident_Write
	{

		public byte m_result = 0;

		public void Send(Write_Cache cache)
		{
			int lenght = SocketFunction.GetLenght(1, 0, 0, 0, new object[0]);
			
			// The main and sub command codes are fixed here, so callers pass only the cache.
			cache.BeginWrite(lenght, (int)Net_Command.SERVER_INCIDENT, (int)Net_Command.MSG_INCIDENT_SURE);
			cache.WriteByte(m_result);
			cache.EndWrite(lenght);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		}
	}

	//////////////////////处理事件处理返回数据///////////////
	public class SureIncident_Read
	{
		public byte m_result = 0;
		/// <summary>
		/// Read never assigns this, so it stays 0.
		/// </summary>
		public byte m_abiltyId = 0;
		public Int32 m_AddVaule = 0;
		
		public void Read(Read_Cache cache)
		{
			// Reads one byte, then one int; nothing else is consumed from the cache.
			m_result = cache.ReadByte();
            Debug.Log("m_result" + m_result);

            m_AddVaule = cache.ReadInt();
            Debug.Log("m_AddVaule" + m_AddVaule);
        }
	}

}
