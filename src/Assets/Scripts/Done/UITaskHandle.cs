/*
 * Shows the story-task window and the collapsible task list on the main view. OpenTask loads the
 * window once and caches it in taskPanelObj; in the editor it comes from resources, otherwise from
 * an asset bundle. UpdateTaskPanel then fills one taskItem slot per story task, sorted by id, and
 * LoadRewPanel sets up each slot's reward box. When a finished task id is passed in, reward
 * messages appear, and two seconds later a boss story may start. UIMainTaskHandle flips
 * isOpenTaskUi and runs a fade-in or fade-out coroutine on the main view's task list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UITaskHandle : MonoBehaviour
{

	/// <summary>
	/// Root of the loaded window, or null when not loaded. OpenTask loads it only while it is null,
	/// and CloseTaskPanel_Old destroys it and sets it back to null.
	/// </summary>
	public GameObject taskPanelObj;
	public GameObject taskPanel;

	/// <summary>
	/// Rebuilt by UpdateTaskPanel and CheckSectionZeroList. finishTaskHandle reads it two seconds
	/// after a rebuild, so it sees whichever rebuild ran last.
	/// </summary>
	private List<Task> storyTaskList;

	string[] CHINANUM = new string[]{ "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
	private int section;
	bool isOpenTaskUi = true;
	/// <summary>
	/// Row i holds slot i's off-screen start x and its resting x. Each row is 780 apart, e.g. slot
	/// 0 slides from -837.48 to -57.48.
	/// </summary>
	private float[,] movex = new float[,]{ { -837.48f, -57.48f }, { -649.4001f, 130.6f }, { -460f, 320f }, { -272f, 508f } };
	
	// Use this for initialization
	void Start ()
	{
	}

	public void OpenTaskBtn_Old(){
		StartCoroutine (OpenTask ());
	}
	
	public IEnumerator OpenTask ()
	{
		// The window is created only on first open; later calls reuse it and just refresh the
		// contents.
		if (taskPanelObj == null) {
			if (MainScripts.isEditor) {
				LoadingResourceType.GetResourceLoad (out taskPanelObj, "Windows/Task/TaskPanel", MainScripts.GetAnchor.transform, true);
			} else {
				// The yield makes the bundle finish downloading before InstanceObject tries to
				// create the window from it.
				yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "TaskPanel", Resource_Type.Resource_Windows));
				taskPanelObj = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("TaskPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
			}
		}
		taskPanel = taskPanelObj.transform.FindChild ("TaskPanel").gameObject;
		
		// -1 matches no task id, so no box effect, reward message or finish check runs.
		UpdateTaskPanel (-1);
	}

	public IEnumerator ShowNextSection ()
	{
		yield return StartCoroutine (OpenTask ());
		yield return new WaitForSeconds (0.5f);
		// The task list request goes out after the window is ready plus half a second.
		// UpdateNextTask is started without a yield, so this coroutine ends while the slots are
		// still sliding.
		ClientSocketData.taskData.taskList_Write.Send (ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		StartCoroutine (UpdateNextTask ());
	}
	
	public void TaskFinishHandle ()
	{
		if (taskPanel != null) {
			CloseTaskPanel_Old ();
		}
	}
	
	public void UpdateTaskPanel (int finishId = -1)
	{
		if (taskPanel == null) {
			return;
		}
		section = MainScripts.playDataManage.taskManage.section;
		Transform tasklist = taskPanel.transform.FindChild ("taskPanel/tasklist");
		
		Dictionary<int, Task> tasklistTemp = MainScripts.playDataManage.taskManage.taskList;
		storyTaskList = new List<Task> ();
		foreach (Task task in tasklistTemp.Values) {
			if (task.taskType == TaskType.STORY) {
				storyTaskList.Add (task);
			}
		}
		Task temp;
		// Bubble sort by ascending taskId, so slot order does not depend on dictionary order.
		// Example: ids [12,10,11]. The first pass swaps 12 with 10 and then with 11, giving
		// [10,11,12]; later passes find nothing to swap.
		for (int i = storyTaskList.Count; i > 0; i --) {
			for (int j = 0; j < i - 1; j ++) {
				if (storyTaskList [j].taskId > storyTaskList [j + 1].taskId) {
					temp = storyTaskList [j];
					storyTaskList [j] = storyTaskList [j + 1];
					storyTaskList [j + 1] = temp;
				}
			}
		}
		for (int i = 0; i < storyTaskList.Count; i++) {
			Task task = storyTaskList [i];
			// Slot names follow the sorted index, so the window needs a taskItem child for every
			// story task.
			Transform taskItem = tasklist.FindChild ("taskItem" + i);
			BaseTaskTemplate taskTemplate = MainScripts.GetDataBase.task [task.taskId];
			
			taskItem.FindChild ("icon").GetComponent<UISprite> ().spriteName = taskTemplate.m_taskicon;
			
			taskItem.FindChild ("target/target").GetComponent<UILabel> ().text = "目标：" + taskTemplate.m_targetdes;
			taskItem.FindChild ("schedule/schedule").GetComponent<UILabel> ().text = "进度：" + CommonFunction.ResourceToStr (task.schedule) + "/" + CommonFunction.ResourceToStr (taskTemplate.m_parameter);
			taskItem.FindChild ("frame").GetComponent<UISprite> ().spriteName = "frame" + taskTemplate.m_grade;
			Transform finish = taskItem.FindChild ("finish");
			// The finish marker is hidden only while the task is COMPLETING and is shown for every
			// other state.
			if (task.taskState == TaskState.COMPLETING) {
				finish.gameObject.SetActive (false);
			} else {
				finish.gameObject.SetActive (true);
			}
			Transform rewPanel = taskItem.FindChild ("rew");
			
			// The slot index doubles as the box number used for the box sprite names.
			LoadRewPanel (rewPanel, taskTemplate, task, i);
			
			if (task.taskId == finishId) {
				StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().LoadEffect ("Effect/Object/", "effect1040_01", rewPanel.FindChild ("box/OpenEffect"), true, true));
			}
		}
		// The chapter title uses the section value read at the top of this method.
		taskPanel.transform.FindChild ("label/title2").GetComponent<UILabel> ().text = "第" + section + "章";
		if (finishId > -1) {
			ShowRewWind (finishId);
			StartCoroutine (finishTaskHandle (finishId));
		}
	}

	void ShowRewWind (int taskID)
	{
		// Each reward type that is greater than zero posts its own message, in the order cash,
		// experience, diamonds. Diamonds appear here but get no slot in LoadRewPanel.
		string rewMsg = "";
		BaseTaskTemplate taskTemplate = MainScripts.GetDataBase.task [taskID];
		if (taskTemplate.m_rewardcash > 0) {
			rewMsg = "资金+" + CommonFunction.ResourceToStr (taskTemplate.m_rewardcash);
			MainScripts.GetAnchor.GetComponent<NewsHandle> ().PlayWindWorlds (rewMsg);
		}
		if (taskTemplate.m_rewardexp > 0) {
			rewMsg = "经验+" + CommonFunction.ResourceToStr (taskTemplate.m_rewardexp);
			MainScripts.GetAnchor.GetComponent<NewsHandle> ().PlayWindWorlds (rewMsg);
		}
		if (taskTemplate.m_rewarddiamond > 0) {
			rewMsg = "钻石+" + CommonFunction.ResourceToStr (taskTemplate.m_rewarddiamond);
			MainScripts.GetAnchor.GetComponent<NewsHandle> ().PlayWindWorlds (rewMsg);
		}
	}
	
	IEnumerator finishTaskHandle (int finishId)
	{
		// The two-second wait lets the reward messages and the box effect play before any story
		// starts.
		yield return new WaitForSeconds (2f);
		BaseTaskTemplate taskTemplate = MainScripts.GetDataBase.task [finishId];
		// A grade 4 task with a nonzero story id hands off to the boss story. Any other task only
		// checks whether every story task in the list is FINISH.
		if (taskTemplate.m_grade == 4 && taskTemplate.m_storyid != 0) {
			StartCoroutine (MainScripts.GetAnchor.GetComponent<UiStoryHandle> ().CloseTaskPanelAndShowStory (taskTemplate.m_storyid, StroyType.BossStroy, taskTemplate));
		} else {
			bool isFinishSection = true;
			for (int i = 0; i < storyTaskList.Count; i++) {
				if (storyTaskList [i].taskState != TaskState.FINISH) {
					isFinishSection = false;
					break;
				}
			}
			if (isFinishSection) {
			}
		}
	}
	
	public void LoadRewPanel (Transform RewPanel, BaseTaskTemplate taskTemplate, Task task, int flag)
	{
		// Reward slots are packed in order. If there is no cash reward, experience goes into
		// rewItem0 instead of rewItem1.
		int rewItemNum = 0;
		if (taskTemplate.m_rewardcash > 0) {
			Transform rewItemCash = RewPanel.FindChild ("rewItem" + rewItemNum);
			rewItemCash.FindChild ("num").GetComponent<UILabel> ().text = taskTemplate.m_rewardcash.ToString ();
			rewItemCash.FindChild ("icon").GetComponent<UISprite> ().spriteName = "icon_0";
			rewItemNum++;
		}
		if (taskTemplate.m_rewardexp > 0) {
			Transform rewItemExp = RewPanel.FindChild ("rewItem" + rewItemNum);
			rewItemExp.FindChild ("num").GetComponent<UILabel> ().text = taskTemplate.m_rewardexp.ToString ();
			rewItemExp.FindChild ("icon").GetComponent<UISprite> ().spriteName = "icon_3";
			rewItemNum++;
		}
		Transform box = RewPanel.FindChild ("box");
		TweenRotation tp = box.FindChild ("box").GetComponent<TweenRotation> ();
		// FINISH shows the open box, e.g. flag 2 gives "box3_open", and stops the circle and the
		// rotation. COMPLETE shows the closed box with a circle effect and rotation, so the reward
		// can be claimed. Any other state hides the box.
		if (task.taskState == TaskState.FINISH) {
			box.gameObject.SetActive (true);
			box.FindChild ("box").GetComponent<UISprite> ().spriteName = "box" + (flag + 1) + "_open";
			box.FindChild ("Circle").gameObject.SetActive (false);
			tp.enabled = false;
		} else if (task.taskState == TaskState.COMPLETE) {
			box.gameObject.SetActive (true);
			box.FindChild ("box").GetComponent<UISprite> ().spriteName = "box" + (flag + 1);
			StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().LoadEffect ("Effect/Object/", "effect1040_02", box.FindChild ("Circle"), false, true));
			tp.enabled = true;
		} else {
			box.gameObject.SetActive (false);
		}
		// Stores the task id on the box button.
		box.FindChild ("box").GetComponent<UIGameButtonMessage> ().index = task.taskId;
		
	}
	
	public void CloseTaskPanel_Old ()
	{
		if (taskPanelObj != null) {
			LoadingResourceType.DestoryObject (taskPanelObj);
			taskPanelObj = null;
		}
	}
	
	public void Click_Rew (int taskId)
	{
		// The id is written into the request every time, but the request is sent only for a
		// COMPLETE task. A taskId that is not in the dictionary throws KeyNotFoundException.
		ClientSocketData.taskData.taskRew_Write.taskId = taskId;
		Debug.Log ("taskId" + taskId);
		Task task = MainScripts.playDataManage.taskManage.taskList [taskId];
		if (task.taskState == TaskState.COMPLETE) {
			ClientSocketData.taskData.taskRew_Write.Send (ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		}
	}
	
	/// <summary>
	/// Acts only in section 0. It sends the task list request only when every story task is FINISH,
	/// which includes the case with no story tasks at all.
	/// </summary>
	public void CheckSectionZeroList ()
	{
		if (MainScripts.playDataManage.taskManage.section != 0) {
			return;
		}
		Dictionary<int, Task> tasklistTemp = MainScripts.playDataManage.taskManage.taskList;
		storyTaskList = new List<Task> ();
		foreach (Task task in tasklistTemp.Values) {
			if (task.taskType == TaskType.STORY) {
				storyTaskList.Add (task);
			}
		}
		foreach (Task task in storyTaskList) {
			if (task.taskState != TaskState.FINISH) {
				return;
			}
		}
		ClientSocketData.taskData.taskList_Write.Send (ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	IEnumerator UpdateNextTask ()
	{
		Transform tasklist = taskPanel.transform.FindChild ("taskPanel/tasklist");
		// Plays each slot's position tween forward, from slot 3 down to 0, 0.15 s apart, to move
		// the slots out of view.
		for (int i = 3; i >= 0; i--) {
			TweenPosition tp = tasklist.FindChild ("taskItem" + i).GetComponent<TweenPosition> ();
			tp.duration = 0.6f;
			tp.Play (true);
			yield return new WaitForSeconds (0.15f);
		}
		// The contents are refilled while the slots are out of view, so the new tasks appear on
		// the way back in.
		UpdateTaskPanel (-1);
		yield return new WaitForSeconds (0.5f);
		for (int i = 3; i >= 0; i--) {
			Transform item = tasklist.FindChild ("taskItem" + i);
			// Each slot is snapped to its resting x and the tween is reset. The tween then runs
			// from the off-screen x back to the resting x, with slots 0.2 s apart.
			item.localPosition = new Vector3 (movex [i, 1], 0f, 0f);
			TweenPosition tp = tasklist.FindChild ("taskItem" + i).GetComponent<TweenPosition> ();
			tp.ResetToBeginning ();
			tp.from = new Vector3 (movex [i, 0], 0f, 0f);
			tp.to = new Vector3 (movex [i, 1], 0f, 0f);
			tp.duration = 0.6f;
			tp.Play (true);
			yield return new WaitForSeconds (0.2f);
		}
	}

	public void UiMainTaskBtn ()
	{
		// Flips the current open state.
		UIMainTaskHandle (!isOpenTaskUi);
	}
	
	public void UIMainTaskHandle (bool isOpen)
	{
		Transform mainPane = MainScripts.GetAnchor.GetComponent<MainViewHandle> ().m_mainPane.transform;
		Transform uiTask = mainPane.FindChild ("Left-Btns/Task");
		Transform taskList = uiTask.FindChild ("targetListPanel/taskList");
		if (isOpen) {
			isOpenTaskUi = true;
			StartCoroutine (OpenMainTask (uiTask, taskList));
			uiTask.FindChild ("button/Arrows/Background").GetComponent<UISprite> ().spriteName = "z_button_task_display_";
		} else {
			isOpenTaskUi = false;
			StartCoroutine (HideMainTask (uiTask, taskList));
			uiTask.FindChild ("button/Arrows/Background").GetComponent<UISprite> ().spriteName = "z_button_task_Hide_";
		}
	}
	
	IEnumerator OpenMainTask (Transform uiTask, Transform taskList)
	{
		// The arrow collider stays off for the whole animation, about 0.2 s plus 4 × 0.1 s, so
		// repeated clicks cannot overlap the tweens.
		uiTask.FindChild ("button/Arrows").GetComponent<BoxCollider> ().enabled = false;
		for (int i = 0; i < 4; ++i) {
			// The targets start invisible at full scale so that they can fade in one at a time
			// after the background.
			taskList.FindChild ("target" + i).GetComponent<UISprite> ().alpha = 0;
			taskList.FindChild ("target" + i).localScale = Vector3.one;
		}
		Transform bg = taskList.FindChild ("bg");	
		bg.GetComponent<UISprite> ().alpha = 0;
		TweenAlpha.Begin (bg.gameObject, 0.5f, 1);
		
		StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().LoadEffect ("Effect/Object/", "effect1051", uiTask.FindChild ("effect1051"), true, true));
		yield return new WaitForSeconds (0.2f);
		for (int i = 0; i < 4; ++i) {
			Transform ta = taskList.FindChild ("target" + i);	
			TweenAlpha.Begin (ta.gameObject, 0.3f, 1);
			yield return new WaitForSeconds (0.1f);
			
		}
		uiTask.FindChild ("button/Arrows").GetComponent<BoxCollider> ().enabled = true;
	}
	
	
	IEnumerator HideMainTask (Transform uiTask, Transform taskList)
	{
		uiTask.FindChild ("button/Arrows").GetComponent<BoxCollider> ().enabled = false;
		Transform bg = taskList.FindChild ("bg");	
		TweenAlpha.Begin (bg.gameObject, 0.5f, 0);
		// Unlike opening, all four targets fade out together with no stagger. The collider comes
		// back after 0.2 s.
		for (int i = 3; i >= 0; --i) {
			TweenAlpha ta = taskList.FindChild ("target" + i).GetComponent<TweenAlpha> ();	
			TweenAlpha.Begin (ta.gameObject, 0.2f, 0);
		}
		yield return new WaitForSeconds (0.2f);
		uiTask.FindChild ("button/Arrows").GetComponent<BoxCollider> ().enabled = true;
	}
	
	IEnumerator PlayUpdateShowMainTask (Transform uiTask, Transform taskList)
	{
		Transform bg = taskList.FindChild ("bg");
		// The background grows in height from zero. Each target then scales and fades in, and a
		// self-destroying effect is placed at its position. Every iteration waits on the effect
		// bundle download before creating the effect.
		bg.localScale = new Vector3 (1, 0, 1);
		TweenScale.Begin (bg.gameObject, 0.5f, Vector3.one);
		
		for (int i = 0; i < 4; ++i) {
			taskList.FindChild ("target" + i).localScale = Vector3.zero;
			taskList.FindChild ("target" + i).GetComponent<UISprite> ().alpha = 0;
		}
		for (int i = 0; i < 4; ++i) {
			Transform ta = taskList.FindChild ("target" + i);	
			TweenScale.Begin (ta.gameObject, 0.1f, Vector3.one);
			TweenAlpha.Begin (ta.gameObject, 0.1f, 1);
			yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle ("Effect/Object/", "effect1052", Resource_Type.Resource_Effect));
			GameObject Effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("effect1052", taskList, Resource_Type.Resource_Effect, true);
			Effect.transform.position = ta.position;
			Effect.GetComponent<EffectHandle> ().Auto_Destroy = true;
			yield return new WaitForSeconds (0.1f);
			
		}
	}
	
	IEnumerator UpdateHideMainTask (Transform uiTask, Transform taskList)
	{
		
		Transform bg = taskList.FindChild ("bg");
		// The reverse of the show animation: the background collapses to zero height while the
		// targets shrink to nothing from 3 down to 0, 0.05 s apart.
		bg.localScale = new Vector3 (1, 1, 1);
		TweenScale.Begin (bg.gameObject, 0.5f, new Vector3 (1, 0, 1));
		
		for (int i = 3; i >= 0; --i) {
			Transform ta = taskList.FindChild ("target" + i);
			TweenScale.Begin (ta.gameObject, 0.1f, Vector3.zero);
			yield return new WaitForSeconds (0.05f);
		}
	}

}
