using UnityEngine;

// Shakes the camera: while shake is above 0 the position jitters around where it is, and shake counts down with time.
public class CameraShake : MonoBehaviour
{
	public float shake = 0f;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;

	private Vector3 offset;

	void Update ()
	{
		transform.position -= offset;
		offset = Vector3.zero;
		if (shake > 0f)
		{
			offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * shakeAmount * shake;
			transform.position += offset;
			shake = Mathf.Max(0f, shake - Time.deltaTime * decreaseFactor);
		}
	}
}
