/*
 * Text floats upward every frame. After fadeStart seconds, its TextMesh alpha drops by fadeSpeed
 * per second. If outline is set, the TextOutline colour fades with it. The object is destroyed
 * once the remaining alpha is no more than one frame's drop.
 */
using UnityEngine;

public class TextPopup : MonoBehaviour {
	public float fadeStart;
	public float fadeSpeed;
	public float riseSpeed;
	public bool outline;
	
	// Update is called once per frame
	void Update () {
		transform.Translate(0, riseSpeed * Time.deltaTime, 0);
		if (fadeStart > 0) {
			fadeStart -= Time.deltaTime;
		}
		else {
			float delta = fadeSpeed * Time.deltaTime;
			// Destroying here keeps the alpha from ever being set below zero.
			if (getAlpha () <= delta) {
				Destroy (gameObject);
			}
			else {
				setAlpha (getAlpha () - delta);
			}
		}
	}
	float getAlpha () {
		return GetComponent<TextMesh>().color.a;
	}
	void setAlpha (float alpha) {
		Color color = GetComponent<TextMesh>().color;
		color.a = alpha;
		GetComponent<TextMesh>().color = color;
		if (outline) {
			color = GetComponent<TextOutline>().outlineColor;
			color.a = alpha;
			GetComponent<TextOutline>().outlineColor = color;
		}
	}
}
