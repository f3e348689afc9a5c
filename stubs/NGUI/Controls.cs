// Stand-in for NGUI's controls (UIToggle, UIInput, UIProgressBar, UISlider, UIScrollBar, UIScrollView, UIDragScrollView, UIGrid, UIButtonScale, UICamera) and its EventDelegate lists.
using System.Collections.Generic;
using UnityEngine;

///<summary>a callback in a list that NGUI runs (a tween's onFinished, a control's onChange)</summary>
public class EventDelegate
{
    public delegate void Callback();

    internal Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public void Execute() { if (callback != null) callback(); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list) if (del.callback == callback) return del;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(del => del.callback == callback) > 0;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray()) del.Execute();
    }
}

public class UIToggle : MonoBehaviour
{
    public bool value;

    ///<summary>NGUI's older name of value</summary>
    public bool isChecked { get { return value; } set { this.value = value; } }

    ///<summary>a click flips it, as NGUI's does</summary>
    void OnClick() { if (enabled) value = !value; }
}

public class UIInput : MonoBehaviour
{
    ///<summary>where the text shows: the label in the input, as the prefab wires it</summary>
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mValue = "";

    ///<summary>the text typed; a change shows in the label and runs onChange</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value) return;
            mValue = value;
            if (label == null) label = GetComponentInChildren<UILabel>();
            if (label != null) label.text = value;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    ///<summary>the bar whose onChange is running</summary>
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public float alpha = 1f;
    ///<summary>this game's own: the value goes no higher (a scheme bar's share of what is left)</summary>
    public float MaxValue = 1f;

    [SerializeField] float mValue = 1f;

    ///<summary>0..1 (up to MaxValue); a change runs onChange</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp(value, 0f, MaxValue);
            if (mValue == v) return;
            mValue = v;
            if (current != null) return;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    ///<summary>runs when a drag's movement ends: the finger lifted (no momentum and no spring here)</summary>
    [System.NonSerialized] public OnDragNotification onMoveFinished;
    [SerializeField] UIProgressBar mVerticalScrollBar;

    ///<summary>the bar the prefab wires to the view; a blank prefab wires none, so a placeholder bar made on the view</summary>
    public UIProgressBar verticalScrollBar
    {
        get { if (mVerticalScrollBar == null) mVerticalScrollBar = GetComponent<UIScrollBar>(); return mVerticalScrollBar; }
        set { mVerticalScrollBar = value; }
    }

    Vector3 mStartPos;

    void Awake() { mStartPos = transform.localPosition; }

    ///<summary>back to where the view started</summary>
    public void ResetPosition() { transform.localPosition = mStartPos; }

    public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }

    ///<summary>a finger pressed on the view (true) or lifted (false): lifted, its movement is over</summary>
    public void Press(bool pressed) { if (!pressed && enabled && onMoveFinished != null) onMoveFinished(); }

    ///<summary>the finger moved by delta (NGUI reads it from UICamera.currentTouch), a pixel a panel unit here:
    /// the view moves with it, in y only (this game's lists are vertical)</summary>
    public void Drag(Vector2 delta) { if (enabled) MoveRelative(new Vector3(0f, delta.y, 0f)); }

    ///<summary>would move the view to the scroll bars' place and the bars to the view's; nothing here has bounds to measure</summary>
    public void UpdatePosition() { }

    public void UpdateScrollbars(bool recalculateBounds) { }
}

///<summary>on an object in a scroll view: a finger's press and drag on it go to the view</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    ///<summary>the view: the nearest on the way up, as NGUITools.FindInParents finds it</summary>
    void OnEnable()
    {
        for (Transform t = transform; t != null && scrollView == null; t = t.parent)
        {
            UIScrollView[] views = t.GetComponents<UIScrollView>();
            if (views.Length > 0) scrollView = views[0];
        }
    }

    void OnPress(bool pressed) { if (scrollView != null && enabled) scrollView.Press(pressed); }

    void OnDrag(Vector2 delta) { if (scrollView != null) scrollView.Drag(delta); }
}

public class UIGrid : MonoBehaviour { }

public class UIButtonScale : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
    ///<summary>what the pointer hit in this camera's last raycast (each frame, at the pointer)</summary>
    public static RaycastHit lastHit;

    void Update() { Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out lastHit); }

    ///<summary>no pointer here hovers over anything</summary>
    public static bool IsHighlighted(GameObject go) { return false; }
}
