/*
 * Pages m_moveTarget horizontally by mouse drag. A press that hits a collider on the EquipDrag
 * layer starts a drag, the target follows the pointer while the button is held, and on release it
 * snaps to a page. Move and TargetMove keep index within 0 to maxIdex - 1. After each snap they
 * notify MainScripts.GetAnchor through sendMessageFunction.
 */
using UnityEngine;

public class UIDragHandle : MonoBehaviour
{
    LayerMask mask;
    Camera mainCrma;//主摄像机
    public int index;
    RaycastHit objhit;
    Ray _ray;//射线
    int maxIdex = 5;//索引最大值
    int moveDic = 560;//移动单位像素距离
    bool isDrag;//是否拖拽
    Vector3 recordPos;//点击时记录的鼠标位置
    Vector3 nowRecordPos;//当前记录的鼠标位置
    Vector3 nowMousePos;//当前的鼠标位置
    public GameObject m_moveTarget;//目标物体
    public string sendMessageFunction = string.Empty;//发送消息的方法名

    void Start()
    {
        mainCrma = GameObject.Find("Camera").GetComponent<Camera>();
        //设置掩码选择EquipDrag
        mask = 1 << LayerMask.NameToLayer("EquipDrag");
    }

    void Update()
    {
        //左键按下
        if (Input.GetMouseButtonDown(0))
        {
            _ray = mainCrma.ScreenPointToRay(Input.mousePosition);
            Debug.DrawLine(_ray.origin, objhit.point, Color.red, 2);
            // Only hits within 10 units on the EquipDrag layer start a drag; other presses are
            // ignored.
            if (Physics.Raycast(_ray, out objhit, 10, mask.value))
            {
                GameObject gameobj;
                gameobj = objhit.collider.gameObject;
                recordPos = Input.mousePosition;
                nowMousePos = recordPos;
                nowRecordPos = recordPos;
                isDrag = true;
                Debug.Log("Hit objname:" + gameobj.name + "--Hit objlayerName:" + LayerMask.LayerToName(11));
            }
        }
        //左键抬起，并且之前按下了左键
        else if (Input.GetMouseButtonUp(0) && isDrag)
        {
            isDrag = false;
            nowMousePos = Input.mousePosition;
            // nowRecordPos was updated on the last held frame, so this is the final frame's
            // movement. A flick of more than 10 pixels turns the page even when the total drag is
            // short: rightward goes to the previous page, leftward to the next.
            float frameDrag = nowMousePos.x - nowRecordPos.x;//瞬间拖动
            Debug.Log("frameDrag" + frameDrag);
            if (frameDrag > 10)
            {
                Move(false);
                return;
            }
            else if (frameDrag < -10)
            {
                Move(true);
                return;
            }

            // Otherwise a total drag of more than 190 pixels turns the page; a smaller drag snaps
            // back to the current page.
            if (nowMousePos.x - recordPos.x > 190)
            {
                Move(false);
                return;
            }
            else if (nowMousePos.x - recordPos.x <= -190)
            {
                Move(true);
                return;
            }
            TargetMove(index);
        }
        else if (isDrag && Input.GetMouseButton(0))
        {
            nowMousePos = Input.mousePosition;
            float frameDrag = nowMousePos.x - nowRecordPos.x;
            // The target moves by the same x delta as the pointer each frame, so it tracks the
            // pointer until release.
            m_moveTarget.transform.localPosition += new Vector3(frameDrag, 0, 0);
            nowRecordPos = nowMousePos;
        }
    }

    public void Move(bool isRight)
    {
        if (isRight)
        {
            // At the last page (index 4 when maxIdex is 5) or at page 0, the index stays and the
            // target snaps back.
            if (index >= maxIdex - 1)
            {
                Debug.Log("已经到尽头，不能切换");
                TargetMove(index);
                return;
            }
            index++;
            TargetMove(index);
        }
        else
        {
            if (index <= 0)
            {
                Debug.Log("已经到尽头，不能切换");
                TargetMove(index);
                return;
            }
            index--;
            TargetMove(index);
        }
    }

    private void TargetMove(int index)
    {
        // Each page lies 560 pixels left of the previous one; e.g. index 2 tweens to x = -1120
        // over 0.3 s.
        Vector3 pos = new Vector3((index) * -moveDic, 0f, 0f);
        TweenPosition twn = TweenPosition.Begin(m_moveTarget, 0.3f, pos);
        twn.method = UITweener.Method.EaseInOut;
        SendMessage();
    }
 
    private void SendMessage()
    {
        if (sendMessageFunction != string.Empty)
        {
            // An empty name sends nothing. DontRequireReceiver means no error when nothing on the
            // anchor has that method.
            MainScripts.GetAnchor.SendMessage(sendMessageFunction, SendMessageOptions.DontRequireReceiver);
        }
    }
}
