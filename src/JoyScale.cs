using UnityEngine;

public class JoyScale : SpaceObject {
	public RectTransform rec;
	public Joystick joy;

	public override void Start () {
		base.Start ();
		StoreScreenSize();
	}

	/// <summary>
	/// Diagonal in inches: 1920x1080 at 400 dpi gives about 2203 / 400 = 5.5.
	/// </summary>
	void StoreScreenSize () {
		// Screen.dpi is 0 when the platform cannot report it; the size is then not stored.
		float dpi = Screen.dpi;
		float width = Screen.width; //pixels
		float height = Screen.height; //pixels
		float diagonalSquared = width * width + height * height;
		float screenSize = Mathf.Sqrt(diagonalSquared) / dpi; // in inches;
		Debug.Log ("The screen is " + screenSize + " big. At dpi " + dpi);
		if(dpi > 0)
			globalObjects.screenSize = screenSize;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
