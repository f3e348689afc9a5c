/*
 * Turns horizontal mouse drags into page flips of a clipped panel whose content object slides left
 * and right. Page n, counting from 1, rests with the content at x = -(n-1) * m_nPageLength and the
 * clip x at the saved base plus (n-1) * m_nPageLength, so the visible window follows the content.
 * Update runs a state machine NONE → CLICK → DRAG → MOUSEUP → GLIDE. The glide helpers then step
 * the content by m_nMoveSpeed each frame until a page is reached, snap it exactly and return to
 * NONE. Only three frame objects exist, named with a prefix plus 0–2. As pages advance, the frame
 * that left view is moved ahead, m_nMoveIndex tracks their order, and only the current frame keeps
 * its colliders on. Page changes are reported to the Anchor object by SendMessage.
 */
using UnityEngine;

public class UIMovePage : MonoBehaviour {

	/// <summary>
	/// Selects one of the three setups in Start. Any other value leaves the inspector values in
	/// place.
	/// </summary>
	public int m_nPanelIndex = 0;
	public UIPanel m_Panel;
	public GameObject m_GameObj;
	public float m_nPageLength = 360f;
	public float m_nMoveSpeed = 16f;

	/// <summary>
	/// One-based index of the page in view, kept between 1 and m_nPageCount by the glide helpers.
	/// </summary>
	public int m_nCurrentPanel = 1;
	/// <summary>
	/// Must be set from outside. With 1 or fewer pages, Update does nothing.
	/// </summary>
	public int m_nPageCount = 0;
	public string m_strMoveObjName = "";

	private Vector3 m_nLastMousePos;
	private Vector3 m_nStartPos;
	/// <summary>
	/// Signed drag distance from press to release. A negative value means the pointer moved left,
	/// which leads to the next page.
	/// </summary>
	private float m_nMoveLength = 0f;
	private float m_nStartTime = 0f;
	private bool m_nFastMove = false; 

	/// <summary>
	/// Ring of frame suffixes ordered left to right. Element 0 is the frame behind the current page
	/// and element 2 the one ahead, and every element shifts by one on each recycle.
	/// </summary>
	public int[] m_nMoveIndex = new int[]{0,1,2};

	public GameObject target;

	public string functionName1;
	public string functionName2;
	public float m_nBoundary = 100;
	/// <summary>
	/// Suffix of the frame shown for the current page, wrapping through 0–2.
	/// </summary>
	public int m_nCurrentGameObject;
	
	private MOVE_STATE m_MoveState = MOVE_STATE.NONE;

	void Start () {
		target = GameObject.Find ("Anchor");

		if (m_nPanelIndex == 0) {
			m_GameObj = GameObject.Find ("ChannelPanel_AllFrame");
			m_Panel = m_GameObj.GetComponent<UIPanel>();
			m_nPageLength = 220;
			m_nMoveSpeed = 32f;
			m_nBoundary = 120f;
			functionName2 = "ShowChannelPage";
			m_strMoveObjName = "ChannelPanel_Frame";
		}

		if (m_nPanelIndex == 1) {
			m_GameObj = GameObject.Find("ChannelPanel_AllFrame");
			m_Panel = m_GameObj.GetComponent<UIPanel>();
			m_nPageLength = 650;
			m_nMoveSpeed = 32f;
			m_nBoundary = 120f;
			functionName2 = "ShowChannelPage2";
			m_strMoveObjName = "ChannelPanel_Frame";

		}

		if (m_nPanelIndex == 2) {
			m_GameObj = GameObject.Find("GamePanel_AllFrame");
			m_Panel = m_GameObj.GetComponent<UIPanel>();
			m_nPageLength = 650;
			m_nMoveSpeed = 32f;
			m_nBoundary = 120f;
			functionName2 = "ShowGamePage3";
			m_strMoveObjName = "GamePanel_Frame";
		}

		// Needs m_strMoveObjName, which the setup branches above assign, so it must come after
		// them.
		ConcelBoxCollider(m_nCurrentGameObject);
		// Base clip region, captured once. Every snap and Initialize rebuilds the clip from it
		// plus a page offset.
		panelClipRange = m_Panel.baseClipRegion;


	}

	/// <summary>
	/// Reports only the automatic glide. A drag in progress returns false.
	/// </summary>
	public bool IsMoving()
	{
		if (m_MoveState == MOVE_STATE.GLIDE)
		{
			return true;
		}

		return false;
	}

