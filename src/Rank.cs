/*
 * Parses the ranking reply: a semicolon-separated list whose first entry is the player's rank,
 * optionally bracketed, followed by "name,score" pairs. It sets error and errorStr when a part is
 * malformed.
 */
using UnityEngine;

public class Rank{
	public string[] topNames;
	public long[] topScores;
	public int userRank = -1;
	public int numTops;
	public bool error;
	public string errorStr = string.Empty;
	
	public Rank(){}
	public void Convert(string data){
		string[] lines = data.Split(';');
		if(lines.Length == 0)
		{
			error = true;
			return;
		}
		
		GetPlayerRank(lines[0]);
		
		if(lines.Length>1){
			// The arrays are sized for every entry, but empty entries decrement numTops; for
			// example, "[3];ann,500;bob,400;" splits into four parts and gives rank 3 and numTops
			// 2, leaving the third slot unused.
			numTops = lines.Length - 1;
			topNames = new string[numTops];
			topScores = new long[numTops];
			
			// extract scores and names
			for(int i = 1, nI = 0; i < lines.Length; ++i){
				// skip empty strings, decrementing the total count of scores
				if(lines[i].Length == 0){
					numTops--;
					continue;
					}
		
				string[] llines = lines[i].Split(','); // split into parts (name and score)
				topNames[nI] = llines[0];  
				string scoreStr = llines.Length > 1 ? llines[1] : string.Empty;
				
				// A missing or non-numeric score flags error, but parsing continues and that score
				// is left at 0.
				if(!long.TryParse(scoreStr,out topScores[nI])){
					error = true;
					errorStr = "Incorrect format in the tops scores: Expected number in string '"+scoreStr+"'";
					}
				nI++; // next!
			}
		}
	}
	private void GetPlayerRank(string data){
		string cleanStr = data.Replace("[",string.Empty).
							   Replace("]",string.Empty);
		
		if(!int.TryParse(cleanStr,out userRank)){
			error = true;
			errorStr = "Unable to read the rank of the player in the string: '"+cleanStr+"'";
			}
		}
	}
