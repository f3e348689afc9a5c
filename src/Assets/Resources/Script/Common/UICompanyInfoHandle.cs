using UnityEngine;

/// <summary>
/// Empty component; Start does nothing.
/// </summary>
public class UICompanyInfoHandle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

}
