/*
 * Hides this object's own renderer at start and holds a muzzle mesh reference.
 */
using UnityEngine;

public class FirePoint : MonoBehaviour {

	public GameObject muzzleMesh;

	public void Start()
	{
			gameObject.GetComponent<Renderer>().enabled = false;
	}

	
}