	private Vector4 panelClipRange;

	void Update () {

		if (m_nPageCount <= 1) { 
			return;
		}


        switch (m_MoveState)
        {
            case MOVE_STATE.NONE:
                {
                    // A press starts tracking only on a collider tagged Move or Drag, so clicks
                    // anywhere else never move the panel.
                    if (Input.GetMouseButtonDown(0) && UICamera.lastHit.transform != null)
                    {
                        if (UICamera.lastHit.transform.tag == "Move" || UICamera.lastHit.transform.tag == "Drag")
                        {
                            m_MoveState = MOVE_STATE.CLICK;
                        }
                    }
                    break;
                }
            case MOVE_STATE.CLICK:
                {
                    // These values are rewritten on every frame spent in CLICK. The button must
                    // still be held for the state to become DRAG.
                    m_nLastMousePos = Input.mousePosition;
                    m_nStartPos = Input.mousePosition;
                    m_nStartTime = Time.realtimeSinceStartup;

                    if (Input.GetMouseButton(0))
                    {
                        m_MoveState = MOVE_STATE.DRAG;
                    }


                    break;
                }
            case MOVE_STATE.DRAG:
                {
                    if (Input.GetMouseButtonUp(0))
                    {
                        m_MoveState = MOVE_STATE.MOUSEUP;
                    }

                    // Leaving the tagged colliders ends the drag as if the button were released.
                    // This frame's movement is still applied below.
                    if (UICamera.lastHit.transform == null || (UICamera.lastHit.transform.tag != "Move" && UICamera.lastHit.transform.tag != "Drag"))
                    {
                        m_MoveState = MOVE_STATE.MOUSEUP;
                    }


                    Vector3 nMoveNow = Input.mousePosition;
                    float nDis = nMoveNow.x - m_nLastMousePos.x;

                    // Moves under 10 pixels are skipped without updating the last position, so
                    // slow drags accumulate. At 4 pixels a frame, the content jumps 12 on the
                    // third frame.
                    if (Mathf.Abs(nDis) < 10.0)
                    {
                        break;
                    }

                    m_GameObj.transform.localPosition += new Vector3(nDis, 0f, 0f);
                    // Shifting the clip opposite to the content keeps the visible window still
                    // while the content slides.
                    m_Panel.clipRange += new Vector4(-nDis, 0f, 0f, 0f);

                    m_nLastMousePos = Input.mousePosition;

                    break;
                }
            case MOVE_STATE.GLIDE:
                {

                    // A flick of more than 15 pixels turns the page, and a shorter one slides back
                    // to the current page.
                    if (m_nFastMove)
                    {
                        if (m_nMoveLength > 15f)
                        {
                            DisposeRight();
                        }
                        else if (m_nMoveLength < -15f)
                        {
                            DisposeLeft();
                        }
                        else
                        {
                            if (m_nMoveLength > 0f)
                            {
                                DisposeGlid(1);
                            }
                            else
                            {
                                DisposeGlid(0);
                            }
                        }
                    }
                    else
                    {
                        // A slow drag must reach m_nBoundary, which is 120 in every setup in
                        // Start, to turn the page. Shorter drags slide back, and a zero drag goes
                        // straight to NONE.
                        if (m_nMoveLength <= -m_nBoundary)
                        {
                            DisposeLeft();
                        }
                        else if (m_nMoveLength < 0f && m_nMoveLength > -m_nBoundary)
                        {
                            DisposeGlid(0);
                        }
                        else if (m_nMoveLength > 0f && m_nMoveLength < m_nBoundary)
                        {
                            DisposeGlid(1);
                        }
                        else if (m_nMoveLength >= m_nBoundary)
                        {
                            DisposeRight();
                        }
                        else
                        {
                            m_MoveState = MOVE_STATE.NONE;
                        }
                    }



                    break;
                }
            case MOVE_STATE.MOUSEUP:
                {
                    m_nFastMove = false;


                    m_nMoveLength = Input.mousePosition.x - m_nStartPos.x;

                    float m_nEndTime = Time.realtimeSinceStartup;

                    // A release within 0.2 seconds of the press, with more than 5 pixels of
                    // movement, counts as a flick. A flick needs only 15 pixels to turn a page
                    // instead of m_nBoundary.
                    if ((m_nStartTime + 0.2f) > m_nEndTime && Mathf.Abs(m_nMoveLength) > 5f)
                    {
                        m_nFastMove = true;
                    }


                    m_MoveState = MOVE_STATE.GLIDE;




                    break;
                }

        }

	}


