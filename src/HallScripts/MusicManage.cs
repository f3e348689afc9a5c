/*
 * Plays looping background music on one AudioSource and one-shot clips on a second AudioSource
 * found on SceneRoot/AudioListener, and keeps an on/off switch in PlayerPrefs. Start must run
 * first: it resolves both sources, starts the default background track, then applies the saved
 * switch by setting both volumes to 1 or 0. Each track is loaded either from Resources or, through
 * a coroutine, from a bundle fetched by LoadingAssetBundle, depending on MainScripts.isEditor.
 * After a bundle track starts, the bundle of the clip it replaced is unloaded and removed from the
 * shared m_allBundleMusice table, which both background and single playback use.
 */
using UnityEngine;
using System.Collections;

public class MusicManage : MonoBehaviour {

    public AudioClip backMusic;         // 背景音乐  
    public AudioClip singleMuic;        // 单音乐  
    public AudioSource playBackMusic;   // 背景音乐的播放源
    public AudioSource playSingleMusic; // 单音乐的播放原

	/// <summary>
	/// PlayerPrefs key. The stored int is 0 for music on and 1 for off, the reverse of the usual
	/// bool-to-int mapping.
	/// </summary>
	private string MusicPlayerStr = "MusicState";
	public bool isOpenMusic = true;

	// Use this for initialization
	void Start () {

		// Reuses an AudioSource already on this object and adds one if there is none, so
		// background playback always has a source.
		playBackMusic = transform.GetComponent<AudioSource>();
		if( playBackMusic == null ){
			playBackMusic = transform.gameObject.AddComponent<AudioSource>();
		}

		playSingleMusic = GameObject.Find( "SceneRoot/AudioListener" ).GetComponent<AudioSource>();
		if( playSingleMusic == null ){
			playSingleMusic = (GameObject.Find( "SceneRoot/AudioListener" ).AddComponent<AudioSource>());
		}
		
		// The track starts at full volume before the saved setting is read below, so any muting
		// happens after playback has begun.
		PlayBackMusic( eMusicState.music1002, true );

		if (PlayerPrefs.HasKey(MusicPlayerStr))
		{
			int flag = PlayerPrefs.GetInt(MusicPlayerStr);
			Debug.LogError("flag" + flag);
			// A stored 0 means on, and any other value turns music off.
			isOpenMusic = flag == 0 ? true : false;
			SetMusicState( isOpenMusic );
		}else{
			// With no saved key, music defaults to on and the key is written, so later runs take
			// the branch above.
			SetMusicOpenState(true);
		}

	}

	public void SetMusicOpenState( bool isOpen ){
		int flag = isOpen == true? 0 : 1;
		isOpenMusic = isOpen;
		PlayerPrefs.SetInt(MusicPlayerStr, flag);

		SetMusicState(isOpenMusic);
	}

	/// <summary>
	/// Mutes by volume rather than by stopping, so clips keep playing silently and are heard again
	/// when the switch is turned back on.
	/// </summary>
	private void SetMusicState( bool isOpen ){
		if( isOpen == true ){
			playBackMusic.volume = 1;
			playSingleMusic.volume = 1;
		}else{
			playBackMusic.volume = 0;
			playSingleMusic.volume = 0;
		}
	}
	
    /// <summary>  
    /// play music by music name   播放背影音乐
    /// </summary>  
    /// <param name="musicName"></param>  
    /// 
    /// 通过资源管理器得到资源播放
    /// 
    public void PlayBackMusic(eMusicState musicName,  bool isLoop = true)
    {
		// Skips reloading when the source's object name equals the requested track name.
		if( playBackMusic != null && playBackMusic.name == musicName.ToString() )
		{
			return;
		}
		// When this flag is set, the clip comes straight from Resources. Otherwise a coroutine
		// waits for the bundle download before it plays.
		if( MainScripts.isEditor ) {
			PlayBackMusic_Plant( musicName );
		} else {
			StartCoroutine( PlayBackMusic_Editor( musicName ));
		}
		playBackMusic.loop = isLoop;
    }

