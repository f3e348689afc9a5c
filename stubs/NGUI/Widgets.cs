// Stand-in for NGUI's widgets and panels (UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIPanel): they hold their values; nothing renders.
using UnityEngine;

///<summary>what widgets and panels share: the alpha that TweenAlpha fades</summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public override float alpha { get { return color.a; } set { color.a = value; } }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    ///<summary>sizes the widget to the pixels of its content; nothing here has pixels, so the size stays as it is</summary>
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    ///<summary>this game's own: raised when the text changes</summary>
    public delegate void OnLabelTextChange();
    ///<summary>this game's own: raised by the value label of a scheme bar, with the label's transform, when the bar moves</summary>
    public delegate void OnSchemeBarChange(Transform label);

    public event OnLabelTextChange OnLabelTextChangeEvent;

    public int fontSize = 16;
    public Effect effectStyle;
    public Color effectColor = Color.black;
    public bool applyGradient;

    [SerializeField] string mText = "";
    OnSchemeBarChange mSchemeBarChange;

    public string text
    {
        get { return mText; }
        set
        {
            value = value ?? "";
            if (mText == value) return;
            mText = value;
            if (OnLabelTextChangeEvent != null) OnLabelTextChangeEvent();
        }
    }

    ///<summary>the label sits in a scheme bar (the UISlider of its parent): listening joins it to the bar's changes</summary>
    public event OnSchemeBarChange OnSchemeBarChangeEvent
    {
        add
        {
            EventDelegate.Add(transform.parent.GetComponent<UISlider>().onChange, ShowSchemeBarValue);
            mSchemeBarChange += value;
        }
        remove { mSchemeBarChange -= value; }
    }

    ///<summary>shows the bar's value in percent and tells the listeners</summary>
    void ShowSchemeBarValue()
    {
        text = Mathf.RoundToInt(UIProgressBar.current.value * 100f).ToString();
        if (mSchemeBarChange != null) mSchemeBarChange(transform);
    }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = string.Empty;    //serialized as "" in a prefab, as Unity does
    public float fillAmount = 1f;
    public bool invert;
}

public class UITexture : UIWidget
{
    public Material material;
}

public class UIAtlas : MonoBehaviour { }

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;

    public int depth;
    public Vector4 baseClipRegion;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    ///<summary>NGUI's older name of baseClipRegion</summary>
    public Vector4 clipRange { get { return baseClipRegion; } set { baseClipRegion = value; } }
}
