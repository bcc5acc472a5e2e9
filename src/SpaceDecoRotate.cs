using UnityEngine;

public class SpaceDecoRotate : MonoBehaviour {

	float max = 0.6f;

	// Use this for initialization
	void Start () {
		// Gives a random spin of up to 0.6 on each axis once; with no Rigidbody nothing happens.
		if (GetComponent<Rigidbody>() != null)
		{
			GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-max, max), (Random.Range(-max, max)), (Random.Range(-max, max)));
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
