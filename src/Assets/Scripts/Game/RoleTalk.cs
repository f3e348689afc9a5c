/*
 * Shows a short-lived speech bubble above a world point or a role. The talk panel is loaded
 * directly when MainScripts.isEditor is set; otherwise it is loaded through LoadingAssetBundle
 * once its download coroutine finishes. The panel is parented under the anchor, given the text,
 * placed by projecting the point through a camera, then faded out and destroyed. CleanTalk removes
 * panels that are still showing.
 */
using UnityEngine;
using System.Collections;


public class RoleTalk : MonoBehaviour {

    public Camera UIcamera;
    public Camera camera;

	// Use this for initialization
	void Start () {
        // Cameras left unassigned are looked up by object name when the component starts.
        if (UIcamera==null)
            UIcamera = GameObject.Find("Camera").GetComponent<Camera>();
        if (camera == null)
            camera = GameObject.Find("SceneCamera").GetComponent<Camera>();



      }
	
	// Update is called once per frame
	void Update () {
	
	}

    public IEnumerator ShowTalk(Vector3 StaffPos, string talkStr,float showTime=1.5f,int type=0)
    {

        GameObject talkPanel;
        if (MainScripts.isEditor)
        {
            LoadingResourceType.GetResourceLoad(out talkPanel, "Windows/ScencShow/talkPanel",
                   MainScripts. GetAnchor.transform, true);
        }
        else
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().
                DownLoadBundle(string.Empty, "talkPanel", Resource_Type.Resource_Windows));

            talkPanel = MainScripts. GetAnchor.GetComponent<LoadingAssetBundle>().
              InstanceObject("talkPanel", MainScripts. GetAnchor.transform,
               Resource_Type.Resource_Windows, true);
        }
        talkPanel.transform.FindChild("talkLabel").GetComponent<UILabel>().text = talkStr;

        // A type above 0 projects through the UI camera instead and raises the panel depth to 2.
        Vector3 pos = camera.WorldToScreenPoint(StaffPos);
        if (type > 0)
        {
            pos = UIcamera.WorldToScreenPoint(StaffPos);
            talkPanel.transform.GetComponent<UIPanel>().depth = 2;
        }
      
        // Clearing z makes the UI camera conversion depend only on the screen x and y.
        pos.z = 0;
       
     
        var pos2 = UIcamera.ScreenToWorldPoint(pos);
        talkPanel.transform.position = pos2;
        // Lifts the bubble 35 local units above the projected point.
        talkPanel.transform.localPosition += new Vector3(0, 35, 0);

        yield return new WaitForSeconds(showTime);
        TweenAlpha.Begin(talkPanel, 0.4f, 0);
        // The destroy delay matches the 0.4 second fade, so the panel is removed as it reaches
        // zero alpha.
        Destroy(talkPanel, 0.4f);
      
    }


    public void ShowTalk(Role role, string talkStr,float showTime=2.5f, int type = 0)
    {
        // The bubble anchors at the role's "pointPos" child, and the coroutine runs on this
        // component.
        Transform roleTr = role.transform.FindChild("pointPos");
        StartCoroutine(ShowTalk(roleTr.position, talkStr, showTime, type));



    }

    public void CleanTalk()
    {
        //清理Talk
       Transform anchorTr= MainScripts. GetAnchor.transform;
      
        foreach (Transform tr in anchorTr.transform)
        {
            // Only direct children of the anchor are checked, matched by exact name.
            if(tr.name.Equals("talkPanel"))
            {
                Destroy(tr.gameObject);
            }
           

        }
  
    }
  



}
