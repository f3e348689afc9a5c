/*
 * Keeps a UI icon over a role and shows a radial fill driven by the role's staff timer. Each frame
 * the role's world position is projected to the screen through the scene camera, then back into
 * world space through the UI camera. SetRole must be called before the first Update, or the object
 * destroys itself.
 */
using UnityEngine;

//计算，显示角色头顶的隶属关系图标，跟随角色移动，
public class StaffHeadAngel : MonoBehaviour {

    Camera UIcamera; //UI摄像机
    new Camera camera; //游戏场景摄像机
    Transform role;
    Role myRole;

    void Awake() {

        UIcamera = MainScripts.GetScencRoot.GetComponent<ScencShow>().UIcamera;
        camera = MainScripts.GetScencRoot.GetComponent<ScencShow>().camera;
    }

    public void SetRole(Transform role) //设置要跟随的角色
    {
        this.role = role;
        myRole = this.role.GetComponent<Role>();
    }

    // Update is called once per frame
    void Update() {

        // Covers both a never-set role and a role that has been destroyed; the icon removes
        // itself.
        if (role == null) {
            enabled = false;
            Destroy(this.gameObject);
            return;
        }

        Vector3 pos = camera.WorldToScreenPoint(role.position);
        Vector3 tarpos = UIcamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));

        transform.position = tarpos;

        // The fill is 1 minus AngelSurTime divided by 1800; an AngelSurTime of 0 gives a full fill
        // and 1800 gives an empty one.
        transform.FindChild("pan").GetComponent<UISprite>().fillAmount = 1 - (myRole.staff.AngelSurTime) / (30 * 60);
    }
}
