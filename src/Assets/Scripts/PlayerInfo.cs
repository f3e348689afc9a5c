/*
 * Holds one player's login, platform and game-server details as public fields, with MarkVaule
 * giving the mark with its hyphens removed.
 */
using UnityEngine;

public class PlayerInfo {

	public int PlatformId = 1;
	public string playAccount;
	public string passWord;
	public string gameServerIP;
	public int gameServerPort;
	public long platformAccountId;
	public string PlatformAccountStr;
	public int serverId;
	public int nRoleId;
	public string mark;
	public string Sdk;
	public string MarkVaule{
		// Reading this calls Replace on mark, so mark must be set first; for example "a-b-c" reads
		// back as "abc", while setting stores the value unchanged.
		get{ return mark.Replace("-",string.Empty); }
		set{ mark = value; }
	}
}
