/*
 * Places a reticule over the player's current target each frame. The target is projected into
 * viewport space by the main camera and back into world space by the GUI camera. The local
 * position is then rounded to whole units with z set to 0, and the decoration is hidden when there
 * is no target.
 */
using UnityEngine;

public class HUDTargetReticule : MonoBehaviour
{
	public Camera mainCam;
	public Camera guiCam;
	public Player player;
	public GameObject deco;
	private Transform mTrans;
	private GameObject lastTarget;

	void Awake ()
	{
		mTrans = transform;
	}
	
	void Update ()
	{
		if (player.target != null) {
			if(player.target != lastTarget){
				lastTarget = player.target;
			}
			if(!deco.activeSelf){
				deco.SetActive (true);
			}
			Vector3 pos = mainCam.WorldToViewportPoint(player.target.transform.position);
			transform.position = guiCam.ViewportToWorldPoint(pos);
			
			pos = mTrans.localPosition;
			
			pos.x  = Mathf.RoundToInt(pos.x );
			pos.y  = Mathf.RoundToInt(pos.y );
			pos.z  = 0f;
			
			mTrans.localPosition = pos;
		}else{
			deco.SetActive (false);
		}
	}
}
