/*
 * Central game controller, reached through the static instance. Start records where the player and
 * each enemy begin, and Reset puts them back there and clears their state; ResetToLastSpawn does
 * only that. The first Update plays the opening presentation, while StartDeath and StartWin pick
 * the matching component from the presentations object. It also pauses and unpauses the player and
 * every enemy and toggles the hint display, which the presentations call as they run.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Start; other scripts reach the manager through it, so calls made before this Start
	/// has run find it null.
	/// </summary>
	public static GameManager instance;
	
	public GameObject player;
	
	public GameObject[] enemies;
	
	public GameObject presentations;
	
	public float deathTime = 4f;

	private Vector3 playerStartPosition;
	private Quaternion playerStartRotation;
	/// <summary>
	/// Indexed like enemies, so the enemies array must keep its length after Start.
	/// </summary>
	private Vector3[] enemyStartPositions;
	private Quaternion[] enemyStartRotations;
	
	private float deathTimer;
	private bool dead;
	private bool playIntro = true;
	
	private bool presenting;
	
	private Presentation currentPresentation;
	
	// Use this for initialization
	void Start () {
		playerStartPosition = player.transform.position;
		playerStartRotation = player.transform.rotation;
		enemyStartPositions = new Vector3[enemies.Length];
		enemyStartRotations = new Quaternion[enemies.Length];
		
		for (int i = 0; i < enemies.Length; i++) {
			enemyStartPositions[i] = enemies[i].transform.position;
			enemyStartRotations[i] = enemies[i].transform.rotation;	
		}	
		deathTimer = 0f;
		dead = false;
		instance = this;
		Debug.Log("start rotation: " + playerStartRotation);
		Screen.showCursor = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The intro starts on the first Update rather than in Start, so the other components'
		// Start methods, such as the presentations finding CameraFade, have already run.
		if (playIntro == true) {
			playIntro = false;
			StartIntro();
		}
		// P restores the start positions at any time; Escape quits a built player.
		if (Input.GetKeyDown (KeyCode.P)) {
			Reset ();
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
	
	public void Reset() {
		Player playerScript = (Player) player.GetComponent(typeof(Player));
		
		playerScript.Reset();
		
		player.transform.position = this.playerStartPosition;
		player.transform.rotation = this.playerStartRotation;
		
		for (int i = 0; i < enemies.Length; i++){
			EnemyControlSM enemyScript = (EnemyControlSM) enemies[i].GetComponent(typeof(EnemyControlSM));
			enemyScript.Reset();
			
			enemies[i].transform.position = enemyStartPositions[i];
			enemies[i].transform.rotation = enemyStartRotations[i];
			
		}
		
	}
	
	public void ResetToLastSpawn() {
		this.Reset();
	}
	
	public void HandleWin() {
		Debug.Log ("WIN!");
		StartWin();
	}
	
	public void StartIntro() {
		OpeningPresentation op = (OpeningPresentation) presentations.GetComponent(typeof(OpeningPresentation));
		currentPresentation = op;
		op.PlayPresentation();
	}
	
	public void StartDeath() {
		DeathPresentation dp = (DeathPresentation) presentations.GetComponent(typeof(DeathPresentation));
		currentPresentation = dp;
		dp.PlayPresentation ();
	}
	
	public void StartWin() {
		WinPresentation wp = (WinPresentation)presentations.GetComponent(typeof(WinPresentation));
		currentPresentation = wp;
		wp.PlayPresentation();
	}
	
	public void PausePlayer() {
		Player playerScript = (Player) player.GetComponent(typeof(Player));
		
		playerScript.Pause();
	}
	
	public void UnpausePlayer() {
		Player playerScript = (Player) player.GetComponent(typeof(Player));
		
		playerScript.Unpause();
	}
	
	public void PauseEnemies() {
		for (int i = 0; i < enemies.Length; i++){
			EnemyControlSM enemyScript = (EnemyControlSM) enemies[i].GetComponent(typeof(EnemyControlSM));
			enemyScript.Pause();
		}
	}
	
	public void UnpauseEnemies() {
		for (int i = 0; i < enemies.Length; i++){
			EnemyControlSM enemyScript = (EnemyControlSM) enemies[i].GetComponent(typeof(EnemyControlSM));
			enemyScript.Unpause();
		}
	}
	
	public void StartHints() {
		// Looks up the object named HintDisplay on every call, so that object must exist in the
		// scene.
		GameObject obj = GameObject.Find ("HintDisplay");
		HintDisplay hintDisplay = (HintDisplay) obj.GetComponent (typeof(HintDisplay));
		hintDisplay.showHints = true;
		
	}
	
	public void StopHints() {
		GameObject obj = GameObject.Find ("HintDisplay");
		HintDisplay hintDisplay = (HintDisplay) obj.GetComponent (typeof(HintDisplay));
		hintDisplay.showHints = false;
	}
	
}
