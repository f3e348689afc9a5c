using UnityEngine;

/// <summary>
/// Spins 5 degrees per frame about z, so speed follows frame rate (300°/s at 60 fps).
/// </summary>
public class LinkRotateLoadingHanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
				//设置面板旋转
				transform.localEulerAngles-=new Vector3(0,0,5);
	}
}
