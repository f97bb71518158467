/*
 * Stretches a one-pixel texture over the whole screen and blends its color from a start to an end
 * color over a set time. Fade arms the blend and resets the timer. Update advances the blend each
 * frame and raises fadeComplete once the timer passes the fade time. The presentations poll that
 * flag to step from one slide state to the next.
 */
using UnityEngine;

public class CameraFade : MonoBehaviour {
	
	[System.NonSerialized]
	public bool fadeComplete = false;
	[System.NonSerialized]
	public bool fading = false;
	private Texture2D fadeTexture;
	private Color startColor, endColor;
	private float fadeTimer, fadeTime;
	private GUIStyle backgroundStyle = new GUIStyle();
	/// <summary>
	/// A very low GUI depth, so this overlay is drawn in front of GUI drawn at depth 0, such as the
	/// slides and hints.
	/// </summary>
	private int fadeDepth = -1000;
	
	// Use this for initialization
	void Start () {
		fadeTexture = new Texture2D (1, 1);
		backgroundStyle.normal.background = fadeTexture;
		SetOverlayColor (new Color (0f, 0f, 0f, 0f));
	}
	
	// Update is called once per frame
	void Update () {
		if (fading) {
			fadeTimer += Time.deltaTime;
			float t = fadeTimer / fadeTime;
			if (t > 1f) {
				t = 1f;
			}
			Color newColor = Color.Lerp(startColor, endColor, t);
			
			SetOverlayColor(newColor);
			if (fadeTimer > fadeTime) {
				fading = false;
				fadeComplete = true;
			}
		}
	}
	
	void OnGUI() {
		GUI.depth = fadeDepth;
		GUI.Label (new Rect (-1, -1, Screen.width + 2, Screen.height + 2), fadeTexture, backgroundStyle);
	}
	
	public void SetOverlayColor(Color c) {
		fadeTexture.SetPixel(0, 0, c);
		fadeTexture.Apply();
	}
	
	public void Fade(Color startColor, Color endColor, float time) {
		this.startColor = startColor;
		this.endColor = endColor;
		fadeTime = time;
		fadeTimer = 0f;
		fading = true;
		fadeComplete = false;
	}
}
