using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part, loading the scenes that Unity would load, running frames with
/// keys read from standard input and printing what a player would see.
/// Each line is "KEYS [FRAMES]", the KeyCode names joined by + (- for none) held for FRAMES frames,
/// or "click NAME" to click a button and run one frame.
/// </summary>
public static class Program {
	public static void Main () {
		Scenes.register ();
		Application.LoadLevel ("Title");
		Engine.frame ();
		show ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words [0] == "click") {
				click (words.Length > 1 ? words [1] : "");
				continue;
			}
			KeyCode[] keys = words [0] == "-" ? new KeyCode[0] : words [0].Split ('+').Select (k => Enum.TryParse (k, out KeyCode key) ? key : (KeyCode)(-1)).ToArray ();
			int frames = 1;
			if (keys.Any (k => !Enum.IsDefined (k)) || words.Length > 1 && !int.TryParse (words [1], out frames)) {
				Console.WriteLine ("cannot read: " + line + "\n");
				continue;
			}
			for (int a = 0; a < frames; a++) {
				Input.hold (keys, a == 0);
				Engine.frame ();
			}
			show ();
		}
	}

	static void click (string name) {
		Button button = Engine.objects.Where (o => o.name == name && o.activeInHierarchy).Select (o => o.GetComponent<Button> ()).FirstOrDefault (b => b != null);
		if (button == null)
			Console.WriteLine ("no button " + name);
		else if (!button.click ())
			Console.WriteLine (name + " is disabled");
		Input.hold (new KeyCode[0], true);
		Engine.frame ();
		show ();
	}

	// The scene and time, then what shows: sprites in the camera's view, texts, buttons and GUI labels
	static void show () {
		Console.WriteLine ("== " + Application.loadedLevelName + " at " + Engine.time.ToString ("0.00") + " s");
		Camera camera = Camera.main;
		foreach (GameObject obj in Engine.objects.Where (o => o.activeInHierarchy)) {
			Vector3 at = obj.transform.position;
			string where = " (" + at.x.ToString ("0.0") + ", " + at.y.ToString ("0.0") + ")";
			SpriteRenderer sprite = obj.GetComponent<SpriteRenderer> ();
			if (sprite != null && (camera == null || Math.Abs (at.x - camera.transform.position.x) < camera.orthographicSize * 16 / 9 + 1 && Math.Abs (at.y - camera.transform.position.y) < camera.orthographicSize + 1))
				Console.WriteLine (obj.name + where + " " + sprite.sprite?.name);
			ParticleSystem particles = obj.GetComponent<ParticleSystem> ();
			if (particles != null && particles.isPlaying && particles.emissionRate > 0)
				Console.WriteLine ("particles" + where);
			TextMesh mesh = obj.GetComponent<TextMesh> ();
			if (mesh != null)
				Console.WriteLine (obj.name + where + ": " + flat (mesh.text) + (mesh.color.a < 1 ? " (alpha " + mesh.color.a.ToString ("0.00") + ")" : ""));
			Text text = obj.GetComponent<Text> ();
			if (text != null && obj.transform.parent.GetComponent<Button> () == null)
				Console.WriteLine (obj.name + ": " + flat (text.text));
			Button button = obj.GetComponent<Button> ();
			if (button != null)
				Console.WriteLine ("[" + obj.name + ": " + flat (obj.GetComponentInChildren<Text> ().text) + "]" + (button.interactable ? "" : " (disabled)"));
		}
		foreach (string label in GUI.labels)
			Console.WriteLine ("GUI: " + label);
		Console.WriteLine ();
	}

	static string flat (string text) {
		return text.Replace ("\n", " / ");
	}
}
