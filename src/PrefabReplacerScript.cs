/*
 * Editor menu tools that swap placed level objects for current prefabs. Collectables become the
 * white or black prefab matching their colour. Active 4EnergyGroup objects become groupPrefab set
 * to the old group's type, and RoundEnergyGroup objects are re-adapted in place. Each replacement
 * keeps the old parent and world position, then destroys the old object immediately.
 */
using UnityEngine;

public class PrefabReplacerScript : MonoBehaviour {
	public GameObject prefabB;
	public GameObject prefabW;
	public GameObject groupPrefab;


	[ContextMenu("Replace Energy Points")]
	void ReplaceEnergyPoints()
	{
		GameObject[] pointsArray = GameObject.FindGameObjectsWithTag("Collectable");
		
		foreach(GameObject checkedP in pointsArray)
		{
			if(checkedP.GetComponent<ColorStateScript>().colorState == ColorState.White)
			{
				Transform tmp = checkedP.transform.parent;
				
				GameObject newObj = Instantiate(prefabW) as GameObject;
				newObj.transform.parent = tmp;
				newObj.transform.position = checkedP.transform.position;
				
				// Destroying inside the loop is fine because the array was built before it.
				DestroyImmediate(checkedP);
			}
			else if(checkedP.GetComponent<ColorStateScript>().colorState == ColorState.Black)
			{
				Transform tmp = checkedP.transform.parent;
				
				GameObject newObj = Instantiate(prefabB) as GameObject;
				newObj.transform.parent = tmp;
				newObj.transform.position = checkedP.transform.position;
				
				DestroyImmediate(checkedP);
			}
		}
		
		// The group passes run afterwards and are also available on their own from the menu.
		Replace4EnergyGroups();
		ReplaceRoundEnergyGroups();
	}
	
	[ContextMenu("Replace 4Energy Groups")]
	void Replace4EnergyGroups()
	{
		GameObject[] pointsArray = GameObject.FindGameObjectsWithTag("4EnergyGroup");
		
		foreach(GameObject checkedP in pointsArray)
		{
			if(checkedP.activeInHierarchy)
			{
				Transform tmp = checkedP.transform.parent;
				
				EnergyGroupState oldGroup = checkedP.GetComponent<EnergyGroupState>();
				
				GameObject newObj = Instantiate(groupPrefab) as GameObject;
				newObj.transform.parent = tmp;
				newObj.transform.position = checkedP.transform.position;
				
				EnergyGroupState newGroup = newObj.GetComponent<EnergyGroupState>();
				
				// The matching To… call lays out the new group; an unlisted type keeps the
				// prefab's layout.
				newGroup.type = oldGroup.type;
				
				switch(oldGroup.type)
				{
					case GroupCombination.Double1:
						newGroup.ToDouble1();
						break;
					case GroupCombination.Double2:
						newGroup.ToDouble2();
						break;
					case GroupCombination.White:
						newGroup.ToWhite();
						break;
					case GroupCombination.Black:
						newGroup.ToBlack();
						break;
					default:
						break;
				}
				
				DestroyImmediate(checkedP);
			}
		}
	}
	
	[ContextMenu("Adapt Round Energy Groups")]
	void ReplaceRoundEnergyGroups()
	{
		GameObject[] pointsArray = GameObject.FindGameObjectsWithTag("RoundEnergyGroup");
		
		int i=0;
		
		foreach(GameObject checkedP in pointsArray)
		{
			// Prints a running count and each name to the console.
			print(++i);
			print(checkedP.name);
			checkedP.GetComponent<PointsCircleCreatorScript>().AdaptPoints();
		}
	}
}
