/*
 * Pins a UI element to a world object, starting once the main camera first comes within 15 units
 * of it. From then on, every frame places it at the target plus an eased offset. ToggleOffset
 * chooses the offset target, Reset clears the latch and the offset target, and GetScreenPosition
 * converts the point to canvas coordinates measured from the canvas centre.
 */
using UnityEngine;

public class WorldUIAnchor : MonoBehaviour
{
	private RectTransform rect;
	public GameObject target;
	public Canvas mainCanvas;
	public Camera mainCamera;
	public Vector3 offset;
	private Vector3 currentOffset;
	private Vector3 targetOffset;
	public bool offsetOn = false;
	/// <summary>
	/// Once true, it stays true when the camera moves away; only Reset clears it.
	/// </summary>
	public bool closeEnough;
	
	void Start(){
		rect = GetComponent<RectTransform>();
		targetOffset = Vector3.zero;
	}

	public void Reset(){
		closeEnough = false;
		targetOffset = Vector3.zero;
		// currentOffset is left as it was, so the next easing starts from the old offset.
		this.transform.position = Vector3.zero;
	}

	public void ToggleOffset(bool on){
		offsetOn = on;
		if(on == true){
			targetOffset = offset;
		}else{
			targetOffset = Vector3.zero;
		}
	}
	
	void Update () {
		if (target != null) {
			if(Vector3.Distance(target.transform.position,mainCamera.transform.position)<15.0f){
				closeEnough = true;
			}
			if(closeEnough){
				Vector3 temp = target.transform.position;
				
				// current offset code
				currentOffset = Vector3.Lerp (currentOffset, targetOffset, Time.deltaTime * 3.0f);
				temp += currentOffset;
				
				rect.anchoredPosition = GetScreenPosition (temp, mainCanvas, mainCamera);
			}
		}
	}
	
	public static Vector3 GetScreenPosition (Vector3 worldPos, Canvas canvas, Camera cam) {
		float canvasResY;
		float canvasResX;
		Vector3 temppos;
		
		canvasResX = canvas.GetComponent<RectTransform>().sizeDelta.x;
		canvasResY = canvas.GetComponent<RectTransform>().sizeDelta.y;
		
		// Projects through Camera.main and scales the screen fraction to the canvas size, so the
		// screen centre maps to (0,0).
		temppos = Camera.main.WorldToScreenPoint(worldPos);
		float tempX = temppos.x / Screen.width;
		float tempY = Camera.main.WorldToScreenPoint(worldPos).y/Screen.height;
		
		temppos = new Vector3 (canvasResX * tempX - canvasResX / 2, tempY * canvasResY - canvasResY / 2);
		return temppos;
	}
}
