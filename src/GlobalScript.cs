/*
 * Keeps the game's process-wide state in static fields: settings, user identity, progress, the
 * current session record and a snapshot waiting to be uploaded. Load reads PlayerPrefs into these
 * fields and keeps the defaults when a stored value is out of range. Save writes them back. The
 * high score is stored separately by CheckScore, together with an MD5 check value that Load
 * verifies. GetGameInfoInstance merges the session record with the live score and user, so upload
 * code gets one object.
 */
using UnityEngine;
using System;

public class GlobalScript{
	
	//Platform variables
	public const int PLATFORM_INTERNAL = 1;
	public const int PLATFORM_WEB = 2;
	public const int PLATFORM_WINDOWS = 3;
	public const int PLATFORM_LINUX = 4;
	public const int PLATFORM_OSX = 5;
	public const int PLATFORM_ANDROID = 6;
	public const int PLATFORM_PRESSKIT = 9;
	
	//Logic
	public const int MAX_LVL = 3;
	
	//Save data keys
	public const string TORLETIA_BASEURL = "http://www.torletia.example/";
	public const int TORLETIA_PRODUCTID = 3;
	public const string PREFS_KEY_SNDFXVOLUME = "sndfxvolume";
	public const string PREFS_KEY_SNDMSVOLUME = "sndmsvolume";
	public const string PREFS_KEY_GPHFXGAMMA = "gphgamma";
	public const string PREFS_KEY_USERALIAS = "useralias";
	public const string PREFS_KEY_USERID = "userid";
	public const string PREFS_KEY_MAXALLOWEDLVL = "maxlvl";
	public const string PREFS_KEY_HSSCORE = "hsscore";
	public const string PREFS_KEY_HSHASH = "hshash";
	public const string PREFS_KEY_TOTALAPPTIME = "totaltime";
	
	/// <summary>
	/// The current session's level, timing and restart record, which other scripts update in place;
	/// for example, RestartLevel increments levelRestarts.
	/// </summary>
	public static GameInfo game = new GameInfo();
	
	/// <summary>
	/// Snapshot taken by SetPendingUpload when the player leaves a level; it stays null until then.
	/// </summary>
	public static GameInfo pendingUpload;
	
	//Current platform
	public static int currentPlatform = 0;
	
	//Global game
	public static int score = 0;
	public static int currentLevel = 1;
	public static float gravity = 9.81f;
	
	//Current colors
	public static Color[] colors = {Color.white, new Color(0.2f,0.2f,0.2f)};
	
	//Sound options. 1.0f is max volume, 0.0f min (ie. disabled)
	public static float FXvolume = 1.0f;
	public static float soundMusicVolume = 1.0f;
	
	//Graphical options. 0.0f, low gamma, 1.0f high
	public static float graphicsGamma = 1.0f;
	
