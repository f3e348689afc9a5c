/*
 * Handles four task replies. Each handler dequeues one object from Task_Data's shared queue and
 * casts it to the type it expects, so handlers have to run in the order the replies were queued. A
 * wrong order throws InvalidCastException, and an empty queue throws InvalidOperationException.
 * Each handler then changes the Task stored under the reply's id in taskManage.taskList and
 * refreshes the views for that task's type: the activity view for daily tasks, or the task panels
 * and main-view buttons for other types.
 */
using UnityEngine;

/// <summary>
/// 任务协议返回的处理：更新任务数据，再刷新任务、活跃度、引导和主界面
/// Task_Data收到的消息按顺序放在taskQueue里，每条消息取一次
/// </summary>
public class TaskDataHandle : MonoBehaviour
{
    /// <summary>
    /// 任务达成
    /// </summary>
    public void TaskCompleteHandle()
    {
        Task_Data.TaskComplete_Read read = (Task_Data.TaskComplete_Read)ClientSocketData.taskData.taskQueue.Dequeue();
        TaskManage taskManage = MainScripts.playDataManage.taskManage;
        // The dictionary indexer throws KeyNotFoundException when the id is not yet in taskList.
        Task task = taskManage.taskList[read.taskId];
        task.taskState = TaskState.COMPLETE;
        // Daily tasks return right after the activity refresh, so the guide check below runs only
        // for other types.
        if (task.taskType == TaskType.EveryDayTask)
        {
            MainScripts.GetAnchor.GetComponent<UIActiveHandle>().UpdateActiveGet();
            return;
        }

        UITaskNewHandle taskNewHandle = MainScripts.GetAnchor.GetComponent<UITaskNewHandle>();
        taskNewHandle.UpdateTaskFinishMes();
        if (taskNewHandle.m_taskPanel != null)
        {
            taskNewHandle.AccapeTaskHandle(task.taskId);
        }
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateAllShowBotton();
        //新手引导中，达成任务后播放该任务的引导
        if (taskManage.section == 0)
        {
            MainScripts.GetAnchor.GetComponent<UIGuideHandle>().CheckShowGuideInTask(task.taskId);
        }
    }

    /// <summary>
    /// 领取任务奖励的结果
    /// </summary>
    public void TaskFinishHandle()
    {
        Task_Data.TaskRew_Read read = (Task_Data.TaskRew_Read)ClientSocketData.taskData.taskQueue.Dequeue();
        // On a non-zero result the task keeps its state, and only a message is shown.
        if (read.result != 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("领取任务奖励失败");
            return;
        }
        Task task = MainScripts.playDataManage.taskManage.taskList[read.taskId];
        task.taskState = TaskState.FINISH;
        if (task.taskType == TaskType.EveryDayTask)
        {
            MainScripts.GetAnchor.GetComponent<UIActiveHandle>().FinishHandle(task);
            return;
        }

        MainScripts.GetAnchor.GetComponent<UITaskNewHandle>().FinishTaskHandle(task.taskId);
        MainScripts.GetAnchor.GetComponent<UITaskHandle>().UpdateTaskPanel(task.taskId);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateAllShowBotton();
        //新手引导的任务都领取后请求下一章的任务
        MainScripts.GetAnchor.GetComponent<UITaskHandle>().CheckSectionZeroList();
    }

    /// <summary>
    /// 任务进度变化
    /// </summary>
    public void TaskScheduleHandle()
    {
        Task_Data.TaskSchedule_Read read = (Task_Data.TaskSchedule_Read)ClientSocketData.taskData.taskQueue.Dequeue();
        Task task = MainScripts.playDataManage.taskManage.taskList[read.taskId];
        // Only schedule changes; taskState stays as it was.
        task.schedule = read.schedule;

        UITaskNewHandle taskNewHandle = MainScripts.GetAnchor.GetComponent<UITaskNewHandle>();
        // TaskType 2 has several names, so StoryQuest equals TASK, STORY and Daily: any type-2
        // task refreshes the open panel, and a daily task (1) does not.
        if (task.taskType == TaskType.StoryQuest && taskNewHandle.m_taskPanel != null)
        {
            taskNewHandle.AccapeTaskHandle(task.taskId);
        }
    }

    /// <summary>
    /// 新任务（完成某个任务开启的新任务）
    /// </summary>
    public void NewTaskHandle()
    {
        Task_Data.NewTask_Read read = (Task_Data.NewTask_Read)ClientSocketData.taskData.taskQueue.Dequeue();
        TaskManage taskManage = MainScripts.playDataManage.taskManage;
        Task task = new Task();
        task.taskId = read.taskId;
        task.taskType = (TaskType)read.type;
        task.schedule = read.schedule;
        task.taskState = (TaskState)read.state;
        // parameter is set to an empty array rather than left null; len keeps its default of 0.
        task.parameter = new int[0];

        //新手引导之后同类型只保留当前任务，已领取的旧任务去掉
        if (taskManage.section != 0)
        {
            // Looping over a copy of the values lets Remove run without breaking the dictionary's
            // enumerator. For example, in section 1 with finished type-2 tasks 101 and 102 and an
            // open task 103, a new type-2 task removes 101 and 102 and keeps 103.
            foreach (Task oldTask in new System.Collections.Generic.List<Task>(taskManage.taskList.Values))
            {
                if (oldTask.taskType == task.taskType && oldTask.taskState == TaskState.FINISH)
                {
                    taskManage.taskList.Remove(oldTask.taskId);
                }
            }
        }
        // Indexer assignment adds or replaces, so a repeated id overwrites the old task instead of
        // throwing.
        taskManage.taskList[task.taskId] = task;

        if (task.taskType == TaskType.EveryDayTask)
        {
            MainScripts.GetAnchor.GetComponent<UIActiveHandle>().UpdateActiveGet();
            return;
        }
        UITaskNewHandle taskNewHandle = MainScripts.GetAnchor.GetComponent<UITaskNewHandle>();
        taskNewHandle.UpdateTaskIcon();
        if (taskNewHandle.m_taskPanel != null)
        {
            taskNewHandle.AccapeTaskHandle(task.taskId);
        }
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateAllShowBotton();
    }
}