	private void PlayBackMusic_Plant( eMusicState musicName ) {		if( playBackMusic != null ){			playBackMusic.Stop();		}		string path = "Music/BackgroundMusic/" + musicName.ToString();		Debug.Log (path);		Object oj = Resources.Load (path);
		if (oj == null)
		{
			return;
		}
		else
		{
			backMusic = oj as AudioClip;
		}		if ( backMusic == null) {
			Debug.LogError("nulll");
		}		playBackMusic.clip = backMusic;		playBackMusic.loop = true;		playBackMusic.Play ();	}
	
	
	private IEnumerator PlayBackMusic_Editor( eMusicState musicName ) {		if( playBackMusic != null ){			playBackMusic.Stop();		}
		yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, musicName.ToString(), Resource_Type.Resource_Music) );
		// Records the clip being replaced so its bundle can be released once the new clip plays.
		// It stays empty when there was no clip or the same track was requested again, so the
		// bundle still in use is not unloaded.
		string _musicName = backMusic == null ? string.Empty : backMusic.name == musicName.ToString() ? string.Empty : backMusic.name;
		
		
		// Reads the clip from the table filled by the download that just finished. A track that is
		// absent from the table throws here.
		backMusic = LoadingAssetBundle.m_allBundleMusice[musicName.ToString()].mainAsset as AudioClip;
		if ( backMusic == null) {
			Debug.LogError("nulll");
		}		playBackMusic.clip = backMusic;		playBackMusic.loop = true;		playBackMusic.Play ();
		
		RemoveMusic( _musicName );
		
		yield break;
	}
	
	private void RemoveMusic( string musicName ){
		if (musicName == string.Empty)
		{
			return;
		}
		// An empty name means there is nothing to release. Otherwise the entry is unloaded with
		// Unload(true) and removed from the shared table.
		LoadingAssetBundle.m_allBundleMusice[musicName].Unload( true );
		LoadingAssetBundle.m_allBundleMusice.Remove( musicName );
	}
	
	public void LowerBackVolume( bool isLower )
	{
		// While music is switched off the volume stays at 0, and returning here keeps ducking from
		// making it audible. Lowering sets 0.5, and releasing restores 1.
		if ( isOpenMusic == false)
		{
			return;
		}
		if (playBackMusic != null)
		{
			if (isLower)
			{
				playBackMusic.volume = 0.5f;
			}
			else
			{
				playBackMusic.volume = 1f;
			}
		}

	}

    /// <summary>
    /// Write-only property. It is ignored while music is off, for the same reason as in
    /// LowerBackVolume.
    /// </summary>
    public float bgVolume {
    set {
			if( isOpenMusic == false) {
				return;
			}
        	playBackMusic.volume = value;        
        }
    }

    /// <summary>  
    /// play sinle music with music name -- 播放玩家动态音乐
    /// </summary>  
    /// <param name="musicName"></param>  
    /// 
    public void PlaySingleMusic(eMusicState musicName)
    {
		if( MainScripts.isEditor ) {
			PlaySingleMusic_Plant( musicName.ToString() );
		} else {
			StartCoroutine( PlaySingleMusic_Editor( musicName.ToString() ));
		}
    }

	private void PlaySingleMusic_Plant( string musicName )
	{
		if( playSingleMusic != null ){
			playSingleMusic.Stop();
		}

		// Single clips are looked up in the same Resources folder as background tracks, and they
		// play once because loop is false.
		singleMuic = Resources.Load("Music/BackgroundMusic/" + musicName) as AudioClip;
		playSingleMusic.clip = singleMuic;
		playSingleMusic.loop = false;
		playSingleMusic.Play();
	}

	/// <summary>
	/// Plays a clip the caller already holds, with no loading and no bundle cleanup.
	/// </summary>
	public void PlaySingleMusic(AudioClip audioClip)
	{
		if( playSingleMusic != null ){
			playSingleMusic.Stop();
		}
		
		playSingleMusic.clip = audioClip;
		playSingleMusic.loop = false;
		playSingleMusic.Play();
	}
	
	private IEnumerator PlaySingleMusic_Editor( string musicName )
	{
		if( playSingleMusic != null ){			playSingleMusic.Stop();		}
		yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, musicName.ToString(), Resource_Type.Resource_Music) );
		// Does the same release bookkeeping as the background path, using the name of the previous
		// single clip.
		string _musicName = singleMuic == null ? string.Empty : singleMuic.name == ( musicName ) ? string.Empty : singleMuic.name;
		
		singleMuic = LoadingAssetBundle.m_allBundleMusice[musicName.ToString()].mainAsset as AudioClip;
		
		playSingleMusic.clip = singleMuic;		playSingleMusic.loop = false;		playSingleMusic.Play();
		
		RemoveMusic( _musicName );
		
		yield break;
	}
	
	/// <summary>
	/// 停止播放背景音乐
	/// </summary>
	public void StopBackMusic()
	{
		if (playBackMusic != null)
		{
			playBackMusic.Stop();
		}
	}


    public void PlaySingleMusic(string musicName)
    {
		if( MainScripts.isEditor ) {
			PlaySingleMusic_Plant( musicName );
		} else {
			StartCoroutine( PlaySingleMusic_Editor( musicName ));
		}
    }


   /// <summary>
   /// Goes through the string overload, so when not in the Resources mode each press runs the
   /// bundle coroutine.
   /// </summary>
   public void PlayButtonMusic()
   {
        PlaySingleMusic("music1003");
   }
}
