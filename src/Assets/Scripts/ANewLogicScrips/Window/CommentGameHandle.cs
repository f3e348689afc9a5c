/*
 * Runs the game review screen: four reviewers each score the finished game from 1 to 10, and the
 * sum picks the closing effects and whether sharing is offered. OpenCommentGameHandle loads the
 * panel (from Resources in the editor, otherwise from an asset bundle), and initViewData resets
 * the slots and schedules showOneComment. That method asks getCommentDetail for reviewer N's score
 * and text and starts showRandomPoint to animate it, which schedules the next reviewer until four
 * are shown, then stores the total and plays the effects. For the CHAM_STYLE game type,
 * FestFinishComment_IE fills all four slots at once and closes the panel after a countdown.
 * curCommentIdx, commentItem and gamePoint are shared by these steps, and the OK button stays
 * disabled until a sequence ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CommentGameHandle : MonoBehaviour {
	/// <summary>
	/// Upper bound of a single reviewer's score, so four reviewers give a total between 4 and 40.
	/// getCommentDetail also uses it as the first company-level threshold.
	/// </summary>
	private const int MAX_COMMENT_POINT = 10;
	/// <summary>
	/// 每次游戏的点评的数量
	/// </summary>
	private const int COMMENT_NUM = 4;

	/// <summary>
	/// Instance of the panel prefab. It is null while no panel is open, and CommentGameOkBtnClick
	/// sets it back to null after destroying the panel.
	/// </summary>
	private GameObject m_CommentGamePanel;

	private int funNum;
	private int artNum;
	private int stabilityNum;
	private int funNumMax;
	private int artNumMax;
	private int stabilityNumMax;

	/// <summary>
	/// Effects created under the panel during the result sequence; effGai is the second effect of
	/// the high-score path.
	/// </summary>
	private GameObject eff;
	private GameObject effGai;

	private List<BaseCommentTemplate> commentList = new List<BaseCommentTemplate>();

	/// <summary>
	/// One-based count of reviewers shown so far. It also serves as the comment type passed to
	/// getCommentDetail, and minus one it gives the index of the "comment-N" child slot.
	/// </summary>
	private int curCommentIdx = 0;

	/// <summary>
	/// Running sum of the reviewer scores. It is stored into newGameDataManager once the fourth
	/// score is in, and later passed to GradeIncidentHandle.
	/// </summary>
	private int gamePoint = 0;

	private BaseCommentTemplate commentItem;

	private int randomIdx;
	private int randomSign;
	private int point;
	/// <summary>
	/// Last value shown during the settling animation. It is kept across reviewers, so the first
	/// settling step of a new reviewer is also compared with the previous reviewer's last value.
	/// </summary>
	private int lastPoint;

	private string[] commentsArr;
	private string[] commentsLittleArr;

	private int commentIdx;
	private int idx;

	private string comments = string.Empty;

	/// <summary>
	/// Four role labels, the same count as COMMENT_NUM.
	/// </summary>
	private static string[] COMMENT_JOB = new string[] {
		"资深玩家",
		"网络红人",
		"游戏厂商",
		"游戏媒体"
	};

	/// <summary>
	/// Working list reused by getCommentDetail; it holds the per-score segments of one comment
	/// template.
	/// </summary>
	private List<string> desList = new List<string>();
	
	// Use this for initialization
	void Start () {	}
	
	// Update is called once per frame
	void Update () {	}

	/// <summary>
	/// 获得点评
	/// </summary>
	public void OpenCommentGameHandle()
	{
		// If a panel is already open, nothing is loaded and the current sequence continues
		// untouched.
		ToolSet.RestoreSpeen ();

		if(m_CommentGamePanel == null)
		{
			// In the editor the prefab loads synchronously from Resources. Otherwise the bundle
			// must finish downloading before it is instantiated, so both paths call initViewData
			// only once m_CommentGamePanel is set.
			if(MainScripts.isEditor)
			{
				CommentGamePanel_editor();

            }
            else
            {
                StartCoroutine(CommentGamePanel_Ie());

            }
        }
    }

    void CommentGamePanel_editor()
    {
        LoadingResourceType.GetResourceLoad(out m_CommentGamePanel, "Windows/MakeGameView/CommentGamePanel", MainScripts.GetAnchor.transform, true);

        initViewData();
    }

    IEnumerator CommentGamePanel_Ie()
    {
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "CommentGamePanel", Resource_Type.Resource_Windows));

        m_CommentGamePanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("CommentGamePanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);

        initViewData();
    }
	
	/// <summary>
	/// Resets the panel for a new review and starts the timed sequence. For CHAM_STYLE games it
	/// also runs the instant version, which cancels the scheduled one.
	/// </summary>
	void initViewData()
	{
		if(commentList == null)
		{
			commentList = new List<BaseCommentTemplate>();
		}

		// Reads the current progress values and the limits from the judges table row indexed
		// directly by the company level.
		funNum = ClientSocketData.createGameData.progressDetailHandle_Read.funNum ;
		artNum = ClientSocketData.createGameData.progressDetailHandle_Read.artNum ;
		stabilityNum = ClientSocketData.createGameData.progressDetailHandle_Read.stabilityNum ;

		funNumMax = MainScripts.GetDataBase.judges[MainScripts.playDataManage.company.companyInfo.m_CompanyLevel].m_fun;
		artNumMax = MainScripts.GetDataBase.judges[MainScripts.playDataManage.company.companyInfo.m_CompanyLevel].m_art;
		stabilityNumMax = MainScripts.GetDataBase.judges[MainScripts.playDataManage.company.companyInfo.m_CompanyLevel].m_technology;
		
		if(m_CommentGamePanel != null)
		{
			m_CommentGamePanel.transform.Find("contents/gameNameTxt").GetComponent<UILabel>().text = "— " + ClientSocketData.createGameData.newGameDataManager.curGameName + " —";

			// Hides all four slots, and the OK button below is greyed and its collider disabled.
			// Both come back only at the end of a sequence, so the player cannot close the panel
			// mid-animation.
			for(int i = 0; i < COMMENT_NUM; ++i)
			{
				m_CommentGamePanel.transform.Find("contents/comments/comment-" + i).gameObject.SetActive(false);
			}

			m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button2";
			m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = false;

			gamePoint = 0;	//gamePoint  是总游戏评分，后面会赋值
			curCommentIdx = 0;
			// Schedules the first reviewer. FestFinishComment runs synchronously up to its first
			// yield and cancels this Invoke before it fires.
			Invoke("showOneComment",0.7f);			// 首次开始时的延时点评
		}

		if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == ConfigurationChange.CHAM_STYLE)
		{
			FestFinishComment();
		}
	}

	/// <summary>
	/// Advances to the next reviewer, adds that score to the total, then fills the name and icon of
	/// slot curCommentIdx-1. Example: on the first call curCommentIdx goes from 0 to 1, type 1 is
	/// generated, and child "comment-0" is shown.
	/// </summary>
	void showOneComment()
	{
		curCommentIdx ++;
		commentItem = getCommentDetail(curCommentIdx);
		gamePoint = gamePoint + commentItem.point;

		if(commentItem != null)
		{
			m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1)).gameObject.SetActive(true);
			m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentName").GetComponent<UILabel>().text = commentItem.m_name;
			m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/manIcon").GetComponent<UISprite>().spriteName = commentItem.m_head;
			// Started by name so that FestFinishComment can stop it with
			// StopCoroutine("showRandomPoint").
			StartCoroutine("showRandomPoint");
		}
	}

	/// <summary>
	/// Animates one reviewer's score and then either schedules the next reviewer or, after the
	/// fourth, plays the result effects. The timing has three stages: a fast spin, a settling phase
	/// that slows down, and the final value.
	/// </summary>
	IEnumerator showRandomPoint()
	{
		Transform commentPoint = m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentPoint");
		Transform commentPoint1 = m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentPoint1");

		// Spin stage: 30 frames of random digits, 0.0233 s apart, about 0.7 s in all. A tick sound
		// plays on every fifth frame.
		for(int i = 0; i < 30; ++i)
		{
			commentPoint.gameObject.SetActive(true);
			randomIdx = (int)(Random.value * MAX_COMMENT_POINT);	//10

			// A value above 9 is split over two sprites, with suffix 0 on commentPoint and suffix
			// 1 on commentPoint1. Smaller values use commentPoint alone and hide the second
			// sprite.
			if(randomIdx + 1 > 9)
			{
				commentPoint.GetComponent<UISprite>().spriteName = "t_36pdi_" + 0;
				commentPoint1.GetComponent<UISprite>().spriteName = "t_36pdi_" + 1;
				commentPoint1.gameObject.SetActive(true);
			}
			else
			{
				commentPoint.GetComponent<UISprite>().spriteName = "t_36pdi_" + (randomIdx + 1);
				commentPoint1.gameObject.SetActive(false);
			}

			if(i % 5 == 0)
			{
				MainScripts.musicManage.PlaySingleMusic(eMusicState.music1015);
			}
			yield return new WaitForSeconds(0.023333333f);
		}

		// Settling stage: five values near the real score, each offset by 1 or 2. The value moves
		// up only when randomSign is below 5 and the result stays within 10; otherwise it moves
		// down.
		for(int i = 0; i < 5; ++i)
		{
			randomIdx = (int)(Random.value * 2);
			randomIdx++;
			randomSign = (int)(Random.value * 10);
			if(randomSign < 5 && commentItem.point + randomIdx <= MAX_COMMENT_POINT)
			{
				point = commentItem.point + randomIdx;
			}
			else
			{
				point = commentItem.point - randomIdx;
			}

			// Clamps to 10 and avoids repeating the previous value, then clamps to at least 1.
			// Example: real score 10 with offset 1 gives 11 only if going up, so it goes down to
			// 9; if lastPoint was 9 it becomes 8.
			if(point > MAX_COMMENT_POINT)
			{
				point = MAX_COMMENT_POINT;
			}

			if(point == lastPoint)
			{
				point = point - 1;
			}
			
			if(point < 1)
			{
				point = 1;
			}

			if(point > 9)
			{
				commentPoint.GetComponent<UISprite>().spriteName = "t_36pdi_" + 0;
				commentPoint1.GetComponent<UISprite>().spriteName = "t_36pdi_" + 1;
				commentPoint1.gameObject.SetActive(true);
			}
			else
			{
				commentPoint.GetComponent<UISprite>().spriteName = "t_36pdi_" + point;
				commentPoint1.gameObject.SetActive(false);
			}

			MainScripts.musicManage.PlaySingleMusic(eMusicState.music1015);
			lastPoint = point;
			// The waits grow as 0.5/5, 0.5/4, up to 0.5/1, that is 0.1, 0.125, 0.167, 0.25 and 0.5
			// s, so the numbers visibly slow down before the real score lands.
			yield return new WaitForSeconds(0.5f / (5 - i));
		}
		{
			// The real score is shown last, using the same two-sprite split for 10.
			if(commentItem.point > 9)
			{
				commentPoint.GetComponent<UISprite>().spriteName = "t_36pdi_" + 0;
				commentPoint1.GetComponent<UISprite>().spriteName = "t_36pdi_" + 1;
				commentPoint1.gameObject.SetActive(true);
			}
			else
			{
				commentPoint.GetComponent<UISprite>().spriteName = "t_36pdi_" + commentItem.point;
				commentPoint1.gameObject.SetActive(false);
			}
			MainScripts.musicManage.PlaySingleMusic(eMusicState.music1015);
		}

		m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentDes").GetComponent<UILabel>().text = commentItem.commentDes;
		// Enabling the TweenPosition starts the description slide-in.
		m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentDes").GetComponent<TweenPosition>().enabled = true;
		yield return new WaitForSeconds(0.5f);

		// Frame tiers by score: 1, 2 to 4, 5 to 8, and 9 to 10. Scores are clamped to 1 through 10
		// in getCommentDetail, so exactly one branch matches.
		if(commentItem.point == 1 )
		{
			m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/pointBg").GetComponent<UISprite>().spriteName = "y_frame_number2c";
		}
		else if(1 < commentItem.point && commentItem.point < 5)
		{
			m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/pointBg").GetComponent<UISprite>().spriteName = "y_frame_number2";

		}
		else if(4 < commentItem.point && commentItem.point < 9)
		{
			m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/pointBg").GetComponent<UISprite>().spriteName = "y_frame_number2b";

		}
		else if(8 < commentItem.point)
		{
			m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/pointBg").GetComponent<UISprite>().spriteName = "y_frame_number3a";
		}

		// After the fourth reviewer the timed chain ends; otherwise the next reviewer is scheduled
		// 0.4 s later.
		if(curCommentIdx >= COMMENT_NUM)
		{
			m_CommentGamePanel.transform.Find("contents/finishComment").gameObject.SetActive(false);
			

			CancelInvoke("showOneComment");
			
			// The total is stored before any effect loads, so it is already set even if a later
			// branch exits early.
			ClientSocketData.createGameData.newGameDataManager.gamePoint = gamePoint;

			eff = null;
			// Totals from 17 to 34 get no effect and the OK button is enabled at once. Above 34
			// the high-score path runs, and below 17 the low-score path runs.
			if(gamePoint > 34 || gamePoint < 17)
			{
				if(gamePoint > 34)
				{
                    string effName = "";

                    // Bands for the high path: 40 gives the first name, 38 or 39 the second, and
                    // 35 to 37 the third. ShareText uses the same bands.
                    if (gamePoint > 39)
                    {
                        effName = "effect1016_03";

                    }
                    else if (gamePoint > 37)
                    {
                        effName = "effect1016_02";

                    }
                    else
                    {
                        effName = "effect1016_01";
                    }
					yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", effName, Resource_Type.Resource_Effect));

                    eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(effName,m_CommentGamePanel.transform, Resource_Type.Resource_Effect, true);
					eff.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
					// Unity's == reports a destroyed object as null, so if the effect is gone
					// after the wait the button is re-enabled and the coroutine ends.
					yield return new WaitForSeconds(3);
					if(eff == null)
					{
						m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
						m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
						yield break;
					}
					// Moves the first effect from the panel origin to (258,148) over 0.8 s. Once
					// it has moved, the second effect appears at (359,176) with a camera shake,
					// and the first effect stops.
					eff.AddComponent<TweenPosition>();
					eff.transform.GetComponent<TweenPosition>().duration = 0.8f;
					eff.transform.GetComponent<TweenPosition>().from = new Vector3(0,0,0);
					eff.transform.GetComponent<TweenPosition>().to = new Vector3(258,148,0);
					eff.transform.GetComponent<TweenPosition>().style = UITweener.Style.Once;
					eff.transform.GetComponent<TweenPosition>().enabled = true;

					yield return new WaitForSeconds(1);
					if (gamePoint > 39)
					{
						effName = "effect1016_zi_sz";
					}
					else if (gamePoint > 37)
					{
						effName = "effect1016_zi_dtj";
					}
					else
					{
						effName = "effect1016_zi_bjj";
					}
					yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", effName, Resource_Type.Resource_Effect));
					MainScripts.GetAnchor.GetComponent<CameraShake>().showCameraShake();
					effGai = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(effName,m_CommentGamePanel.transform, Resource_Type.Resource_Effect, true);
					effGai.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
					effGai.transform.localPosition = new Vector3(359,176,-100);
					eff.transform.GetComponent<EffectHandle>().stopPlay();
					yield return new WaitForSeconds(0.9f);
					if(effGai == null)
					{
						m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
						m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
						yield break;
					}
					// ResultsShow appears only on this path, after both effects have played.
					m_CommentGamePanel.transform.Find("contents/ResultsShow").gameObject.SetActive(true);
					effGai.transform.GetComponent<EffectHandle>().stopPlay();

					m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
					m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					// The low path dims the panel behind one of three effects: 13 to 16, 9 to 12,
					// or 4 to 8. Positions differ only for the middle band.
					m_CommentGamePanel.transform.Find("contents/DarkMask").gameObject.SetActive(true);
					if(gamePoint > 12)
					{
						yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1027_zz", Resource_Type.Resource_Effect));
						eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1027_zz",m_CommentGamePanel.transform, Resource_Type.Resource_Effect, true);
						eff.transform.localPosition = new Vector3(41,-101,0);
					}
					else if(gamePoint > 8)
					{
						yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1027_cz", Resource_Type.Resource_Effect));
						eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1027_cz",m_CommentGamePanel.transform, Resource_Type.Resource_Effect, true);
						eff.transform.localPosition = new Vector3(41,-84,0);
					}
					else
					{
						yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1027_lz", Resource_Type.Resource_Effect));
						eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1027_lz",m_CommentGamePanel.transform, Resource_Type.Resource_Effect, true);
						eff.transform.localPosition = new Vector3(41,-101,0);
					}
					// The effect plays for 4.5 s before it is stopped, the mask is cleared and the
					// button re-enabled. showCommentResultIcon is then scheduled for another 4.5 s
					// later and repeats the stop on the same eff.
					yield return new WaitForSeconds(4.5f);
					if(eff == null)
					{
						m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
						m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
						yield break;
					}
					eff.transform.GetComponent<EffectHandle>().stopPlay();
					m_CommentGamePanel.transform.Find("contents/DarkMask").gameObject.SetActive(false);
					m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
					m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
					Invoke("showCommentResultIcon",4.5f);
				}
				// Reached after both the high and low paths; the share panel appears only when
				// ShareText returns an entry, that is, a total above 34.
				ShowShareGradePanel();
			}
			else
			{
				m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
				m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
			}

		}
		else
		{
			Invoke("showOneComment",0.39999998f); // 点评游戏的依次出现的间隔
		}
		// Final yield; all visible work is already done.
		yield return null;
	}

	/// <summary>
	/// Instant review for CHAM_STYLE games. It stops a running score animation and hides
	/// finishComment before filling all slots in one frame.
	/// </summary>
	void FestFinishComment()
	{
		StopCoroutine("showRandomPoint");
		m_CommentGamePanel.transform.Find("contents/finishComment").gameObject.SetActive(false);
		StartCoroutine(FestFinishComment_IE());
	}

	/// <summary>
	/// Fills all four slots without animation. The loop has no yield, so it finishes in the calling
	/// frame, and the CancelInvoke below removes the pending showOneComment from initViewData
	/// before it fires. The result effects then follow the same bands as showRandomPoint.
	/// </summary>
	IEnumerator FestFinishComment_IE()
	{
		gamePoint = 0;

		for (int i = 0; i < COMMENT_NUM; ++i)
		{
			// curCommentIdx is set directly rather than incremented, so it ends at 4 whatever its
			// value was before.
			curCommentIdx = i + 1;
			commentItem = getCommentDetail(curCommentIdx);
			gamePoint = gamePoint + commentItem.point;

			m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1)).gameObject.SetActive(true);
			m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentPoint").gameObject.SetActive(true);

			if (commentItem.point > 9)
			{
				m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentPoint").GetComponent<UISprite>().spriteName = "t_36pdi_" + 0;
				m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentPoint1").GetComponent<UISprite>().spriteName = "t_36pdi_" + 1;
				m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentPoint1").gameObject.SetActive(true);
			}
			else
			{
				m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentPoint").GetComponent<UISprite>().spriteName = "t_36pdi_" + commentItem.point;
				m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentPoint1").gameObject.SetActive(false);
			}

			//计算评论等级底
			if (commentItem.point == 1)
			{
				m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/pointBg").GetComponent<UISprite>().spriteName = "y_frame_number2c";
			}
			else if (1 < commentItem.point && commentItem.point < 5)
			{
				m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/pointBg").GetComponent<UISprite>().spriteName = "y_frame_number2";

			}
			else if (4 < commentItem.point && commentItem.point < 9)
			{
				m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/pointBg").GetComponent<UISprite>().spriteName = "y_frame_number2b";

			}
			else if (8 < commentItem.point)
			{
				m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/pointBg").GetComponent<UISprite>().spriteName = "y_frame_number3a";
			}

			Transform des = m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentDes");
			des.GetComponent<UILabel>().text = commentItem.commentDes;
			m_CommentGamePanel.transform.Find("contents/comments/comment-" + (curCommentIdx - 1) + "/commentName").GetComponent<UILabel>().text = commentItem.m_name;
			// Sets the description x to 124 directly, the place the slide-in tween would otherwise
			// move it to.
			des.localPosition = new Vector3(124,des.localPosition.y,0);
		}

		if (curCommentIdx >= COMMENT_NUM)
		{
			CancelInvoke("showOneComment");
			ClientSocketData.createGameData.newGameDataManager.gamePoint = gamePoint;

			eff = null;
			// Logs the total through the error channel on each run.
			Debug.LogError("gamePoint:" + gamePoint);
			if (gamePoint > 34 || gamePoint < 17)
			{
				if (gamePoint > 34)
				{
					string effName = "";

					if (gamePoint > 39)
					{
						effName = "effect1016_03";

					}
					else if (gamePoint > 37)
					{
						effName = "effect1016_02";

					}
					else
					{
						effName = "effect1016_01";
					}
					yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", effName, Resource_Type.Resource_Effect));

					eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(effName, m_CommentGamePanel.transform, Resource_Type.Resource_Effect, true);
					eff.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
					yield return new WaitForSeconds(3);
					if (eff == null)
					{
						m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
						m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
						yield break;
					}
					eff.AddComponent<TweenPosition>();
					eff.transform.GetComponent<TweenPosition>().duration = 0.8f;
					eff.transform.GetComponent<TweenPosition>().from = new Vector3(0, 0, 0);
					eff.transform.GetComponent<TweenPosition>().to = new Vector3(258, 148, 0);
					eff.transform.GetComponent<TweenPosition>().style = UITweener.Style.Once;
					eff.transform.GetComponent<TweenPosition>().enabled = true;

					yield return new WaitForSeconds(1);
					if (gamePoint > 39)
					{
						effName = "effect1016_zi_sz";
					}
					else if (gamePoint > 37)
					{
						effName = "effect1016_zi_dtj";
					}
					else
					{
						effName = "effect1016_zi_bjj";
					}
					yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", effName, Resource_Type.Resource_Effect));
					MainScripts.GetAnchor.GetComponent<CameraShake>().showCameraShake();

					effGai = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(effName, m_CommentGamePanel.transform, Resource_Type.Resource_Effect, true);
					effGai.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
					effGai.transform.localPosition = new Vector3(359, 176, -100);
					eff.transform.GetComponent<EffectHandle>().stopPlay();

					yield return new WaitForSeconds(0.9f);
					if (effGai == null)
					{
						m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
						m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
						yield break;
					}
					m_CommentGamePanel.transform.Find("contents/ResultsShow").gameObject.SetActive(true);
					effGai.transform.GetComponent<EffectHandle>().stopPlay();

					m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
					m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					m_CommentGamePanel.transform.Find("contents/DarkMask").gameObject.SetActive(true);
					if (gamePoint > 12)
					{
						yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1027_zz", Resource_Type.Resource_Effect));
						eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1027_zz", m_CommentGamePanel.transform, Resource_Type.Resource_Effect, true);
						eff.transform.localPosition = new Vector3(41, -101, 0);
					}
					else if (gamePoint > 8)
					{
						yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1027_cz", Resource_Type.Resource_Effect));
						eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1027_cz", m_CommentGamePanel.transform, Resource_Type.Resource_Effect, true);
						eff.transform.localPosition = new Vector3(41, -84, 0);
					}
					else
					{
						yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1027_lz", Resource_Type.Resource_Effect));
						eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1027_lz", m_CommentGamePanel.transform, Resource_Type.Resource_Effect, true);
						eff.transform.localPosition = new Vector3(41, -101, 0);
					}
					yield return new WaitForSeconds(4.5f);
					if (eff == null)
					{
						m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
						m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
						yield break;
					}
					eff.transform.GetComponent<EffectHandle>().stopPlay();
					m_CommentGamePanel.transform.Find("contents/DarkMask").gameObject.SetActive(false);
					m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
					m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
				}
				ShowShareGradePanel();
			}
			else
			{
				m_CommentGamePanel.transform.Find("contents/okBtn/bg").transform.GetComponent<UISprite>().spriteName = "g_Button1";
				m_CommentGamePanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
			}
			// Only CHAM_STYLE reaches this method, so the auto-close countdown always starts here,
			// including after the early exits above are skipped.
			if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == ConfigurationChange.CHAM_STYLE)
			{
				StartCoroutine(SetAutoClose());
			}
		}
	}

	/// <summary>
	/// Restyles the OK button label, counts down once per second, then runs the OK handler. The
	/// loop runs while sence is 0 or more, starting at 3, so it waits four seconds in all.
	/// </summary>
	IEnumerator SetAutoClose()
	{
		UILabel label = m_CommentGamePanel.transform.Find("contents/okBtn/Label").GetComponent<UILabel>();
		label.effectStyle = UILabel.Effect.Outline;
		label.effectColor = CommonFunction.SetColor(255, 252, 190);
		label.color = CommonFunction.SetColor(146, 38, 178);
		int sence = 3;
		label.text = "自动关闭（" + sence + "秒)";
		while (sence >= 0)
		{
			yield return new WaitForSeconds(1);
			sence--;
			label.text = "自动关闭（" + sence + "秒)";
		}
		CommentGameOkBtnClick();
	}

	/// <summary>
	/// Scheduled 4.5 s after the low-score effect has already been stopped. It stops eff again and
	/// clears the dark mask for totals below 17; it does nothing if the panel is already closed.
	/// </summary>
	void showCommentResultIcon()
	{
		if(m_CommentGamePanel != null)
		{
			eff.transform.GetComponent<EffectHandle>().stopPlay();
			if(gamePoint < 17)
			{
				m_CommentGamePanel.transform.Find("contents/DarkMask").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// ShareText returns null for totals of 34 or less, so the panel is visible only for the three
	/// high bands.
	/// </summary>
	void ShowShareGradePanel()
	{
		//只有好评(34分以上)有可分享的内容
		m_CommentGamePanel.transform.FindChild("contents/SharePanel").gameObject.SetActive(ShareText() != null);
	}

	/* 
	 * 隐藏游戏等级分享
	 * */
	private void CloseShareGradePanel()
	{
		if(m_CommentGamePanel == null) return;
		m_CommentGamePanel.transform.FindChild("contents/SharePanel").gameObject.SetActive(false);
	}
	
	/*
	 * 游戏等级神作之类下面的OK按钮
	 **/
	void CommentGameOkBtnClick()
	{
		// Reports the total to GradeIncidentHandle before destroying the panel. The reference is
		// then cleared so that the next OpenCommentGameHandle builds a new panel.
		MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().GradeIncidentHandle(gamePoint);
		LoadingResourceType.DestoryObject(m_CommentGamePanel);
		m_CommentGamePanel = null;
	}

	/// <summary>
	/// Hides the share panel first, then passes the matching share entry's id to the Share
	/// component. It does nothing when the total gives no entry.
	/// </summary>
	private void ShareWeiBoGrade()
	{
		CloseShareGradePanel();
		BaseShareTemplate share = ShareText();
		if(share == null) return;
		MainScripts.GetAnchor.GetComponent<Share>().SinaShareById(share.m_id);// 新浪微博分享
	}

	private void ShareWeiXinGrade()
	{
		CloseShareGradePanel();
		BaseShareTemplate share = ShareText();
		if(share == null) return;
		MainScripts.GetAnchor.GetComponent<Share>().WeChateShareById(share.m_id);			// 微信分享
	}

	/// <summary>
	/// Maps the total to a share table entry: 40 gives share[13], 38 or 39 gives share[12], and 35
	/// to 37 gives share[11]. Anything lower returns null.
	/// </summary>
	private BaseShareTemplate ShareText() 
	{
		BaseShareTemplate share = null;
		if(gamePoint > 34 && gamePoint > 34)
		{
			if(gamePoint > 39)
			{
				share = MainScripts.GetDataBase.share[13];
			}
			else if (gamePoint > 37)
			{
				share = MainScripts.GetDataBase.share[12];
			}
			else
			{
				share = MainScripts.GetDataBase.share[11];
			}
		}
		return share;
	}

	private void ShareBaijinGrade()
	{
		MainScripts.GetAnchor.GetComponent<Share>().OpenShareView(11);

	}

	/*
	 * 点评数据的随机生成
	 **/
	BaseCommentTemplate getCommentDetail(int type)
	{
		BaseCommentTemplate comment = new BaseCommentTemplate();
		string description = string.Empty;
		int point = 0;

		commentList.Clear();
		int CompanyLevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
		//星将评分换算为评论评分
		float a = 0.0f;
		// Multiplier by company level: 3 up to level 10, 2.5 up to 30, and 2 above. Example: level
		// 20 with designers averaging 3.5 stars gives (int)(3.5*2.5) = 8.
		if (CompanyLevel <= MAX_COMMENT_POINT)
		{
			a = 3;
		}
		else if (CompanyLevel <= 30)
		{
			a = 2.5f;
		}
		else
		{
			a = 2.0f;
		}

		if (type == 1)                                                          //策划
		{
			point = (int)(StaffStarMeanByType(StaffType.Designer) * a);
		}
		else if (type == 2)                                                     //美术
		{
			point = (int)(StaffStarMeanByType(StaffType.Artist) * a);
		}
		else if (type == 3)                                                     //程序
		{
			point = (int)(StaffStarMeanByType(StaffType.Programmer) * a);
		}
		else if (type == 4)                                                     //市场人员
		{
			float startTotal = 0;
			foreach (Role staff in MainScripts.playDataManage.company.sceneStaffList.Values)
			{
				startTotal += staff.staff.grade;
			}
			point = MainScripts.playDataManage.company.sceneStaffList.Count > 0 ? (int)((startTotal / MainScripts.playDataManage.company.sceneStaffList.Count) * a) : 0;
		}
		
		// The score is clamped to 1 through 10, so a type with no staff (mean 0) still scores 1.
		// This clamp also keeps desList[point - 1] from using a negative index.
		if (point == 0)
		{
			point = 1;
		}

		if (point > MAX_COMMENT_POINT)
		{
			point = MAX_COMMENT_POINT;
		}

		commentList = MainScripts.GetDataBase.commentsList.FindAll((item) =>
		{
			return item.m_type == type;
		});

		if (commentList.Count > 0)
		{
			// Random.value lies in [0,1], so the index covers the whole list except in the rare
			// case where the value is exactly 1.
			commentIdx = (int)(Random.value * commentList.Count);
			comment = commentList[commentIdx];
			
			comments = comment.m_comment;
			// The template text is split on '}'. Each piece longer than three characters loses its
			// first two characters and is kept in order, so desList[point-1] is the segment for
			// this score. This requires at least point such segments.
			string[] strArray = comments.Split(new char[] { '}' });
			desList.Clear();
			for (int k = 0; k < strArray.Length; k++)
			{
				if (strArray[k].Length > 3)
				{
					string content = strArray[k].Substring(2, strArray[k].Length - 2);
					desList.Add(content);
				}
			}
			comments = desList[point - 1];

			// The chosen segment is split on the full-width comma, one part is picked at random
			// and parsed as an int, and that int indexes the cues table for the description.
			// Example: a segment "3，7" yields cue 3 or cue 7.
			commentsLittleArr = comments.Split(new char[] { '，' });

			commentIdx = (int)(Random.value * commentsLittleArr.Length);
			idx = int.Parse(commentsLittleArr[commentIdx]);
			description = MainScripts.GetDataBase.cues[idx].m_text;
		}
		// If no template matches the type, the result is a new entry with an empty description
		// that still carries the computed score.
		comment.commentDes = description;
		comment.point = point;
		return comment;
	}

	/// <summary>
	/// Mean star grade of the scene staff of one type, or 0 when there are none. Example: two
	/// artists graded 3 and 4 give 3.5.
	/// </summary>
	public static float StaffStarMeanByType(StaffType type)
	{
		int staffTypeNum = 0;
		int staffTypeStarTotal = 0;
		foreach (Role staff in MainScripts.playDataManage.company.sceneStaffList.Values)
		{
			if (staff.staff.staffType == type)
			{
				staffTypeNum++;
				staffTypeStarTotal += staff.staff.grade;
			}
		}
		return staffTypeNum > 0 ? (float)staffTypeStarTotal / staffTypeNum : 0f;
	}
}
