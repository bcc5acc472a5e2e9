/*
 * Each enable restarts a one-second fade of the image to 0.8 alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaBlackoutfitting : MonoBehaviour {

	public Image blackout;

	void OnEnable () {
		blackout.CrossFadeAlpha(0, 0, false);
		blackout.CrossFadeAlpha(0.8f, 1.0f, false);
	}
}
