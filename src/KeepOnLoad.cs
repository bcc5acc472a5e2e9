using UnityEngine;

public class KeepOnLoad : MonoBehaviour {

	/// <summary>
	/// End sets endtime to the time the fade takes to reach silence.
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
		endtime = audio1.volume * 10f;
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
