/*
 * Plays one of three promotion event animations on a given panel. Each runs as a coroutine that
 * finds children of eventPanel by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PopularizeEvent : MonoBehaviour {
    Transform eventPanel;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Index 0, 1 or 2 selects an event, and any other index does nothing. The panel is kept for
    /// the coroutine.
    /// </summary>
    public void Play(Transform eventPanel,int index)
    {
        this.eventPanel = eventPanel;
        switch (index)
        {
            case 0:
                StartCoroutine(PlayEvent1001());
                break;
            case 1:
                StartCoroutine(PlayEvent1002());
                break;
            case 2:
                StartCoroutine(PlayEvent1003());
                break;
        }
    }


    IEnumerator PlayEvent1001()
    {
        // The effect loads one second after the start, and only if the panel has an effect child.
        yield return new WaitForSeconds(1);

        //effect
        Transform effect = eventPanel.FindChild("effect");
        if (effect != null)
        {
            StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/", "effect1032", effect));
        }
    }

    IEnumerator PlayEvent1002()
    {
        Transform bg = eventPanel.FindChild("bg");
        Transform ship = eventPanel.FindChild("ship");

        string icon = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString();
        string name = MainScripts.playDataManage.company.companyInfo.m_CompanyName;

        ship.FindChild("CompanyIcon").GetComponent<UISprite>().spriteName = icon;
        ship.FindChild("CompanyName").GetComponent<UILabel>().text = name;

        // The background tween starts at once. The ship tween follows four seconds later, and only
        // if ship still exists.
        bg.GetComponent<TweenPosition>().enabled=true;
        yield return new WaitForSeconds(4);

        if (ship != null)
        {
            ship.GetComponent<TweenPosition>().enabled = true;
        }
    }


    IEnumerator PlayEvent1003()
    {
        Transform effect = eventPanel.FindChild("effect");

        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1039", Resource_Type.Resource_Effect));

        // Spawns one effect1039 star every 0.5 s until the effect transform is destroyed, which
        // Unity's null check then reports.
        while (effect != null)
        {  
            GameObject Effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1039", effect, Resource_Type.Resource_Effect);
            Effect.GetComponent<EffectHandle>().isLoop = false;
            Effect.GetComponent<EffectHandle>().Auto_Destroy = true;
            // Kept inactive while the star is placed, so it appears at its new spot.
            Effect.gameObject.SetActive(false);
            Transform star = Effect.transform.FindChild("effect1039_star");
            // x is random in -230..230 and y between -136 and -82.86. The rotation uses the
            // integer overload, so it is a whole number from 0 to 359.
            float startX = UnityEngine.Random.Range(-230f, 230f);
            float startY = UnityEngine.Random.Range(-82.86f, -136);
            float startRotate = UnityEngine.Random.Range(0, 360);
            star.transform.localPosition = new Vector3(startX, startY, 0);
            star.transform.localEulerAngles = new Vector3(0, 0, startRotate);
            Effect.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
    }
}
