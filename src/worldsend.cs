/*
 * Uses a trigger volume to keep ships in the play area. Ships entering it have their engine turned
 * off, and player-owned ones get a "Leaving Area!" popup. While inside, they are pushed along
 * pushDir times force every physics step, and leaving turns the engine back on.
 */
using UnityEngine;

public class WorldsEnd : MonoBehaviour
{
	public Vector3 pushDir;
	public float force = 100.0f;

	void OnTriggerStay(Collider other) {
		if (other.gameObject.tag == "Ship" || other.gameObject.tag == "Player"){
			// pushDir is not normalised, so its length scales the push as well.
			other.gameObject.GetComponent<Rigidbody>().AddForce(pushDir*force);
		}
	}
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Ship" || other.gameObject.tag == "Player"){
			Ship tempShip = other.gameObject.GetComponent<Ship>();
			tempShip.TurnEngineOff();

			if(tempShip.playerOwned){
				tempShip.globalObjects.playerControls.playerScript.PopupText("Leaving Area!",Color.red,Vector3.zero,other.gameObject);
			}
		}
	}
	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "Ship" || other.gameObject.tag == "Player"){
			other.gameObject.GetComponent<Ship>().TurnEngineOn();
		}
	}

	void Start(){
	}

	void Update(){
	}
}
