/*
 * Plays a dialogue sequence. It closes the task panel, gathers every story row with the given id,
 * sorts them by step, loads the story panel if none is open, and shows the first line. After that,
 * each click (NextStory) advances curStep and redraws. Moving past the last step destroys the
 * panel. storySteps and curStep are the state these calls share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum StroyType
{
    BossStroy,      //完成老板任务后的剧情
}

/// <summary>
/// 剧情对话：按story表中同一storyid的各步顺序显示说话人、头像和对话，点击进入下一句
/// </summary>
public class UiStoryHandle : MonoBehaviour
{
    private GameObject m_StoryPanel;

    private List<BaseStoryTemplate> storySteps;
    private int curStep;

    /// <summary>
    /// 关闭任务界面后播放剧情
    /// </summary>
    public IEnumerator CloseTaskPanelAndShowStory(int storyId, StroyType type, BaseTaskTemplate taskTemplate)
    {
        MainScripts.GetAnchor.GetComponent<UITaskHandle>().CloseTaskPanel_Old();

        storySteps = new List<BaseStoryTemplate>();
        foreach (BaseStoryTemplate story in MainScripts.GetDataBase.story.Values)
        {
            if (story.m_storyid == storyId)
            {
                storySteps.Add(story);
            }
        }
        // Sorting by m_step sets the play order whatever order the table yields. For example, rows
        // with steps 3, 1, 2 play as 1, 2, 3.
        storySteps.Sort((a, b) => a.m_step.CompareTo(b.m_step));
        if (storySteps.Count == 0)
        {
            // When no rows match the id, the task panel is already closed and no story panel is
            // opened.
            yield break;
        }

        // A panel still open from an earlier story is reused rather than creating a second one.
        if (m_StoryPanel == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_StoryPanel, "Windows/Story/StoryPanel", MainScripts.GetAnchor.transform, true);
            }
            else
            {
                // The bundle coroutine must finish before InstanceObject is asked for the
                // StoryPanel instance.
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "StoryPanel", Resource_Type.Resource_Windows));
                m_StoryPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("StoryPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }
        }
        // Resetting to 0 makes a reused panel start again at the first line.
        curStep = 0;
        ShowStoryStep();
    }

    //显示当前这一句，m_side为0在左边，否则在右边
    void ShowStoryStep()
    {
        BaseStoryTemplate story = storySteps[curStep];
        Transform left = m_StoryPanel.transform.FindChild("left");
        Transform right = m_StoryPanel.transform.FindChild("right");
        // Exactly one side is visible: m_side 0 uses left, and any other value uses right.
        left.gameObject.SetActive(story.m_side == 0);
        right.gameObject.SetActive(story.m_side != 0);
        Transform side = story.m_side == 0 ? left : right;
        side.FindChild("head").GetComponent<UISprite>().spriteName = story.m_resource;
        side.FindChild("name").GetComponent<UILabel>().text = story.m_name;
        side.FindChild("talk").GetComponent<UILabel>().text = story.m_talk;
    }

    /// <summary>
    /// [UI事件]点击剧情面板，显示下一句，说完后关闭
    /// </summary>
    void NextStory()
    {
        curStep++;
        if (curStep < storySteps.Count)
        {
            ShowStoryStep();
        }
        else
        {
            CloseStoryPanel();
        }
    }

    void CloseStoryPanel()
    {
        // The null check and the reset to null mean a repeated close does nothing.
        if (m_StoryPanel != null)
        {
            LoadingResourceType.DestoryObject(m_StoryPanel);
            m_StoryPanel = null;
        }
    }
}
