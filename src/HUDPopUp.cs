/*
 * Shows a timed text label on a UI canvas that follows a world point or a tracked object. Init
 * sets the text, colour, dpi-scaled size, lifetime and target, and sets the offset to ease toward
 * 5 units on z. Update counts the life down and destroys the label once it runs out. Each frame it
 * also eases the offset and places the label through GetScreenPosition.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDPopUp : MonoBehaviour
{
	public RectTransform rect;
	public Vector3 target;
	public GameObject trackTarget;
	public Canvas mainCanvas;
	public Camera mainCamera;
	public Vector3 offset;
	private Vector3 currentOffset;
	private Vector3 targetOffset;
	public bool offsetOn = false;

	public Text text1;

	private float currentLife;

	public void Init(string text, Color colour, Vector3 inVect, float timeout, Player inplayer, Canvas inCanvas, Camera mainCam, GameObject tempTarget){
		// Black is treated as "no colour given", so the prefab's text colour is kept.
		if(colour != Color.black){
			text1.color = colour;
		}

		// Scales by dpi relative to 120; 240 dpi doubles the size. Screen.dpi can be 0, which
		// keeps the prefab size.
		float dpi = Screen.dpi;
		float dpiScale = dpi > 0 ? dpi/120.0f : 1.0f;
		Vector3 scale = rect.localScale;
		scale.x = scale.x*dpiScale;
		scale.y = scale.y*dpiScale;
		rect.localScale = scale;

		trackTarget = tempTarget;
		currentLife = timeout;
		mainCanvas = inCanvas;
		mainCamera = mainCam;
		target = inVect;
		text1.text = text;
		targetOffset = new Vector3(0,0,5.0f);
	}

	void Update () {
		// Destroy takes effect at the end of the frame, so the label is still positioned once more
		// this frame.
		if(currentLife > 0){
			currentLife -= Time.deltaTime;
		}else{
			Destroy(this.gameObject);
		}
		if (trackTarget != null) {
			target = trackTarget.transform.position;
		}
		// A zero target means no position was given, so the label keeps its current place.
		if (target != Vector3.zero) {
			Vector3 temp = target;
			// current offset code
			currentOffset = Vector3.Lerp (currentOffset, targetOffset, Time.deltaTime * 3.0f);
			temp += currentOffset;
			
			rect.anchoredPosition = GetScreenPosition (temp, mainCanvas, mainCamera);
		}
	}

	/// <summary>
	/// Maps a world point to anchored canvas coordinates measured from the canvas centre,
	/// projecting through Camera.main. For a 1920x1080 canvas, a point at a quarter of the screen
	/// width gives x = 480 - 960 = -480.
	/// </summary>
	public static Vector3 GetScreenPosition (Vector3 worldPos, Canvas canvas, Camera cam) {
		float canvasResY;
		float canvasResX;
		Vector3 temppos;

		canvasResX = canvas.GetComponent<RectTransform>().sizeDelta.x;
		canvasResY = canvas.GetComponent<RectTransform>().sizeDelta.y;

		temppos = Camera.main.WorldToScreenPoint(worldPos);
		float tempX = temppos.x / Screen.width;
		float tempY = Camera.main.WorldToScreenPoint(worldPos).y/Screen.height;

		temppos = new Vector3 (canvasResX * tempX - canvasResX / 2, tempY * canvasResY - canvasResY / 2);
		return temppos;
	}
}
