/*
 * Plays short fly-and-bounce feedback animations on UI sprites and moves the scene camera between
 * preset views. Start finds or creates a hidden template sprite and resolves the scene and UI
 * cameras. Most effect methods then clone that template, or a given object, and place it by
 * projecting a scene or UI position into UI space. A coroutine then tweens the clone, may bump an
 * integer UILabel or count up a "+N" label, and destroys it. Camera moves index three-entry tables
 * by the company scene id minus one and can open the achievement panel two seconds later, while
 * Update turns clicks on scene colliders into boss, seat-unlock or shop actions.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ScencShow : MonoBehaviour
{
    #region 固定字段
    /// <summary>
    /// UIToUIFlyObject holds a fly object for STAY_TIME and then tweens it for STRAIGHT_TIME, so
    /// each such object lives about 2 s.
    /// </summary>
    private const float STAY_TIME = 1.0F;           //停留时间
    private const float STRAIGHT_TIME = 1.0F;        //直线时间

    /// <summary>
    /// SetUpspringEffect uses these timings with the two gaps below: it rises 20 units over 0.1 s,
    /// rises 10 more over 0.2 s, then drops 10 over 0.5 s without waiting for the drop to finish.
    /// TIME2 also sets the length of each half of the parent scale pulse and the period of the
    /// looping desTxt bob.
    /// </summary>
    private const float Upspring_start_TIME1 = 0.1f;  //向上移动第一阶段时间
    private const float Upspring_start_TIME2 = 0.2f;  //向上移动第二阶段时间
    private const float Upspring_start_TIME3 = 0.5f;  //返回时间
    private const float Fly_TO_TOP_BAR_TIME = 0.5f; //UI出现以后飞向topBar的时间

    private const float Curve_Update_Time = 0.1f;    //曲线更新时间
    /// <summary>
    /// SetCurveEffect uses this when its duration argument is 0. Its six fixed 0.1 s steps then
    /// span exactly this time, so the horizontal motion ends on the target.
    /// </summary>
    private const float Curve_duration = 0.6f;       //曲线滑动时间
    private const string ADD_VALUE_PREFIX_STR = "+"; //加数据的前缀符

    /// <summary>
    /// Each half of the target label's up-and-back bounce lasts this long, and the bounce height is
    /// Upspring_target_GAP1.
    /// </summary>
    private const float Upspring_target_value_TIME = 0.3f;  //跳数值的显示时间
    private const float Upspring_start_GAP1 = 20;      //向上移动第一阶段高度
    private const float Upspring_start_GAP2 = 10;      //向上移动第二阶段高度
    private const float Upspring_target_GAP1 = 5;            //目标点数值跳起高度
    /// <summary>
    /// Equals Fly_TO_TOP_BAR_TIME, so the wait in SetUpspringEffect ends when the fly-to-top-bar
    /// tween ends and only then is changeTopVsValue called.
    /// </summary>
    private const float flyWaitTime = 0.5f;
    public const float playWaitTime = 1.1f;
    #endregion

    /// <summary>
    /// Template that most effect methods clone; Start fills it, so those methods depend on Start
    /// having run.
    /// </summary>
    public GameObject gameObjectTarger;
    public new Camera camera;
    public Camera UIcamera;
    /// <summary>
    /// Inspector-tunable tween lengths for SetFirstPosEffect (all four) and SetUIToUIMove
    /// (speedTime1).
    /// </summary>
    public float speedTime2 = 0.2f;
    public float speedTime3 = 0.2f;
    public float speedTime4 = 0.5f;
    public float speedTime1 = 0.3f;
    /// <summary>
    /// Overwritten with the latest startPos by SetStartPos, SetUpspringShow and SetUpspringShow2.
    /// </summary>
    public GameObject firstTarger;
    /// <summary>
    /// Height in local UI units of the first rise in SetFirstPosEffect.
    /// </summary>
    public float FirstPosDir = 80;
    private float mReleaseTime = 0; //用来做timer 释放 待处理动作的

    #region 场景动画
    /// <summary>
    /// Default overview poses for each scene, indexed by m_CompanySceneId - 1, so only scene ids 1
    /// to 3 have entries; the rotations and sizes below share this indexing.
    /// </summary>
    private Vector3[] SceneDefaultCameraPos = {
        new Vector3(-53,43.7f,49.5f),
        new Vector3(-50,32.30003f,49.20006f),
        new Vector3(-83.5f,49.20002f,64.90002f)
    };
    private Vector3[] SceneDefaultCameraRotate = {
        new Vector3(29.99998f,131.1f,0.3000771f),
        new Vector3(26.10002f,131.1f,0.29997f),
        new Vector3(29.99997f,131.1f,0.3000771f)
    };

    /// <summary>
    /// Target orthographicSize for the default view of each scene, reached by SetSceneCameraSize.
    /// </summary>
    private float[] SceneDefaultCameraSize = { 27.29F, 32.9f, 33.1f };

    /// <summary>
    /// Close-up poses and sizes used by PlayCameraAnimation and OpenAchivePanelWithAnim before the
    /// achievement panel opens.
    /// </summary>
    private Vector3[] SceneCameraPos = {
        new Vector3(-25.1f,12.3f,2.4f),
        new Vector3(-8.6f,17.6f,-3.5f),
        new Vector3(-28.2f,9.8f,2.59f)
    };
    private Vector3[] SceneCameraRotate = {
        new Vector3(0f,180f,0f),
        new Vector3(0f,180f,0f),
        new Vector3(0f,180f,0f)
    };
    private float[] SceneCameraSize = { 12.3F, 17.7F, 10F };

    /// <summary>
    /// Delay between the 50 size steps of SetSceneCameraSize: 50 × 0.03 s = 1.5 s, the same length
    /// as the camera position and rotation tweens.
    /// </summary>
    private float WaitTime = 0.03F;
    #endregion

    #region timer 用来做timer 释放 待处理动作的
    /// <summary>
    /// Index passed to OpenAchieveVieHandle when the invoked OpenAchivePanel runs;
    /// PlayCameraAnimation sets it to -1, OpenAchivePanelWithAnim to the caller's index.
    /// </summary>
    int achieveIndex;
    #endregion


    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

        // Reuses a template that is already in the scene, so a second instance of this component
        // shares one template instead of loading another.
        gameObjectTarger = GameObject.Find("ScenShow(Clone)");
        if (gameObjectTarger == null)
        {

            // Loads the template prefab from Resources and parents it under the "Anchor" object;
            // Instantiate fails if the path does not resolve.
            Object obj = Resources.Load("Windows/ScencShow/ScenShow");
            gameObjectTarger = Instantiate(obj) as GameObject;
            gameObjectTarger.transform.parent = GameObject.Find("Anchor").transform;
            gameObjectTarger.transform.localScale = Vector3.one;
            // Parks the template far outside the visible area; clones take their own position, so
            // the template never shows.
            gameObjectTarger.transform.localPosition = new Vector3(1000, 1000, 1000);
            // The cameras are looked up only on this branch; when the template already existed,
            // camera and UIcamera keep whatever the inspector assigned.
            if (camera == null)
            {
                camera = GameObject.Find("SceneCamera").GetComponent<Camera>();
            }
            if (UIcamera == null)
            {
                UIcamera = GameObject.Find("Camera").GetComponent<Camera>();
            }
        }
    }

    /// <summary>
    /// UI移动逻辑
    /// </summary>
    /// <param name="type"></param>
    /// <param name="startPos"></param>
    /// <param name="targerPos"></param>
    public void SetUIToUIMove(ScencBugShowType type, GameObject startPos, GameObject targerPos)
    {

        // Clones the template as a sibling of the target and starts it at startPos's world
        // position. The tween then moves it to the target's local position in that shared parent.
        GameObject go = Instantiate(gameObjectTarger) as GameObject;
        go.transform.parent = targerPos.transform.parent.transform;
        go.transform.position = startPos.transform.position;
        go.transform.localScale = Vector3.one;
        go.name = "ScenShow";
        go.GetComponent<UISprite>().spriteName = type.ToString();
        go.GetComponent<UISprite>().depth = 13;
        TweenPosition.Begin(go, speedTime1, targerPos.transform.localPosition);
        // The destroy delay equals the tween length, so the clone disappears as it arrives.
        Destroy(go, speedTime1);
        // The target's integer label goes up by one as soon as the flight starts, not when it
        // lands; int.Parse throws a FormatException if the label text is not an integer.
        UILabel u = targerPos.GetComponent<UILabel>();
        if (u != null)
        {
            int count = int.Parse(targerPos.GetComponent<UILabel>().text) + 1;
            targerPos.GetComponent<UILabel>().text = count.ToString();
        }

    }

    /// <summary>
    /// Sets the start position.
    /// UI移动E
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="startPos">Start position.</param>
    /// <param name="targerPos">Targer position.</param>
    public void SetStartPos(ScencBugShowType type, GameObject startPos, GameObject targerPos)
    {
        // Used for a scene object: its world position goes through the scene camera to screen
        // space and then through the UI camera back to world space, so the sprite appears over the
        // object.
        firstTarger = startPos;
        GameObject curshow = Instantiate(gameObjectTarger) as GameObject;
        curshow.transform.parent = targerPos.transform.parent.transform;
        curshow.transform.localScale = Vector3.one;
        curshow.name = "ScenShow";
        curshow.GetComponent<UISprite>().spriteName = type.ToString();
        curshow.GetComponent<UISprite>().depth = 13;
        Vector3 screenPos = camera.WorldToScreenPoint(startPos.transform.position);
        // Zeroing the screen depth puts the point on the UI camera's near plane before the inverse
        // projection.
        screenPos.z = 0;
        Vector3 pos1 = UIcamera.ScreenToWorldPoint(screenPos);
        curshow.transform.position = pos1;
        StartCoroutine(SetFirstPosEffect(type, curshow, startPos, targerPos));
    }

    /// <summary>
    ///  //UI移动(进度条)1S后向上滑 0.2时间向上0.1S向下
    /// </summary>
    /// <returns>The target position.</returns>
    /// <param name="type">Type.</param>
    /// <param name="cur">Current.</param>
    /// <param name="startPos">Start position.</param>
    /// <param name="targerPos">Targer position.</param>
    private IEnumerator SetFirstPosEffect(ScencBugShowType type, GameObject cur, GameObject startPos, GameObject targerPos)
    {
        // Each tween starts from the position the previous tween reached, because the next Begin
        // is issued only after waiting that tween's full length. Here the sprite rises
        // FirstPosDir, dips 10, then rises 10 back.
        TweenPosition.Begin(cur, speedTime1, cur.transform.localPosition + new Vector3(0, FirstPosDir, 0));
        yield return new WaitForSeconds(speedTime1);
        TweenPosition.Begin(cur, speedTime2, cur.transform.localPosition - new Vector3(0, Upspring_start_GAP2, 0));
        yield return new WaitForSeconds(speedTime2);
        TweenPosition.Begin(cur, speedTime3, cur.transform.localPosition + new Vector3(0, Upspring_start_GAP2, 0));
        // Waits only speedTime3 - 0.1 (0.1 s with the default 0.2), so the label increment and the
        // final flight begin before the last rise completes. The next Begin then restarts the
        // position tween from wherever the sprite is.
        yield return new WaitForSeconds(speedTime3 - 0.1f);


        // Same integer-label increment as SetUIToUIMove; it happens as the sprite leaves for the
        // target, not on arrival.
        UILabel u = targerPos.GetComponent<UILabel>();
        if (u != null)
        {
            int count = int.Parse(targerPos.GetComponent<UILabel>().text) + 1;
            targerPos.GetComponent<UILabel>().text = count.ToString();
        }
        // The clone is destroyed once this flight's full length has passed.
        TweenPosition tw2 = TweenPosition.Begin(cur, speedTime4, targerPos.transform.localPosition);
        yield return new WaitForSeconds(speedTime4); ;
        Destroy(cur);
    }

    /// <summary>
    /// UI移动数值变化使用这个接口
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="startPos">Start position.</param>
    /// <param name="targerPos">Targer position.</param>
    /// <param name="effType">Effect type. 使用.......类型</param>
    /// <param name="flyValue">Fly Value = " X" + flyValue.数值后缀</param>
    public void SetUIToUIMove2(ScencBugShowType type, GameObject startPos, GameObject targerPos, int effType = -1, int flyValue = 0)
    {
        // Expresses the target's world position in the local space of startPos's parent, which is
        // where the clone lives, and forces z to -220 there.
        Vector3 targetPos = startPos.transform.parent.transform.InverseTransformPoint(targerPos.transform.position);
        targetPos = new Vector3(targetPos.x, targetPos.y, -220.0f);

        GameObject go = Instantiate(gameObjectTarger) as GameObject;
        go.transform.parent = startPos.transform.parent.transform;
        Vector3 localPosNow = startPos.transform.localPosition;
        // The clone copies startPos's local x and y under the same parent, with z reset to 0.
        go.transform.localPosition = new Vector3(localPosNow.x, localPosNow.y, 0);
        go.transform.localScale = Vector3.one;
        go.name = "ScenShow";
        go.GetComponent<UISprite>().spriteName = type.ToString();
        go.GetComponent<UISprite>().depth = 20;
        // Makes sure the clone has its own UIPanel at depth 8 whether or not the template already
        // carried one, so it draws as a separate panel.
        if (go.GetComponent<UIPanel>() == null)
            go.AddComponent<UIPanel>().depth = 8;
        go.GetComponent<UIPanel>().depth = 8;

        // The " X" suffix label shows only when the template has a "value" child and flyValue is
        // positive; flyValue 3 gives " X3" in white size-30 text with a blue outline.
        if ((go.transform.Find("value") != null) && (flyValue > 0))
        {
            go.transform.Find("value").gameObject.SetActive(true);
            go.transform.Find("value").GetComponent<UILabel>().text = " X" + flyValue;
            go.transform.Find("value").GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
            go.transform.Find("value").GetComponent<UILabel>().effectColor = new Color(0, 49.0f / 255.0f, 103.0f / 255.0f, 1);
            go.transform.Find("value").GetComponent<UILabel>().fontSize = 30;
        }

        //黑色自定义背景,请参考BasicInfoWindow.cs NewtBasicInfo()和LaboratoryReshapeHandle.cs OpenStoreyReshapePro()的实现方式
        if (effType > -1 && effType < 3)
        {
            // For effType 0, 1 or 2 a circle effect is loaded under the clone and the computed
            // target is replaced by a fixed local point for that type; any other effType keeps the
            // computed target and gets no effect.
            StartCoroutine(loadCircleEffect(go.transform));

            //FOR BasicInfoWindow.cs NewtBasicInfo
            if (effType == 0)
                targetPos = new Vector3(-308, -408, -200);   //体力
            else if (effType == 1)
                targetPos = new Vector3(-161, -407, -200);   //人气值
            else if (effType == 2)
                targetPos = new Vector3(-10, -410, -200);   //粉丝数
        }
        // The fly is a straight tween: hold 1 s, move 1 s, destroy.
        StartCoroutine(UIToUIFlyObject(go, targetPos));
    }

    /// <summary>
    /// 圆环背景特效加载
    /// </summary>
    /// <returns>The circle effect.</returns>
    /// <param name="tf">要加载的物体根节点.</param>
    private IEnumerator loadCircleEffect(Transform tf)
    {
        // Waits for the bundle download coroutine to finish before creating the effect instance
        // under tf; the returned instance is only kept in a local.
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(
            "Effect/Object/", "effect1010", Resource_Type.Resource_Effect));
        GameObject eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1010", tf, Resource_Type.Resource_Effect);
    }

    /// <summary>
    /// UI移动逻辑2
    /// </summary>
    /// <param name="oo"></param>
    /// <param name="bendiPos"></param>
    /// <returns>The start position.</returns>
    private IEnumerator UIToUIFlyObject(GameObject oo, Vector3 bendiPos)
    {
        // The object stays still first, then tweens its local position for STRAIGHT_TIME, and is
        // destroyed once that time has passed.
        yield return new WaitForSeconds(STAY_TIME);
        TweenPosition.Begin(oo, STRAIGHT_TIME, bendiPos);
        yield return new WaitForSeconds(STRAIGHT_TIME);
        Destroy(oo);
    }

    /// <summary>
    /// UI移动逻辑3
    /// </summary>
    /// <param name="type"></param>
    /// <param name="startPos"></param>
    /// <param name="targerPos"></param>
    public void SetUIToUIMove3(ScencBugShowType type, GameObject startPos, GameObject targerPos, int effType = -1)
    {
        // Same placement as SetUIToUIMove2, but the sprite is resized to 40×40 and its panel ends
        // at depth 8. The AddComponent call sets depth 6 first and the following line overrides
        // it.
        Vector3 targetPos = startPos.transform.parent.transform.InverseTransformPoint(targerPos.transform.position);
        targetPos = new Vector3(targetPos.x, targetPos.y, -220.0f);
        GameObject go = Instantiate(gameObjectTarger) as GameObject;
        go.transform.parent = startPos.transform.parent.transform;
        Vector3 localPosNow = startPos.transform.localPosition;
        go.transform.localPosition = new Vector3(localPosNow.x, localPosNow.y, 0);
        go.transform.localScale = Vector3.one;
        go.name = "ScenShow";
        go.GetComponent<UISprite>().spriteName = type.ToString();
        go.GetComponent<UISprite>().depth = 20;
        go.GetComponent<UISprite>().SetDimensions(40, 40);
        go.AddComponent<UIPanel>().depth = 6;
        go.GetComponent<UIPanel>().depth = 8;

        //TopBar的属性点
        if (effType == 1)
            targetPos = new Vector3(82, -63, -200);
        else if (effType == 2)
            targetPos = new Vector3(383, 46, -200);
        else if (effType == 3)
            targetPos = new Vector3(-0.78125f, -220, -200);
        else if (effType == 4)
            targetPos = new Vector3(-178, -220, -200);
        else if (effType == 5)
            targetPos = new Vector3(63.49609f, -220, -200);
        else if (effType == 6)
            targetPos = new Vector3(303.1641f, -220, -200);
        // effType 1 to 6 replace the computed target with fixed local points, and any other value
        // keeps the target projected from targerPos; the move is the curved path of SetCurveEffect
        // with default 0.6 s timing, and the clone is destroyed at the end.
        StartCoroutine(SetCurveEffect(go, targetPos));
    }

    /// <summary>
    /// 用来生成曲线动画2
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="parent">需要放置曲线物体的父物体</param>
    public void SetCurvePos(GameObject startPos, GameObject parent, int effType = -1)
    {
        // effType -1 (the default) makes the call a no-op.
        Debug.Log("effType = " + effType);
        if (effType == -1)
            return;
        Vector3 targetPos;
        targetPos = new Vector3();
        // Clones startPos itself rather than the template, so the flying sprite looks like the
        // source icon. It is doubled in size and put at the source's position expressed in
        // parent's local space.
        GameObject go = Instantiate(startPos) as GameObject;
        go.transform.parent = parent.transform;
        go.transform.localScale = Vector3.one * 2;
        Vector3 localPosNow = go.transform.parent.transform.InverseTransformPoint(startPos.transform.position);
        go.transform.localPosition = new Vector3(localPosNow.x, localPosNow.y, 0);
        go.name = "ScenShow";
        go.GetComponent<UISprite>().depth = 10;
        go.GetComponent<UISprite>().SetDimensions(40, 40);
        go.AddComponent<UIPanel>().depth = 4;
        // For 1, 2 and 4 the target is an icon found under m_mainPane and converted into
        // m_mainPane's local space. SetCurveEffect then uses that value as a local position under
        // parent. FindChild returns null if a path is missing, and the call that follows then
        // throws.
        if (effType > 0)
        {
            switch (effType)
            {
                case 1:
                    Vector3 pos = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Top-Left-Btns/gold-btn/icon").TransformPoint(Vector3.zero);
                    targetPos = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.InverseTransformPoint(pos);
                    break;
                case 2:
                    pos = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Top-Left-Btns/fans-btn/icon").TransformPoint(Vector3.zero);
                    targetPos = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.InverseTransformPoint(pos);
                    break;
                case 3:
                    targetPos = new Vector3(334, 295, -200);    //钻石坐标
                    break;
                case 4:	//res配置
                    pos = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn/icon").TransformPoint(Vector3.zero);
                    targetPos = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.InverseTransformPoint(pos);
										break;
								case 5:
										targetPos = new Vector3(-86, 299, -200);
										break;
								case 6:
										targetPos = new Vector3(-185.9961f, 285, -200);
										break;
                default:
                    break;
            }

        }
        // effType 0 and values outside the cases leave targetPos at zero, i.e. the local origin of
        // parent; the final depths put the sprite and its panel above the values set earlier.
        Debug.Log("targetPos = " + targetPos);
        go.GetComponent<UISprite>().depth = 50;
        go.GetComponent<UIPanel>().depth = 20;
        StartCoroutine(SetCurveEffect(go, targetPos));
    }

    /// <summary>
    /// 用来生成曲线动画
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="parent">需要放置曲线物体的父物体</param>
    public void PlayCurvePos(GameObject startPos, GameObject parent, int effType = -1)
    {
        // Unlike SetCurvePos there is no early return: effType -1, 0 or an unknown value sends the
        // clone to parent's local origin, while 1 to 4 use fixed points.
        Debug.Log("effType = " + effType);
        Vector3 targetPos;
        targetPos = new Vector3();
        // The clone keeps scale 1, gets a 40×40 sprite and its own panel at depth 10.
        GameObject go = Instantiate(startPos) as GameObject;
        go.transform.parent = parent.transform;
        go.transform.localScale = Vector3.one;
        Vector3 localPosNow = go.transform.parent.transform.InverseTransformPoint(startPos.transform.position);
        go.transform.localPosition = new Vector3(localPosNow.x, localPosNow.y, 0);
        go.name = "ScenShow";
        go.GetComponent<UISprite>().depth = 10;
        go.GetComponent<UISprite>().SetDimensions(40, 40);
        go.AddComponent<UIPanel>().depth = 10;
        if (effType > 0)
        {
            switch (effType)
            {
                case 4:
                    targetPos = new Vector3(-272, 285, -200);  //球探坐标
                    break;
                case 1://calcSc		
                    targetPos = new Vector3(151f, 285, -200);    //程序奇技
                    break;
                case 2://calmSe	
                    targetPos = new Vector3(330, 285, -200);  //美术工坊
                    break;
                case 3://Buzz
                    targetPos = new Vector3(-450, 285, -200);  //市场风向
                    break;
                default:
                    break;
            }
        }
        StartCoroutine(SetCurveEffect(go, targetPos));
    }


    /// <summary>
    /// 用来生成曲线动画,粉丝增加 中
    /// </summary>
    /// <returns>The curve position2.</returns>
    /// <param name="startPos">Start position.</param>
    /// <param name="parent">Parent.</param>
    public IEnumerator PlayCurvePos2(GameObject startPos, GameObject parent)
    {
        // Flies a clone of startPos to parent's local origin (targetPos stays zero) on a 0.8 s
        // curve, and destroys it at the end.
        Vector3 targetPos;
        targetPos = new Vector3();
        GameObject o = Instantiate(startPos) as GameObject;
        o.transform.parent = parent.transform;
        o.transform.localScale = Vector3.one;
        Vector3 pos = o.transform.parent.transform.InverseTransformPoint(startPos.transform.position);
        o.transform.localPosition = new Vector3(pos.x, pos.y, 0);
        o.name = "ScenShow";
        o.AddComponent<UIPanel>().depth = 15;
        StartCoroutine(SetCurveEffect(o, targetPos, true, 0.8f));

        // 1.1 s covers the 0.5 s dip plus the 0.6 s of curve steps, so the pulse starts as the
        // clone arrives.
        yield return new WaitForSeconds(1.1f);

        // The parent swells to 1.2× over 0.2 s and returns to 1× over 0.2 s. As an IEnumerator
        // this runs only when the caller starts it as a coroutine.
        TweenScale.Begin(parent, Upspring_start_TIME2, new Vector3(1.2f, 1.2f, 1.2f));
        yield return new WaitForSeconds(Upspring_start_TIME2);
        TweenScale.Begin(parent, Upspring_start_TIME2, new Vector3(1f, 1f, 1f));
    }

    /// <summary>
    /// 用来生成曲线动画,凯蒂表情，中
    /// </summary>
    /// <param name="startPos">Start position.</param>
    /// <param name="parent">Parent.</param>
    public IEnumerator PlayCurvePos3(GameObject startPos, GameObject parent)
    {
        //tip的处理方式	
        startPos.transform.localScale = Vector3.one;
        // Moves startPos itself instead of a clone toward parent's position in startPos's parent
        // space, and destroys startPos when the curve ends.
        Vector3 pos = startPos.transform.parent.transform.InverseTransformPoint(startPos.transform.position);
        Vector3 targetPos = startPos.transform.parent.transform.InverseTransformPoint(parent.transform.position);
        StartCoroutine(SetCurveEffect(startPos, targetPos, true, 0.8f));
        // Same timing as PlayCurvePos2: wait for the dip and curve steps, then pulse the parent's
        // scale.
        yield return new WaitForSeconds(1.1f);

        TweenScale.Begin(parent, Upspring_start_TIME2, new Vector3(1.2f, 1.2f, 1.2f));
        yield return new WaitForSeconds(Upspring_start_TIME2);
        TweenScale.Begin(parent, Upspring_start_TIME2, new Vector3(1f, 1f, 1f));
    }

    /// <summary>
    /// 曲线动画
    /// </summary>
    /// <param name="oo"></param>
    /// <param name="targetPos"></param>
    /// <param name="destroy"></param>
    /// <returns></returns>
    public IEnumerator SetCurveEffect(GameObject oo, Vector3 targetPos, bool destroy = true, float duration = 0)
    {
        // A duration of 0 means the default 0.6 s.
        float time = duration == 0 ? Curve_duration : duration;

        // A 0.5 s wind-up moves the object away from the target by 5% of the vertical gap; a
        // target 200 units above gives a dip of 10 units.
        TweenPosition.Begin(oo, 0.5f, oo.transform.localPosition + new Vector3(0, -((targetPos.y - oo.transform.localPosition.y) * 0.05f), 0));
        yield return new WaitForSeconds(0.5f);
        // Horizontal speed is the gap divided by duration, but only six 0.1 s steps run. With 0.6
        // s x reaches the target; with the 0.8 s used by PlayCurvePos2/3 it covers 0.6 / 0.8 =
        // three quarters of the gap.
        float xSpeed = (targetPos.x - oo.transform.localPosition.x) / time;
        Debug.Log("ooNow.transform.localPosition.y =" + oo.transform.localPosition.y);
        Debug.Log("targetPos.y " + targetPos.y);
        float cha = targetPos.y - oo.transform.localPosition.y;
        cha *= 2;
        // Vertical motion is uniformly accelerated from rest: a = 2·dy / 0.6², and 0.5·a·(0.6)² =
        // dy, so y lands on the target at step 6 whatever the duration.
        float ySpeed = cha / 0.36F;
        float tempy = oo.transform.localPosition.y;
        float tempx = oo.transform.localPosition.x;
        for (int i = 1; i <= 6; i++)
        {
            // Step i targets (x0 + vx·0.1·i, y0 + 0.5·a·(0.1·i)², 0). For dy = 100, a ≈ 555.6
            // gives y offsets of about 2.8, 11.1, 25, 44.4, 69.4 and 100. z is always 0, so
            // targetPos.z plays no part.
            Vector3 pos = new Vector3(tempx + xSpeed * 0.1f * i, tempy + (0.5f * ySpeed * 0.1f * 0.1f * i * i), 0);
            TweenPosition.Begin(oo, 0.1f, pos);
            yield return new WaitForSeconds(0.1f);
        }
        Debug.Log("ooNow.transform =" + oo.transform);
        // With destroy false the object stays at the end of the curve.
        if (destroy)
        {
            Destroy(oo);
        }
    }

    /// <summary>
    /// 显示数据增加
    /// </summary>
    /// <param name="type"></param>
    /// <param name="startPos"></param>
    /// <param name="targerPos"></param>
    /// <param name="changeValue">数据变化值</param>
    /// <param name="changeTime">数据变化时间</param>
    /// 一次可播放多件同时移动的特效
    /// Team role 1,2    effect  a new sprite for team2.
    public void SetUpspringShow(ScencBugShowType type, GameObject startPos, GameObject targerPos, int changeValue = 1, float changeTime = 0
    , int popType = 0, int whoStyle = 0)
    {
        // The clone is only set up when both endpoints are non-null, and it is parented under
        // targerPos whether or not that has a "Value" child.
        firstTarger = startPos; GameObject go = Instantiate(gameObjectTarger) as GameObject;

        if (targerPos != null && startPos != null)
        {
            if (targerPos.transform.Find("Value") != null)
            {
                go.transform.parent = targerPos.transform;
            }
            else
            {
                go.transform.parent = targerPos.transform;
            }



            Vector3 screenPos;
            // whoStyle 0 means startPos is a scene object projected through the scene camera. Any
            // other value treats it as a UI object projected through the UI camera, and also sets
            // the clone's panel depth to 3.
            if (whoStyle == 0)
            {
                go.GetComponent<UISprite>().depth = 1;
                screenPos = camera.WorldToScreenPoint(startPos.transform.position);
            }
            else
            {
                go.GetComponent<UISprite>().depth = 3;
                go.GetComponent<UIPanel>().depth = 3;
                screenPos = UIcamera.WorldToScreenPoint(startPos.transform.position);
            }


            // Zeroed screen depth, then the UI camera maps the screen point back to a world
            // position inside the UI.
            screenPos.z = 0;
            Vector3 pos1 = UIcamera.ScreenToWorldPoint(screenPos);
            // A nonzero popType makes a larger 1.5× pop with recoloured yellow text and a pink
            // outline, lifted 0.1 world units. It needs a "value" child, or the Find call yields
            // null and throws.
            if (popType == 0)
            {
                go.transform.localScale = Vector3.one;
            }
            else
            {
                go.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                go.transform.Find("value").GetComponent<UILabel>().color = new Color(246f / 255f, 1, 108f / 255f, 1);
                go.transform.Find("value").GetComponent<UILabel>().effectColor = new Color(244f / 255f, 44f / 255f, 99f / 255f, 1f);
                pos1.y += 0.1f;
            }

            go.name = "ScenShow";
            go.GetComponent<UISprite>().spriteName = type.ToString();
            go.transform.position = pos1;
            // changeTime is the total time for the "+N" count-up; SetUpspringEffect splits it per
            // unit, and with the default 0 no count-up runs.
            StartCoroutine(SetUpspringEffect(type, go, startPos, targerPos, changeValue, changeTime, popType, whoStyle));
        }

    }

    public void SetUpspringShow2(ScencBugShowType type, GameObject startPos, GameObject targerPos, int changeValue = 1, float changeTime = 1
    , int popType = 0)
    {
        // Simpler variant for scene starts only: the clone goes under targerPos if it has a
        // "Value" child, otherwise under targerPos's parent, and targerPos must not be null.
        firstTarger = startPos; GameObject go = Instantiate(gameObjectTarger) as GameObject;
        if (targerPos.transform.Find("Value") != null)
        {
            go.transform.parent = targerPos.transform;
        }
        else
        {
            go.transform.parent = targerPos.transform.parent.transform;
        }
        if (popType == 0)
        {
            go.transform.localScale = Vector3.one;
        }
        else
        {
            go.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            go.transform.Find("value").GetComponent<UILabel>().color = new Color(246.0f / 255.0f, 1.0f, 108.0f / 255.0f, 1);
            go.transform.Find("value").GetComponent<UILabel>().effectColor = new Color(244.0f / 255.0f, 44.0f / 255.0f, 99.0f / 255.0f, 1);
        }

        go.name = "ScenShow";
        go.GetComponent<UISprite>().spriteName = type.ToString();
        go.GetComponent<UISprite>().depth = 1;
        // A fixed 35×35 size, then a 20-unit local shift left after the projected placement.
        go.GetComponent<UISprite>().width = 35;
        go.GetComponent<UISprite>().height = 35;
        Vector3 screenPos = camera.WorldToScreenPoint(startPos.transform.position);
        screenPos.z = 0;
        Vector3 pos1 = UIcamera.ScreenToWorldPoint(screenPos);
        go.transform.position = pos1;

        go.transform.localPosition = go.transform.localPosition + new Vector3(-20, 0, 0);

        // Default changeTime is 1, so a multi-unit change counts up over about one second.
        StartCoroutine(SetUpspringEffect2(type, go, startPos, targerPos, changeValue, changeTime));
    }
    /// <summary>
    /// 爆逻辑SetUpspringEffect(type, go, startPos, targerPos, changeValue, changeTime);
    /// </summary>
    /// <returns>The target position.</returns>
    /// <param name="type">Type.</param>
    /// <param name="cur">Current.</param>
    /// <param name="startPos">Start position.</param>
    /// <param name="targerPos">Targer position.</param>
    /// <param name="changeValue">Change value.</param>
    /// <param name="changeTime">Change time.</param>
    private IEnumerator SetUpspringEffect(ScencBugShowType type, GameObject cur, GameObject startPos, GameObject targerPos, int changeValue = 1, float changeTime = 0
    , int popType = 0, int whoStyle = 0)
    {
        // The count-up runs only for changes above 1, and the coroutine waits for it before the
        // top bar's CutBreakOutNum is called. The PVP top bar is used when MakeGameType() returns
        // 2, the normal one otherwise.
        if (changeValue > 1 && cur != null && targerPos != null)
        {
            // changeTime / changeValue turns the total into a per-unit step; changeTime 2 with
            // changeValue 40 gives 0.05 s per unit.
            yield return StartCoroutine(ChangeAddValueEffect(cur, targerPos, changeValue, changeTime / changeValue, whoStyle));
            if (CommonFunction.MakeGameType() == 2)
            {
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().CutBreakOutNum();
            }
            else {
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().CutBreakOutNum();
            }

        }
        // Each tween is skipped if the clone was already destroyed, but the waits still run so the
        // timing of later steps stays fixed.
        if (cur != null)
        {
            TweenPosition.Begin(cur, Upspring_start_TIME1, cur.transform.localPosition + new Vector3(0, Upspring_start_GAP1, 0));
        }
        yield return new WaitForSeconds(Upspring_start_TIME1);
        if (cur != null)
        {
            TweenPosition.Begin(cur, Upspring_start_TIME2, cur.transform.localPosition + new Vector3(0, Upspring_start_GAP2, 0));
        }
        yield return new WaitForSeconds(Upspring_start_TIME2);
        if (cur != null)
        {
            // The 0.5 s drop is not awaited; the label update below runs while it plays.
            TweenPosition.Begin(cur, Upspring_start_TIME3, cur.transform.localPosition - new Vector3(0, Upspring_start_GAP2, 0));
        }
        TweenPosition tp = null;
        float temp_y = 0;
        Transform ValueTxt = null;
        // whoStyle 0 updates the "Value" child of targerPos; any other style treats targerPos
        // itself as the label.
        if (targerPos != null)
        {
            if (whoStyle == 0)
            {
                ValueTxt = targerPos.transform.Find("Value");
            }
            else {
                ValueTxt = targerPos.transform;
            }
        }

        // icon1174 never changes the target label.
        if (ValueTxt != null && type != ScencBugShowType.icon1174)
        {
            UILabel u = ValueTxt.GetComponent<UILabel>();
            if (u != null)
            {
                // The new total is the label's integer plus changeValue. For the four stat icons
                // it is written only while it does not exceed the matching changeData field of the
                // top-bar handler, so the label never passes that cap.
                int count = int.Parse(u.text) + changeValue;
                // whoStyle 0 checks the caps on MakeGameTopBarHandle, 1 the changeData fields of
                // PvpMakeGameTopBarHandle, and 2 its changePvpData fields. Any other whoStyle
                // leaves the label unchanged.
                if (whoStyle == 0)
                {
                    if (type == ScencBugShowType.icon1124)
                    { //技术
                        if (MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeDataFun >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else if (type == ScencBugShowType.icon1125)
                    { //艺术
                        if (MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeDataArt >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else if (type == ScencBugShowType.icon1126)
                    { //稳定性
                        if (MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeDataStability >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else if (type == ScencBugShowType.icon1127)
                    { //吸引力
                        if (MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeDataAttention >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else
                    {
                        u.text = count.ToString();
                    }
                }
                else if (whoStyle == 1)
                {
                    if (type == ScencBugShowType.icon1124)
                    { //技术
                        if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeDataFun >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else if (type == ScencBugShowType.icon1125)
                    { //艺术
                        if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeDataArt >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else if (type == ScencBugShowType.icon1126)
                    { //稳定性
                        if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeDataStability >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else if (type == ScencBugShowType.icon1127)
                    { //吸引力
                        if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeDataAttention >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else
                    {
                        u.text = count.ToString();
                    }
                }
                else if (whoStyle == 2)
                {
                    if (type == ScencBugShowType.icon1124)
                    { //技术
                        if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changePvpDataFun >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else if (type == ScencBugShowType.icon1125)
                    { //艺术
                        if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changePvpDataArt >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else if (type == ScencBugShowType.icon1126)
                    { //稳定性
                        if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changePvpDataStability >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else if (type == ScencBugShowType.icon1127)
                    { //吸引力
                        if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changePvpDataAttention >= count)
                        {
                            u.text = count.ToString();
                        }
                    }
                    else
                    {
                        u.text = count.ToString();
                    }
                }

            }
            // If the label carries a TweenPosition it bounces from local y 0 up 5 units and back,
            // each half lasting 0.3 s; the from and to values reset y to 0 and keep the current x.
            tp = ValueTxt.GetComponent<TweenPosition>();
            if (tp != null)
            {
                temp_y = 0;
                tp.ResetToBeginning();
                tp.from = new Vector3(ValueTxt.localPosition.x, temp_y, 0);
                tp.to = new Vector3(ValueTxt.localPosition.x, temp_y + Upspring_target_GAP1, 0);
                tp.enabled = true;
                tp.PlayForward();
                yield return new WaitForSeconds(Upspring_target_value_TIME);
                // The null check repeats after the wait, because the label may have been destroyed
                // during the 0.3 s.
                if (tp != null)
                {
                    tp.ResetToBeginning();
                    tp.from = new Vector3(ValueTxt.localPosition.x, temp_y + Upspring_target_GAP1, 0);
                    tp.to = new Vector3(ValueTxt.localPosition.x, temp_y, 0);
                    tp.PlayForward();
                }
            }

        }
        // For PVP styles the clone then flies to a top-bar value slot, except for icon1128 and
        // only while the PVP top bar exists: whoStyle 1 uses "value0" and 2 uses "value1".
        if (whoStyle > 0 && type != ScencBugShowType.icon1128 && MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar != null)
        {
            Transform flyTarget = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar.transform.Find("torInfo/values/value" + (whoStyle - 1));
            if (flyTarget != null && cur != null)
            {
                // A temporary object under the clone's parent is placed at the slot's world
                // position to read that position in the clone's local space, which TweenPosition
                // needs; it is destroyed after the wait.
                GameObject newPosO = new GameObject();
                newPosO.transform.parent = cur.transform.parent;
                newPosO.transform.position = flyTarget.transform.position;
                TweenPosition.Begin(cur, Fly_TO_TOP_BAR_TIME, newPosO.transform.localPosition);
                yield return new WaitForSeconds(flyWaitTime);
                Destroy(newPosO);
                // The PVP top-bar total changes only after the flight has had time to land.
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeTopVsValue(changeValue, whoStyle, popType);
            }
        }
        // Destroys the clone at the end whether or not any branch above ran.
        Destroy(cur);


    }
    private IEnumerator SetUpspringEffect2(ScencBugShowType type, GameObject cur, GameObject startPos, GameObject targerPos, int changeValue = 1, float changeTime = 0)
    {
        // Unlike SetUpspringEffect the count-up is not awaited: it runs alongside while this
        // coroutine waits the full changeTime plus 0.3 s. changeValue 10 with changeTime 1 counts
        // in 0.1 s steps and ends after 0.9 s, inside the 1.3 s wait.
        if (changeValue > 1)
        {
            StartCoroutine(ChangeAddValueEffect(cur, targerPos, changeValue, changeTime / changeValue));
            yield return new WaitForSeconds(changeTime + Upspring_target_value_TIME);
        }
        // Rises 20 over 0.2 s, then fades to transparent over 0.5 s while rising another 20.
        TweenPosition.Begin(cur, Upspring_start_TIME2, cur.transform.localPosition + new Vector3(0, Upspring_start_GAP1, 0));
        yield return new WaitForSeconds(Upspring_start_TIME2);
        TweenAlpha.Begin(cur, 0.5f, 0.0f);
        TweenPosition.Begin(cur, Upspring_start_TIME2, cur.transform.localPosition + new Vector3(0, Upspring_start_GAP1, 0));
        // After 0.3 s a 0.5 s drop of 10 begins and is not awaited.
        yield return new WaitForSeconds(Upspring_target_value_TIME);
        TweenPosition.Begin(cur, Upspring_start_TIME3, cur.transform.localPosition - new Vector3(0, Upspring_start_GAP2, 0));
        TweenPosition tp = null;
        float temp_y = 0;
        // The target label is raised by changeValue with no cap, then bounces as in
        // SetUpspringEffect; targerPos must be non-null here.
        Transform ValueTxt = targerPos.transform.Find("Value");
        if (ValueTxt != null)
        {

            UILabel u = ValueTxt.GetComponent<UILabel>();
            if (u != null)
            {
                int count = int.Parse(u.text) + changeValue;
                u.text = count.ToString();
            }
            tp = ValueTxt.GetComponent<TweenPosition>();
            if (tp != null)
            {
                temp_y = 0;
                tp.ResetToBeginning();
                tp.from = new Vector3(ValueTxt.localPosition.x, temp_y, 0);
                tp.to = new Vector3(ValueTxt.localPosition.x, temp_y + Upspring_target_GAP1, 0);
                tp.enabled = true;
                tp.PlayForward();
                yield return new WaitForSeconds(Upspring_target_value_TIME);
                tp.ResetToBeginning();
                tp.from = new Vector3(ValueTxt.localPosition.x, temp_y + Upspring_target_GAP1, 0);
                tp.to = new Vector3(ValueTxt.localPosition.x, temp_y, 0);
                tp.PlayForward();
            }
        }

        // The clone is destroyed right after the return half of the bounce starts, possibly before
        // the fade finishes.
        Destroy(cur);
    }

    /// <summary>
    /// 处理多次移动逻辑
    /// </summary>
    /// <param name="cur">Current.</param>
    /// <param name="targerPos">Targer position.</param>
    /// <param name="changeValue">Change value.</param>
    /// <param name="changeTime">Change time.</param>
    private IEnumerator ChangeAddValueEffect(GameObject cur, GameObject targerPos, int changeValue = 1, float changeTime = 0f, int whoStyle = 0)
    {
        // Does nothing unless there are at least two units to count and a positive per-unit time.
        if (changeValue > 1 && changeTime > 0f)
        {
            TweenPosition tp = null;
            float temp_y = 0;
            // For whoStyle 0, the target's "Icon/desTxt" bobs 5 units in a 0.2 s loop for the
            // whole count-up, and is stopped and put back at y 0 afterwards.
            if (targerPos.transform.Find("Icon/desTxt") != null && whoStyle == 0)
            {
                temp_y = 0;
                tp = targerPos.transform.Find("Icon/desTxt").GetComponent<TweenPosition>();
                if (tp != null)
                {
                    tp.ResetToBeginning();
                    tp.from = new Vector3(targerPos.transform.Find("Icon/desTxt").localPosition.x, temp_y, 0);
                    tp.to = new Vector3(targerPos.transform.Find("Icon/desTxt").localPosition.x, temp_y + Upspring_target_GAP1, 0);
                    tp.duration = Upspring_start_TIME2;
                    tp.style = UITweener.Style.Loop;
                    tp.enabled = true;
                    tp.PlayForward();
                }
            }
            // By default each step adds 1, so changeValue steps are shown one changeTime apart.
            int addPinEvery = 1;
            int changeTimes = changeValue;
            // Steps shorter than 0.05 s are merged. The total time changeTime × changeValue is
            // split into 0.05 s steps, each adding changeValue / changeTimes with integer
            // division.
            if (changeTime < 0.05f)
            {
                //小于0.05秒 加0.05秒刷一次
                float time = changeTime * changeValue;
                changeTime = 0.05f;
                // Example: changeValue 100 and changeTime 0.01 give a 1.0 s total, 20 steps and 5
                // per step, shown as +5, +10 … +100. Because changeTime < 0.05 here, changeTimes
                // stays below changeValue, so the step is at least 1.
                changeTimes = Mathf.Max(1, (int)(time / changeTime));
                addPinEvery = changeValue / changeTimes;
            }
            // The loop only runs when the clone has a "value" child; its text becomes "+" followed
            // by the running total.
            if (cur != null && cur.transform.Find("value") != null)
            {
                cur.transform.Find("value").gameObject.SetActive(true);
                int allAddVaule = 0;
                while (true)
                {
                    if (cur != null && cur.transform.Find("value") != null)
                    {
                        if (tp != null)
                        {
                            tp.enabled = true;
                        }
                        allAddVaule += addPinEvery;
                        // The total is clamped to changeValue, so a step size that does not divide
                        // evenly still ends on the exact value. The loop then breaks without a
                        // final wait.
                        if (allAddVaule >= changeValue)
                        {
                            allAddVaule = changeValue;
                        }
                        cur.transform.Find("value").GetComponent<UILabel>().text = ADD_VALUE_PREFIX_STR + allAddVaule;
                        if (allAddVaule >= changeValue)
                        {
                            break;
                        }
                        // The clone is checked again on every step because it can be destroyed
                        // while this coroutine waits.
                        yield return new WaitForSeconds(changeTime);
                    }
                    else
                    {
                        // If the clone vanished mid-count, the bob is stopped and the coroutine
                        // ends without resetting desTxt's position.
                        if (tp != null)
                        {
                            tp.enabled = false;
                        }
                        yield break;
                    }
                }
            }
            // Normal end: stop the loop tween and put desTxt back at local y 0.
            if (targerPos != null && targerPos.transform.Find("Icon/desTxt") != null && whoStyle == 0)
            {
                if (tp != null)
                {
                    tp.enabled = false;
                }
                targerPos.transform.Find("Icon/desTxt").localPosition = new Vector3(targerPos.transform.Find("Icon/desTxt").localPosition.x, temp_y, 0);
            }
        }
        yield break;
    }
    /// <summary>
    /// 处理多次移动逻辑2
    /// </summary>
    /// <param name="cur">Current.</param>
    /// <param name="targerPos">Targer position.</param>
    /// <param name="changeValue">Change value.</param>
    /// <param name="changeTime">Change time.</param>
    private IEnumerator ChangeAddValueEffect2(GameObject cur,
    GameObject targerPos, int changeValue = 1, float changeTime = 0f)
    {
        // One-unit-per-step counter: the bobbing label is the target's direct "desTxt" child, and
        // there is no merging of short steps.
        if (changeValue > 1 && changeTime > 0f)
        {
            TweenPosition tp = null;
            float temp_y = 0;
            if (targerPos.transform.Find("desTxt") != null)
            {
                temp_y = 0;
                tp = targerPos.transform.Find("desTxt").GetComponent<TweenPosition>();
                if (tp != null)
                {
                    tp.ResetToBeginning();
                    tp.from = new Vector3(targerPos.transform.Find("desTxt").localPosition.x, temp_y, 0);
                    tp.to = new Vector3(targerPos.transform.Find("desTxt").localPosition.x, temp_y + Upspring_target_GAP1, 0);
                    tp.duration = Upspring_start_TIME2;
                    tp.style = UITweener.Style.Loop;
                    tp.enabled = true;
                    tp.PlayForward();
                }
            }
            if (cur.transform.Find("value") != null)
            {
                cur.transform.Find("value").gameObject.SetActive(true);
                // Shows +1, +2 … +changeValue with a wait after every step, including the last, so
                // the whole count takes changeValue × changeTime.
                for (int i = 0; i < changeValue; i++)
                {
                    if (cur != null && cur.transform.Find("value") != null)
                    {
                        if (tp != null)
                        {
                            tp.enabled = true;
                        }
                        cur.transform.Find("value").GetComponent<UILabel>().text = ADD_VALUE_PREFIX_STR + (i + 1);
                        yield return new WaitForSeconds(changeTime);
                    }
                    else
                    {
                        if (tp != null)
                        {
                            tp.enabled = false;
                        }
                        yield break;
                    }
                }
            }
            if (targerPos.transform.Find("desTxt") != null)
            {
                if (tp != null)
                {
                    tp.enabled = false;
                }
                targerPos.transform.Find("desTxt").localPosition = new Vector3(targerPos.transform.Find("desTxt").localPosition.x, temp_y, 0);
            }
        }
        yield break;
    }

    /// <summary>
    /// Tweens the camera's transform to Pos (as a local position) and to the rotation given by the
    /// Euler angles Rot, both over 1.5 s. The size change is started separately by the callers.
    /// </summary>
    private void MoveSceneCameraToPosAndRotation(Vector3 Pos, Vector3 Rot)
    {
        TweenPosition.Begin(camera.gameObject, 1.5F, Pos);
        TweenRotation.Begin(camera.gameObject, 1.5F, Quaternion.Euler(Rot));
    }

    public void MoveSceneCameraToDefault()
    {
        // Scene ids are 1-based and the tables have three entries, so an id outside 1 to 3 throws
        // IndexOutOfRangeException.
        int m_SceneIndex = MainScripts.playDataManage.company.companyInfo.m_CompanySceneId;
        MoveSceneCameraToPosAndRotation(SceneDefaultCameraPos[m_SceneIndex - 1],
            SceneDefaultCameraRotate[m_SceneIndex - 1]);

        // Starts the size ramp from the current orthographicSize, so the camera can return from
        // the close-up or from any other size.
        StartCoroutine(SetSceneCameraSize(camera.orthographicSize, SceneDefaultCameraSize[m_SceneIndex - 1]));
    }

    void Update()
    {
        // Acts on the frame the left button is released.
        if (Input.GetMouseButtonUp(0))//不是拖拉
        {
            RaycastHit hit;
            // Any collider hit through the UI camera takes the click, so scene objects behind UI
            // elements do not react.
            Ray ray4 = UIcamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray4, out hit))
            {
                var newObj8 = hit.collider.gameObject;
                if (newObj8 != null)
                {
                    return;
                }
            }
            // Scene clicks are then ignored while isMakeGame is set or while outsourcing is
            // playing.
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (ClientSocketData.createGameData.newGameDataManager.isMakeGame)
                {
                    return;
                }
                if (MainScripts.GetAnchor.GetComponent<UIOutsourcing>().isPlayOutSourcing())
                {
                    return;
                }
                var currentObj = hit.collider.gameObject;
                Debug.Log(currentObj.name);
								// Dispatch is by collider name: exactly "boss", any name
								// containing "unlock", or any containing "shopTable" when the shop
								// button is usable.
								if (currentObj.name == "boss")
								{
									MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().OpenBossFoster();	
								}
                else if (currentObj.name.Contains("unlock"))
                {
                    // Each seat value is one character of the name, at index 6 and at index 8,
                    // parsed as a single digit; a non-digit there throws a FormatException and
                    // nothing opens.
                    int lockSeatChange = int.Parse(currentObj.name[6].ToString());//unlock(01)
                    int lockSeatId = int.Parse(currentObj.name[8].ToString());//unlock(x1)
                    StartCoroutine(MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().OpenBuySeat(lockSeatChange, lockSeatId));
                }
                else if (currentObj.name.Contains("shopTable") &&
                         MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.Shop))
                {
                    MainScripts.GetAnchor.GetComponent<ShopHandle>().OpenShopPanel();
                }
            }
        }
    }

    #region 场景动画

    /// <summary>
    /// Moves the camera to the close-up for the current scene and blocks the main pane with maskBg.
    /// It then opens the achievement panel with index -1 after 2 s, about when the 1.5 s camera
    /// move has finished.
    /// </summary>
    public void PlayCameraAnimation()
    {
        int m_SceneIndex = MainScripts.playDataManage.company.companyInfo.m_CompanySceneId;
        MoveSceneCameraToPosAndRotation(SceneCameraPos[m_SceneIndex - 1],
            SceneCameraRotate[m_SceneIndex - 1]);
        StartCoroutine(SetSceneCameraSize(camera.orthographicSize, SceneCameraSize[m_SceneIndex - 1]));
        achieveIndex = -1;
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
        // Invoke calls the method by name, so renaming OpenAchivePanel would silently stop the
        // panel from opening.
        Invoke("OpenAchivePanel", 2.0f);
    }

    /// <summary>
    /// Changes orthographicSize in 50 equal steps of (to - from) / 50, one every WaitTime. Going
    /// from 27.29 to 12.3 adds -0.2998 per step and ends near 12.3 after about 1.5 s.
    /// </summary>
    private IEnumerator SetSceneCameraSize(float from, float to)
    {
        bool judge = true;
        int i = 0;
        float time1 = Time.time;
        while (judge)
        {
            if (i < 50)
            {
                i = i + 1;
                // Each step adds to the camera's current size rather than recomputing from `from`,
                // so the result is exact only if nothing else changes the size meanwhile.
                camera.orthographicSize = camera.orthographicSize + (to - from) / 50;
                yield return new WaitForSeconds(WaitTime);
            }
            else
            {
                judge = false;
                break;
            }
        }
        Debug.Log("time = " + (Time.time - time1));

    }

    /// <summary>
    /// Same sequence as PlayCameraAnimation, but the achievement panel receives the caller's index.
    /// </summary>
    public void OpenAchivePanelWithAnim(int index)
    {
        int m_SceneIndex = MainScripts.playDataManage.company.companyInfo.m_CompanySceneId;
        MoveSceneCameraToPosAndRotation(SceneCameraPos[m_SceneIndex - 1],
            SceneCameraRotate[m_SceneIndex - 1]);
        StartCoroutine(SetSceneCameraSize(camera.orthographicSize, SceneCameraSize[m_SceneIndex - 1]));

        // Stored in the field because the method started by Invoke takes no arguments.
        achieveIndex = index;

        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
        Invoke("OpenAchivePanel", 2.0f);
    }

    #endregion

    /// <summary>
    /// Runs from the Invoke calls above and forwards achieveIndex as it was set when the invoke was
    /// scheduled.
    /// </summary>
    void OpenAchivePanel()
    {
        MainScripts.GetAnchor.GetComponent<AchieveViewHandle>().OpenAchieveVieHandle(achieveIndex);
    }

    /// <summary>
    /// Opens the rank view through the handler on the anchor object.
    /// </summary>
    void OpenRankPanel()
    {
        MainScripts.GetAnchor.GetComponent<RankViewHandle>().OpenRankViewHandle();
    }

}
