using UnityEngine;

/// <summary>
/// Very simple script that will notify the specified target object of the UICamera's events.
/// </summary>

public class UIGameButtonMessage : MonoBehaviour
{
	/// <summary>
	/// Shared by every instance, so a click on any button within ClickTime seconds of the last
	/// accepted click on any button is ignored; with the default 0.3, clicks at 5.0 s and 5.2 s
	/// fire only once.
	/// </summary>
	static public float CurClickTime;
	public static float ClickTime = .3f;

	public enum Trigger
	{
		OnClick,
		OnClickDown,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
		OnContinuousClick,
	}


	public bool isPassTransform;
	/// <summary>
	/// Target object that will be notified of the events.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// Name of the function that will be called on the target.
	/// </summary>

	public string functionName;

	/// <summary>
	/// Event that will trigger the function call.
	/// </summary>

	public Trigger trigger = Trigger.OnClick;

	/// <summary>
	/// Whether all children will also receive the message. If so, you will want to add colliders to your children as well.
	/// </summary>

	public bool includeChildren = false;

	/// <summary>
	/// Optional parameter to pass into the message.
	/// </summary>

	public int index = 0;

	float mLastClick = 0f;
	bool mStarted = false;
	bool mHighlighted = false;

	void Start () 
	{
		mStarted = true; 

		if (target == null)
		{
			target = MainScripts.GetAnchor;
		}
	}//Start.


	float mReleaseTime;
	float mPressTime;
	bool mIsPress;

	bool mMouseButton0;

	void Update()
	{
		// Held for over 0.3 s, an OnPress button sends once, then stays silent until pressed
		// again.
		if (mIsPress && mMouseButton0) {
			mPressTime += Time.deltaTime;
			if (mPressTime > .3f) {
				mPressTime = 0f;
				if(trigger != Trigger.OnClick)
					Send();
				Debug.Log ("fuck" + mPressTime);
				mIsPress = false;
				return;
			}
		}

		if (Input.GetMouseButton(0))
		{
			mMouseButton0 = true;
		}
		if (Input.GetMouseButtonUp(0))
		{
			mMouseButton0 = false;
			mPressTime = 0f;
			mIsPress = false;
		}
	}

	void OnInit()
	{
		Debug.LogError ("OnInit");
	}

	void OnEnable () { if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject)); }


	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if ((isOver && trigger == Trigger.OnMouseOver) ||
				(!isOver && trigger == Trigger.OnMouseOut))
			{
				Send();
			}
			mHighlighted = isOver;
		}
	}

	/// <summary>
	/// Static, so only one OnContinuousClick button holds the press at a time; isPressCur ensures
	/// only the instance that took it releases it.
	/// </summary>
	static public bool isPressNow = false;
	float clickPreeTime = 0f;
	bool isPressCur = false;
	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if (isPressed) {
				clickPreeTime = Time.time;
			}

			if (isPressed && trigger == Trigger.OnClickDown)
			{
				Send();
				mIsPress = false;
				mPressTime = 0f;
			}

			if (isPressed && trigger == Trigger.OnPress)
			{
				mIsPress = true;
				mPressTime = 0f;
			}
			if (!isPressed && trigger == Trigger.OnRelease)
			{
				Send();
				mIsPress = false;
				mPressTime = 0f;
			}

			if (isPressed && trigger == Trigger.OnContinuousClick && !isPressNow) {
				isPressNow = true;
				isPressCur = true;
			}

			if (!isPressed && trigger == Trigger.OnContinuousClick && isPressNow && isPressCur) {
				isPressNow = false;
				isPressCur = false;
			}
		}
	}

	/// <summary>
	/// With the default ClickTime, a press held longer than 0.5 s before release is not treated as
	/// a click.
	/// </summary>
	void OnClick ()
	{
		//滑动UI 不触发点击事件
		if (Time.time - clickPreeTime > ClickTime + .2f)
			return;
		
		if (enabled)
		{
			if (Time.time-CurClickTime <ClickTime) {
				Debug.LogWarning ("Time.time - CurClickTime : " + (Time.time - CurClickTime)+ " ClickTime : "+ ClickTime+"CurClickTime:"+CurClickTime+"Time.time:"+Time.time);
				return;
			}
				
			MainScripts.GetAnchor.GetComponent<UIGuideHandle>().WaitGuideButtonClick(gameObject.name);
			CurClickTime = Time.time;  

			float time = Time.realtimeSinceStartup;
			// Real time is used, so the 0.2 s double-click window ignores Time.timeScale.
			if (mLastClick + 0.2f > time)
			{
				if (trigger == Trigger.OnDoubleClick)
				{
					Send();

				}
			}
			else if (trigger == Trigger.OnClick)
			{
				MainScripts.musicManage.PlaySingleMusic("music1003");
				Send ();
			}else if (trigger == Trigger.OnContinuousClick && !isPressNow) {
				Send ();
			}
			// Recorded even when nothing was sent.
			mLastClick = time;
		}
	}


	/// <summary>
	/// Notify the specified object of the selection.
	/// </summary>

	public void Send ()
	{
			

		if (!gameObject.activeSelf || string.IsNullOrEmpty(functionName))
		{
			Debug.Log ("!gameObject.active || string.IsNullOrEmpty(functionName)");
			return;
		}
		if (target == null) 
		{
			target = gameObject;
		}
		if (includeChildren)
		{
			// The result includes the target's own transform, so the target is notified too.
			Transform[] childTrans = target.GetComponentsInChildren<Transform>();
			for (int i=0,imax = childTrans.Length; i < imax; ++i)
			{
				Transform t = childTrans[i];
				t.gameObject.SendMessage(functionName, index, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (!isPassTransform)
		{
			target.SendMessage (functionName, index, SendMessageOptions.DontRequireReceiver);
		}else
		{
			// The sender's GameObject is passed instead of index.
			target.SendMessage (functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
