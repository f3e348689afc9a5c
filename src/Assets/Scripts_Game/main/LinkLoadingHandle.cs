/*
 * Shows and hides a shared loading window with an optional black backdrop. The window is created
 * once, from editor resources or from a downloaded bundle.
 */
using UnityEngine;
using System.Collections;

public class LinkLoadingHandle : MonoBehaviour {
		private GameObject LinkLoading;

	public  IEnumerator ShowLinkLoading(bool backBg=false){

				if(LinkLoading==null){
						//获取UI资源
						if(MainScripts.isEditor){
								LoadingResourceType.GetResourceLoad (out LinkLoading,"Windows/Scenes/LinkLoading", MainScripts.GetAnchor.transform, false);
						}
						else
						{
								yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "LinkLoading", Resource_Type.Resource_Windows));
								LinkLoading = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("LinkLoading", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, false);
						}
				}
				
				// The backdrop is set on every call, so a reused window follows the latest backBg.
				if (backBg) {
						LinkLoading.transform.Find ("ba_black").gameObject.SetActive(true);
				} else {
						LinkLoading.transform.Find ("ba_black").gameObject.SetActive(false);
				}

				LinkLoading.gameObject.SetActive(true);
		}
		public void HideLinkLoading(){
				// Only deactivates the window, keeping it for the next ShowLinkLoading.
				if (LinkLoading!=null) {
						LinkLoading.gameObject.SetActive(false);
				}

		}
}
