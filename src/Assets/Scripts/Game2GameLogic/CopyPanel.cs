/*
 * Lays out a staggered grid of map slots, places stage markers on chosen slots, and styles each
 * stage in one area as cleared, current or locked. CopyPanel_Start must run first: it clones
 * template t into 170 slots under "bantu", named "1" to "170". CopyPanel_CreateBanTuInfo looks
 * those slots up by name to position clones of info under "bantuInfo", then calls
 * CopyPanel_SetBanTuInfo. That method finds each marker by the copycity record's m_place, so the
 * names given through index2 must match place numbers.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 副本区域面板.
/// </summary>
public class CopyPanel : MonoBehaviour
{
    /// <summary>
    /// Slot template; each slot is a clone of it, and it is hidden once all clones exist.
    /// </summary>
    public Transform t;
    /// <summary>
    /// Stage marker template; it is switched on while cloning so the copies come out active, then
    /// switched off again.
    /// </summary>
    public Transform info;
    public Transform t_CopyPanel;

    /// <summary>
    /// x is the left edge for every column; y is the top of even columns.
    /// </summary>
    private Vector2 startPos = new Vector2(-540, 370);//起始点信息
    /// <summary>
    /// Only y is read, for odd columns; odd columns start 37 units lower than even ones.
    /// </summary>
    private Vector2 twoPos = new Vector2(-470, 333);//第二行
    private float disY = 78;//Y间隔
    private float disX = 70;//X间隔
    /// <summary>
    /// 子物体信息.
    /// </summary>
    public List<Transform> infoList = new List<Transform>();

    private Dictionary<int, GameObject> effectList = new Dictionary<int, GameObject>();
    public void CopyPanel_Start()
    {
        t_CopyPanel = transform;

        //初始化数据
        for (int i = 0; i < 17; i++)
        {
            Vector2 disV2 = Vector2.zero;
            if (i % 2 == 0)
                disV2 = startPos;
            else
                disV2 = twoPos;
            for (int j = 0; j < 10; j++)//排上下X
            {
                // Slot names run 1 to 170 down each column, e.g. column i=2, row j=3 gives
                // 2*10+3+1 = 24.
                int index = i * 10 + j + 1;
                GameObject info = Instantiate(t.gameObject);
                info.transform.parent = t_CopyPanel.FindChild("bantu");
                info.transform.name = index.ToString();
                info.transform.localScale = Vector3.one;
                // x always comes from startPos, e.g. i=1, j=0 gives x = 1*70-540 = -470 and y =
                // 333; i=2, j=1 gives x = -400 and y = 370-78 = 292.
                info.transform.localPosition = new Vector3((float)i * disX + startPos.x, disV2.y - (float)j * disY, 0.0f);

            }


        }
        // Hides the template so it does not show as an extra slot.
        t.gameObject.SetActive(false);
    }

    /// <summary>
    /// 初始版图.
    /// </summary>
    public void CopyPanel_CreateBanTuInfo(int[] index1, int[] index2, int id)
    {
        //初始化之前的信息
        for (int i = 0; i < infoList.Count; i++)
        {
            // Destroy in Unity is deferred to the end of the frame, so an old marker with the same
            // name would still be found by the FindChild lookups in CopyPanel_SetBanTuInfo, called
            // below in this same frame.
            DestroyImmediate(infoList[i].gameObject);
        }
        infoList.Clear();
        info.gameObject.SetActive(true);
        //初始化数据
        for (int i = 0; i < index1.Length; i++)
        {
            // index1 and index2 are read in parallel, so index2 must be at least as long as
            // index1.
            GameObject info = Instantiate(this.info.gameObject);
            info.transform.parent = t_CopyPanel.FindChild("bantuInfo");
            info.transform.name = index2[i].ToString();
            info.transform.localScale = Vector3.one;
            // index1[i] must be a slot name made by CopyPanel_Start, or FindChild returns null
            // here.
            info.transform.localPosition = transform.FindChild("bantu/" + index1[i]).localPosition;
            // The title button carries index2[i], the same number used as the marker's name.
            info.transform.FindChild("title").GetComponent<UIGameButtonMessage>().index = index2[i];
            infoList.Add(info.transform);
        }
        info.gameObject.SetActive(false);
        CopyPanel_SetBanTuInfo(id);
    }

    /// <summary>
    /// 设置版图信息.
    /// </summary>
    public void CopyPanel_SetBanTuInfo(int id)
    {
        // An unknown id logs an error and returns, so the markers keep their template look.
        if (!MainScripts.GetDataBase.copycity.ContainsKey(id))
        {
            Debug.LogError("copycity data is null.." + id);
            return;
        }
        int curCheckPointArea = MainScripts.GetDataBase.copycity[id].m_area;
        // The furthest stage reached; its own record supplies the area reached below.
        int checkBigPoint = MainScripts.GetAnchor.GetComponent<InvasionCity>().n_BigCheckPointed; //通过最大检查点
        // Place number of the furthest stage reached within that area.
        int checkSmallPoint = MainScripts.GetAnchor.GetComponent<InvasionCity>().n_ChenkPointPlance; //通过的小关卡点号
        int checkBigArea = MainScripts.GetDataBase.copycity[checkBigPoint].m_area;

        // The "hui" marker stays hidden unless one cleared stage matches the server's current
        // checkpointID.
        t_CopyPanel.FindChild("hui").gameObject.SetActive(false);
        foreach (BaseCopyCityTemplate cityTemp in MainScripts.GetDataBase.copycity.Values)
        {
            // Only stages in the requested area are styled; each is found by its place number.
            if (cityTemp.m_area != curCheckPointArea)
                continue;

            if (cityTemp.m_area == checkBigArea)//当前位置区域号,通过的区域号一样
            {
                // Within the reached area the place decides the state, e.g. with checkSmallPoint
                // 5, places 1 to 4 are cleared, 5 is current and 6 onward are locked.
                if (cityTemp.m_place < checkSmallPoint)//通过的小的点号大于数据库的点号
                {
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/suo").gameObject.SetActive(false);
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").gameObject.SetActive(true);
                    // Normal stages show their place number in orange; any other m_type is a boss
                    // stage and shows a larger flag with no number.
                    if (cityTemp.m_type == 0)//普通关卡
                    {
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().spriteName = "g-xzgk";
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().SetDimensions(32, 33);
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title/Label").GetComponent<UILabel>().text = "[e24911]" + cityTemp.m_place.ToString() + "[-]";

                    }
                    else//boss关卡
                    {
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().spriteName = "g-q1";
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().SetDimensions(42, 43);
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title/Label").GetComponent<UILabel>().text = string.Empty;
                    }
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/name").GetComponent<UILabel>().text = cityTemp.m_placename;

                    // Marks the stage the server last reported, offset 35 right and 15 up from the
                    // marker.
                    if (cityTemp.m_Id == ClientSocketData.CopyCity_Data.copymakegame_Read.checkpointID)
                    {
                        t_CopyPanel.FindChild("hui").gameObject.SetActive(true);
                        t_CopyPanel.FindChild("hui").localPosition = transform.FindChild("bantuInfo/" + cityTemp.m_place).localPosition + new Vector3(35.0f, 15.0f, 0.0f);
                    }
                }
                else if (cityTemp.m_place == checkSmallPoint)
                {
                    // The current stage is unlocked like a cleared one but uses a different sprite
                    // and a teal number.
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/suo").gameObject.SetActive(false);
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").gameObject.SetActive(true);
                    if (cityTemp.m_type == 0)//普通关卡
                    {
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().spriteName = "g-yzgk";
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().SetDimensions(32, 33);
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title/Label").GetComponent<UILabel>().text = "[018d9d]" + cityTemp.m_place.ToString() + "[-]";
                    }
                    else//boss关卡
                    {
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().spriteName = "g-q1";
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().SetDimensions(42, 43);
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title/Label").GetComponent<UILabel>().text = string.Empty;
                    }
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/name").GetComponent<UILabel>().text = cityTemp.m_placename;
                }
                else if (cityTemp.m_place > checkSmallPoint)
                {
                    // Locked stages show the lock sprite and hide the title, so they have no
                    // clickable button.
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/suo").gameObject.SetActive(true);
                    if (cityTemp.m_type == 0)//普通关卡
                    {
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/suo").GetComponent<UISprite>().spriteName = "g-wkgk";

                    }
                    else//boss关卡
                    {
                        t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/suo").GetComponent<UISprite>().spriteName = "z-s1";
                    }
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").gameObject.SetActive(false);
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/name").GetComponent<UILabel>().text = cityTemp.m_placename;

                }
            }
            else if (cityTemp.m_area > checkBigArea)//当前区域大于通过区域
            {
                // Every stage in an area past the reached one is locked, whatever its place.
                t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/suo").gameObject.SetActive(true);
                if (cityTemp.m_type == 0)//普通关卡
                {
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/suo").GetComponent<UISprite>().spriteName = "g-wkgk";

                }
                else//boss关卡
                {
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/suo").GetComponent<UISprite>().spriteName = "z-s1";
                }
                t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").gameObject.SetActive(false);
                t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/name").GetComponent<UILabel>().text = cityTemp.m_placename;
            }
            else if (cityTemp.m_area < checkBigArea) //当前区域小于通过区域
            {
                // Every stage in an area before the reached one is drawn as cleared, the same as
                // places below checkSmallPoint.
                t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/suo").gameObject.SetActive(false);
                t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").gameObject.SetActive(true);
                if (cityTemp.m_type == 0)//普通关卡
                {
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().spriteName = "g-xzgk";
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().SetDimensions(32, 33);
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title/Label").GetComponent<UILabel>().text = "[e24911]" + cityTemp.m_place.ToString() + "[-]";
                }
                else//boss关卡
                {
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().spriteName = "g-q1";
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title").GetComponent<UISprite>().SetDimensions(42, 43);
                    t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/title/Label").GetComponent<UILabel>().text = string.Empty;
                }
                t_CopyPanel.FindChild("bantuInfo/" + cityTemp.m_place + "/name").GetComponent<UILabel>().text = cityTemp.m_placename;

                // The checkpoint marker can also land in an earlier area.
                if (cityTemp.m_Id == ClientSocketData.CopyCity_Data.copymakegame_Read.checkpointID)
                {
                    t_CopyPanel.FindChild("hui").gameObject.SetActive(true);
                    t_CopyPanel.FindChild("hui").localPosition = transform.FindChild("bantuInfo/" + cityTemp.m_place).localPosition + new Vector3(35.0f, 15.0f, 0.0f);
                }
            }
        }

    }
}
