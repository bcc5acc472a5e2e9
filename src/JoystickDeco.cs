/*
 * Turns the transform's normalised screen position into pixel inset once, e.g. x 0.5 on a
 * 1920-wide screen adds 960 pixels, then zeroes x and y.
 */
using UnityEngine;

public class JoystickDeco : MonoBehaviour
{
	
	private GUITexture gui;
	private Rect defaultRect;

	public JoystickRounded parentJoystick;
	public bool setSize;

	void Start()
	{
		gui = (GUITexture) GetComponent(typeof(GUITexture));
		defaultRect = gui.pixelInset;
		defaultRect.x += transform.position.x * Screen.width;
		defaultRect.y += transform.position.y * Screen.height;
		transform.position = new Vector3( 0,0, -1);
		gui.pixelInset = defaultRect;
	}

	void Update()
	{
		if (!setSize) {
			setSize = true;
		}
	}
}
