/*
 * Loads window, effect and music resources from Resources, caches them by name, and instantiates
 * them under a parent. Windows and effects use two per-instance dictionaries chosen by BundleDic.
 * Music uses a static dictionary shared by every instance. Effect instances are also tracked by
 * name so that RemoveEffect can destroy them together. DownLoadBundle is a coroutine only in form,
 * since it loads before its first yield. InstanceObject also loads windows and effects on demand,
 * so calling DownLoadBundle first is not required for them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 资源的类型：窗口、特效、音乐
/// </summary>
public enum Resource_Type
{
    Resource_Windows,
    Resource_Effect,
    Resource_Music,
}

/// <summary>
/// 资源加载(挂在Anchor上)：窗口、特效和音乐的资源先加载(DownLoadBundle)，再实例化(InstanceObject)。
/// 这里的资源都从Resources目录加载，与编辑器中一样(MainScripts.isEditor)
/// </summary>
public class LoadingAssetBundle : MonoBehaviour
{
    /// <summary>
    /// 已加载的音乐，键为音乐名
    /// </summary>
    public static Dictionary<string, AssetBundle> m_allBundleMusice = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Shader加载完成，登录等它
    /// </summary>
    public static bool loadShader = false;

    /// <summary>
    /// 已加载的窗口与特效的预设，键为资源名
    /// </summary>
    private Dictionary<string, GameObject> m_allBundleWindows = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> m_allBundleEffect = new Dictionary<string, GameObject>();

    /// <summary>
    /// 实例化出的特效，RemoveEffect按名字删除
    /// </summary>
    private Dictionary<string, List<GameObject>> m_showEffect = new Dictionary<string, List<GameObject>>();

    void Start()
    {
        //Resources目录里的资源带着自己的Shader，不用另外加载
        loadShader = true;
    }

    private Dictionary<string, GameObject> BundleDic(Resource_Type type)
    {
        // Any type other than Resource_Effect, music included, maps to the window dictionary.
        return type == Resource_Type.Resource_Effect ? m_allBundleEffect : m_allBundleWindows;
    }

    /// <summary>
    /// 加载资源：path为目录(特效"Effect/Object/"，窗口为空)，name为资源名；音乐从"Music/BackgroundMusic/"加载
    /// </summary>
    public IEnumerator DownLoadBundle(string path, string name, Resource_Type type)
    {
        Load(path, name, type);
        yield break;
    }

    private void Load(string path, string name, Resource_Type type)
    {
        if (type == Resource_Type.Resource_Music)
        {
            // Music is cached by name, so loading the same music a second time is skipped.
            if (!m_allBundleMusice.ContainsKey(name))
            {
                m_allBundleMusice[name] = new AssetBundle(Resources.Load("Music/BackgroundMusic/" + name, typeof(AudioClip)));
            }
        }
        else if (!BundleDic(type).ContainsKey(name))
        {
            BundleDic(type)[name] = Resources.Load(path + name, typeof(GameObject)) as GameObject;
        }
    }

    /// <summary>
    /// 已加载资源的预设(未实例化)
    /// </summary>
    public GameObject BundleObj(string name, Resource_Type type)
    {
        GameObject obj;
        // On a miss, TryGetValue leaves obj null, so callers get null after the logged error.
        if (!BundleDic(type).TryGetValue(name, out obj))
        {
            Debug.LogError("资源未加载:" + name);
        }
        return obj;
    }

    /// <summary>
    /// 实例化已加载的资源(未加载的先加载)，放到parent下，名字与资源名相同；
    /// 从Resources加载是同步的，不用显示加载条(isShowLoadBar)；preSetActiveIsTrue为真时先激活预设
    /// </summary>
    public GameObject InstanceObject(string name, Transform parent, Resource_Type type = Resource_Type.Resource_Windows,
        bool isShowLoadBar = false, bool preSetActiveIsTrue = false)
    {
        if (!BundleDic(type).ContainsKey(name))
        {
            // The on-demand load uses the default folders: Effect/Object/ for effects and none for
            // windows.
            Load(type == Resource_Type.Resource_Effect ? "Effect/Object/" : string.Empty, name, type);
        }
        GameObject prefab = BundleDic(type)[name];
        if (preSetActiveIsTrue)
        {
            // This activates the cached prefab itself, so every later instance also starts active,
            // not only this one.
            prefab.SetActive(true);
        }
        GameObject obj = (GameObject)Instantiate(prefab);
        // Passing false keeps the prefab's local position, rotation and scale relative to the new
        // parent.
        obj.transform.SetParent(parent, false);
        // Renaming removes the "(Clone)" suffix that Instantiate adds, so lookups by resource name
        // work.
        obj.name = name;
        if (type == Resource_Type.Resource_Effect)
        {
            // Instances of one effect share a list, so RemoveEffect with that name destroys all of
            // them.
            if (!m_showEffect.ContainsKey(name))
            {
                m_showEffect[name] = new List<GameObject>();
            }
            m_showEffect[name].Add(obj);
        }
        return obj;
    }

    /// <summary>
    /// 加载并在parent下放出特效：specicalRunQueue为真时特效画在UI之上(渲染队列4000)，
    /// isParticle为真时播放特效里的粒子，needTop为真时放到parent的前面
    /// </summary>
    public IEnumerator LoadEffect(string path, string name, Transform parent, bool specicalRunQueue = false,
        bool isParticle = true, bool needTop = false)
    {
        yield return StartCoroutine(DownLoadBundle(path, name, Resource_Type.Resource_Effect));
        GameObject effect = InstanceObject(name, parent, Resource_Type.Resource_Effect);
        if (specicalRunQueue)
        {
            foreach (Renderer render in effect.GetComponentsInChildren<Renderer>(true))
            {
                // Reading .material gives each renderer its own material copy, so queue 4000
                // affects only this effect and not the shared asset.
                render.material.renderQueue = 4000;
            }
        }
        if (isParticle)
        {
            foreach (ParticleSystem particle in effect.GetComponentsInChildren<ParticleSystem>(true))
            {
                particle.Play();
            }
        }
        if (needTop)
        {
            // This shifts the effect 10 local units along negative z.
            effect.transform.localPosition += new Vector3(0f, 0f, -10f);
        }
    }

    /// <summary>
    /// 删除名为name的特效
    /// </summary>
    public void RemoveEffect(string name)
    {
        List<GameObject> effects;
        if (m_showEffect.TryGetValue(name, out effects))
        {
            foreach (GameObject effect in effects)
            {
                // Instances already destroyed elsewhere compare equal to null under Unity's
                // operator and are skipped.
                if (effect != null)
                {
                    Destroy(effect);
                }
            }
            // Dropping the entry lets a later instance of the same name start a fresh list.
            m_showEffect.Remove(name);
        }
    }

    /// <summary>
    /// 删除实例
    /// </summary>
    public void DestroyResource(GameObject obj, Resource_Type type)
    {
        if (obj != null)
        {
            Destroy(obj);
        }
    }
}
