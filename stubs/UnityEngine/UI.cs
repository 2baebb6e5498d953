// Stand-in for the Unity engine's UI, written for these scripts.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Action onClick; // What the inspector wires a click to

		// Runs onClick if interactable; says whether it did
		public bool click ()
		{
			if (interactable)
				onClick?.Invoke ();
			return interactable;
		}
	}

	public class CanvasScaler : Behaviour
	{
		public float scaleFactor = 1.0f;
	}
}
