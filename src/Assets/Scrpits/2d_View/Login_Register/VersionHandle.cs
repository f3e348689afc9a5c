using UnityEngine;
using System.Collections;

public class VersionHandle : MonoBehaviour {
	private GameObject versionPanel;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public IEnumerator VersionEvent()
	{
		Login_Data.GetVersion_Read temp = ClientSocketData.loginData.getVersion_Read;
		ClientSocketData.downLoadLink = temp.downloadLink;
        string tem1 = ClientSocketData.version.Replace(".", "");
        int id1 = int.Parse(tem1);
        string tem2 = temp.nowVersion.Replace(".", "");
        int id2 = int.Parse(tem2);
        if (id2 > id1)
        {
            if (versionPanel == null)
            {
                if (MainScripts.isEditor)
                {
                    LoadingResourceType.GetResourceLoad(out versionPanel, "Windows/Login/UpdateVersionPanel", MainScripts.GetAnchor.transform, true);
                }
                else
                {
                    yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "UpdateVersionPanel", Resource_Type.Resource_Windows));
                    versionPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("UpdateVersionPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows,true);
                }
            }
            if (MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().LoginPanel != null)
            {
                MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().LoginPanel.SetActive(false);
            }
        }
	}

	void ExitGame_Version()
	{
		Application.Quit();
	}

	void GoToUpdateClient()
	{
		Application.OpenURL(ClientSocketData.downLoadLink);
	}
}
