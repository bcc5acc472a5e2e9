using UnityEngine;

public class KeepOnLoad : MonoBehaviour {

	/// <summary>
	/// endtime starts at 0, so End destroys the object on the next frame.
	/// </summary>
	private float endtime;
	
	private bool ending;

	public AudioSource audio1;

	void Start () {
		// Keeps the music object through scene loads until End is called.
		DontDestroyOnLoad(gameObject);
	}

	public void End () {
		ending = true;
	}

	void Update () {
		if (ending) { 
			endtime -= Time.deltaTime;
			audio1.volume -= Time.deltaTime * 0.1f;
			if (endtime <= 0f) {
				Destroy(gameObject);
			}
		}
	}
}
