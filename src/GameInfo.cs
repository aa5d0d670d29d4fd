/*
 * Holds one play session's record: player identity, score, start and end level, restart count,
 * completion flag, and start time in whole seconds since launch.
 */
using UnityEngine;

public class GameInfo {
	public int userid;
	public string name;
	public int score;
	
	public int initialLevel{get;set;}
	public int endLevel{get;set;}
	
	public int startTime{get;set;}
	public int endTime{get;set;}
	
	public int levelRestarts{get;set;}
	
	public bool levelFinished{get;set;}
	
	public GameInfo(){
		init(0);
		}
	/// <summary>
	/// Copies only the level, timing, restart and completion fields; userid, name and score stay at
	/// their defaults until GlobalScript.GetGameInfoInstance fills them.
	/// </summary>
	public GameInfo(GameInfo game){
		initialLevel = game.initialLevel;
		endLevel = game.endLevel;
		startTime = game.startTime;
		endTime = game.endTime;
		levelRestarts = game.levelRestarts;
		levelFinished = game.levelFinished;
		}
		
	public void init(int level){
		initialLevel = level;
		endLevel = level;
		startTime = (int)Time.realtimeSinceStartup;
		endTime = 0;
		levelRestarts = 0;
		levelFinished = false;
		}
	
}
