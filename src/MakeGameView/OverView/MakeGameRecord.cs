/*
 * Holds one game-making setup: theme and style ids, three-entry design, art and prc distribution
 * arrays, plus market and qudao. The constructor and Clear reset to the same defaults.
 */
using UnityEngine;
public class MakeGameRecord
{

	public int gameTheme;//题材
	public int gameStyle;//类型
	public float[] gameDesignDis;
	public float[] gameArtDis;
    public float[] gamePrcDis;

    public int market;
    public int qudao;
    public MakeGameRecord()
    {
        gameTheme = 0;
        gameStyle = 0;
        gameDesignDis = new float[3];
        gameArtDis = new float[3];
        gamePrcDis = new float[3];
        market = 0;
        // qudao defaults to 1, not 0.
        qudao = 1;
    }

	public void Clear()
	{
        this.gameTheme = 0;
        this.gameStyle = 0;
        this.gameDesignDis = new float[3];
        this.gameArtDis = new float[3];
        this.gamePrcDis = new float[3];
        market = 0;
        qudao = 1;
	}

	/// <summary>
	/// Keeps the caller's array itself, so later edits by the caller show here.
	/// </summary>
	public void SetDesignDis(float[] vaules)
	{
		gameDesignDis = vaules;
	}

	public void SetArtDis(float[] vaules)
	{
		gameArtDis = vaules;
	}

    public void SetPrcDis(float[] vaules)
    {
        gamePrcDis = vaules;
    }
}
