/*
 * Runs the death sequence as a state machine paced by CameraFade. PlayPresentation hides hints and
 * fades to black over 3 seconds. When that fade ends, the player and enemies are paused and the
 * screen fades back in on the death slide. After half of deathTime a click closes the slide, or it
 * closes by itself after the full time, fading to black again. When that fade ends, play is
 * unpaused, the level is reset and hints restart while the scene fades in over 2 seconds.
 */
using UnityEngine;

public class DeathPresentation : Presentation {
	public Texture2D deathSlide;
	public Color backgroundColor = new Color(0f,0f,0f,1f);
	private float timer;
	public enum State{
		deathIntro,
		deathSlide,
		deathClose,
		complete
	};
	/// <summary>
	/// Starts at complete, so Update and OnGUI do nothing until PlayPresentation.
	/// </summary>
	State state = State.complete;
		
	private CameraFade cameraFade;
	private Texture2D backgroundTexture;
	private GUIStyle backgroundStyle;

	public float deathTime = 6f;
	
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
		case State.deathIntro:
			if (cameraFade.fadeComplete == true) {
				GameManager.instance.PausePlayer();
				GameManager.instance.PauseEnemies();
				cameraFade.Fade(new Color(0f,0f,0f,1f), new Color(0f,0f,0f,0f), 1f);
				state = State.deathSlide;
				timer = 0f;
			}
			break;
		case State.deathSlide:
			timer += Time.deltaTime;
			// With deathTime 6, a click counts only after 3 seconds; without a click the slide
			// closes after 6.
			if ( (timer > deathTime/2 && Input.GetMouseButtonDown(0)) || timer > deathTime ) {
				cameraFade.Fade (new Color (0f, 0f, 0f, 0f), new Color (0f, 0f, 0f, 1f), 1f);
				state = State.deathClose;
			}
			break;
		case State.deathClose:
			if (cameraFade.fadeComplete == true) {
				GameManager.instance.UnpauseEnemies();
				GameManager.instance.UnpausePlayer();
				GameManager.instance.ResetToLastSpawn();	
				GameManager.instance.StartHints();
				cameraFade.Fade(new Color(0f,0f,0f,1f), new Color(0f,0f,0f,0f), 2f);
				state = State.complete;
				this.complete = true;
			}
			break;
		}
	}
	
	void OnGUI() {
		float titleX = Screen.width / 2 - 512;
		float titleY = 24;
		
		if (state == State.deathSlide || state == State.deathClose) {
			
			GUI.depth = 0;
			GUI.Label (new Rect (-1, -1, Screen.width + 2, Screen.height + 2), backgroundTexture, backgroundStyle);
			GUI.DrawTexture (new Rect (titleX, titleY, 1024, 1024), deathSlide);
		} 
	}
	public void PlayPresentation() {
		GameManager.instance.StopHints();
		state = State.deathIntro;
		timer = 0f;
		this.complete = false;
		cameraFade.Fade (new Color (0f, 0f, 0f, 0f), new Color (0f, 0f, 0f, 1f), 3f);
	}
}
