using UnityEngine;

public class DebrisEngine : DebrisHull {

	// Update is called once per frame
	public override void Update () {
		// Constant forward push along local z, then the base countdown runs.
		GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0, 0, 1) * 10.0f);
		base.Update();
	}
}
