/*
 * Bobs the object up and down between its start height and 0.6 units above it, easing with Lerp at
 * a random speed between 0.2 and 0.3. Because Lerp never quite arrives, the target flips once the
 * object is within 0.2 of either end.
 */
using UnityEngine;

public class ShipBob : MonoBehaviour
{

	public bool createNewVars = true;
	public Vector3 startPos;
	public Vector3 bobPos;
	public float bobspeed;
	public Vector3 currenttarget;

	void Start()
	{
		// When createNewVars is false, the values set in the inspector are kept.
		if (createNewVars)
		{
			startPos = transform.position;
			bobPos = new Vector3(startPos.x, startPos.y + 0.6f, startPos.z);
			bobspeed = Random.Range(0.2f, 0.3f);
			currenttarget = bobPos;
		}
	}

	void Update()
	{
		Vector3 currentPos = transform.position;
		if (currentPos.y >= bobPos.y - 0.2f)
		{
			currenttarget = startPos;
		}
		if (transform.position.y <= startPos.y + 0.2f)
		{
			currenttarget = bobPos;
		}
		transform.position = Vector3.Lerp(transform.position, currenttarget, Time.deltaTime * bobspeed);
	}
}
