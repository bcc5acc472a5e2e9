/*
 * Pops a UI text in and out. ScaleUp shows the text at zero scale, and Update grows it at 7 units
 * per second until it passes 1.4. ScaleDown shrinks it at the same rate and hides the text once
 * its scale is 0.1 or less. The target is compared against the exact values 1.5 and 0 that the two
 * methods assign.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextScalePopup : MonoBehaviour {

	public RectTransform rect;
	public float targetScale = 1.5f;

	public void ScaleUp()
	{
		Text text = GetComponent<Text>();
		text.enabled = true;
		rect.localScale = Vector2.zero;
		targetScale = 1.5f;
	}

	public void ScaleDown()
	{
		targetScale = 0f;
	}

	// Update is called once per frame
	void Update ()
	{
		if (targetScale == 1.5f)
		{
			if (rect.localScale.x < targetScale - 0.1f)
			{
				float scale = rect.localScale.x;
				scale += Time.deltaTime * 7;
				rect.localScale = new Vector2(scale, scale);
			}
		}

		if (targetScale == 0f)
		{
			if (rect.localScale.x > targetScale + 0.1f)
			{
				float scale = rect.localScale.x;
				scale -= Time.deltaTime * 7;
				rect.localScale = new Vector2(scale, scale);
			}
			else
			{
				Text text = GetComponent<Text>();
				text.enabled = false;
			}
		}
	}
}
