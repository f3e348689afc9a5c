/*
 * Static helpers shared across the game: parsing lists wrapped in braces or brackets and separated
 * by full-width commas into int arrays, formatting large numbers and Unix timestamps, masking
 * words from a bad-word list, filling numbered placeholders, mapping the current project's game
 * type, building colors and weighing the display width of a string. The only shared state is the
 * bad-word list and its length cap. Both are loaded lazily from a Resources text asset on the
 * first GetValidWords call and then kept for the session. Every other method is stateless.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CommonFunction {

	/// <summary>
	/// Strips every { and }, then splits on the full-width comma only, so "{1，2，3}" gives [1,2,3].
	/// Returns null when nothing is left, and throws on any item int.Parse rejects.
	/// </summary>
	public static int [] StringToIntArray(string str)
	{
		str = str.Replace("{", string.Empty).Replace("}", string.Empty);
		if(str==string.Empty) return null;
		
		string[] items = str.Split("，".ToCharArray());
		int len = items.Length;
		if(len == 0)
			return null;
		
		int [] ret = new int[len];
		for(int i = 0; i < len; i++)
		{
			ret[i] = int.Parse(items[i]);
		}
		return ret;
	}
	
	/// <summary>
	/// Same as StringToIntArray but for square brackets: "[4，5]" gives [4,5].
	/// </summary>
	public static int [] StringToIntArray2(string str)
	{
		str = str.Replace("[", string.Empty).Replace("]", string.Empty);
		if(str==string.Empty) return null;
		
		string[] items = str.Split("，".ToCharArray());
		int len = items.Length;
		if(len == 0)
			return null;
		
		int [] ret = new int[len];
		for(int i = 0; i < len; i++)
		{
			ret[i] = int.Parse(items[i]);
		}
		return ret;
	}

	/// <summary>
	/// Parses pairs into an N×2 array. "[{1，2}，{3，4}]" loses its brackets and opening braces to
	/// become "1，2}，3，4}". Splitting on "}，" gives "1，2" and "3，4}", and each item's closing brace
	/// is removed before parsing, giving {{1,2},{3,4}}.
	/// </summary>
	public static int [,] StringToIntArray3(string str){
		str = str.Replace("[", string.Empty).Replace("]", string.Empty);
		if(str.Equals(string.Empty))
		{
			Debug.Log("空字符串");
			return null;
		}
		
		str = str.Replace("{", string.Empty);
		
		string [] arr1 = str.Split(new string[]{"}，"},StringSplitOptions.None);
		
		int [,] ret = new int[arr1.Length,2];
		for(int i = 0; i < arr1.Length; i ++){
			string[] items = arr1[i].Split("，".ToCharArray());
			
			for(int j = 0; j < items.Length; j ++){
				string dealStr = items[j].Replace("}",string.Empty);
				ret[i,j] = int.Parse(dealStr);
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Like StringToIntArray3, but the width comes from the first row's item count, so
	/// "{1，2，3}，{4，5，6}" yields a 2×3 array. Empty input is not turned into null here.
	/// </summary>
	public static int [,] StringToIntArray4(string str){
		
		str = str.Replace("[", string.Empty).Replace("]", string.Empty);
		
		str = str.Replace("{", string.Empty);
		
		string [] arr1 = str.Split(new string[]{"}，"},StringSplitOptions.None);
		int col = arr1[0].Split("，".ToCharArray()).Length;
		int [,] ret = new int[arr1.Length,col];
		for(int i = 0; i < arr1.Length; i ++){
			string[] items = arr1[i].Split("，".ToCharArray());
			
			for(int j = 0; j < items.Length; j ++){
				string dealStr = items[j].Replace("}",string.Empty);
				ret[i,j] = int.Parse(dealStr);
			}
		}
		return ret;
	}

	/// <summary>
	/// Values of 10000 and above are shown in units of 万 (ten thousand) using integer division, so
	/// 25999 becomes "2万" and 9999 stays "9999".
	/// </summary>
	public static string ResourceToStr(long resourceVaule)
	{
		string tempStr=String.Empty;
		if(resourceVaule>=10000)
		{
			tempStr = (resourceVaule/10000).ToString()+"万";
		}else{
			tempStr = resourceVaule.ToString();
		}
		return tempStr;
	}
	
	/// <summary>
	/// Converts the Unix epoch to local time first and then adds the seconds, so the zone offset
	/// taken is the one at the epoch.
	/// </summary>
	public static DateTime GetTime( int timeStamp)
	{
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime( new System.DateTime(1970, 1, 1, 0, 0, 0));
		
		TimeSpan toNow = new TimeSpan((long)timeStamp * TimeSpan.TicksPerSecond);
		
		DateTime targetDt = dtStart.Add(toNow);
		
		return targetDt; 
	}
	
	private static List<string > s_badWordList = new List<string>();  // 屏蔽词库
	/// <summary>
	/// Holds the UTF-8 byte count of the longest bad word; GetValidWords uses it to cap the length
	/// in characters of the substrings it tests.
	/// </summary>
	private static int s_wordMaxLen = 0;
	
	//去除屏蔽词后的字符串
	public static string GetValidWords(string str){
		// Loads once: the text is split on '、' and sorted longest first. The last seven entries,
		// the shortest after sorting, are dropped, and then the first entry sets s_wordMaxLen.
		if(s_badWordList.Count==0){//屏蔽词汲取
			TextAsset asset = (TextAsset)Resources.Load("TxtObjects/badword", typeof(TextAsset)); 
			string words=asset.text;
			string [] wordsArray = words.Split('、');
			s_badWordList.AddRange(wordsArray);
			s_badWordList.Sort(compStrLen);
			s_badWordList.RemoveRange(s_badWordList.Count-7,7);		
			s_wordMaxLen = System.Text.Encoding.UTF8.GetByteCount(s_badWordList[0] );	
		}
		
		//所有可能出现的屏蔽词集合
		List<string> matchList = new List<string>();	
		int strLen = str.Length;						
		int maxSingleCheck = Math.Min(strLen,s_wordMaxLen );
		// Collects every substring from length 1 up to the cap; for "abc" with a cap of 2 that is
		// a, b, c, ab, bc.
		for(int j=0;j<maxSingleCheck;j++){	
			for(int k=0;k<strLen-j;k++){
				string tempStr = str.Substring(k,j+1);	
				matchList.Add(tempStr);
			}	
		}
		
		string newStr = new string(str.ToCharArray());		
		
		List<string> realMatchList = new List<string>();
		foreach(string realWord in matchList){
			if( s_badWordList.Contains(realWord) ){
				Debug.Log( "有屏蔽字:"+realWord);
				realMatchList.Add(realWord);
			}
		}		
		
		// Longest matches are masked first so that a shorter word inside a longer one does not
		// break the longer match. Each match becomes one '*' per character, and Replace masks
		// every occurrence.
		realMatchList.Sort(compStrLen);
		foreach(string realWord in realMatchList){
			string star = string.Empty;
			for(int i=0;i<realWord.Length;i++){
				star +="*";
			}
			newStr = newStr.Replace(realWord,star);
		}
		
		return newStr;
	}
	
	/// <summary>
	/// Orders by descending UTF-8 byte count, so one three-byte CJK character sorts ahead of two
	/// ASCII letters.
	/// </summary>
	private static int compStrLen(string s1,string s2){
		int t1 = System.Text.Encoding.UTF8.GetByteCount(s1);
		int t2 = System.Text.Encoding.UTF8.GetByteCount(s2);
		
		return t2.CompareTo(t1);
	}
	
	
	
	//时间戳转成本地时间
	public static DateTime FROM_UNIXTIME(long timeStamp)
	{
		System.DateTime time = new DateTime(1970, 1, 1); 
		// The seconds are added before converting to local time, so the offset used is the one at
		// the target date.
		time = time.AddSeconds(timeStamp);
		time = TimeZone.CurrentTimeZone.ToLocalTime(time);  //转成本地时间
		return time;
	}
	
	//本地时间转换时间戳
	public static long ConvertDateTimeToInt(DateTime time)  
	{  
		// Subtracts the epoch converted to local time and truncates to whole seconds.
		DateTime begin = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));  
		long result=(long)(time - begin).TotalSeconds;      
		return result;  
	}
	
	/// <summary>
	/// Replaces "{0}", "{1}", ... with the matching entries: "{0} has {1}" with ["A","3"] gives "A
	/// has 3". Placeholders past the array's end are left unchanged.
	/// </summary>
	public static string StringWithParameter(string des , string [] parameter){
		
		for(int i = 0; i < parameter.Length; i ++){	
			string str = "{"+i+"}";
			des = des.Replace(str,parameter[i]);
		}
		
		return des;
	}
	
	
	/// <summary>
	/// 简单规则，已知的评估系统不支持的游戏类型都归为平台游戏
	/// 现在提的类型是带策略的类型
	/// </summary>
	/// <returns></returns>
	public static int MakeGameType()
	{
		int type = 1; //0-3D平台动作游戏；1-平台跳跃类游戏；2-ARPG
		int policytype=ClientSocketData.createGameData.progressDetailHandle_Read.gameType;
		// Project types 0, 1 and 7 map to 1, types 2 to 6 and 8 map to 2, and any other value
		// keeps the default of 1.
		switch (policytype)
		{
		case 0:
		case 1:
			type=1;
			break;
		case 2:
			type =2;
			break;
		case 3:
			type=2;
			break;
		case 4:		
			type=2;
			break;
		case 5:
			type=2;
			break;
		case 6:
			type=2;
			break;
		case 7:
			type=1;
			break;
		case 8:
			type=2;
			break;
		default:
			break;
		}
		return type;
	}
	
	public static Color SetColor(int r, int g, int b)
	{
		// Takes channel values from 0 to 255: (255,128,0) gives about (1, 0.502, 0) with alpha 1.
		return new Color((float)r/255,(float)g/255,(float)b/255);
	}
	
	public static void SetUiLabelCorlor(UILabel uiLabel, Color color)
	{
		uiLabel.color=color;
	}
	public static void SetUiLabelEffectCorlor(UILabel uiLabel, Color color)
	{
		uiLabel.effectColor=color;
	}
	
	
	public static bool IsChineseLetter(char c)
	{
		int code = (int)c;
		// Matches only 0x4E00–0x9FBB in the main CJK Unified Ideographs block; other CJK blocks
		// return false.
		if (code >= 0x4E00 && code <= 0x9FBB)
		{
			return true;
		}	
		return false;
	}
	
	
	public static string DeviceStr()
	{
		string deviceID=SystemInfo.deviceUniqueIdentifier;
		deviceID=deviceID.Replace("-",string.Empty);
		return deviceID;
	}
	
	//统一标准变宽度：19个中文。15个数字。11个半角符。
	public static int StrToLenth(string str)
	{
		int lent=0;
		// Each char adds a fixed weight: 19 for an ideograph in the same range as IsChineseLetter,
		// 15 for a digit, 11 for '.', and 15 for anything else. So "中1." measures 45.
		for(int i=0;i<str.Length;i++)
		{
			char tempChar = str[i];
			if(tempChar >=(char)0x4E00 && tempChar <=(char)0x9FBB)
			{
				lent= lent+19;
			}else if(char.IsNumber(str, i)){
				lent=lent+15;
			}else if(tempChar.Equals('.'))
			{
				lent=lent+11;
			}
			else
			{
				lent=lent+15;
			}
		}
		return lent;
		
	}
	
}
