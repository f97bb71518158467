/*
 * Plays the two-slide opening as a state machine paced by CameraFade. PlayPresentation pauses the
 * player and enemies and fades in from black over 2 seconds onto slide 1. Each slide stays until a
 * click or until its time runs out, then fades to black and back in onto the next slide. When the
 * last fade-out ends, the scene fades in, play is unpaused and hints begin. Every Intro and Close
 * state waits for fadeComplete, so a Fade must be running for the machine to move on.
 */
using UnityEngine;

public class OpeningPresentation : Presentation {

	public Texture2D slide1, slide2;
	public float slide1Time = 5f, slide2Time = 5f;
	public Color backgroundColor = new Color(0f,0f,0f,1f);
	private float timer;
	
	public enum State{
		slide1Intro,
		slide1,
		slide1Close,
		slide2Intro,
		slide2,
		slide2Close,
		complete
	}; 
	
	/// <summary>
	/// Starts at complete, so nothing updates or draws until PlayPresentation.
	/// </summary>
	State state = State.complete;

	private CameraFade cameraFade;
	private Texture2D backgroundTexture;
	
	private GUIStyle backgroundStyle;
	
	// Use this for initialization
	void Start () {
		GameObject obj = GameObject.Find ("GameManager");
		this.cameraFade = (CameraFade) obj.GetComponent (typeof(CameraFade));
		backgroundTexture = new Texture2D (1, 1);
		backgroundTexture.SetPixel (0, 0, backgroundColor);
		backgroundTexture.Apply ();
		backgroundStyle = new GUIStyle ();
		backgroundStyle.normal.background = backgroundTexture;
	}
	
	// Update is called once per frame
	void Update () {
		switch (state) {
		case State.slide1Intro:
			if (cameraFade.fadeComplete == true) {
				state = State.slide1;
				timer = 0f;
			}
			break;
		case State.slide1:
			timer += Time.deltaTime;
			// A click moves on at once, unlike the death slide, which ignores clicks for its first
			// half.
			if (Input.GetMouseButtonDown(0) || timer > slide1Time) {
				cameraFade.Fade(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), 1f);
				state = State.slide1Close;
			}
			break;
		case State.slide1Close:
			if (cameraFade.fadeComplete == true) {
				cameraFade.Fade(new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f), 1f);
				state = State.slide2Intro;
			}
			break;
		case State.slide2Intro:
			if (cameraFade.fadeComplete == true) {
				state = State.slide2;
				timer = 0f;
			}
			break;
		case State.slide2:
			timer += Time.deltaTime;
			if (Input.GetMouseButtonDown(0) || timer > slide2Time) {
				cameraFade.Fade(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), 1f);
				state = State.slide2Close;
			}
			break;
		case State.slide2Close:
			if (cameraFade.fadeComplete == true) {
				cameraFade.Fade(new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f), 1f);
				complete = true;
				state = State.complete;
				GameManager.instance.UnpausePlayer();
				GameManager.instance.UnpauseEnemies();
				GameManager.instance.StartHints();
			}
			break;
		}
	}
	
	void OnGUI() {
		// A 1024-wide slide centered horizontally: on a 1920-wide screen titleX is 960 - 512 =
		// 448.
		float titleX = Screen.width / 2 - 512;
		float titleY = 24;
		
		if (state == State.slide1Intro || state == State.slide1 || state == State.slide1Close) {
			
			GUI.depth = 0;
			// The backdrop starts at -1 and is two pixels larger than the screen, so it covers
			// every edge.
			GUI.Label(new Rect(-1, -1, Screen.width + 2, Screen.height + 2), backgroundTexture, backgroundStyle);
			GUI.DrawTexture (new Rect (titleX, titleY, 1024, 1024), slide1);
		} else if (state == State.slide2Intro || state == State.slide2 || state == State.slide2Close) {
			GUI.depth = 0;
			GUI.Label(new Rect(-1, -1, Screen.width + 2, Screen.height + 2), backgroundTexture, backgroundStyle);

			GUI.DrawTexture (new Rect (titleX, titleY, 1024, 1024), slide2);
		}
	}
	
	public void PlayPresentation() {
		GameManager.instance.PausePlayer();
		GameManager.instance.PauseEnemies();

		state = State.slide1Intro;
		timer = 0f;
		complete = false;
		cameraFade.Fade (new Color (0f, 0f, 0f, 1f), new Color (0f, 0f, 0f, 0f), 2f);
	}
	
}
