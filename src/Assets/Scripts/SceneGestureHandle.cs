/*
 * Turns scroll-wheel and touch input into a zoom value named distance and into rotation of the
 * scene camera, and switches which of two cameras renders. Start looks up three scene objects by
 * name, then makes SceneCamera the rendering camera. Each Update first changes distance from the
 * scroll wheel and clamps it to 13–27. A one-finger drag then rotates the camera, or snaps it back
 * to a fixed angle when fully zoomed out. A two-finger move steps distance by comparing the finger
 * spread with the previous frame. changeFeatureCameraHandle flips the camera choice that Start
 * set.
 */
using UnityEngine;

public class SceneGestureHandle : MonoBehaviour {
    private const float FIXED_SIZE = 27;
    private const float MIN_SIZE = 13;
    private const float MAX_SIZE = 27;
    private const float SCALE_SPEED = 1f;

    private const float MIN_X = 17.6f;
    private const float MIN_Y = 306f;
    private const float MIN_Z = -0.003f;

    private const float MAX_X = 33f;
    private const float MAX_Y = 330f;
    private const float MAX_Z = 360f;

    private const float SPEED_X = 0.5f;
    private const float SPEED_Y = 0.5f;
    private const float SPEED_Z = 0.5f;
    
    private const float NORMAL_X = 9.6f;
    private const float NORMAL_Y = 5.5f;
    private const float NORMAL_Z = -10.6f;

    private const float ROTATION_X = 27.75f;
    private const float ROTATION_Y = -40;
    private const float ROTATION_Z = 1.5f;

    /// <summary>
    /// Found by name in Start and rotated in step with SceneCamera, so it stays null if no object
    /// named "referenceObj" exists.
    /// </summary>
    private GameObject referenceObj;
    private GameObject SceneCamera;
    private GameObject FeatureCamera;
    private float mouse_x;
    private float mouse_y;
    private float mouse_z;
    /// <summary>
    /// Starts equal to FIXED_SIZE, so one-finger drags do not rotate the camera until the user has
    /// zoomed in at least a little.
    /// </summary>
    private float distance = 27;
    private float cur_x = 9.62f;
    private float cur_y = NORMAL_Y;
    private float cur_z = -10.59f;

    /// <summary>
    /// Finger positions from the last two-finger frame in which a finger moved; both start at zero.
    /// </summary>
    private Vector2 oldPosition1;
    private Vector2 oldPosition2;

    private bool isFeatureWork = false;
    

    // Use this for initialization
    void Start() {
        referenceObj = GameObject.Find("referenceObj");
        SceneCamera = GameObject.Find("SceneCamera");
        FeatureCamera = GameObject.Find("FeatureCamera");
        setFeatureCameraHandle(false);
    }

    // Update is called once per frame
    void Update() {
        // A positive wheel value lowers distance, so scrolling forward zooms in; with SCALE_SPEED
        // at 1, one axis unit changes distance by one.
        distance += -Input.GetAxis("Mouse ScrollWheel") * SCALE_SPEED; ;
        distance = Mathf.Clamp(distance, MIN_SIZE, FIXED_SIZE);
        if (Input.touchCount == 1) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                // After the clamp distance can never exceed 27, so rotation happens only while
                // distance is below 27, that is, whenever the view is zoomed in at all.
                if (FIXED_SIZE > distance) {//大于指定缩放比例值的情况下旋转镜头
                    // Copying the camera's current rotation first means referenceObj and
                    // SceneCamera receive the same delta from the same starting orientation.
                    referenceObj.transform.localRotation = SceneCamera.transform.localRotation;
                    mouse_x = -Input.GetAxis("Mouse X") * SPEED_X;
                    mouse_y = Input.GetAxis("Mouse Y") * SPEED_Y;

                    referenceObj.transform.Rotate(new Vector3(mouse_y, mouse_x, 0));
                    SceneCamera.transform.Rotate(new Vector3(mouse_y, mouse_x, 0));
                    } else {//小于指定值无法执行，只是一个校正用的
                        // Reached when distance is exactly 27; instead of rotating, the drag
                        // resets the camera to the fixed Euler angles (27.75, -40, 1.5).
                        distance = FIXED_SIZE;
                        SceneCamera.transform.localRotation = Quaternion.Euler(ROTATION_X, ROTATION_Y, ROTATION_Z);
                    }
            }
        }
        if (Input.touchCount > 1) {
            // Only the first two touches are read, even if more fingers are down.
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved) {
                Vector2 newPostion1 = Input.GetTouch(0).position;
                Vector2 newPostion2 = Input.GetTouch(1).position;
                // On the first such frame oldPosition1 and oldPosition2 are both zero, so the old
                // spread is 0, any real spread counts as spreading, and distance drops by one
                // step.
                if (isEnlarge(oldPosition1, oldPosition2, newPostion1, newPostion2)) {
                    if(distance > MIN_SIZE) {
                        // Each moved frame changes distance by one; for example 14 becomes 13, and
                        // further spreading then holds it at 13.
                        distance -= SCALE_SPEED;
                    } else {
                        distance = MIN_SIZE;
                    }
                } else {
                    if (distance < FIXED_SIZE) {
                        distance += SCALE_SPEED;
                    } else {
                        // Pinching at the zoomed-out limit also resets cur_x, cur_y and cur_z to
                        // the NORMAL constants.
                        distance = FIXED_SIZE;
                        cur_x = NORMAL_X;
                        cur_y = NORMAL_Y;
                        cur_z = NORMAL_Z;
                    }
                }

                // Positions are stored only on frames where a finger moved, so the next comparison
                // uses the last moving frame.
                oldPosition1 = newPostion1;
                oldPosition2 = newPostion2;
            }
        }
    }
    /// <summary>
    /// 通过对比两个手指前后的位置判断是否放大2点间的距离，true代表2点之间的距离扩大，false代表2点之间的距离缩小
    /// </summary>
    /// <param name="oP1">之前的1点位置</param>
    /// <param name="oP2">之前的2点位置</param>
    /// <param name="nP1">最新的1点位置</param>
    /// <param name="nP2">最新的2点位置</param>
    /// <returns>ture为两指放大，false为两指缩小</returns>
    private bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2) {
        //函数传入上一次触摸两点的位置与本次触摸两点的位置计算出用户的手势
        float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
        // Equal spreads return false, so a move that keeps the distance unchanged is treated as a
        // pinch.
        if (leng1 < leng2) {
            return true;//放大手势
        } else {
            return false;//缩小手势
        }
    }

    private void LateUpdate() {
        
    }

    private void setFeatureCameraHandle(bool isActive) {
        // If either camera was not found, nothing changes, including isFeatureWork.
        if (SceneCamera != null && FeatureCamera != null) {
            isFeatureWork = isActive;
            if (isActive) {
                // The active camera gets a far clip plane of 2000 and the other gets 0.
                FeatureCamera.transform.GetComponent<Camera>().farClipPlane = 2000;
                SceneCamera.transform.GetComponent<Camera>().farClipPlane = 0;
            } else {
                FeatureCamera.transform.GetComponent<Camera>().farClipPlane = 0;
                SceneCamera.transform.GetComponent<Camera>().farClipPlane = 2000;
            }
        }
    }

    public void changeFeatureCameraHandle() {
        // Each call switches to the opposite camera, starting from the scene camera set by Start.
        setFeatureCameraHandle(!isFeatureWork);
    }
}
