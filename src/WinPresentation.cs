/*
 * Plays the win sequence as a state machine driven by PlayPresentation. The camera first fades to
 * white over 3 seconds. Once that fade ends, the player and enemies are paused and the white fades
 * away over 2 seconds to reveal the slide. A click after half of winTime, or winTime itself
 * elapsing, starts a 1-second fade to black, after which the application quits and complete is
 * set. OnGUI draws the background and slide only during the slide and closing states.
 */
using UnityEngine;


public class WinPresentation : Presentation {

	public enum State {
		winIntro,
		winSlide,
		winClose,
		complete,
	};


	public float winTime = 6f;
	public Texture2D winSlide;

	private float timer = 0f;
	/// <summary>
	/// Starting at complete keeps Update idle until PlayPresentation is called.
	/// </summary>
	private State state = State.complete;
	private CameraFade cameraFade;
	private Texture2D backgroundTexture;
	private GUIStyle backgroundStyle;
	public Color backgroundColor = new Color(0f, 0f, 0f, 1f);


	// Use this for initialization
	void Start () {
		GameObject gameManager = GameObject.Find("GameManager");
		cameraFade = (CameraFade)gameManager.GetComponent(typeof(CameraFade));

		// A single-pixel texture that the GUI style stretches into a full-screen fill.
		backgroundTexture = new Texture2D(1, 1);
		backgroundTexture.SetPixel(0, 0, backgroundColor);
		backgroundTexture.Apply();
		backgroundStyle = new GUIStyle();
		backgroundStyle.normal.background = backgroundTexture;
	}
	
	// Update is called once per frame
	void Update () {
		switch(state) {
		case State.winIntro:
			if(cameraFade.fadeComplete) {
				GameManager.instance.PausePlayer();
				GameManager.instance.PauseEnemies();
				cameraFade.Fade(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 2f);
				state = State.winSlide;
				timer = 0f;
			}
			break;
		case State.winSlide:
			timer += Time.deltaTime;
			// With winTime 6, a click is accepted after 3 seconds, and the slide closes on its own
			// after 6.
			if((timer > winTime / 2f && Input.GetMouseButtonDown(0)) || timer > winTime) {
				cameraFade.Fade(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), 1f);
				state = State.winClose;
			}
			break;
		case State.winClose:
			if(cameraFade.fadeComplete) {
				state = State.complete;
				Application.Quit();
				complete = true;
			}
			break;
		}
	}

	void OnGUI() {
		const float imageSizeX = 1024.0f;
		const float imageSizeY = 1024.0f;

		// This centres the 1024-wide slide horizontally, for example at startX 448 on a 1920-wide
		// screen.
		float startX = Screen.width / 2 - imageSizeX / 2;
		float startY = 24;


		if(state == State.winSlide || state == State.winClose) {
			GUI.depth = 0;
			// The rectangle overhangs each screen edge by one pixel so no border shows.
			GUI.Label(new Rect(-1, -1, Screen.width + 2, Screen.height + 2), backgroundTexture, backgroundStyle);
			GUI.DrawTexture(new Rect(startX, startY, imageSizeX, imageSizeY), winSlide);
		}
	}



	public void PlayPresentation() {
		GameManager.instance.StopHints();
		state = State.winIntro;
		timer = 0f;
		complete = false;
		// This needs cameraFade, which Start finds on the GameManager object, so Start must have
		// run first.
		cameraFade.Fade(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), 3f);
	}

}
