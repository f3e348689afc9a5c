/*
 * Makes a UI element follow a role on screen. Every frame it converts the role's world position to
 * screen coordinates with the scene camera, then back to world space with the UI camera, and it
 * destroys itself once the role is null.
 */
using UnityEngine;
using System.Collections;

//角色附加UI显示
public class StaffHeadShow : MonoBehaviour {

    Camera UIcamera; //UI摄像机
    Camera camera; //游戏场景摄像机

    Transform role;

    void Awake() {
        UIcamera = MainScripts.GetScencRoot.GetComponent<ScencShow>().UIcamera;
        camera = MainScripts.GetScencRoot.GetComponent<ScencShow>().camera;
    }

    // Use this for initialization
    void Start() {

    }

    //附加的角色UI显示根据角色移动而移动
    public void SetRole(Transform role) {
        this.role = role;
    }

    IEnumerator UpdatePos() {
        yield return new WaitForSeconds(0.05f);
        StartCoroutine("UpdatePos");
    }

    void Update() {
        // A role that was never set, or that has been destroyed, ends this object on the next
        // frame.
        if (role == null) {
            enabled = false;
            Destroy(this.gameObject);
            return;
        }
        Vector3 pos = camera.WorldToScreenPoint(role.position);
        // The screen point is passed with z = 0, so it is placed on the UI camera's near side
        // rather than at the role's depth.
        Vector3 tarpos = UIcamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));

        transform.position = tarpos;
    }
}
