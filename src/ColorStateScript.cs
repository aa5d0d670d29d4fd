/*
 * Holds an object's black or white state and flips it on request, telling the object's other
 * components through a ToggleColorReceiver message.
 */
using UnityEngine;

public class ColorStateScript : MonoBehaviour {
	public ColorState colorState;
	
	//name the context menu item
	[ContextMenu ("Toggle Color")]
	public void ToggleColor(){
		// Any state other than White becomes White.
		if (colorState == ColorState.White){
			colorState = ColorState.Black;
			// DontRequireReceiver lets objects without a ToggleColorReceiver method take the
			// message without an error.
			SendMessage("ToggleColorReceiver", ColorState.Black, SendMessageOptions.DontRequireReceiver);
		}else{
			colorState = ColorState.White;
			SendMessage("ToggleColorReceiver", ColorState.White, SendMessageOptions.DontRequireReceiver);
		}
	}
}
