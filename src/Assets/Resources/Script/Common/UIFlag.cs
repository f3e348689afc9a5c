/*
 * Exposes one public integer, flag, on a GameObject.
 */
using UnityEngine;

public class UIFlag : MonoBehaviour {

	public int flag ;


	void Start () {
	
	}

}