	/// <summary>
	/// flag 0 is used after a leftward drag: the content sits left of its rest spot and is stepped
	/// right. flag 1 steps it left. The check comes before the step, so the content can pass the
	/// rest spot by up to one step for a frame before the final snap. From -50 with speed 32, it
	/// goes to -18, then 14, then snaps to 0.
	/// </summary>
	private void DisposeGlid(int flag)
	{

		float nPos = m_GameObj.transform.localPosition.x;
		
		if (flag == 0)
		{
			if (nPos + (m_nCurrentPanel-1) * m_nPageLength < 0f)
			{
				m_GameObj.transform.localPosition += new Vector3(m_nMoveSpeed, 0f, 0f);
				m_Panel.clipRange += new Vector4(-m_nMoveSpeed, 0f, 0f, 0f);
				return;
			}
		}
		else
		{
			if (nPos + (m_nCurrentPanel-1) * m_nPageLength > 0f)
			{
				m_GameObj.transform.localPosition += new Vector3(-m_nMoveSpeed, 0f, 0f);
				m_Panel.clipRange += new Vector4(m_nMoveSpeed, 0f, 0f, 0f);
				return;
			}
		}
		
		m_GameObj.transform.localPosition = new Vector3(-(m_nCurrentPanel-1) * m_nPageLength, 0f, 0f);
		m_Panel.clipRange = new Vector4( panelClipRange.x + (m_nCurrentPanel-1) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);
		m_MoveState = MOVE_STATE.NONE;
	}

	/// <summary>
	/// 左
	/// </summary>
	private void DisposeLeft()
	{

		float nPos = m_GameObj.transform.localPosition.x;


		// On the last page there is no next page, so the else branch slides back to the current
		// one.
		if (m_nCurrentPanel < m_nPageCount)
		{
			// Steps left until the content reaches the next page's rest spot, -m_nCurrentPanel *
			// m_nPageLength.
			if (nPos + (m_nCurrentPanel) * m_nPageLength > 0f)
			{
				m_GameObj.transform.localPosition += new Vector3(-m_nMoveSpeed, 0f, 0f);
				m_Panel.clipRange += new Vector4(m_nMoveSpeed, 0f, 0f, 0f);
			}
			else
			{
				
				m_GameObj.transform.localPosition = new Vector3(-m_nCurrentPanel * m_nPageLength, 0f, 0f);
				m_Panel.clipRange = new Vector4( panelClipRange.x + (m_nCurrentPanel) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);
				// The snap position uses the old page number, which is why the counter rises only
				// after the snap.
				m_nCurrentPanel ++;
				m_nCurrentGameObject ++;
				if (m_nCurrentGameObject == 3)
				{
					m_nCurrentGameObject = 0;
				}
				// Only the frame now in view keeps its box colliders on.
				ConcelBoxCollider(m_nCurrentGameObject);
				//画面刷新，调取开启状态函数 
				target.SendMessage(functionName2, m_nCurrentPanel, SendMessageOptions.DontRequireReceiver);

				// 子物体移动
				if (m_nCurrentPanel > 2 && m_nCurrentPanel < m_nPageCount)
				{
					// From page 3 up to the page before last, the frame behind (element 0) moves
					// to x = m_nPageLength * m_nCurrentPanel, the slot of the following page. With
					// length 650 and new page 3, it goes to 1950. The functionName1 message
					// carries "0" plus that frame's suffix.
					GameObject.Find( m_strMoveObjName + m_nMoveIndex[0]).transform.localPosition = new Vector3((m_nPageLength) * m_nCurrentPanel, 0f, 0f);
					target.SendMessage(functionName1, "0" + m_nMoveIndex[0].ToString(), SendMessageOptions.DontRequireReceiver);


					// Shifting every element by one keeps the ring ordered left to right once the
					// moved frame has become the one ahead.
					for (int i = 0; i < 3; i ++){
						m_nMoveIndex[i] ++;
						if (m_nMoveIndex[i] == 3)
						{
							m_nMoveIndex[i] = 0;
						}
					}
				}

				m_MoveState = MOVE_STATE.NONE;
			}
		}
		else
		{
			if (nPos + (m_nCurrentPanel-1) * m_nPageLength < 0f)
			{
				m_GameObj.transform.localPosition += new Vector3(m_nMoveSpeed, 0f, 0f);
				m_Panel.clipRange += new Vector4(-m_nMoveSpeed, 0f, 0f, 0f);
			}
			else
			{
				m_GameObj.transform.localPosition = new Vector3(-(m_nCurrentPanel-1) * m_nPageLength, 0f, 0f);
				m_Panel.clipRange = new Vector4( panelClipRange.x + (m_nCurrentPanel - 1) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);

				m_MoveState = MOVE_STATE.NONE;
			}
		}
		


	}

