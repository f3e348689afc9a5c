/*
 * Plays a looping frame-by-frame animation on its GameObject. It either changes a UISprite's
 * sprite name (PlaySprite, called from Start) or swaps the main texture on a UITexture's material
 * (Play). Both paths split time evenly over MaxFrame frames and step a shared 1-based nowFrame.
 * Each frame runs as a coroutine that starts a fresh copy of itself until Stop clears isPlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FramesAnimationHandle : MonoBehaviour
{
    public string AnimationName = string.Empty;
    public int MaxFrame;
    public bool isLoop;
    public int nowFrame;
    public float waitTime;
    public float time;

    UISprite sprite ;    //Animation sprite component

    UITexture texture;
    bool isPlay = false;
    public  string path;
	List<Texture>  textureList;


	// Use this for initialization
	void Start () {
		PlaySprite ();
	}
	public void InitDate(string AnimationName ,int MaxFrame , float time , bool isLoop , string path)
    {

    }
	// UITexture Material Animation
	public void Play ()
	{
		nowFrame = 1;
		waitTime = time / (float)MaxFrame;
		texture = GetComponent<UITexture>();
		textureList = new List<Texture>();
		for(int i = 0 ; i < MaxFrame ; i ++)
		{
			string name = AnimationName + "_" +(i+1);
			// Loads path/AnimationName_1 through AnimationName_MaxFrame from Resources, so
			// textureList[i] holds frame i+1. An asset that is missing, or is not a Texture, is
			// stored as null.
			Texture texture1 = Resources.Load(path  + "/"+ name)as Texture;
			textureList.Add (texture1);
		}
		if (texture!= null) {
			isPlay = true;
			StartCoroutine(PlayAnimation());
		}
	}
	/// <summary>
	/// Plays the sprite.
	/// </summary>
    public void PlaySprite()
    {
        nowFrame = 1;
        // Sets the seconds per frame: time 1.2 with MaxFrame 6 gives 0.2.
        waitTime = time / (float)MaxFrame;
		sprite = GetComponent<UISprite>();
        if (sprite != null)
        {
            isPlay = true;
            StartCoroutine(PlayAnimationSprite());
        }
    }
	IEnumerator PlayAnimationSprite()
	{
		// Sprite names must be AnimationName_N numbered from 1, e.g. "run_3" for frame 3 of "run".
		string frameName = AnimationName + "_" + nowFrame;
        sprite.spriteName = frameName;
		yield return new WaitForSeconds(waitTime);
		++nowFrame;
		// Wraps after the last frame: with MaxFrame 4 the frames run 1, 2, 3, 4, 1 and so on.
		if (nowFrame > MaxFrame)
		{
			//--Recycling the animation-----
			nowFrame = 1;
		}
        // Clearing isPlay ends the chain after the current wait, and the last frame stays shown.
        // Calling PlaySprite while a chain is running starts a second chain that advances the same
        // nowFrame.
        if (sprite != null && isPlay)
        {
            StartCoroutine(PlayAnimationSprite());
        }
	}
	/// <summary>
	/// Plays the animation.
	/// </summary>
	/// <returns>The animation.</returns>
	IEnumerator PlayAnimation()
	{
		string frameName = AnimationName + "_" + nowFrame;
        // set the texture
		Material m =	texture.material;
		m.mainTexture = textureList[nowFrame - 1];
		texture.material = m;
        yield return new WaitForSeconds(waitTime);
		++nowFrame;
		if (nowFrame > MaxFrame)
		{
			//--Recycling the animation-----
			nowFrame = 1;
		}
		if (texture!= null && isPlay) {
			StartCoroutine(PlayAnimation());
		}
	}

	/// <summary>
	/// Stop the animation.
	/// </summary>
	public void Stop()
	{
        isPlay = false;
	}
}
