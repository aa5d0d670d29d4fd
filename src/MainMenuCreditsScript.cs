using UnityEngine;

public class MainMenuCreditsScript : MonoBehaviour
{
	//Scrolling speed
	public float speed;
	private Transform myTrans;
	
	void Start()
	{
		myTrans = transform;
		//Adapts the right size for the credits text
		guiText.fontSize = (int)(Screen.height * 0.025);
	}
	
	void Update()
	{
		//Moves backwards
		myTrans.Translate(speed * Time.deltaTime,0f,0f);
		//When the text's outside the screen it goes back to the right
		if(guiText.GetScreenRect().x < -guiText.GetScreenRect().width)
			myTrans.position = new Vector3(1, myTrans.position.y, 0);
	}
}
