/*
 * Shows a loading panel with a progress bar while a scene change runs. EnterGameLoad opens the
 * panel, starts a timer coroutine that advances the bar on its own, and waits for the scene load.
 * It then shows 100%, pauses half a second and closes the panel. All steps share m_loadingPanel
 * and the pan field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LoadingHandle : MonoBehaviour {

	private const int BARWIDTH = 693;
	public GameObject m_loadingPanel= null;
	float pan = 0.0f;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public IEnumerator OpenLoading() {

		// Creates the panel only when none exists: in the editor it loads directly, otherwise it
		// downloads the bundle before instancing it.
		if(m_loadingPanel==null && m_loadingPanel==null)
		{
			if(MainScripts.isEditor)
			{
				LoadingResourceType.GetResourceLoad(out m_loadingPanel,"Windows/Scenes/LoadingPanel",MainScripts.GetAnchor.transform, false);
			}
			else
			{
				yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("","LoadingPanel",Resource_Type.Resource_Windows));
                m_loadingPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("LoadingPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, false);
			}
		}

		SetGuidViewAdaptiveInterface ();
	}
	
	public IEnumerator EnterGameLoad(){

		yield return StartCoroutine(OpenLoading());
		
		pan = 0.0f;
		SetPan (pan);

		StartCoroutine (startPan ());
		
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().LoadSceneHandle());

		// Forces a full bar once loading ends, however far the timer had reached.
		pan = 1.0f;
		SetPan (pan);
		yield return new WaitForSeconds (0.5f);
		CloseLoading ();
	}

	IEnumerator startPan(){

		yield return new WaitForSeconds (0.04f);
		// Each tick adds 0.04 every 0.04 seconds, so about 25 ticks reach 1.0. It reschedules
		// itself while the panel is non-null.
		pan += 0.04f;
		if (m_loadingPanel != null) {
						SetPan (pan);
						StartCoroutine (startPan ());
				} 
	}

	void  SetPan(float pan){
		if (m_loadingPanel != null) {
						// Clamps so the bar never passes full width; pan 0.5 gives width 346 and
						// label "50%".
						if (pan > 1)
								pan = 1;
						m_loadingPanel.transform.FindChild ("loadingPan/bar").GetComponent<UISprite> ().width = (int)((float)pan * 693f);  //进度条

						m_loadingPanel.transform.FindChild ("loadingPan/Label").GetComponent<UILabel> ().text = ((int)(pan * 100)).ToString () + "%"; //进度文字
				}
	}
	
	public void CloseLoading(){
		if (m_loadingPanel != null) {
						LoadingResourceType.DestoryObject (m_loadingPanel);
				}
	}

	/// <summary>
	/// Sets the guid view adaptive interface.
	/// </summary>
	void SetGuidViewAdaptiveInterface()
	{
		float hei = Screen.height;

		// On screens taller than 640 pixels the background becomes 1136x640 scaled by 1.171875, so
		// 1331x750.
		if (hei > 640f) {
			float width = Screen.width / Screen.height;
			
			float current = 960f/ 640f;
			
			float multiple = 1.171875f;
			
			float widths = 1136f * multiple;
			float heights =  640f * multiple;
			
			m_loadingPanel.transform.FindChild("Texture").GetComponent<UITexture>().width = (int)widths;
			m_loadingPanel.transform.FindChild("Texture").GetComponent<UITexture>().height = (int)heights;
		}
	}


}
