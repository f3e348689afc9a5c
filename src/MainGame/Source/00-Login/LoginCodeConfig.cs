using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClientUpdate : MonoBehaviour {

	public enum FunctionFlag
	{
		StartLoginConnent,		// 启动登陆窗口
	}

	/// <summary>
	/// Static queue shared by all callers; Update removes at most one flag per frame, so N queued
	/// flags take N frames to handle.
	/// </summary>
	static Queue functionFlag = new Queue();

	/// <summary>
	/// pass the function falg.
	/// </summary>
	/// <param name="flag">Flag.</param>
	public static void FlagEnqueue(ClientFlag flag)
	{
		functionFlag.Enqueue(flag);
	}

	public class ClientFlag
	{
		public FunctionFlag flag;
		public object[] objs;
	}

	// Update is called once per frame
	void Update () {
		if (functionFlag.Count > 0) {
			ClientFlag cf = (ClientFlag)functionFlag.Dequeue ();
			switch (cf.flag) {
			case FunctionFlag.StartLoginConnent:
				if (cf.objs.Length == 2) {
				}
				break;
			default:
				break;
			}
		} else {

		}
	}
}
