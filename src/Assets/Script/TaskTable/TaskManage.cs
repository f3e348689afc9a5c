/*
 * Rebuilds the player's chapter and task table from the task-list message most recently read into
 * ClientSocketData.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家的任务数据
/// </summary>
public class TaskManage
{
    public int section;     //当前章节，0为新手引导
    public Dictionary<int, Task> taskList = new Dictionary<int, Task>();

    /// <summary>
    /// 用任务列表协议的数据重建任务列表
    /// </summary>
    public void LoadTaskList()
    {
        Task_Data.TaskList_Read read = ClientSocketData.taskData.tasklist_Read;
        section = read.section;
        taskList = new Dictionary<int, Task>();
        foreach (Task task in read.taskList)
        {
            // Indexer assignment is used instead of Add, so a repeated taskId keeps the last task
            // rather than throwing.
            taskList[task.taskId] = task;
        }
    }
}
