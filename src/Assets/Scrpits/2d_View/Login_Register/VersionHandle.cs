/*
 * Handles the server's version reply. It stores the download link and, when the server version is
 * newer, shows the update panel and hides the login panel; other handlers quit the game or open
 * the stored link.
 */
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
        // Only a strictly newer server version shows the panel. The panel is created once and
        // reused, and an equal or older version leaves the login screen as it is.
        if (CompareVersion(temp.nowVersion, ClientSocketData.version) > 0)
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

	/// <summary>
	/// Compares dot-separated integer parts from left to right, with missing parts counting as 0.
	/// "1.2" against "1.2.0" gives 0, and "1.10" against "1.9" gives 1. A non-numeric part makes
	/// int.Parse throw.
	/// </summary>
	private int CompareVersion(string a, string b)
	{
		string[] pa = a.Split('.');
		string[] pb = b.Split('.');
		int n = Mathf.Max(pa.Length, pb.Length);
		for (int i = 0; i < n; i++)
		{
			int x = i < pa.Length ? int.Parse(pa[i]) : 0;
			int y = i < pb.Length ? int.Parse(pb[i]) : 0;
			if (x != y) return x.CompareTo(y);
		}
		return 0;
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
