[System.Serializable]
public class Counter : UnityEngine.MonoBehaviour
{
	private int Score = 0;
	private UnityEngine.GameObject gameOverScript;
	private bool gameover = false;
	public bool stopUpdate = false;
	public UnityEngine.AudioClip points;
	public virtual void Start()
	{
		gameOverScript = UnityEngine.GameObject.FindGameObjectWithTag("EndGame");
	}
	private object GetEndGameValue(string propertyName)
	{
		return UnityScript.Lang.UnityRuntimeServices.GetProperty(gameOverScript.GetComponent("script_endGameMenu"), propertyName);
	}
	public virtual void FixedUpdate()
	{
		{
			if (true.Equals(GetEndGameValue("gameOver")))
			{
				guiText.enabled = true;
				gameover = true;
			}
			// GUIText reads x and y as viewport fractions, so this holds the text near the top
			// centre of the screen.
			transform.position = new UnityEngine.Vector3(0.52f, 0.76f, 21);
		}
		if (((gameover == true) && (!stopUpdate)) && (Score < System.Convert.ToDouble(GetEndGameValue("GameScore"))))
		{
			if (UnityEngine.Input.GetButton("Enter"))
			{
				// The step size grows with the seconds since start. At Time.time 20, each step
				// adds 20, or 2000 while Enter is held.
				Score = (int)(Score + (UnityEngine.Time.time * 100));
			}
			else
			{
				Score = (int)(Score + UnityEngine.Time.time);
			}
			UnityEngine.AudioSource.PlayClipAtPoint(points, new UnityEngine.Vector3(0, 0, 0), 0.025f);
		}
		// An overshoot is clamped back to GameScore, and stopUpdate ends any further counting.
		if (((gameover == true) && (Score >= System.Convert.ToDouble(GetEndGameValue("GameScore")))))
		{
			Score = (int)System.Convert.ToDouble(GetEndGameValue("GameScore"));
			stopUpdate = true;
		}
		guiText.text = string.Empty + Score;
	}
}
