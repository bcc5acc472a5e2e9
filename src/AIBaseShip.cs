using UnityEngine;

/// <summary>
/// Start and Update are empty; it adds no behaviour.
/// </summary>
public class AIBaseShip : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
