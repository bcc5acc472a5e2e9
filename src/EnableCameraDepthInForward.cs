/*
 * On Start, sets the attached Camera's depth texture mode to Depth only when it is None, keeping
 * any other mode.
 */
using UnityEngine;


[RequireComponent(typeof (Camera))]
public class EnableCameraDepthInForward : MonoBehaviour
{
	public EnableCameraDepthInForward() {
	}
	
	private void Start()
	{
		Set();
	}
	
	private void Set()
	{
		if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
		{
			GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
		}
	}
}
