using UnityEngine;

/// <summary>
/// Outlines the TextMesh on this object with copies of it in outlineColor, offset around it.
/// </summary>
public class TextOutline : MonoBehaviour {
	public Color outlineColor;

	TextMesh[] copies; // One copy each side

	void Start () {
		copies = new TextMesh[4];
		for (int a = 0; a < copies.Length; a++) {
			GameObject copy = new GameObject ("Outline");
			copy.transform.parent = transform;
			// Just behind the text, a little to each side
			copy.transform.localPosition = (Vector3)MathHelper.getVectorFromAngle (a * Mathf.PI / 2.0f, 0.05f) + new Vector3 (0, 0, 0.01f);
			copies [a] = copy.AddComponent<TextMesh> ();
		}
	}

	// Keeps the copies in step with the text and the outline colour
	void LateUpdate () {
		foreach (TextMesh copy in copies) {
			copy.text = GetComponent<TextMesh> ().text;
			copy.color = outlineColor;
		}
	}
}
