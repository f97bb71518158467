/*
 * Shows one hint banner at a time while showHints is on and the player is not paused, and shows
 * each hint at most once. The enemy hint comes first. The run hint follows once the player faces
 * within 20 degrees of yaw 0, the tree hint appears on first reaching a safe region, and the swim
 * hint on first swimming. A newer hint replaces the current one, and a banner clears after
 * hintDisplayTime seconds.
 */
using UnityEngine;

public class HintDisplay : MonoBehaviour {
	public GameObject player;

	public float hintDisplayTime = 6f;
	public Texture2D enemyHint, runHint, treeHint, swimHint;
	[System.NonSerialized]
	public bool showHints;
	
	private bool enemyHintDisplayed, runHintDisplayed, treeHintDisplayed, swimHintDisplayed;
	private Player playerControl;
	private float hintTimer;
	private Texture2D currentHint;
	
	// Use this for initialization
	void Start () {
		playerControl = (Player) player.GetComponent (typeof(Player));
	}
	
	// Update is called once per frame
	void Update () {
		if (showHints && !playerControl.paused) {
			if (currentHint != null) {
				hintTimer += Time.deltaTime;
				if (hintTimer > hintDisplayTime) {
					currentHint = null;
				}
			}
		
			if (enemyHintDisplayed == false) {
				currentHint = enemyHint;
				enemyHintDisplayed = true;
				hintTimer = 0f;
			}
			
			if (runHintDisplayed == false && enemyHintDisplayed == true) {
				// DeltaAngle wraps the difference, so a yaw of 350 counts as 10 degrees away.
				if (Mathf.Abs (Mathf.DeltaAngle (player.transform.eulerAngles.y, 0)) < 20) {
					currentHint = runHint;
					runHintDisplayed = true;
					hintTimer = 0f;
				}
			}
			
			if (treeHintDisplayed == false && playerControl.isSafe) {
				currentHint = treeHint;
				treeHintDisplayed = true;
				hintTimer = 0f;
			}
		
			if (swimHintDisplayed == false && playerControl.swimming == true) {
				currentHint = swimHint;
				swimHintDisplayed = true;
				hintTimer = 0f;
			} 
		}
	}
	
	void OnGUI() {
		if (showHints && currentHint != null) {
			// The banner is 512 wide and centered, so on a 1920 wide screen it spans 704 to 1216.
			float titleX = Screen.width / 2 - 256;
			float titleY = 20;

			GUI.depth = 0;
			
			GUI.DrawTexture (new Rect (titleX, titleY, 512, 128), currentHint);
		}
	}
}
