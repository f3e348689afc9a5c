/*
 * Shows a loading bar while the scene named in Globe.loadName loads asynchronously. Scene
 * activation is held back until a frame counter reaches 100.
 */
using UnityEngine;
using System.Collections;

public class LoadSenceHandle : MonoBehaviour {

	public GameObject loadingPanel;

	/// <summary>
	/// Full bar width in pixels at 100 percent.
	/// </summary>
	private const int BARWIDTH=693;

	private AsyncOperation async  = null;  

	private UISprite bar;
	private UILabel label;

	private int loadingPan=0;
	private float recordTime=0;
	private int nowPan=0;

	void Start () {
		bar=loadingPanel.transform.FindChild ("loadingPan/bar").GetComponent<UISprite>();
		label=loadingPanel.transform.FindChild ("loadingPan/Label").GetComponent<UILabel>();

		StartCoroutine(LoadScene()); 
	}


	IEnumerator LoadScene()
	{
		yield return new WaitForEndOfFrame();  
		async = Application.LoadLevelAsync (Globe.loadName);  
		async.allowSceneActivation=false;
		yield return async;
		
	}


	void Update () {

		if(async==null)
		{
			return;
		}

		Debug.Log (async.progress);
		// With allowSceneActivation false, Unity's async progress stops at 0.9, so 0.9 is treated
		// as finished.
		if (async.progress < 0.9f) {
			loadingPan = (int)(async.progress * 100);
		} else {
			loadingPan=100;
		}
		
		if (nowPan < loadingPan) {
			// nowPan rises by one per frame toward loadingPan, so activation comes at least 100
			// frames after loading starts. The bar itself jumps straight to loadingPan.
			nowPan++;
			
			SetPan(loadingPan);
			if(nowPan==100)
			{
				async.allowSceneActivation=true;
			}
		} 

	}

	void SetPan (float pan)
	{
		// Example: 45 becomes 0.45, giving a bar width of (int)(0.45*693)=311 and the label "45%".
		// Values above 100 are capped at full width.
		pan=(pan/100.0f);

		if(loadingPanel!=null)
		{
			if(pan>1)
				pan=1;

			bar.width=(int)(pan*BARWIDTH);
			label.text=(int)(pan*100)+"%";


		}
	}
}
