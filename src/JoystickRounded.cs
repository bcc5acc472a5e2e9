using UnityEngine;

/// <summary>
/// Touch joystick drawn as a GUITexture; position gives the stick in -1..1 on each axis, scaled by
/// radius.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class JoystickRounded : MonoBehaviour
{

	// A simple singleton class to manage all the joysticks in the scene.
	private static JoystickRounded[] joysticks; // A collection of all joysticks in the game.
	private static bool
		enumeratedJoysticks = false; // Flag to ensure that joystick collection only happens once.
	private static float tapTimeDelta = 0.3f; // Time allowed between taps [seconds]
	private Vector2 stickOffset; // The finger's offset from the centre, clamped to radius.

	private int tapCount; // Current tap count. Not used in this script.

	private float tapTimeWindow; // How much time there is left for a tap to occur

	public GUITexture gui; // This gui position

	private Rect defaultRect; // Default position / extents of the joystick graphic

	private Vector2 guiTouchOffset; // Offset to apply to touch input

	private Vector2 guiCenter; // Center of joystick
	public GUITexture deco; // The joystick decoration behind the main one

	public Vector2 position = Vector2.zero; // [-1, 1] in x,y

	private int lastFingerId = -1; // Finger last used for this joystick

	public float radius = 10f;

	void Start ()
	{
		gui = (GUITexture) GetComponent (typeof(GUITexture));
		defaultRect = gui.pixelInset;
		defaultRect.x += transform.position.x * Screen.width;
		defaultRect.y += transform.position.y * Screen.height;

		transform.position = Vector3.zero;

		guiTouchOffset.x = defaultRect.width * 0.5f;
		guiTouchOffset.y = defaultRect.height * 0.5f;

		guiCenter.x = defaultRect.x + guiTouchOffset.x;
		guiCenter.y = defaultRect.y + guiTouchOffset.y;
	}

	public Vector2 getGUICenter ()
	{
		return guiCenter;
	}

	void Disable ()
	{
	}

	void ResetJoystick ()
	{
		// Release the finger control and set the joystick back to the default position
		gui.pixelInset = defaultRect;
		lastFingerId = -1;
		position = Vector2.zero;
		stickOffset = Vector2.zero;
	}

	public bool IsFingerDown ()
	{
		return (lastFingerId != -1);
	}

	public void LatchedFinger (int fingerId)
	{
		// Finger was stolen by another joystick
		if (lastFingerId == fingerId)
			ResetJoystick ();
	}

	void Update ()
	{
		if (!enumeratedJoysticks) {
			// Collect all joysticks in the game, so we can relay finger latching messages
			joysticks = (JoystickRounded[])FindObjectsOfType (typeof(JoystickRounded));
			enumeratedJoysticks = true;
		}
		
		int count = Input.touchCount;
		
		// Adjust the tap time window while it still available
		if (tapTimeWindow > 0)
			tapTimeWindow -= Time.deltaTime;
		else
			tapCount = 0;
		
		// With no touches the stick resets every frame.
		if (count == 0)
			ResetJoystick ();
		else {
			for (int i = 0; i < count; i++) {
				Touch touch = Input.GetTouch (i);
				Vector2 guiTouchPos = touch.position;

				bool shouldLatchFinger = false;
				if (gui.HitTest (touch.position)) {
					shouldLatchFinger = true;
				}

				// Latch the finger if this is a new touch
				if (shouldLatchFinger && (lastFingerId == -1 || lastFingerId != touch.fingerId)) {
					
					lastFingerId = touch.fingerId;

					// Accumulate taps if it is within the time window
					if (tapTimeWindow > 0)
						tapCount++;
					else {
						tapCount = 1;
						tapTimeWindow = tapTimeDelta;
					}
					
					// Tell other joysticks we've latched this finger
					foreach (JoystickRounded j in joysticks) {
						if (j != this) {
							j.LatchedFinger (touch.fingerId);
						}
					}
				}
				
				if (lastFingerId == touch.fingerId) {
					// Override the tap count with what the iPhone SDK reports if it is greater.
					// This is a workaround, since the iPhone SDK does not currently track taps
					// for multiple touches.
					if (touch.tapCount > tapCount)
						tapCount = touch.tapCount;

					stickOffset = guiTouchPos - guiCenter;
					// The knob stays within radius pixels of the centre.
					stickOffset = Vector2.ClampMagnitude(stickOffset, radius);
					
					guiTouchPos = stickOffset + guiCenter;

					Rect rec = gui.pixelInset;
					rec.x = guiTouchPos.x - guiTouchOffset.x;
					rec.y = guiTouchPos.y - guiTouchOffset.y;
					gui.pixelInset = rec;
					
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						ResetJoystick ();
				}
			}
			
			// stickOffset keeps its last value while this joystick's finger is down; a reset zeroes
			// it.
			position.x = stickOffset.x / radius;
			position.y = stickOffset.y / radius;
		}
	}
}
