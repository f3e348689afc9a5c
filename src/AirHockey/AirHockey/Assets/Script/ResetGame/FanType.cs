/*
 * Drives one crowd fan in the battle UI: it picks a head atlas for a fan type, loops a head sprite
 * animation whose per-frame hold times come from tables chosen by head name, and walks the fan
 * between positions. Init must run first, because it caches the head UISprite that every later
 * method writes to. Changing act type through SetFanActType restarts the animation from frame 1.
 * The animation loop itself returns a walking fan to standing once it is within 0.1 of targetPos,
 * while a separate coroutine keeps calling MoveAuto at random intervals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FanType : MonoBehaviour {
	int STANDANIMATOR_FRAME = 4;
	int MOVEANIMATORFRAME = 8;
	/// <summary>
	/// Each entry is how long one animation frame is held, in units of 0.03 seconds; the array
	/// length is how many numbered sprites the loop cycles through, so stand set 1 has 14 frames.
	/// </summary>
	private int[] standFrame1 = {26,5,7,4,2,2,5,8,10,7,3,6,5,12};
	private int[] walkFrame1 = {3,3,2,2,3,3,2,2,2};

	private int[] standFrame2 = {20,5,4,4,4,2,2,2,3,5,5,4,19};
	private int[] walkFrame2 = {5,5,4,4,5,5,4,4,4};

	private int[] standFrame3 = {25,5,3,3,4,12,2,2,4,25};
	private int[] walkFrame3 = {2,2,2,2,2,2,2,2,2};

	private int[] standFrame4 = {10,10,10};
	private int[] walkFrame4 = {4,4,4,4,4,4,4,4};

	/// <summary>
	/// Value handed to UIBattleHandle.PosToIndex when MoveAuto picks a destination.
	/// </summary>
	public int pos = 0;
	public FanState state = FanState.common;
	public int type = 0;
	public string headName;
	public FanActType actType = FanActType.stand;
	private int maxFrame = 0;
	private UISprite headSprite;
	private int[] nowFrame;
	private string spriteName;
	private int frameNow = 1;
	private float frameSpeed = 0.1f;
	private Vector3 recordPos;
	/// <summary>
	/// Destination of the current walk, compared against by CheckIfStop; Init sets it to the
	/// starting position.
	/// </summary>
	public Vector3 targetPos;

	private string HEADNAME_DAKA = "role3001_4";
	private string HEADNAME_MINGXING = "role2003_3";
	void Start () {

	}

	public void Init(int type)
	{
		targetPos = transform.localPosition;
		// Only a common fan has its stored type reset to 0; the head is still chosen from the type
		// argument, not from this field.
		if (state == FanState.common)
		{
			this.type = 0;
		}
		// The head sprite must be cached before SetHeadAltas, which assigns its atlas.
		headSprite = transform.FindChild("head").GetComponent<UISprite>();
		//普通粉丝不做换肤，通道特殊粉丝生成时会重置纹理
		SetHeadAltas(type);
		SetFanActType(FanActType.stand);

		// Starts the random wandering loop, which reschedules itself indefinitely.
		StartCoroutine(startMoveAuto());
	}
	/// <summary>
	/// Sets the head altas.
	/// </summary>
	/// <param name="type">Type. 这是粉丝type</param>
	public void SetHeadAltas(int type, bool isUpdate = false)
	{
		string atlasName = string.Empty;
		// Type 0 uses model entry 1 of the database, types 1 and 2 use fixed head names, and any
		// other type indexes the model table directly, e.g. type 5 reads typemodel[5].
		if (type == 0) {
			atlasName = MainScripts.GetDataBase.typemodel [1].m_model;//粉丝1的模型名字
		} else if (type == 1) {
			atlasName = HEADNAME_DAKA;//特殊粉丝大咔
		} else if (type == 2) {
			atlasName = HEADNAME_MINGXING;//特殊粉丝名星
		} else {
			atlasName = MainScripts.GetDataBase.typemodel [type].m_model;
		}
		// headName is also the key StartPlayAnimator switches on and the prefix of every sprite
		// name.
		headName = atlasName;
		Object headAltasObj = Resources.Load("UIAltas/Battle/newRole/"+atlasName);
		GameObject headAltas = headAltasObj as GameObject;
		headSprite.atlas = headAltas.GetComponent<UIAtlas>();
		// Init passes false because it starts the animation right afterwards through
		// SetFanActType.
		if (isUpdate) {
			StartPlayAnimator ();
		}
	}
	//路障buff进球调用
	public void SetFansType(int fanType)
	{
		// Zero makes the fan common; any other value makes it special with that type, and the head
		// is reloaded with the animation restarted.
		if (fanType == 0) {
			state = FanState.common;
			type = 0;
		} else {
			type = fanType;
			state = FanState.special;
		}
		SetHeadAltas (type, true);
	}
	//动画表现

	void StartPlayAnimator()
	{
		// Maps each head name to one of four frame-timing sets, taking the stand or walk table by
		// actType; a name with no case leaves nowFrame as it was.
		switch (headName) {
			case "role1001_1":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame3;
			}
			else
			{
				nowFrame = walkFrame3;
			}
			break;
			case "role1001_3":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame3;
			}
			else
			{
				nowFrame = walkFrame3;
			}
			break;
			case "role1002_3":
			if (actType == FanActType.stand) {
				nowFrame = standFrame4;
			} else {
				nowFrame = walkFrame4;
			}
			break;
			case "role1002_4":
			if (actType == FanActType.stand) {
				nowFrame = standFrame4;
			} else {
				nowFrame = walkFrame4;
			}
			break;
			case "role2001_2":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame1;
			}
			else
			{
				nowFrame = walkFrame1;
			}
			break;
			case "role2001_4":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame1;
			}
			else
			{
				nowFrame = walkFrame1;
			}
			break;
			case "role2002_1":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame4;
			}
			else
			{
				nowFrame = walkFrame4;
			}
			break;
			case "role2002_4":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame4;
			}
			else
			{
				nowFrame = walkFrame4;
			}
			break;
			case "role2003_1":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame2;
			}
			else
			{
				nowFrame = walkFrame2;
			}
			break;
			case "role2003_3":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame2;
			}
			else
			{
				nowFrame = walkFrame2;
			}
			break;
			case "role3001_2":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame1;
			}
			else
			{
				nowFrame = walkFrame1;
			}
			break;
			case "role3001_4":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame1;
			}
			else
			{
				nowFrame = walkFrame1;
			}
			break;
			case "role3003_4":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame2;
			}
			else
			{
				nowFrame = walkFrame2;
			}
			break;
			case "role4001_2":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame3;
			}
			else
			{
				nowFrame = walkFrame3;
			}
			break;
			case "role4001_4":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame1;
			}
			else
			{
				nowFrame = walkFrame1;
			}
			break;
			case "role4002_1":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame3;
			}
			else
			{
				nowFrame = walkFrame3;
			}
			break;
			case "role4003_1":
			if (actType == FanActType.stand)
			{
				nowFrame = standFrame2;
			}
			else
			{
				nowFrame = walkFrame2;
			}
			break;
		}
		maxFrame = nowFrame.Length;
		frameNow = 1;
		// PlayAnimator always reschedules itself by name, so stopping by name ends the running
		// loop before a new one begins at frame 1.
		StopCoroutine("PlayAnimator");
		StartCoroutine("PlayAnimator");
	}

	IEnumerator PlayAnimator()
	{
		spriteName = headName;
		if (actType == FanActType.stand)
		{
			spriteName += "_stand (" + frameNow+ ")";
		}
		else if (actType == FanActType.move)
		{
			spriteName += "_walk (" + frameNow + ")";
		}
		headSprite.spriteName = spriteName;
		// Hold time for this frame, e.g. frame 1 of standFrame1 holds for 0.03 × 26 = 0.78
		// seconds.
		float frameSpeed = 0.03f * (nowFrame [frameNow - 1]);
		yield return new WaitForSeconds(frameSpeed);
		frameNow++;
		// Frame numbers are 1-based to match sprite names like "_stand (1)", wrapping to 1 after
		// maxFrame.
		if (frameNow > maxFrame)
		{
			frameNow = 1;
		}
		// When the fan has arrived, CheckIfStop has already started a standing loop, so this pass
		// does not chain another.
		if (!CheckIfStop())
		{
			StartCoroutine("PlayAnimator");
		}

	}

	public void MoveDirection(bool isLeft)
	{
		SetFanActType( FanActType.move );
		if (isLeft)
		{
			// Turning 180 degrees about Y mirrors the sprite to face left.
			transform.localEulerAngles = new Vector3(0, 180, 0);
		}
		else
		{
			transform.localEulerAngles = new Vector3(0, 0, 0);
		}

	}

	bool CheckIfStop()
	{
		bool b = false;
		// Vector2.Distance drops z, so arrival is judged on x and y only, and only once per
		// animation frame.
		if (actType == FanActType.move
		    && Vector2.Distance(targetPos, transform.localPosition) < 0.1f) {
			StandHandle ();
			b = true;
		}
		return b;
	}

	void StandHandle()
	{
		SetFanActType( FanActType.stand );
	}
//可以粉丝自己走
	IEnumerator startMoveAuto()
	{
		// The integer Range excludes its maximum, so the wait is 0 to 149 whole seconds.
		int autoMoveTime = Random.Range (0, 150);
					
		yield return new WaitForSeconds(autoMoveTime);
		MoveAuto ();
		StartCoroutine(startMoveAuto());
	}

	public void Move(Vector3 targetPos, float moveTime)
	{
		this.targetPos = targetPos;

		// Facing follows the x difference; an equal x faces right.
		if (targetPos.x < transform.localPosition.x)
		{
			MoveDirection(true);
		}
		else
		{
			MoveDirection(false);
		}
		// The tween only moves the position; the animation loop, not the tween, switches back to
		// standing.
		TweenPosition.Begin(gameObject, moveTime, targetPos);
	}


	public void MoveAuto()
	{
		int toward = MainScripts.GetAnchor.GetComponent<UIBattleHandle>().PosToIndex(pos);
		Vector3 targetPos = UIBattleHandle.FunsPosToPos(toward);
		// Walk time grows with distance, e.g. 200 units takes 10 seconds.
		float moveTime = Vector2.Distance(targetPos, transform.localPosition)*0.05f;
		this.Move(targetPos, moveTime);
	}
	public enum FanState{
		common,
		special,
		daka,
		mingxing
	}
	public enum FanActType
	{
		stand,
		move
	}
	/// <summary>
	/// Any call, even with the current value, restarts the animation.
	/// </summary>
	public void SetFanActType(FanActType actType)
	{
		this.actType = actType;
		StartPlayAnimator();
	}
}
