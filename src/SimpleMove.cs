using UnityEngine;

public class SimpleMove : MonoBehaviour 
{
	public Vector3 moveDirection;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Moves by moveDirection each frame in local space, so speed depends on frame rate.
		transform.Translate(moveDirection);
	}
}
