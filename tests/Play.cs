using System.Linq;
using UnityEngine;

// Starts afresh in the scenes that example/ builds and plays as a player would
static class Play
{
	// Title, then Help, then the night's first frame
	public static void night ()
	{
		title ();
		frames (1, KeyCode.Space);
		frames (1, KeyCode.Space);
		frames (2);
	}

	public static void title ()
	{
		Engine.reset ();
		GameController.instance = null;
		Scenes.register ();
		Application.LoadLevel ("Title");
		Engine.frame ();
	}

	public static void frames (int count, params KeyCode[] keys)
	{
		for (int a = 0; a < count; a++) {
			Input.hold (keys, a == 0);
			Engine.frame ();
		}
	}

	public static GameObject find (string name)
	{
		return Engine.objects.FirstOrDefault (o => o.name == name);
	}

	public static string text (string name)
	{
		return find (name).GetComponent<UnityEngine.UI.Text> ().text;
	}

	// Stands the dealer by the player, who carries packages
	public static void reachDealer (int packages)
	{
		GameController.instance.points = packages;
		Dealer.instance.transform.position = PlayerMovement.instance.transform.position + new Vector3 (1.5f, 0, 0);
		frames (2);
	}
}
