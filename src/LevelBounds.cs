/*
 * Reports the play area's edges, taken from the world positions of four barrier objects.
 */
using UnityEngine;

public class LevelBounds : MonoBehaviour {

	public GameObject topBarrier;
	public GameObject bottomBarrier;
	public GameObject leftBarrier;
	public GameObject rightBarrier;

	public Vector4 GetLevelBounds()
	{
		// Packs top z, bottom z, left x and right x into the x, y, z and w components, in that
		// order.
		return new Vector4(topBarrier.transform.position.z, bottomBarrier.transform.position.z, leftBarrier.transform.position.x, rightBarrier.transform.position.x);
	}
}
