/// <summary>
/// 一条任务的数据（任务列表协议里的一项）
/// </summary>
public class Task
{
    public int taskId;
    public TaskType taskType;
    public int schedule;        //进度
    public TaskState taskState;
    public short len;
    public int[] parameter;
}

/// <summary>
/// 任务状态 0:未达成 1：已达成 2：已领取
/// </summary>
public enum TaskState
{
    NORMAL = 0,
    WAIT = 0,
    ACCEPT = 0,
    COMPLETING = 0,
    COMPLETE = 1,
    FINISH = 2,
    TaskType_Archived = 2,
    CLOSE = 3,
}

/// <summary>
/// 任务类型 1：日常任务(活跃度) 2：剧情主线任务
/// </summary>
public enum TaskType
{
    EveryDayTask = 1,
    TASK = 2,
    STORY = 2,
    StoryQuest = 2,
    Daily = 2,
}

public static class TaskForm
{
    public const TaskType Story = TaskType.StoryQuest;
}
