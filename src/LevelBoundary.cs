/*
 * Starts the boundary invisible, shows it at full opacity on any collision, then fades it by 0.02
 * alpha per frame until targetAlpha; from 1 to 0 that takes 50 frames.
 */
using UnityEngine;

public class LevelBoundary : MonoBehaviour {

	public float targetAlpha;

	public void OnCollisionEnter (Collision collide) {
		Color nc = gameObject.GetComponent<Renderer>().material.color;
		nc.a = 1f;
		gameObject.GetComponent<Renderer>().material.color = nc;
	}

	// Use this for initialization
	void Start () {
		Color nc = gameObject.GetComponent<Renderer>().material.color;
		nc.a = 0f;
		gameObject.GetComponent<Renderer>().material.color = nc;
	}
	
	// Update is called once per frame
	void Update () {
		Color nc = gameObject.GetComponent<Renderer>().material.color;
		if ( nc.a > targetAlpha) {
			nc.a -= 0.02f;
			gameObject.GetComponent<Renderer>().material.color = nc;
		}
	}
}
