using UnityEngine;

public class DebrisEngine : DebrisHull {

	// Update is called once per frame
	public override void Update () {
		// Constant forward push along local z, then the base countdown runs.
		GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 10.0f);
		base.Update();
	}
}
