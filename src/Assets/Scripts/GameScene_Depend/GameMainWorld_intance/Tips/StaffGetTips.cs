/*
 * Shows a short-lived popup for a staff member looked up in the game database by role id. A static
 * entry point loads the tip prefab under the UI anchor and calls one of the two PlayEffect
 * overloads on its StaffGetTips component. PlayEffect fills in the portrait sprite and the name,
 * and lets SetInfo colour the name and set the background and star sprites from the staff grade.
 * It then plays a sound and starts a scale tween. Grades 4 and up also stream an effect asset
 * bundle through LoadEffect and parent the effect to the popup, and each popup destroys itself
 * four seconds after PlayEffect runs.
 */
using UnityEngine;
using System.Collections;

public class StaffGetTips : MonoBehaviour {
    /// <summary>
    /// Default form: the popup is placed at local origin and tweened from unit size to twice its
    /// size over one second.
    /// </summary>
    public static void OpenStaffGetTips(int roleId)
    {
        GameObject obj;
        LoadingResourceType.GetResourceLoadInAchor(out obj, "Windows/Tips/StaffGetTips");
        obj.GetComponent<StaffGetTips>().PlayEffect(roleId);
    }
    /// <summary>
    /// Same flow as the single-argument form, but the caller chooses the start position and the end
    /// scale. For example, targetScale (1.5,1.5,1) grows the popup from (1,1,1) to that size over
    /// one second.
    /// </summary>
    public static void OpenStaffGetTips(int roleId,Vector3 targetScale ,Vector3 pos)
    {
        GameObject obj;
        LoadingResourceType.GetResourceLoadInAchor(out obj, "Windows/Tips/StaffGetTips");
        obj.GetComponent<StaffGetTips>().PlayEffect(roleId, targetScale, pos);
    }
    void PlayEffect(int roleId)
    {
       BaseStaffTemplate staffData= MainScripts.GetDataBase.staff[roleId];
       // A null entry aborts before any child is filled, any sound plays or the self-destroy is
       // scheduled.
       if (staffData == null)
           return;
       float tweenTime = 0;
       Transform addIcon = this.transform;
       addIcon.localPosition = Vector3.zero;
       addIcon.gameObject.SetActive(true);
       // The from/to fields are set on the existing TweenScale first; TweenScale.Begin then runs a
       // one-second tween ending at the same scale.
       TweenScale st = addIcon.GetComponent<TweenScale>();
       st.from = new Vector3(1, 1, 1);
       st.to = new Vector3(2, 2, 2);
       TweenScale.Begin(addIcon.gameObject, 1f, new Vector3(2, 2, 2));
       addIcon.FindChild("role").GetComponent<UISprite>().spriteName = staffData.m_model;
       addIcon.FindChild("role").localPosition = new Vector3(0, 14, 0);
       addIcon.FindChild("Name").GetComponent<UILabel>().text = staffData.m_name;
      // SetInfo runs after the name text is set and changes only the label colours, the bg sprite
      // and the star sprites, never the text.
      SetInfo(addIcon.FindChild("Name").GetComponent<UILabel>(), staffData.m_grade);
        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1019);
       // Only grades 4 and 5 get the extra effect. It loads in a coroutine on this object, so it
       // stops if the object is destroyed before the download finishes.
       if (staffData.m_grade >= 4)
       {
           StartCoroutine(LoadEffect("effect1023", Vector3.zero));
       }
       // The four-second delayed Destroy removes the popup and anything parented under it, whether
       // or not the tween or the effect has finished.
       Destroy(this.gameObject, 4);
    }
    /// <summary>
    /// Grades 1 to 5 each pick an outline colour (effectColor), a text colour and a bg sprite. Any
    /// other grade leaves both colours black and the bg sprite unchanged.
    /// </summary>
    void SetInfo(UILabel u,int grade)
    {
        Color c1 = Color.black;
        Color c2 = Color.black;
        switch (grade)
        {
            case 1:
                c1 = new Color(1, 1, 1);
                c2 = new Color(16 / 255f, 73 / 255f, 137 / 255f);
                transform.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_bai";
                break;
            case 2:
                c1 = new Color(60 / 255f, 220 / 255f, 70 / 255f); ;
                c2 = new Color(22 / 255f, 110 / 255f, 10 / 255f);
                transform.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_lv";
                break;
            case 3:
                c1 = new Color(0, 222 / 255f, 1);
                c2 = new Color(16 / 255f, 73 / 255f, 137 / 255f);
                transform.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_lan";
                break;
            case 4:
                c1 = new Color(238 / 255f, 188 / 255f, 227 / 255f);
                c2 = new Color(66 / 255f, 9 / 255f, 73 / 255f);
                transform.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_zhi";
                break;
            case 5:
                c1 = new Color(158 / 255f, 98 / 255f, 19 / 255f);
                c2 = new Color(255 / 255f, 249 / 255f, 141 / 255f);
                transform.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_cheng";
                break;

        }
        // Sets one star child per grade, from bg_xing0 up to bg_xing(grade-1). Grade 3 sets
        // bg_xing0, bg_xing1 and bg_xing2, and every index reached needs a matching child, or
        // GetComponent is called on a null result.
        for (int i = 0; i < grade; i++ )
        {
            transform.FindChild("bg_xing"+i).GetComponent<UISprite>().spriteName = "g_Stars1";
        }
        u.effectColor = c1;
        u.color = c2;
    }
    /// <summary>
    /// Mirrors the one-argument PlayEffect, except that it starts at pos and ends at targetScale
    /// instead of 2x. The grade effect still spawns at the popup's local origin.
    /// </summary>
    void PlayEffect(int roleId,Vector3 targetScale,Vector3 pos)
    {
        BaseStaffTemplate staffData = MainScripts.GetDataBase.staff[roleId];
        if (staffData == null)
            return;
        float tweenTime = 0;
        Transform addIcon = this.transform;
        addIcon.localPosition = pos;
        addIcon.gameObject.SetActive(true);
        TweenScale st = addIcon.GetComponent<TweenScale>();
        st.from = new Vector3(1, 1, 1);
        st.to = targetScale;
        TweenScale.Begin(addIcon.gameObject, 1f, targetScale);
        addIcon.FindChild("role").GetComponent<UISprite>().spriteName = staffData.m_model;
        addIcon.FindChild("role").localPosition = new Vector3(0, 14, 0);
        addIcon.FindChild("Name").GetComponent<UILabel>().text = staffData.m_name;
        SetInfo(addIcon.FindChild("Name").GetComponent<UILabel>(), staffData.m_grade);
        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1019);
        if (staffData.m_grade >= 4)
        {
            StartCoroutine(LoadEffect("effect1023", Vector3.zero));
        }
        Destroy(this.gameObject, 4);
    }
    /// <summary>
    /// Waits for the bundle download coroutine to complete before instantiating. It then resets the
    /// effect's local position and scale so the effect sits at pos relative to the popup, at unit
    /// scale.
    /// </summary>
    IEnumerator LoadEffect(string name, Vector3 pos)
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", name, Resource_Type.Resource_Effect));
        GameObject ChickEffect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(name, this.transform, Resource_Type.Resource_Effect, true);
        ChickEffect.transform.localPosition = pos;
        ChickEffect.transform.localScale = new Vector3(1, 1, 1);
    }

}
