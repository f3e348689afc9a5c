/*
 * Moves and scales the object it sits on from touch input. A one-finger drag steps a target
 * position along one of two diagonal axes within fixed bounds, then tweens toward it. A two-finger
 * pinch tweens the scale up or down in steps of 0.2. state stops new drags while a move tween
 * runs; ScenMove and ScenScale reset it when their time ends. The scale limits and the move speed
 * are static, so all instances share them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Gestures : MonoBehaviour {

		public enum touchState{
				touchState_none=0,
				touchState_move,
				touchState_zoom
		}

		public touchState state;

		private Vector2 oldPosition1;
		private Vector2 oldPosition2;
		
		private Vector2 touchPos=Vector2.zero;
		/// <summary>
		/// Ratio of z travel to x travel for horizontal drags, and of x to z for vertical ones.
		/// </summary>
		private float XYcoefficient = 0.76f;
		private Vector3 ScenPos=Vector3.zero;
		/// <summary>
		/// Bounds: x stays within -5 to 5 and z within -3.8 to 3.8 (5 times 0.76).
		/// </summary>
		private float xMoveMax=-5;
		/// <summary>
		/// The Min field of view【最小的视野范围】
		/// </summary>
		private static float efieldOfViewMin = 1;
		
		/// <summary>
		/// The Max field of view【最大的视野范围】
		/// </summary>
		private static float efieldOfViewMax = 3;

		/// <summary>
		/// Sets the min field of view.【最小的视野范围】
		/// </summary>
		/// <value>The min field of view.</value>
		public static float fieldOfViewMin
		{
				// Compared with localScale.x, not with a camera field of view.
				set { efieldOfViewMin = value; }
				get { return efieldOfViewMin; }
		}
		
		/// <summary>
		/// Sets the max field of view.【最大的视野范围】
		/// </summary>
		/// <value>The max field of view.</value>
		public static float fieldOfViewMax
		{
				set { efieldOfViewMax = value; }
				get { return efieldOfViewMax; }
		}
		
		/// <summary>
		/// The translational speed.【移动速度】
		/// </summary>
		public static float etranslationalSpeed = 20;

		/// <summary>
		/// Gets or sets the translational speed.
		/// </summary>
		/// <value>The translational speed.</value>
		public static float translationalSpeed
		{
				set{etranslationalSpeed = value;}
				// The step scales with frame time: at 60 frames per second, 20 times about 0.0167
				// gives about 0.33 units per frame.
				get{return Time.deltaTime * etranslationalSpeed;}
		}
		// Use this for initialization
		void Start () {
				// ScenPos holds the target position, so each drag adds to the last target rather
				// than to a position mid-tween.
				ScenPos=this.transform.localPosition;

		}
		
		// Update is called once per frame
		void Update () {
				
				// One finger drags the screen
				if (Input.touchCount == 1&&state==touchState.touchState_none)
				{
						if (Input.GetTouch(0).phase == TouchPhase.Moved)//滑动手机
						{
				touchPos=(Input.GetTouch(0).deltaPosition);
								Vector3 curPos=Vector3.zero;
								// The larger axis of the finger movement picks the direction.
								// Horizontal drags move +x+z or -x-z; vertical drags move -x+z or
								// +x-z. Each result is clamped to the bounds.
								if(Mathf.Abs(touchPos.x) >= Mathf.Abs(touchPos.y)) //横向移动
								{
										if(touchPos.x>0)
										{
												curPos=ScenPos+new Vector3(translationalSpeed,0,(translationalSpeed*XYcoefficient));
												if (curPos.x>-xMoveMax||curPos.z>-(xMoveMax*XYcoefficient)) {
														if (curPos.x>-xMoveMax) {
																curPos.x=-xMoveMax;
														}
														if (curPos.z>-(xMoveMax*XYcoefficient)) {
																curPos.z=-(xMoveMax*XYcoefficient);
														}
														
												}
												ScenPos = curPos;
										}
										else{
												curPos=ScenPos+new Vector3(-translationalSpeed,0,(-translationalSpeed*XYcoefficient));
												if (curPos.x<xMoveMax||curPos.z<(xMoveMax*XYcoefficient)) {
														if (curPos.x<xMoveMax) {
																curPos.x=xMoveMax;
														}
														if (curPos.z<(xMoveMax*XYcoefficient)) {
																curPos.z=(xMoveMax*XYcoefficient);
														}																									
												}
												ScenPos = curPos;
										}
								}
								else
								{
										if(touchPos.y>0)
										{
												curPos=ScenPos-new Vector3((translationalSpeed*XYcoefficient),0,-translationalSpeed);
												if (curPos.x<xMoveMax||curPos.z>-(xMoveMax*XYcoefficient)) {
														if (curPos.x<xMoveMax) {
																curPos.x=xMoveMax;
														}
														if (curPos.z>-(xMoveMax*XYcoefficient)) {
																curPos.z=-(xMoveMax*XYcoefficient);
														}																								
												}
												ScenPos = curPos;
										}
										else
										{
												curPos=ScenPos-new Vector3((-translationalSpeed*XYcoefficient),0,translationalSpeed);
												if (curPos.x>-xMoveMax||curPos.z<(xMoveMax*XYcoefficient)) {
														if (curPos.x>-xMoveMax) {
																curPos.x=-xMoveMax;
														}
														if (curPos.z<(xMoveMax*XYcoefficient)) {
																curPos.z=(xMoveMax*XYcoefficient);
														}
												}
												ScenPos=curPos;
										}
								}
				// ScenMove sets state to move at once, so later frames skip drags until its
				// 0.1-second tween ends.
				StartCoroutine (ScenMove (ScenPos, 0.1f));
				Debug.Log("touchPos:"+touchPos+"curPos:"+curPos);
						}
				}
				
				// Two fingers for zoom

				else if (Input.touchCount == 2)
				{
						Vector2 newPosition1 =Input.GetTouch(0).position;
						Vector2 newPosition2 =Input.GetTouch (1).position;

						if(Input.GetTouch(0).phase == TouchPhase.Moved&&Input.GetTouch(1).phase == TouchPhase.Moved)//滑动手机
						{
								// A growing finger distance scales up, and a shrinking or equal
								// one scales down. The limit is checked before the 0.2 step, so
								// scale can reach 3.2 from 3.0, or 0.8 from 1.0.
								if(isEnlarge(oldPosition1,oldPosition2,newPosition1,newPosition2))
								{
				if(transform.localScale.x>fieldOfViewMax){
										return;
								}
										StartCoroutine(ScenScale(transform.localScale +new Vector3(0.2f,0.2f,0.2f),0.2f));
								}
								else
								{
				if(transform.localScale.x<fieldOfViewMin){
										return;
								}
										StartCoroutine(ScenScale(transform.localScale - new Vector3(0.2f,0.2f,0.2f),0.2f));
								}
								// Positions are stored only on frames where both fingers move;
								// they are the reference for the next comparison.
								oldPosition1 = newPosition1;
								oldPosition2 = newPosition2;
						}
						
						
				}
		}

		/// <summary>
		/// Scens the move.
		/// </summary>
		/// <returns>The move.</returns>
		/// <param name="endPos">End position.</param>
		IEnumerator ScenMove(Vector3 endPos,float time){
				state=touchState.touchState_move;			
				TweenPosition.Begin (this.gameObject, time, endPos);	
				yield return new WaitForSeconds(time);
				state=touchState.touchState_none;
		}

		IEnumerator ScenScale(Vector3 end,float time){
				TweenScale.Begin (this.gameObject, time, end);	
				yield return new WaitForSeconds(time);
				state=touchState.touchState_none;
		}

		
		/// <summary>
		/// Compares the distance between the two old points with the distance between the two new
		/// points. Returns true only when it has grown.
		/// </summary>
		bool isEnlarge(Vector2 oP1,Vector2 oP2,Vector2 nP1,Vector2 nP2){
				
				//函数传入上一次触摸两点的位置，与本次触摸两点的位置计算出用户的手势
				float leng1 = Mathf.Sqrt((oP1.x-oP2.x)*(oP1.x-oP2.x) + (oP1.y-oP2.y)*(oP1.y-oP2.y));
				float leng2 = Mathf.Sqrt((nP1.x-nP2.x)*(nP1.x-nP2.x) + (nP1.y-nP2.y)*(nP1.y-nP2.y));
				if(leng1<leng2)
				{
						//放大手势
						return true;
				}
				else
				{
						//缩小手势
						return false;
				}
		}
}
