/*
 * Shows a smoothed frame time and frame rate as an on-screen label.
 */
using UnityEngine;
 
public class FPSDisplay : MonoBehaviour
{
	float deltaTime=0.0f; // Tracks frame time
 
	void Update()
	{
		// Moves the estimate 10% toward the latest frame time each frame, so 0.02 followed by a
		// 0.03 frame gives 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
 
	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;
 
		// Formatting
		GUIStyle style = new GUIStyle();
		Rect rect = new Rect(h/2, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);

		// Display FPS and ms per frame
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
}
