using UnityEngine;

public class TestScript : MonoBehaviour {

	public AIPaths pathing;
	public GameObject one;
	public GameObject two;
	public bool now;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Requests one path per tick of now, which then resets itself.
		if(now){
			pathing.GetPath(one.transform.position, two.transform.position, false);
			now = false;
		}
	}
}
