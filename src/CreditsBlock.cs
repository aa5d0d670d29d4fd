using UnityEngine;

public class CreditsBlock : MonoBehaviour
{ 
	//---- Constantes generales --------
	private const int PHASE_HIDE = 0;
	private const int PHASE_RANDOM = 1;
	private const int PHASE_TRANS = 2;
	private const int PHASE_TEXT = 3;
	private const int PHASE_POST = 4;
	
	private const int RANDOM_LEN = 30;
	private const int DEFAULT_TEXT_SIZE = 30;
	private const int DEFAULT_TITLE_SIZE = 20;
	
	private const float DEFAULT_RANDOM_TIME = 0.5f;
	private const float DEFAULT_TEXT_TIME = 5.0f;
	private const float DEFAULT_TEXT_POST = 0.5f;
	// -----------------------------------
	
	//Estado del bloque y texto original
	private float time;
	private int phase;
	private string originalText;
	private int currLen;
	
	
	// Tiempo de delay
	public float startTime;
	public bool staticText;
	public bool isTitle;
	
	// Duración de cada fase
	private float randomTime;
	private float textTime;
	private float postTime;
	
	// --------------
	
	// Use this for initialization
	void OnEnable()
	{
		// Configuramos el bloque para que se active el texto
		Invoke("enableText", startTime);
		
		// Font size is scaled against a 1080-pixel reference for the camera's viewport height, so
		// 540 visible pixels turn size 30 into 15.
		float screenScale = Screen.height*Camera.main.rect.height/1080.0f;
		int baseSize = isTitle ? DEFAULT_TITLE_SIZE : DEFAULT_TEXT_SIZE;
		guiText.fontSize = (int)(baseSize*screenScale);
		
		// Comportamiento inicial del texto
		this.guiText.enabled = false;
		
		time = 0.0f;
		// Update already runs during the startTime delay, but enableText resets time, so phase
		// timing only starts once the text is shown.
		phase = PHASE_RANDOM;
		originalText = this.guiText.text;
		currLen = originalText.Length;

		randomTime = DEFAULT_RANDOM_TIME;
		textTime = DEFAULT_TEXT_TIME;
		postTime = DEFAULT_TEXT_POST;
	}
	
	void enableText()
	{
		// Seteamos la fase de random
		setPhase(PHASE_RANDOM);
		// Activamos la visibilidad del bloque
		this.guiText.enabled = true;
	}
	
	void setPhase(int phase)
	{
		//Reinicia el contador de tiempo
		time = 0.0f;
		this.phase = phase;
	}
	
	// Devuelve una cadena de caracteres random
	string getRandomString(int len)
	{
		string ret = string.Empty;
		if(len != currLen)
		{
			// The length moves one character per call toward the requested length, so the random
			// string grows or shrinks one digit per frame.
			currLen += len > currLen ? 1 : -1;
		}
			
		for(int i=0; i<currLen; i++)
		{
			// The integer Random.Range excludes its upper bound, so the digits are 0 to 8.
			ret += Random.Range(0, 9).ToString();
		}
		
		return ret;
	}
	
	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		
		switch(phase)
		{
			//fase donde hace frases random
			case PHASE_RANDOM:
				this.guiText.text = getRandomString(currLen);
				// The phase switches at 80% of randomTime. The remaining 20% lets the length
				// converge to the real text before it appears.
				if(time > randomTime * 0.8f)
				{
					setPhase(PHASE_TRANS);
				}
				break;
			
			//fase de transición de random string a texto
			case PHASE_TRANS:
				this.guiText.text = getRandomString(originalText.Length);
				if(time > randomTime)
				{
					setPhase(PHASE_TEXT);	
				}
				break;
				
			//fase del texto
			case PHASE_TEXT:
				this.guiText.text = originalText;
				// Static text stays in this phase for good.
				if(time > textTime && !staticText)
				{
					setPhase(PHASE_POST);
				}
				break;
		
			// Fase post texto
			case PHASE_POST:
				this.guiText.text = getRandomString(currLen);
				if(time > postTime)
				{
					setPhase(PHASE_HIDE);
				}
				break;
			
			// ocultar el bloque
			case PHASE_HIDE:
				guiText.enabled = false;
				break;
		}
	}
}
