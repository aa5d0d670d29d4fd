/*
 * Previews a bouncing path in the editor and in play. Each Update it steps a constant x speed and
 * gravity from the object's position. The path bounces when it reaches y 0.5 or passes the next
 * jump distance. Each bounce flips the black/white flag, and the segments are drawn with
 * Debug.DrawLine.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathPoints : MonoBehaviour {
	public float pathLength;
	public float step;
	public float speed; // only x axis
	public float jumpSpeed; // only y axis
	public float gravity;
	public bool inColor;
	public bool startsBlack;
	public float[] jumps;
	
	[HideInInspector]
	public Vector3[] points3;
	[HideInInspector]
	public bool[] isBlack;
	
	int numPoints, j;
	
	void Awake()
	{
	}
	
	void Update()
	{
		// Example: pathLength 10 and step 0.5 give 22 points spaced 0.5 apart in x, spanning 10.5.
		numPoints = (int)(pathLength/step)+2;
		float timeStep = step/this.speed;
		
		//Caution! Need to be sort
		j = 0;
		// Leading zero entries are skipped and never trigger a jump.
		while(j < jumps.Length && jumps[j] == 0){ j++; }
		
		//set number of points
		points3 = new Vector3[numPoints];
		isBlack = new bool[numPoints];
				
		Vector3 speed = Vector3.zero;
		
		points3[0] = GetComponent<Transform>().position;
		isBlack[0] = startsBlack;
		
		for(int i=1; i<numPoints; i++)
		{
			//Create points
			speed.x = this.speed;
			speed.y -= gravity * timeStep;
			
			points3[i] = points3[i-1] + speed * timeStep;
			isBlack[i] = isBlack[i-1];
			
			//corrects bounces
			if(points3[i].y < 0.5f) {
				points3[i].y = 0.5f;
				speed.y = jumpSpeed;
				isBlack[i] = !isBlack[i-1];
			}
			else if(j < jumps.Length && jumps[j] < (points3[i].x-points3[0].x)){
				speed.y = jumpSpeed;
				isBlack[i] = !isBlack[i-1];

				int cur = j;
				j++;
				// After a jump, later entries smaller than the one used are skipped as well.
				while(j < jumps.Length && jumps[j] < jumps[cur]){ j++; }
			}
			
			if(speed.y < 0.2f && speed.y > -0.3f)
				Debug.DrawLine(points3[i-1]+new Vector3(0,0.1f,0), points3[i-1]+new Vector3(0,-0.1f,0), Color.white, 0f, false);
			
			if(inColor)
			{
				if(isBlack[i]) Debug.DrawLine(points3[i-1], points3[i], Color.red, 0f, false);
				else Debug.DrawLine(points3[i-1], points3[i], Color.white, 0f, false);
			}		
		}
	}
}
