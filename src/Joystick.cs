/*
 * On-screen joystick driven by UI pointer events: presses and drags move the stick toward the
 * pointer, clamped to a radius around its rest position, and release snaps it back. joystickData
 * is the stick's offset divided by that radius, so its length stays within 1, and horizontal and
 * vertical expose its components. Start calls Reset to cache the canvas, the rest position and the
 * radius that the pointer handlers rely on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour , IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	public Vector2 joystickData 
	{
		get 
		{
			Vector3 posDelta = stick.position - startPosition;
			return posDelta / radius;
		}
	}

	public float horizontal 
	{
		get 
		{
			return joystickData.x;
		}
	}

	public float vertical 
	{
		get 
		{
			return joystickData.y;
		}
	}
	
	public Transform stick;
	public Vector3 startPosition;
	float radius;
	Canvas canvas;
	
	public void Reset ()
	{
		canvas = GetComponentInParent<Canvas>();
		startPosition = stick.position;
		RectTransform rectTrans = transform as RectTransform;
		// The radius is half the smaller scaled side; for example, a 200×100 rect on a canvas
		// scaled 0.5 gives min(100, 50)·0.5 = 25.
		radius = Mathf.Min(rectTrans.sizeDelta.x*canvas.transform.localScale.x,rectTrans.sizeDelta.y*canvas.transform.localScale.y)*0.5f;
	}
	
	void Start ()
	{
		Reset();
	}
	
	public void OnPointerDown (PointerEventData eventData)
	{
		ProcessStick(eventData);
	}
	
	public void OnDrag (PointerEventData eventData)
	{
		ProcessStick(eventData);
	}
	
	public void OnPointerUp (PointerEventData eventData)
	{
		stick.position = startPosition;
	}
	
	void ProcessStick (PointerEventData evnt)
	{
		if (canvas.renderMode == RenderMode.ScreenSpaceOverlay) 
		{
			// Overlay canvases use screen pixels as positions, so the pointer position can be
			// offset from the rest position directly.
			Vector2 distance = evnt.position - (Vector2)startPosition;
			distance = Vector3.ClampMagnitude(distance, radius);
			stick.transform.position = (Vector2)startPosition + distance;
		}
		else if (canvas.renderMode == RenderMode.WorldSpace)
		{
			Camera cam = canvas.worldCamera;
			Ray ray = cam.ScreenPointToRay(evnt.position);
			Plane plane = new Plane(transform.forward, transform.position);
			float enter;
			// Camera-based canvases project the pointer ray onto the joystick's own plane to get a
			// world point before clamping.
			plane.Raycast(ray, out enter);
			Vector3 worldPos = ray.origin + ray.direction * enter;
			Vector3 distanceVec = worldPos - startPosition;
			distanceVec = Vector3.ClampMagnitude(distanceVec, radius);
			stick.transform.position = startPosition + distanceVec;
		}
		else if(canvas.renderMode == RenderMode.ScreenSpaceCamera)
		{
			Camera cam = canvas.worldCamera;
			Ray ray = cam.ScreenPointToRay(evnt.position);
			Plane plane = new Plane(transform.forward, transform.position);
			float enter;
			plane.Raycast(ray, out enter);
			Vector3 worldPos = ray.origin + ray.direction * enter;
			Vector3 distanceVec = worldPos - startPosition;
			distanceVec = Vector3.ClampMagnitude(distanceVec, radius);
			stick.transform.position = startPosition + distanceVec;
		}
	}
}
