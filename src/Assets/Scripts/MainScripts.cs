/*
 * Publishes the scene's assigned objects through static fields in Awake. In Start, it creates the
 * player data and starts the login connection. Unity runs every Awake in a scene before any Start,
 * so other scripts can read these statics from their own Start. By the time this Start runs,
 * DataBase has also finished its own Awake.
 */
using UnityEngine;

/// <summary>
/// 场景的主对象：场景把锚点(Anchor)、场景根、表、音乐和网络对象交给它，
/// 它把它们放进静态引用，读完表后开始登录连接
/// </summary>
public class MainScripts : MonoBehaviour
{
    /// <summary>
    /// 场景填的对象
    /// </summary>
    public GameObject anchor;
    public GameObject scencRoot;
    public DataBase dataBase;
    public MusicManage music;
    public ClientSocketData clientSocket;

    /// <summary>
    /// UI的根对象，挂着所有的Handle
    /// </summary>
    public static GameObject GetAnchor;
    /// <summary>
    /// 3D场景的根对象(ScencShow)
    /// </summary>
    public static GameObject GetScencRoot;
    public static DataBase GetDataBase;
    public static PlayDataManage playDataManage;
    public static MusicManage musicManage;
    public static ClientSocketData clienSocet;

    /// <summary>
    /// 编辑器模式：资源从Resources目录加载
    /// </summary>
    public static bool isEditor = true;

    /// <summary>
    /// 资源表初始化完成
    /// </summary>
    public static bool isStart = false;

    void Awake()
    {
        // Static fields keep their values across scene loads, so the ready flag is cleared again
        // here.
        isStart = false;
        GetAnchor = anchor;
        GetScencRoot = scencRoot;
        GetDataBase = dataBase;
        musicManage = music;
        clienSocet = clientSocket;
    }

    /// <summary>
    /// 所有对象Awake之后：DataBase已在Awake里读完表
    /// </summary>
    void Start()
    {
        playDataManage = new PlayDataManage();
        // isStart is set before the connection begins, so code reached from StartLoginClent sees
        // the tables as ready.
        isStart = true;
        clienSocet.StartLoginClent();
    }
}
