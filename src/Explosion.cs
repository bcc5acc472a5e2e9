/*
 * On start, moves itself under the _SCENE_Effects object when that object exists and AddtoEffects
 * is set, then destroys itself after three seconds.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	public bool AddtoEffects = true;

	// Use this for initialization
	void Start () 
	{
	if (AddtoEffects)
		{
		GameObject effects = GameObject.Find("_SCENE_Effects");
		
		if (effects != null)
		{		
		this.transform.parent = effects.transform;	
		}
		}
    Destroy (this.gameObject, 3.0f);
	}

}
