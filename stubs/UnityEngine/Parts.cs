// Stand-in for the Unity engine, written for these scripts: camera, lights, sprites, particles, sound and text.
// Nothing is drawn or played: the host prints what would be seen, and each sound prints a line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5.0f;

		// The first active camera tagged MainCamera
		public static Camera main { get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); } }
	}

	public class Light : Behaviour
	{
		public float spotAngle, range;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; }

		public AudioClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("sound: " + clip.name);
		}

		// Starts the clip at a time on the audio clock
		public void PlayScheduled (double time)
		{
			Console.WriteLine ("sound: " + clip.name + " at " + time.ToString ("0.00") + " s");
		}
	}

	public static class AudioSettings
	{
		// The audio clock runs with the game clock
		public static double dspTime { get { return Engine.time; } }
	}

	public enum TextAnchor
	{
		UpperLeft
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public static class GUI
	{
		public static List<string> labels = new List<string> (); // This frame's labels, for the host to show

		public static void Label (Rect position, string text, GUIStyle style)
		{
			labels.Add (text);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = new Color (1, 1, 1, 1);
	}
}
