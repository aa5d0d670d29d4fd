/*
 * Editor menu tools for a ring of energy points. CreatePoints spawns numPoints children evenly on
 * a circle in the XY plane, each with a kinematic rigidbody. AdaptPoints sets the existing
 * children's clip and rigidbody and keeps a destroyer only on the angle-0 point.
 */
using UnityEngine;

public class PointsCircleCreatorScript : MonoBehaviour {
	public Object energyPointPrefab;
	public int numPoints;
	public float radius;
	public AnimationClip oneColorGroupAnim;
	
	[ContextMenu("Create Points")]
	public void CreatePoints()
	{
		float ang = 0;
		for(int i=0; i<numPoints; i++)
		{
			Transform newPoint = (Instantiate(energyPointPrefab) as GameObject).transform;
			newPoint.parent = transform;
			newPoint.gameObject.AddComponent<Rigidbody>();
			newPoint.rigidbody.isKinematic = true;
			newPoint.rigidbody.useGravity = false;
			
			Vector3 position = new Vector3(Mathf.Cos(ang)*radius, Mathf.Sin(ang)*radius, 0);
			newPoint.localPosition = position;
			
			// Example: 8 points step the angle by π/4, which is 45°.
			ang += 2*Mathf.PI/(numPoints);
		}
	}
	
	[ContextMenu("Adapt Points")]
	public void AdaptPoints()
	{
		for(int i=0; i<transform.childCount; i++)
		{
			transform.GetChild(i).GetChild(0).animation.clip = oneColorGroupAnim;

			if(transform.GetChild(i).rigidbody == null)
			{
				transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
				transform.GetChild(i).rigidbody.isKinematic = true;
				transform.GetChild(i).rigidbody.useGravity = false;
			}
			
			// Keeps the destroyer only on a child with world y within 0.01 of 0 and local x at
			// least radius minus 0.01; it targets this group after 10 s, and other children lose
			// it.
			if(transform.GetChild(i).position.y < 0.01f && transform.GetChild(i).position.y > -0.01f && 
				radius - transform.GetChild(i).localPosition.x < 0.01f)
			{
				transform.GetChild(i).GetComponent<EnergyPointManagerScript>().destroyerScript.target = gameObject;
				transform.GetChild(i).GetComponent<EnergyPointManagerScript>().destroyerScript.destroyTime = 10f;
			}
			else
			{
				DestroyImmediate(transform.GetChild(i).GetComponent<EnergyPointManagerScript>().destroyerScript);
			}
		}
	}
}
