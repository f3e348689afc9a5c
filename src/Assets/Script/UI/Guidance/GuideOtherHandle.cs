/*
 * Shows a tutorial panel whose hand markers point at desks that still lack a staff member.
 * ShowGuideSeatPanel loads the panel once and then calls UpdateGuideSeatPanel. That method
 * collects the staff types of every staff member in state 1, and for each type from 2 to 5 that is
 * missing it shows a hand over the matching table in the scene. Calling UpdateGuideSeatPanel again
 * after hiring refreshes the markers, and CloseGuideSeatPanel destroys the panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GuideOtherHandle : MonoBehaviour
{
    private GameObject m_guideSeatPanel;

    // Use this for initialization
    void Start()
    {
    }

    #region 新手引导
    /// <summary>
    /// 出现指引人员入职框
    /// </summary>
    public IEnumerator ShowGuideSeatPanel()
    {
        if (m_guideSeatPanel == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_guideSeatPanel, "Windows/Guide/guideSeatPanel", MainScripts.GetAnchor.transform, true);
            }
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(String.Empty, "guideSeatPanel", Resource_Type.Resource_Windows));
                m_guideSeatPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().BundleObj("guideSeatPanel", Resource_Type.Resource_Windows);
            }
        }

        UpdateGuideSeatPanel();
    }

    /// <summary>
    /// 更新面板
    /// </summary>
    public void UpdateGuideSeatPanel()
    {
        List<int> typeList = new List<int>();
        typeList.Clear();
        foreach (Staff staff in MainScripts.playDataManage.company.staffList.Values)
        {
            if (staff.state == 1)
            {
                typeList.Add((int)staff.staffType);
            }
        }
        // Types 2–5 map to markers hand1–hand4 and to tables "table2_1" to "table5_1". If type 3
        // is absent, hand2 is shown over table3_1.
        for (int i = 2; i < 6; i++)
        {
            Transform hand = m_guideSeatPanel.transform.FindChild("hand" + (i - 1));
            if (!typeList.Contains(i))
            {
                Debug.LogWarning("pos" + i);
                hand.gameObject.SetActive(true);
                GameObject table = GameObject.Find("table" + i + "_1");
                Camera UIcamera = MainScripts.GetScencRoot.GetComponent<ScencShow>().UIcamera;
                Camera camera = MainScripts.GetScencRoot.GetComponent<ScencShow>().camera;
                // The table's world position goes through the scene camera to screen space, then
                // back through the UI camera into UI space. The marker is then raised 40 local
                // units so it sits above the desk.
                Vector3 pos = camera.WorldToScreenPoint(table.transform.position);
                Vector3 pos2 = UIcamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));
                hand.position = pos2;
                hand.transform.localPosition += new Vector3(0f, 40f, 0f);
            }
            else
            {
                hand.gameObject.SetActive(false);
            }
        }
    }

    public void CloseGuideSeatPanel()
    {
        LoadingResourceType.DestoryObject(m_guideSeatPanel);
    }
    #endregion
}
