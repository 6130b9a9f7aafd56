using UnityEngine;
using UnityEngine.SceneManagement;


public class TitleScene : MonoBehaviour {
	public float time = 0f;
	public Texture2D FadeTexture;
	private float fadeSpeed = 0.5f;
	private int drawDepth = -1000;

	private float fadeDir = -1f;
	private float alpha = 1.0f;
	void Awake()
	{
		Application.targetFrameRate = 60;
	}
	// Use this for initialization
	void Start () {
		alpha = 1.0f;
		fadeIn ();
	}
	void OnGUI()
	{
		// OnGUI runs for several events a frame; only the repaint advances and draws the fade.
		if (Event.current.type != EventType.Repaint) return;
		time += Time.deltaTime;
		// At 0.5 per second a full fade takes two seconds; both counters advance once per frame.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01 (alpha);
		GUI.skin = null;
		GUI.color = new Color (0, 0, 0, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), FadeTexture);

		// Fade back to black only once fully clear and the timer passes 10.
		if (alpha == 0 && time > 10) 
		{
			fadeOut ();
		}

		// The first OnGUI call already moves alpha below 1, so this only fires at the end of the
		// fade to black.
		if (alpha == 1.0f) {

			fadeDir = -1;
			time = 0;
			SceneManager.LoadScene ("LoadingScene");
		}
	}
	void fadeIn()
	{
		fadeDir = -1;
	}
	void fadeOut()
	{
		fadeDir = 1;
	}
}
