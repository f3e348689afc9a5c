/*
 * Instantiates prefabs directly from Resources and can keep the instances in a static list.
 * Windows opened with isRecord can then be destroyed one at a time by DestoryObject or all at once
 * by CleanRecordObj. The other overloads pass through the first GetResourceLoad. That method sets
 * position and scale only when they are given and names the instance after the prefab.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 从Resources目录加载窗口(编辑器模式)，并记录打开的窗口，以便一起关闭
/// </summary>
public class LoadingResourceType
{
    /// <summary>
    /// 记录的窗口
    /// </summary>
    private static List<GameObject> m_recordObj = new List<GameObject>();

    /// <summary>
    /// 加载path的预设，实例化到parent下，名字为预设名；localPosition、localScale不为空时设置它们；
    /// isRecord为真时记录下来，CleanRecordObj一起关闭；preSetActiveIsTrue为真时先激活预设
    /// </summary>
    public static void GetResourceLoad(out GameObject obj, string path, Transform parent, bool isRecord = false,
        Vector3? localPosition = null, Vector3? localScale = null, bool preSetActiveIsTrue = false)
    {
        GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
        if (preSetActiveIsTrue)
        {
            // This activates the prefab asset itself, so later instances from the same prefab also
            // start active.
            prefab.SetActive(true);
        }
        obj = (GameObject)Object.Instantiate(prefab);
        obj.transform.SetParent(parent, false);
        obj.name = prefab.name;
        // The nullable arguments let callers keep the prefab's own local position or scale by
        // passing nothing.
        if (localPosition != null)
        {
            obj.transform.localPosition = localPosition.Value;
        }
        if (localScale != null)
        {
            obj.transform.localScale = localScale.Value;
        }
        if (isRecord)
        {
            m_recordObj.Add(obj);
        }
    }

    /// <summary>
    /// 加载path的预设，以name为名实例化到parent下，放在localPosition，缩放为localScale
    /// </summary>
    public static void GetResourceLoad(out GameObject obj, string path, Vector3 localPosition, Vector3 localScale, string name, Transform parent)
    {
        GetResourceLoad(out obj, path, parent, false, localPosition, localScale);
        // The name is set after the call, replacing the prefab name assigned inside it.
        obj.name = name;
    }

    /// <summary>
    /// 加载到Anchor下并记录
    /// </summary>
    public static void GetResourceLoadInAchor(out GameObject obj, string path)
    {
        // Recording the window lets CleanRecordObj close it together with the others.
        GetResourceLoad(out obj, path, MainScripts.GetAnchor.transform, true);
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public static void DestoryObject(GameObject obj)
    {
        // The object is removed from the record first, even if it was never recorded, so
        // CleanRecordObj will not touch it again.
        m_recordObj.Remove(obj);
        if (obj != null)
        {
            Object.Destroy(obj);
        }
    }

    /// <summary>
    /// 关闭所有记录的窗口
    /// </summary>
    public static void CleanRecordObj()
    {
        foreach (GameObject obj in m_recordObj)
        {
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }
        // Clearing after the loop stops a later call from acting on the same objects again.
        m_recordObj.Clear();
    }

    /// <summary>
    /// 清空记录，窗口留着
    /// </summary>
    public static void DestoryObjectClear()
    {
        // The windows stay open but are forgotten, so CleanRecordObj will no longer close them.
        m_recordObj.Clear();
    }
}
