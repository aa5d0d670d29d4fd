/*
 * Talks to the score server over HTTP GET to register a user id, post a session's score and fetch
 * the ranking. Each of these is a coroutine that waits on a WWW request. Every request carries an
 * MD5 check value from Md5Sum, which appends a secret key to the signed text. Results come back
 * through public fields: errStr and connErr on failure, ranking and loaded after GetScores, and
 * GlobalScript.userId after registration, which is written through GlobalScript.Save.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

using System.Collections;

public class HSController
{
	/// <summary>
	/// Filled by GetScores from the server reply; null until a fetch succeeds.
	/// </summary>
	public Rank ranking = null;
	/// <summary>
	/// Set by GetScores whether or not the fetch succeeded, so callers should check connErr once
	/// this becomes true.
	/// </summary>
	public bool loaded = false;
	public bool connErr = false;

	public string registerURL = "http://www.torletia.example/register.php?";
	public string addScoreURL = "http://www.torletia.example/addscore.php?";
	public string highscoreURL = "http://www.torletia.example/display.php?";
	public string errStr = string.Empty;
	private static string secretKey = "YOUR_SECRET_KEY";
	
	public IEnumerator PostGameInfo(GameInfo game){
		int acTime = (int)Time.realtimeSinceStartup;
		// Session length in whole seconds: current realtime minus the session's start.
		int time = acTime - game.startTime;
		int userId = game.userid;
		string name = game.name;
		int score = game.score;
		int initLevel = game.initialLevel;
		int endLevel = game.endLevel;
		int restarts = game.levelRestarts;
		// Running play time computed the same way as Save but without saving; for example, a
		// stored 500, last save at 120 and realtime 300 give 680.
		int totalTime = GlobalScript.totalAppTimeAtStartup + acTime - GlobalScript.lastSaveTime;
		int finished = (game.levelFinished) ? (1):(0);
		
		if(userId > 0){
			// Signs the values concatenated without separators, in this fixed order, which differs
			// from the query-string order below. The first term is an int and the second a string,
			// so the whole expression is string concatenation, not addition.
			string hash = Md5Sum(userId+name+time+acTime+totalTime+initLevel+endLevel+restarts+finished+score);
			string post_url = addScoreURL + "id="+userId+"&name="+WWW.EscapeURL(name)+"&t="+time+"&act="+acTime+"&appt="+totalTime+"&score="+score+"&lf="+finished+"&lr="+restarts+"&il="+initLevel+"&el="+endLevel+"&hash="+hash;
			   
		// Post the URL to the site and create a download object to get the result.
			WWW hs_post = new WWW(post_url);
			yield return hs_post; // Wait until the download is done
			if (hs_post.error != null){
				errStr = "There was an error posting the high score: " + hs_post.error;
				connErr = true;
				Debug.LogError(errStr);
				}
			}
		else{
			errStr = "There was an error retrieving the user id";
			connErr = true;
			}
		}
	
	/// <summary>
	/// Works like PostGameInfo but reads the live GlobalScript state, takes the end level from
	/// currentLevel instead of the session record, and does not log the error.
	/// </summary>
	public IEnumerator PostScores(string name, int score)
	{
		int userId = GlobalScript.userId;
		int acTime = (int)Time.realtimeSinceStartup;
		int time = acTime - GlobalScript.game.startTime;
		int initLevel = GlobalScript.game.initialLevel;
		int endLevel = GlobalScript.currentLevel;
		int restarts = GlobalScript.game.levelRestarts;
		int totalTime = GlobalScript.totalAppTimeAtStartup + acTime - GlobalScript.lastSaveTime;
		int finished = (GlobalScript.game.levelFinished) ? (1):(0);
		if(userId > 0){
			string hash = Md5Sum(userId+name+time+acTime+totalTime+initLevel+endLevel+restarts+finished+score);
			string post_url = addScoreURL + "id="+userId+"&name="+WWW.EscapeURL(name)+"&t="+time+"&act="+acTime+"&appt="+totalTime+"&score="+score+"&lf="+finished+"&lr="+restarts+"&il="+initLevel+"&el="+endLevel+"&hash="+hash;
			   
		// Post the URL to the site and create a download object to get the result.
			WWW hs_post = new WWW(post_url);
			yield return hs_post; // Wait until the download is done
			if (hs_post.error != null)
			{
				errStr = "There was an error posting the high score: " + hs_post.error;
				connErr = true;
			}
		}
		else{
			errStr = "There was an error retrieving the user id";
			connErr = true;
		}
	}
	 
	 
	// Get the scores from the server
	public IEnumerator GetScores(int score){
		string post_url = highscoreURL + "score=" + score;
		   
		// Post the URL to the site and create a download object to get the result.
		WWW hs_get = new WWW(post_url);
		yield return hs_get; // Wait until the download is done
		if (hs_get.error != null){
			errStr = "There was an error getting the high score: " + hs_get.error;
			connErr = true;
			}
		else{
			ranking = new Rank();
			ranking.Convert(hs_get.text);
			if(ranking.error){
				errStr = "Error while reading the retuned text: "+ranking.errorStr;
				connErr = true;
				}
			} 
		// Reached on both success and failure, so loaded only means the request has finished.
		loaded = true;
		}
		
	
	public IEnumerator RegisterUser(){
		int userId = 0;
		int productId = GlobalScript.TORLETIA_PRODUCTID;
		int token = 0;

		// The int overload's upper bound is exclusive, so tokens fall in 1000..99999999.
		token = UnityEngine.Random.Range(1000,100000000);
		string hash = Md5Sum(productId.ToString()+token.ToString());
		
		string post_url = registerURL+"version="+GlobalScript.TORLETIA_PRODUCTID+"&token="+token+"&hash="+hash;
		
		WWW hs_get = new WWW(post_url);
		yield return hs_get;
		if (hs_get.error != null){
			errStr = "There was an error creating a new user: " + hs_get.error;
			connErr = true;
			}
		else{
			// The reply is expected to be an integer, optionally in brackets; for example, "[42]"
			// becomes 42.
			string cleanStr = hs_get.text.Replace("[",string.Empty).
									 Replace("]",string.Empty);
			
			if(!int.TryParse(cleanStr,out userId)){
				errStr = "There was an error creating a new user: " + hs_get.text;
				connErr = true;
				yield break;
				}
			
			GlobalScript.userId = userId;
			GlobalScript.Save();
			}
		}
	/// <summary>
	/// Returns the stored id, or requests one synchronously when none is stored. A failed request
	/// yields 0, which is stored and saved, so a later call tries again.
	/// </summary>
	public int getUserId(){
		int id = GlobalScript.userId;
		if(id == 0){
			id = requestUserId();
			GlobalScript.userId = id;
			GlobalScript.Save();
			}
		return id;
		}
	private int requestUserId(){
		
		int userId = 0;
		int productId = GlobalScript.TORLETIA_PRODUCTID;
		int token = 0;

		token = UnityEngine.Random.Range(1000,100000000);
		string hash = Md5Sum(productId.ToString()+token.ToString());
		
		string post_url = registerURL+"version="+GlobalScript.TORLETIA_PRODUCTID+"&token="+token+"&hash="+hash;
		WWW hs_get = new WWW(post_url);
		while(!hs_get.isDone){
			//WAIT!!
			}
		if(!hs_get.isDone)
			{return 0;}
		
		if (hs_get.error != null){
			errStr = "There was an error creating a new user: " + hs_get.error;
			connErr = true;
			}
		else{
			string cleanStr = hs_get.text.Replace("[",string.Empty).
									 Replace("]",string.Empty);
			
			if(!int.TryParse(cleanStr,out userId))
				{Debug.LogError("Error parsing new user id");}
			}
		return userId;
		}
		
	// Create a Md5 sum string
	public static string Md5Sum(string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();
		// A matching hash needs the same appended key. The hex string has two lowercase characters
		// per MD5 byte, 32 in all, so the final PadLeft leaves it unchanged.
		byte[] bytes = ue.GetBytes(strToEncrypt+secretKey);
	 
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);

		// Convert the hash bytes to a string (base 16)
		string hashString = "";
		 
		for (int i = 0; i < hashBytes.Length; i++)
		{
			hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
	 
		return hashString.PadLeft(32, '0');
	}  
}
