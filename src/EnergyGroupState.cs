/*
 * Recolors a group of four energy points into a pattern and rewires every point in the group. Each
 * recolor replaces a point with a new instance under this group and destroys the old one at once,
 * so the fields for points 1 to 4 are stale afterwards. Each method then gives every child a
 * kinematic rigidbody and the captured animation clip, and keeps a destroyer only on the point at
 * local y 0 with positive x, aimed at this group. ToWhite and ToBlack also switch the group's own
 * animation clip.
 */
using UnityEngine;

public class EnergyGroupState : MonoBehaviour {

    public GroupCombination type;
    public EnergyPointManagerScript energyPoint1;
    public EnergyPointManagerScript energyPoint2;
    public EnergyPointManagerScript energyPoint3;
    public EnergyPointManagerScript energyPoint4;
	public AnimationClip oneColorGroupAnim;

    public void ToDouble1() {
		// Captured before any recolor, because energyPoint1 is destroyed by its own
		// ToggleColorReceiver; the new points then play the old point's clip, not the prefab's.
		AnimationClip animationClip = energyPoint1.transform.GetChild(0).animation.clip;
        // Black, white, black, white: each call swaps a point for the matching prefab and destroys
        // the original at once.
        energyPoint1.ToggleColorReceiver(ColorState.Black);
        energyPoint2.ToggleColorReceiver(ColorState.White);
        energyPoint3.ToggleColorReceiver(ColorState.Black);
        energyPoint4.ToggleColorReceiver(ColorState.White);
		// Because the originals are gone immediately, this loop sees the new instances and any
		// other children of the group.
		for(int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
            // Added as kinematic and gravity-free so the point still does not fall or react to
            // physics.
            if(child.rigidbody == null) {
                child.gameObject.AddComponent<Rigidbody>();
                child.rigidbody.isKinematic = true;
                child.rigidbody.useGravity = false;
            }
            child.GetChild(0).animation.clip = animationClip;
			// Only the point at exactly local y 0 with x above 0 keeps its destroyer, now aimed at
			// this group; every child must have an EnergyPointManagerScript with a
			// destroyerScript.
			if(child.localPosition.y == 0 && child.localPosition.x>0) {
                child.GetComponent<EnergyPointManagerScript>().destroyerScript.target = gameObject;
            }else{
                // Removed at once so no other point runs a destroyer.
                DestroyImmediate(child.GetComponent<EnergyPointManagerScript>().destroyerScript);
            }
        }
    }
    public void ToDouble2() {
		AnimationClip animationClip = energyPoint1.transform.GetChild(0).animation.clip;
        energyPoint1.ToggleColorReceiver(ColorState.White);
        energyPoint2.ToggleColorReceiver(ColorState.Black);
        energyPoint3.ToggleColorReceiver(ColorState.White);
        energyPoint4.ToggleColorReceiver(ColorState.Black);
		for(int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
            if(child.rigidbody == null) {
                child.gameObject.AddComponent<Rigidbody>();
                child.rigidbody.isKinematic = true;
                child.rigidbody.useGravity = false;
            }
            child.GetChild(0).animation.clip = animationClip;
			if(child.localPosition.y == 0 && child.localPosition.x>0) {
                child.GetComponent<EnergyPointManagerScript>().destroyerScript.target = gameObject;
            }else{
                DestroyImmediate(child.GetComponent<EnergyPointManagerScript>().destroyerScript);
            }
        }
    }
    public void ToWhite() {
		AnimationClip animationClip = energyPoint1.transform.GetChild(0).animation.clip;
        energyPoint1.ToggleColorReceiver(ColorState.White);
        energyPoint2.ToggleColorReceiver(ColorState.White);
        energyPoint3.ToggleColorReceiver(ColorState.White);
        energyPoint4.ToggleColorReceiver(ColorState.White);
		for(int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
            if(child.rigidbody == null) {
                child.gameObject.AddComponent<Rigidbody>();
                child.rigidbody.isKinematic = true;
                child.rigidbody.useGravity = false;
            }
            child.GetChild(0).GetComponent<Animation>().clip = animationClip;
			if(child.localPosition.y == 0 && child.localPosition.x>0) {
                child.GetComponent<EnergyPointManagerScript>().destroyerScript.target = gameObject;
            }else{
                DestroyImmediate(child.GetComponent<EnergyPointManagerScript>().destroyerScript);
            }
        }
        // A one-color group plays oneColorGroupAnim instead of its previous clip.
        animation.clip = oneColorGroupAnim;
    }
    /// <summary>
    /// Like ToWhite, but all four points turn black.
    /// </summary>
    public void ToBlack() {
		AnimationClip animationClip = energyPoint1.transform.GetChild(0).animation.clip;
        energyPoint1.ToggleColorReceiver(ColorState.Black);
        energyPoint2.ToggleColorReceiver(ColorState.Black);
        energyPoint3.ToggleColorReceiver(ColorState.Black);
        energyPoint4.ToggleColorReceiver(ColorState.Black);
		for(int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
            if(child.rigidbody == null) {
                child.gameObject.AddComponent<Rigidbody>();
                child.rigidbody.isKinematic = true;
                child.rigidbody.useGravity = false;
            }
            child.GetChild(0).GetComponent<Animation>().clip = animationClip;
			if(child.localPosition.y == 0 && child.localPosition.x>0) {
                child.GetComponent<EnergyPointManagerScript>().destroyerScript.target = gameObject;
            }else{
                DestroyImmediate(child.GetComponent<EnergyPointManagerScript>().destroyerScript);
            }
        }
        animation.clip = oneColorGroupAnim;
    }
}
