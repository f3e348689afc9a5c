/*
 * Holds the client's request writers and response readers for the task, activity-box and
 * outsourced-task messages, with one public instance of each. Every writer sizes its packet with
 * SocketFunction.GetLenght, frames it with BeginWrite using 17 and a per-request number, writes
 * its payload, closes it with EndWrite and hands cache.m_Buffer to the game TCP client.
 * ReceiveTaskData handles incoming packets: given a command number, it makes the matching reader
 * pull its fields from the game client's shared readCache in wire order. Some replies are parsed
 * into fresh objects and queued on taskQueue, while the rest overwrite a long-lived reader whose
 * fields hold the latest values.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 任务
/// </summary>
public class Task_Data {
    /// <summary>
    /// Untyped queue of parsed server notices. ReceiveTaskData enqueues TaskComplete_Read,
    /// TaskRew_Read, TaskSchedule_Read and NewTask_Read objects here in arrival order, so a
    /// consumer must test each item's runtime type before casting.
    /// </summary>
    public Queue taskQueue  =  new Queue();
    /// <summary>
    /// 任务列表
    /// </summary>
    public  TaskList_Read tasklist_Read  = new TaskList_Read();
    /// <summary>
    /// Request with no payload: the GetLenght arguments are all zero, and only the framing from
    /// BeginWrite/EndWrite goes out, with 0 as the request number.
    /// </summary>
    public class TaskList_Write : WriteMessage {
        public  void Send(Write_Cache cache)
        {
            
            int length=SocketFunction.GetLenght(0, 0, 0, 0 );
            // BeginWrite must come before any payload and EndWrite after it; both receive the same
            // length value.
            cache.BeginWrite(length, 17, 0);
            cache.EndWrite(length);  
            
            // Goes through the static game connection, so ClientSocketData.clientTcp_Game must
            // already be set up before Send is called.
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public  TaskList_Write taskList_Write  = new TaskList_Write();

    /// <summary>
    /// Parses the task list reply: a short section, a short count, then for each task an int id, a
    /// byte type, an int progress, a byte state, a short parameter count and that many ints.
    /// </summary>
    public class TaskList_Read : ReadMessage
    {
        public short section;
        public short taskLen;
        public Task[] taskList;
        public  void Read(Read_Cache cache)
        {
            // Fields are consumed strictly in wire order from the cache's current position;
            // reordering any read shifts every later value.
            section = cache.ReadShort();

            Debug.Log("section" + section);
            taskLen = cache.ReadShort();
            Debug.Log("taskLen" + taskLen);
            // The array is sized by the count just read; a count of zero leaves an empty list and
            // ends the read after the two shorts.
            taskList = new Task[taskLen];
            for (int i = 0; i < taskLen; i++)
            {
                Task task = new Task();
                task.taskId = cache.ReadInt();
                Debug.Log(" task.taskId" + task.taskId);
                // Type and state are each one byte cast to their enums; a byte value with no
                // matching enum member still casts without error and shows as a bare number.
                task.taskType= (TaskType)cache.ReadByte();
                Debug.Log("   task.taskType" + task.taskType);
                task.schedule = cache.ReadInt();
                Debug.Log("   task.schedule" + task.schedule);
                task.taskState = (TaskState)cache.ReadByte();
                Debug.Log("   task.taskState" + task.taskState);
                task.len = cache.ReadShort();
                Debug.Log("   task.len" + task.len);
                // Each task carries its own variable-length parameter list; for example, len 2
                // reads two more ints before the next task's id begins.
                task.parameter = new int[task.len];
                for (int j = 0; j < task.len; j++)
                {
                    task.parameter[j] = cache.ReadInt();
                    Debug.Log("task.parameter[j]" + task.parameter[j]);
                }
                taskList[i] = task;
            }
          
        }

    }

    /// <summary>
    /// Same empty-body request as TaskList_Write, but with request number 1.
    /// </summary>
    public class TaskComplete_Write : WriteMessage
    {
        public void Send(Write_Cache cache)
        {

            int length = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(length, 17, 1);
            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public TaskComplete_Write taskComplete_Write = new TaskComplete_Write();


    /// <summary>
    /// Completion notice carrying only the id of the finished task; ReceiveTaskData creates a new
    /// one per packet and queues it.
    /// </summary>
    public  class TaskComplete_Read : ReadMessage
    {
        public int taskId;
        public  void Read(Read_Cache cache)
        {
            taskId = cache.ReadInt();
            Debug.Log("taskId" + taskId);
        }

    }
    public TaskComplete_Read taskComplete_Read = new TaskComplete_Read();

    /// <summary>
    /// Reward claim request whose body is the single int taskId; set taskId before calling Send.
    /// </summary>
    public class TaskRew_Write : WriteMessage
    {
        public int taskId;
        public void Send(Write_Cache cache)
        {

            // Here the third GetLenght argument is 1 and exactly one int follows, while
            // TaskBoxGet_Write passes 1 in the first slot and writes one byte, so change these
            // arguments together with the payload.
            int length = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(length, 17, 2);

            cache.WriteInt(taskId);
            Debug.LogWarning("taskId" + taskId);

            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public  TaskRew_Write taskRew_Write  = new  TaskRew_Write();


    /// <summary>
    /// Reward claim reply: the result byte first, then the task id, read in that order.
    /// </summary>
    public  class TaskRew_Read : ReadMessage
    {
        /// <summary>
        /// 1	UINT8	领取结果	根据返回结果弹出提示信息
        /// </summary>
        public byte result;
        /// <summary>
        /// 2	UINT32	taskId	
        /// </summary>
        public  int taskId;

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
            taskId = cache.ReadInt();
            Debug.Log("taskId" + taskId);
        }
    }
    public TaskRew_Read taskRew_Read = new TaskRew_Read();

    /// <summary>
    /// Progress request with an empty body and request number 3.
    /// </summary>
    public class TaskSchedule_Write : WriteMessage
    {
        public void Send(Write_Cache cache)
        {

            int length = SocketFunction.GetLenght(0, 0, 0, 0 );
            cache.BeginWrite(length, 17, 3);
           
         

            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public TaskSchedule_Write taskSchedule_Write = new TaskSchedule_Write();



    /// <summary>
    /// Progress notice pairing a task id with its new progress value; both are read as ints.
    /// </summary>
    public  class TaskSchedule_Read : ReadMessage
    {
        public int taskId;
        public int schedule;

        public  void Read(Read_Cache cache)
        {
            taskId = cache.ReadInt();
            Debug.Log("taskId" + taskId);
            schedule = cache.ReadInt();
            Debug.Log("schedule" + schedule);
        }
    }


    public  TaskSchedule_Read taskSchedule_Read  = new TaskSchedule_Read();



    /// <summary>
    /// New-task notice read as byte type, byte session, int taskId, int schedule and byte state, in
    /// the order the fields are declared.
    /// </summary>
    public class NewTask_Read : ReadMessage
    {
        /// <summary>
        /// //任务类型 1：日常任务 2：赛季任务 3：活动任务 4:每日在线奖励任务
        /// </summary>
        public  byte type;
        /// <summary>
        /// 1：日常任务，日常任务分7天循环，session赛季在7天循环里面的第几天
        ///  2：赛季任务 赛季任务内部的不同类型的循环次数 前提类型一样
        /// </summary>
        public  byte session;
        public  int taskId;
        public  int schedule;
        /// <summary>
        /// 0:未达成 1：已达成 2：已领取
        /// </summary>
        public  byte state;
        public  void Read(Read_Cache cache)
        {
            type = cache.ReadByte();
            Debug.LogWarning("type" + type);
            session = cache.ReadByte();
            Debug.Log("session" + session);
            taskId = cache.ReadInt();
            Debug.Log("taskId" + taskId);
            schedule = cache.ReadInt();
            Debug.Log("schedule" + schedule);
            state = cache.ReadByte();
            Debug.Log("state" + state);
        }
    }

    public  NewTask_Read newTask_Read  =   new  NewTask_Read();


    /// <summary>
    /// Activity box list: a short count followed by one byte per box id, each widened into the int
    /// array.
    /// </summary>
    public  class TaskBoxList_Read : ReadMessage
    {
        /// <summary>
        /// 宝箱数量
        /// </summary>
        public  short boxLen;
        /// <summary>
        /// 宝箱ID编号（0~2）	
        /// </summary>
        public  int[] boxList;

        public void Read(Read_Cache cache)
        {
            boxLen = cache.ReadShort();
           Debug.LogWarning("boxLen" + boxLen);
            boxList = new int[boxLen];
            for (int i = 0; i < boxLen; i++)
            {
                boxList[i] = cache.ReadByte();
                Debug.LogWarning("boxList[i] " + boxList[i]);
            }
         

        }
    }


    public  TaskBoxList_Read taskBoxList_Read  = new TaskBoxList_Read();



    /// <summary>
    /// Box claim request whose one-byte body is boxId, so set boxId before Send.
    /// </summary>
    public class TaskBoxGet_Write : WriteMessage
    {
        public byte boxId;
        public void Send(Write_Cache cache)
        {

            int length = SocketFunction.GetLenght(1, 0, 0, 0);
            cache.BeginWrite(length, 17, 6);
            
            cache.WriteByte(boxId);

            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public  TaskBoxGet_Write taskBoxGet_Write  = new TaskBoxGet_Write();

    /// <summary>
    /// Box claim reply read as a result byte and then a box id byte; ReceiveTaskData reaches it
    /// through the literal case 6 and overwrites this single instance.
    /// </summary>
    public  class TaskBoxGet_Read : ReadMessage
    {
       
        public byte result;

        public byte boxId;
    
        public  void Read(Read_Cache cache)
        {
           
            result = cache.ReadByte();
            Debug.Log("result" + result);
            boxId = cache.ReadByte();
            Debug.Log("boxId" + boxId);
        }
    }
    public  TaskBoxGet_Read taskBoxGet_Read = new TaskBoxGet_Read();

    /// <summary>
    /// Reads the box id as a short, unlike the byte boxId in TaskBoxGet_Read.
    /// </summary>
    public class TaskNewBox_Read : ReadMessage
    {
        public  short boxId;
   
        public  void Read(Read_Cache cache)
        {
            boxId = cache.ReadShort();
            Debug.Log("boxId" + boxId);
        }
    

    }    
    public  TaskNewBox_Read taskNewBox_Read = new TaskNewBox_Read();



    /// <summary>
    /// Outsourced-task list: an int refresh count, an int free-refresh timestamp, a short count,
    /// then for each entry an int id and a byte state.
    /// </summary>
    public class TaskOutSourcing_Read : ReadMessage
    {
        /// <summary>
        /// 刷新次数
        /// </summary>
        public  int refreshNum;
        /// <summary>
        /// 免费刷新任务时间戳
        /// </summary>
        public  int freeRefreshTime;
        /// <summary>
        /// 记录长度
        /// </summary>
        public  short len;
        /// <summary>
        /// 外包任务ID列表	
        /// </summary>
        public  OutSourcingType[] outSourcingList;
        public void Read(Read_Cache cache)
        {
            refreshNum = cache.ReadInt();
            Debug.LogError("外包refreshNum" +refreshNum);
            freeRefreshTime = cache.ReadInt();
            Debug.LogError("freeRefreshTime" + freeRefreshTime);
            len = cache.ReadShort();
            Debug.LogError("len" +len);
            // Each slot gets a new OutSourcingType before its fields are set, because a fresh
            // array starts full of nulls.
            outSourcingList = new OutSourcingType[len];
            for (int i = 0;i<len; i++)
            {
                outSourcingList[i] = new OutSourcingType();
                outSourcingList[i].Id = cache.ReadInt();
                // The state byte is widened into the int field of OutSourcingType.
                outSourcingList[i].state = cache.ReadByte();
            }


        }


    }
    public  TaskOutSourcing_Read taskOutSourcing_Read  = new TaskOutSourcing_Read();
    /// <summary>
    /// Outsourced-task claim request, request number 9, whose body is the int taskID.
    /// </summary>
    public class OutSourcingCom_Write : WriteMessage
    {
        public int taskID;
        public void Send(Write_Cache cache)
        {

            int length = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(length, 17, 9);


            cache.WriteInt(taskID);
            

            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public OutSourcingCom_Write outSourcingCom_Write = new OutSourcingCom_Write();
    /// <summary>
    /// Outsourced claim reply: a result byte, then an id int; the single instance is overwritten by
    /// each reply.
    /// </summary>
    public class OutSourcingCom_Read : ReadMessage
    {
        /// <summary>
        /// 领取结果
        /// </summary>
        public  byte result;
        public  int id;


        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
            id = cache.ReadInt();
            Debug.Log("id" + id);




        }

    }
    public OutSourcingCom_Read outSourcingCom_Read = new OutSourcingCom_Read();

    /// <summary>
    /// Start-work request for an outsourced task, request number 10, carrying the int taskID.
    /// </summary>
    public class OutSourcingStart_Write : WriteMessage
    {
        public int taskID;
        public void Send(Write_Cache cache)
        {

            int length = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(length, 17, 10);


            cache.WriteInt(taskID);


            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public OutSourcingStart_Write outSourcingStart_Write = new OutSourcingStart_Write();

    /// <summary>
    /// Start-work reply with the same result-then-id layout as OutSourcingCom_Read.
    /// </summary>
    public class OutSourcingStart_Read : ReadMessage
    {
        /// <summary>
        /// 领取结果
        /// </summary>
        public byte result;
        public int id;


        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
            id = cache.ReadInt();
            Debug.Log("id" + id);




        }

      

    }
    public OutSourcingStart_Read outSourcingStart_Read = new OutSourcingStart_Read();


    /// <summary>
    /// Refresh request for the outsourced list, request number 11, with an empty body.
    /// </summary>
    public class OutSourcingUpdate_Write : WriteMessage
    {
       
        public void Send(Write_Cache cache)
        {

            int length = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(length, 17, 11);

            cache.EndWrite(length);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public OutSourcingUpdate_Write outSourcingUpdate_Write = new OutSourcingUpdate_Write();

    /// <summary>
    /// Refresh reply: a result byte, two ints, a short count and that many task id ints; unlike the
    /// list reply, it carries no per-entry state.
    /// </summary>
    public class OutSourcingUpdate_Read : ReadMessage
    {
        /// <summary>
        /// 领取结果
        /// </summary>
        public byte result;
        public int refreshTime;
        public int freeRefreshTime;
        public short len;
        public  int[] outTaskArray;
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
            refreshTime = cache.ReadInt();
            Debug.Log("refreshTime" + refreshTime);
            freeRefreshTime = cache.ReadInt();
            Debug.LogWarning("freeRefreshTime" + freeRefreshTime);
            len = cache.ReadShort();
            // A count of zero gives an empty array, and the read stops after the short.
            outTaskArray = new int[len];
            for (int i = 0;i< len; i++)
            {
                outTaskArray[i] = cache.ReadInt();
                Debug.Log("outTaskArray[i]" + outTaskArray[i]);
            }


        }
    }
    public OutSourcingUpdate_Read outSourcingUpdate_Read = new OutSourcingUpdate_Read();




    /// <summary>
    /// Dispatches one incoming task packet by command number. Each reader consumes its fields from
    /// the shared readCache, so the cache must be positioned at the start of this packet's body
    /// when this is called; an nCmd with no matching case reads nothing.
    /// </summary>
    public void  ReceiveTaskData(int nCmd)
    {

        switch (nCmd)
        {

			case (int)GAME_CMD.S_C_TASK_INFO:  //请求任务列表
               
                tasklist_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);


                break;
			case (int)GAME_CMD.S_C_TASK_RET: //任务完成


                // A fresh object per packet keeps a queued notice intact when the next one
                // arrives; reusing the old instance would rewrite data already waiting in
                // taskQueue.
                taskComplete_Read = new TaskComplete_Read();
                taskComplete_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);

                taskQueue.Enqueue(taskComplete_Read);





                break;
			case (int)GAME_CMD.S_C_TASK_REAWRD: //领取任务完成奖励


                taskRew_Read = new TaskRew_Read();
                taskRew_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                taskQueue.Enqueue(taskRew_Read);

                break;
			case (int)GAME_CMD.S_C_TASK_PROGRESS: //任务进度提示
                taskSchedule_Read = new TaskSchedule_Read();
                taskSchedule_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);

                taskQueue.Enqueue(taskSchedule_Read);
              
                break;
			case (int)GAME_CMD.S_C_TASK_NEW: //新任务通知（完成某个任务开启的新任务）
                newTask_Read = new  NewTask_Read();

                newTask_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                taskQueue.Enqueue(newTask_Read);


                break;

            // Matched by the literal 6 rather than a GAME_CMD name; the reply goes into the
            // long-lived taskBoxGet_Read instead of being queued.
            case 6://领取活跃度宝箱的结果
                taskBoxGet_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            // The outsourcing replies below are not queued either; callers read the latest values
            // from the reader fields.
            case (int)GAME_CMD.S_C_OUTTASK_LIST://外包任务信息返回
                taskOutSourcing_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;

            case (int)GAME_CMD.S_C_OUTTASK_RECEIVE://领取奖励结果
                outSourcingCom_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)GAME_CMD.S_C_OUTTASK_HANDLE://开始工作结果
                outSourcingStart_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)GAME_CMD.S_C_OUTTASK_REFRESH://刷新次数-外包任务
                outSourcingUpdate_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;

        }
    }

}

/// <summary>
/// One outsourced task entry: its id and a state widened from the byte read off the wire.
/// </summary>
public class OutSourcingType
{
    public int Id;
    public int state;
}