	//User variables
	public static int userId=0;
	public static string userAlias = "Torletia Player";
	public static int maxAllowedLvl = 1;
	public static int hsRecordScore = 0;
	public static int totalAppTimeAtStartup = 0;
	/// <summary>
	/// Seconds since launch at the last Save; Save and the upload code add only realtime minus this
	/// value to the stored total, so no time is counted twice.
	/// </summary>
	public static int lastSaveTime = 0;
	public static void Load(){
		float fData;
		int iData;
		string sData = string.Empty;
		
		// Runs first so currentPlatform is set before anything later reads it.
		CheckPlatform();
		
		fData = PlayerPrefs.GetFloat(PREFS_KEY_SNDFXVOLUME,FXvolume);
		// A value outside 0..1 is ignored and the current default is kept.
		if(fData >= 0.0F && fData <= 1.0F)
			{FXvolume = fData;}
		fData = PlayerPrefs.GetFloat(PREFS_KEY_SNDMSVOLUME,soundMusicVolume);
		if(fData >= 0.0F && fData <= 1.0F)
			{soundMusicVolume = fData;}
		fData = PlayerPrefs.GetFloat(PREFS_KEY_GPHFXGAMMA,graphicsGamma);
		if(fData >= 0.0F)
			{graphicsGamma = fData;}
		sData = PlayerPrefs.GetString(PREFS_KEY_USERALIAS,userAlias);
		if(sData.Length >0)
			{userAlias = sData;}
		iData = PlayerPrefs.GetInt(PREFS_KEY_USERID,userId);
		if(iData > 0)
			{userId = iData;}
		iData = PlayerPrefs.GetInt(PREFS_KEY_TOTALAPPTIME,totalAppTimeAtStartup);
		if(iData > 0)
			{totalAppTimeAtStartup = iData;}
		iData = PlayerPrefs.GetInt(PREFS_KEY_MAXALLOWEDLVL,maxAllowedLvl);
		// Accepts 1 to 4 inclusive; 0, negatives or larger numbers leave maxAllowedLvl at its
		// default.
		if(iData > 0 && iData <= 4)
			{maxAllowedLvl = iData;}
		iData = PlayerPrefs.GetInt(PREFS_KEY_HSSCORE,hsRecordScore);
		sData = PlayerPrefs.GetString(PREFS_KEY_HSHASH,string.Empty);
		// The stored score is accepted only when the stored hash equals Md5Sum of the score's
		// decimal text; for example, 1200 must be stored with Md5Sum("1200"). A missing or
		// mismatched hash leaves hsRecordScore at its current value.
		if(sData.Length > 0){
			string strToCheck = HSController.Md5Sum(string.Empty+iData);
			if(strToCheck.Equals(sData))
				{hsRecordScore = iData;}
			}
		}
	public static void Save(){
		PlayerPrefs.SetFloat(PREFS_KEY_SNDFXVOLUME,FXvolume);
		PlayerPrefs.SetFloat(PREFS_KEY_SNDMSVOLUME,soundMusicVolume);
		PlayerPrefs.SetFloat(PREFS_KEY_GPHFXGAMMA,graphicsGamma);
		PlayerPrefs.SetString(PREFS_KEY_USERALIAS,userAlias);
		PlayerPrefs.SetInt(PREFS_KEY_USERID,userId);
		// Adds the seconds elapsed since the previous save: a stored total of 500, last save at 0
		// and realtime 120 give 620, and lastSaveTime moves to 120.
		totalAppTimeAtStartup += (int)Time.realtimeSinceStartup-lastSaveTime;
		PlayerPrefs.SetInt(PREFS_KEY_TOTALAPPTIME,totalAppTimeAtStartup);
		lastSaveTime = (int)Time.realtimeSinceStartup;
		// The high score is not written here; CheckScore stores it together with its hash.
		PlayerPrefs.SetInt(PREFS_KEY_MAXALLOWEDLVL,maxAllowedLvl);
		PlayerPrefs.Save ();
		}
	/// <summary>
	/// Only a strictly higher score replaces the record; a tie returns false and writes nothing.
	/// </summary>
	public static bool CheckScore(int score){
		if(score > hsRecordScore){
			string strToMd5 = HSController.Md5Sum(string.Empty+score);
			hsRecordScore = score;
			PlayerPrefs.SetInt(PREFS_KEY_HSSCORE,score);
			PlayerPrefs.SetString(PREFS_KEY_HSHASH,strToMd5);
			PlayerPrefs.Save ();
			return true;
			}
		return false;
		}
	public static void ChangeUserAlias(string newUserAlias){
		// An empty alias is ignored; a null argument throws when Length is read.
		if(newUserAlias.Length == 0)
			{return;}
		
		userAlias = newUserAlias;
		PlayerPrefs.SetString(PREFS_KEY_USERALIAS,userAlias);
		PlayerPrefs.Save ();
		}
	
	public static GameInfo GetGameInfoInstance(){
		// The copy constructor brings over the level and timing fields; score, name and userid are
		// then filled from the globals.
		GameInfo g = new GameInfo(game);
		g.score = score;
		g.name = userAlias;
		g.userid = userId;
		return g;
		}
	public static void SetPendingUpload(){
		pendingUpload = GetGameInfoInstance();
		}
	
	private static void CheckPlatform(){
		
		bool normalCompliance = false;
		// The platform is assigned here, so the check below passes only for the Windows or
		// press-kit value; any other value logs an error and quits.
		currentPlatform = PLATFORM_WINDOWS;
		normalCompliance = (currentPlatform == PLATFORM_WINDOWS || currentPlatform == PLATFORM_PRESSKIT);
		
		if(!normalCompliance)
			{
			Debug.LogError("Invalid productId "+TORLETIA_PRODUCTID+", platform "+currentPlatform+" for current compilation (Validated: "+normalCompliance+")");
			Application.Quit();
			}
		}
	
	public static bool CheckPlatform(int platform){
		return (currentPlatform == platform);
		}
	public static void OpenURL(string url){
		Application.OpenURL(url);
		}
	}