	private void DisposeRight()
	{
		float nPos = m_GameObj.transform.localPosition.x;


		// On the first page there is no previous page, so the content only slides back to 0.
		if (m_nCurrentPanel == 1)
		{
			if (nPos + (m_nCurrentPanel-1) * m_nPageLength > 0f)
			{
				m_GameObj.transform.localPosition += new Vector3(-m_nMoveSpeed, 0f, 0f);
				m_Panel.clipRange += new Vector4(m_nMoveSpeed, 0f, 0f, 0f);
			}
			else
			{
				m_GameObj.transform.localPosition = new Vector3(-(m_nCurrentPanel-1) * m_nPageLength, 0f, 0f);
				m_Panel.clipRange = new Vector4( panelClipRange.x + (m_nCurrentPanel-1) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);

				m_MoveState = MOVE_STATE.NONE;
			}
		}
		else
		{
			// Steps right until the content reaches the previous page's rest spot,
			// -(m_nCurrentPanel-2) * m_nPageLength.
			if (nPos + (m_nCurrentPanel-2) * m_nPageLength < 0f)
			{
				m_GameObj.transform.localPosition += new Vector3(m_nMoveSpeed, 0f, 0f);
				m_Panel.clipRange += new Vector4(-m_nMoveSpeed, 0f, 0f, 0f);
			}
			else
			{
				m_GameObj.transform.localPosition = new Vector3(-(m_nCurrentPanel-2) * m_nPageLength, 0f, 0f);
				m_Panel.clipRange = new Vector4( panelClipRange.x + (m_nCurrentPanel-2) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);
				m_nCurrentPanel --;
				m_nCurrentGameObject --;
				if (m_nCurrentGameObject == -1)
				{
					m_nCurrentGameObject = 2;
				}
				ConcelBoxCollider(m_nCurrentGameObject);
				// 画面刷新，刷新当前界面图片 
				target.SendMessage(functionName2, m_nCurrentPanel, SendMessageOptions.DontRequireReceiver);

				// Target移动
				if (m_nCurrentPanel > 1 && m_nCurrentPanel < m_nPageCount - 1)
				{
					// Mirrors the advance case. From page 2 up to two pages before the last, the
					// frame ahead (element 2) moves to the slot of the page before the new current
					// one, and the message carries "1" plus its suffix.
					GameObject.Find( m_strMoveObjName + m_nMoveIndex[2]).transform.localPosition = new Vector3((m_nPageLength) * (m_nCurrentPanel - 2), 0f, 0f);
					target.SendMessage(functionName1, "1" + m_nMoveIndex[2].ToString(), SendMessageOptions.DontRequireReceiver);

					for (int i = 0; i < 3; i ++){

						m_nMoveIndex[i] --;

						if (m_nMoveIndex[i] == -1)
						{
							m_nMoveIndex[i] = 2;
						}
					}
				}

				m_MoveState = MOVE_STATE.NONE;
			}
		}
	}



	/// <summary>
	/// Enables every BoxCollider under frame n and disables those under the other two. Each call
	/// looks up all three frames by name, so all three must exist.
	/// </summary>
	public void ConcelBoxCollider(int n)
	{
		for (int i = 0; i < 3; i ++)
		{
			Collider[] nColliders = GameObject.Find(m_strMoveObjName + i).GetComponentsInChildren<BoxCollider>();

			foreach (BoxCollider collider in nColliders)
			{
				if (i == n)
				{
					collider.enabled = true;
				}
				else
				{
					collider.enabled = false;
				}
			}
		}	
	}

