/*
 * Any collider entering this trigger calls GameManager.HandleWin, which starts the win
 * presentation.
 */
using UnityEngine;

public class SafeHouseCollider : MonoBehaviour {
	
	private GameManager gameManager;
	
	// Use this for initialization
	void Start () {
		GameObject obj = GameObject.Find ("GameManager");
		this.gameManager = (GameManager) obj.GetComponent(typeof(GameManager));
	}

	void OnTriggerEnter (Collider other){
		gameManager.HandleWin();
	}
}
