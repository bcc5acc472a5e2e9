using UnityEngine;

public class SunFlare : MonoBehaviour {

	public Light pLight;
	public float minChange;
	public float startIntensity = 0.7f;
	public float flickerSpeed = 5f;
	public float maxChange = 0.5f;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A new random target every frame gives flicker between startIntensity+minChange and
		// startIntensity+maxChange.
		float targetIntensity = startIntensity + Random.Range (minChange, maxChange);
		pLight.intensity = Mathf.Lerp (pLight.intensity, targetIntensity, Time.deltaTime * flickerSpeed);
	}
}
