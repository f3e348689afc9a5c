/*
 * Holds, in one static field, the scene name that the loading screen loads.
 */
using UnityEngine;

public class Globe {
	public static string loadName="Game";
}