	/// <summary>
	/// Returns to page 1. The frames go back to 0, m_nPageLength and twice that, the ring resets,
	/// and the clip returns to the value saved in Start.
	/// </summary>
	public void Initialize()
	{
		m_nCurrentGameObject = 0;
		ConcelBoxCollider(0);
		m_nCurrentPanel = 1;


		m_GameObj.transform.localPosition = new Vector3(0f, 0f, 0f);

		m_nMoveIndex = new int[]{0,1,2};

		//切换界面时需要重新初始化血背景
		for (int i = 0; i < 3; i ++)
		{
			GameObject.Find(m_strMoveObjName + i).transform.localPosition = new Vector3(0f + i * m_nPageLength, 0f, 0f);
		}

		m_Panel.clipRange = panelClipRange;
	}

	/// <summary>
	/// state is cast to the private enum in declaration order: 0 NONE, 1 CLICK, 2 DRAG, 3 GLIDE, 4
	/// MOUSEUP.
	/// </summary>
	public void SetState(int state, int length, bool fast)
	{
		m_MoveState = (MOVE_STATE)state;
		m_nMoveLength = length;
		m_nFastMove = fast;
	}

	/// <summary>
	/// Fakes a 16-pixel flick to the right, just past the 15-pixel threshold, so the next Update
	/// glides to the previous page.
	/// </summary>
	public void left()
	{
		if (m_nCurrentPanel <= 1)
		{
			return;
		}
		m_MoveState = MOVE_STATE.GLIDE;
		m_nFastMove = true;
		m_nMoveLength = 16f;

	}

	/// <summary>
	/// Fakes a flick to the left, which leads to the next page. It is ignored on the last page.
	/// </summary>
	public void right()
	{
		if (m_nCurrentPanel >= m_nPageCount)
		{
			return;
		}
		m_MoveState = MOVE_STATE.GLIDE;
		m_nFastMove = true;
		m_nMoveLength = -16f;
	}


	public void SetPagePosition()
	{
		//Target移动
		m_GameObj.transform.localPosition = new Vector3(-((m_nCurrentPanel + 2 - 2)) * m_nPageLength, 0f, 0f);
		m_Panel.clipRange = new Vector4( panelClipRange.x + (m_nCurrentPanel + 2 - 2) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);

		// Since +1-2 equals -1, these place the content at the current page's rest spot. Page 3
		// with length 650 gives x = -1300 and clip x at the base plus 1300.
		m_GameObj.transform.localPosition = new Vector3(-((m_nCurrentPanel + 1 - 2)) * m_nPageLength, 0f, 0f);
		m_Panel.clipRange = new Vector4( panelClipRange.x + (m_nCurrentPanel + 1 - 2) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);
	}

	/// <summary>
	/// Jumps without gliding to page m_nCurrentPanel + index - 1, and index 1 leaves the page as
	/// is. From page 1 with index 3, the content goes to -2 * m_nPageLength and the loop raises the
	/// page to 3.
	/// </summary>
	public void SetCurrentPageAt( int index )
	{

		m_GameObj.transform.localPosition = new Vector3(-(m_nCurrentPanel + index - 2) * m_nPageLength, 0f, 0f);
		m_Panel.clipRange = new Vector4( panelClipRange.x + (m_nCurrentPanel + index - 2) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);

		for ( int i=1;i<index;i++ ){
			m_nCurrentPanel ++;
			m_nCurrentGameObject ++;
			if (m_nCurrentGameObject == 3)
			{
				m_nCurrentGameObject = 0;
			}
			// 子物体移动
			if (m_nCurrentPanel > 2 && m_nCurrentPanel < m_nPageCount)
			{
				// Recycles frames as DisposeLeft does for each page passed, but sends no
				// functionName1 message.
				GameObject.Find( m_strMoveObjName + m_nMoveIndex[0]).transform.localPosition = new Vector3((m_nPageLength) * m_nCurrentPanel, 0f, 0f);
				
				for (int j = 0; j < 3; j ++){
					m_nMoveIndex[j] ++;
					if (m_nMoveIndex[j] == 3)
					{
						m_nMoveIndex[j] = 0;
					}
				}
			}
		}

		ConcelBoxCollider(m_nCurrentGameObject);
		//画面刷新，调取开启状态函数
		target.SendMessage(functionName2, m_nCurrentPanel, SendMessageOptions.DontRequireReceiver);

		// Keeps x but zeroes y and z.
		m_GameObj.transform.localPosition = new Vector3(m_GameObj.transform.localPosition.x, 0f, 0f);
		m_MoveState = MOVE_STATE.NONE;
	}

	private enum MOVE_STATE
	{
		NONE,
		CLICK,
		DRAG,
		GLIDE,
		MOUSEUP

	}

}
