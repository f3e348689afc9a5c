/*
 * Shows an event's visual effect on a caller-supplied display transform, chosen by the event name
 * string: each case fills in a sprite or label, plays a tween, or runs a per-event coroutine.
 * PlayIncident stores the transform in a field that the helper coroutines read, so those helpers
 * only work after it has run. Names not listed in the switch do nothing.
 */
using UnityEngine;
using System.Collections;

public class IncidentEvent : MonoBehaviour {


	//特效预制
	Transform incidentShow;

	GameObject incidentShowevent;


	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	///事件特效显示控制
	/// </summary>
	public IEnumerator PlayIncident(Transform incidentShow, string eventName, BaseIncidentTemplate incidentTemplate) {
		// The helper coroutines read this field rather than the parameter, so it must be set
		// before the switch.
		this.incidentShow = incidentShow;

		switch (eventName) {
		case "event1015":
			incidentShow.FindChild ("Icon").GetComponent<UISprite> ().spriteName = incidentTemplate.m_icon;
			incidentShow.FindChild ("label").GetComponent<UILabel> ().text = incidentTemplate.m_name;
			// The light field set here is what EventLightMove_1015 rotates.
			light = incidentShow.FindChild ("light");
			// This wait ends after the first 0.03-second step, because the coroutine restarts
			// itself with an unawaited StartCoroutine while the rotation keeps going.
			yield return StartCoroutine (EventLightMove_1015 ());
			break;
		case "event1006":
			yield return StartCoroutine (EventLightMove_1006 ());
			break;
		case "event1007":
			incidentShow.FindChild ("icon").GetComponent<UISprite> ().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString ();
			yield return StartCoroutine (EventLightMove_1007 ());
			break;
		case "event1009":
			incidentShow.FindChild ("bg").GetComponent<TweenPosition> ().Play (true);
			break;
		case "event1012":
			yield return StartCoroutine (EventLightMove_1012 ());
			break;
		}

	}


	//1015特效旋转光效
	Transform light;
	IEnumerator EventLightMove_1015() {
		yield return new WaitForSeconds(0.03f);
		
		// Rotating 3 degrees every 0.03 seconds gives about 100 degrees per second, and the
		// rotation stops once light becomes null.
		if(light!=null){
			light.localEulerAngles -= new Vector3 (0f, 0f, 3f);
			
			StartCoroutine (EventLightMove_1015 ());
		}
	}

	//1006特效 effect1034
	IEnumerator EventLightMove_1006() {
		Transform effect = incidentShow.FindChild ("effect");
		// The bundle must finish downloading before InstanceObject places the effect under the
		// "effect" child.
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle ("Effect/Object/", "effect1034", Resource_Type.Resource_Effect));

		GameObject effectItem=MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("effect1034", effect, Resource_Type.Resource_Effect,true);
		
		effectItem.GetComponent<EffectHandle> ().enabled = false;
	}


	//1012特效 effect1063
	IEnumerator EventLightMove_1012() {
		Transform effect = incidentShow.FindChild ("effect");
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle ("Effect/Object/", "effect1063", Resource_Type.Resource_Effect));
		
		GameObject effectItem=MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("effect1063", effect, Resource_Type.Resource_Effect,true);
		
		effectItem.GetComponent<EffectHandle> ().enabled = false;
	}

	//特效公司盾牌logo
	IEnumerator EventLightMove_1007() {

		// The two frame animations play for 1.2 seconds before being stopped.
		yield return new WaitForSeconds (1.2f);

		incidentShow.FindChild ("event10071").GetComponent<FramesAnimationHandle> ().Stop ();
		incidentShow.FindChild ("event10072").GetComponent<FramesAnimationHandle> ().Stop ();
	}

	void PlayIncidentShowEvent1002() {


	}

}
