/*
 * Builds the three scenes as level builders that Engine runs when their level loads. Every object
 * comes from make, whose GameObject constructor puts it straight into Engine.objects. Templates
 * meant only for copying, such as the city block, cop, drug and popups, are pulled back out with
 * Engine.prefab inside the same builder, before Engine wakes the new scene. The small helpers each
 * attach one recurring set of components: a text mesh, a named sprite, a collider with or without
 * a rigid body, an animated character, a patrol point, a fading popup or a labelled button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes Title, Help and test and their prefabs, with the inspector values that Unity's
/// scene files would hold. Art is left out: sprites are named placeholders.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The order of these calls sets each level's index, which Engine passes to OnLevelWasLoaded:
	/// Title 0, Help 1, test 2.
	/// </summary>
	public static void register () {
		Engine.addLevel ("Title", title);
		Engine.addLevel ("Help", help);
		Engine.addLevel ("test", night);
	}

	static void title () {
		GameController game = make ("GameController", 0, 0).AddComponent<GameController> ();
		game.day = 1;
		game.money = 500;
		text ("Title", 0, 0, "Press Space to start");
	}

	static void help () {
		text ("Help", 0, 2, "Arrows: move\nShift: dash, spending a package\nBring the packages to the dealer\nAvoid the cops, or bribe them with $200\nPress Space");
		text ("Loading", 0, -3, "");
	}

	// The night: a city of 6 x 6 blocks 20 apart with streets 8 wide, patrol points at the crossings
	static void night () {
		GameObject camera = make ("Main Camera", 0, 0, null, "MainCamera");
		camera.transform.position = new Vector3 (10, -10, -10);
		// With size 10, Program prints a sprite only when it lies less than about 18.8 units
		// across (10 × 16 / 9 + 1) and 11 up or down from the camera.
		camera.AddComponent<Camera> ().orthographicSize = 10;
		camera.AddComponent<CameraController> ();

		GameObject block = make ("Block", 0, 0);
		block.AddComponent<BoxCollider2D> ().size = new Vector2 (12, 12);
		show (block, "block");
		CreateObjectGrid city = make ("City", 0, 0).AddComponent<CreateObjectGrid> ();
		city.xSize = 6;
		city.ySize = 6;
		city.separation = 20;
		// prefab removes the block and its children from Engine.objects, so this template gets no
		// frame messages and is never printed.
		city.objectToCreate = Engine.prefab (block);

		// Seven x values from -10 to 110 and seven y values from 10 to -110, 20 apart, give 49
		// points of radius 2.
		for (int a = -1; a <= 5; a++)
			for (int b = -1; b <= 5; b++)
				point ("Point", 10 + a * 20, -10 - b * 20, 2);
		// Six x values from 0 to 100 on the rows at -30 and -70 give 12 dealer points; the Dealer
		// below starts on the first of them.
		for (int a = 0; a <= 5; a++) {
			point ("DealerPoint", a * 20, -30, 1);
			point ("DealerPoint", a * 20, -70, 1);
		}

		GameObject player = make ("Player", 10, -10, null, "Untagged", 2);
		PlayerMovement movement = player.AddComponent<PlayerMovement> ();
		movement.movementSpeed = 8;
		movement.rotateAcc = 40;
		movement.copLightRange = 30;
		movement.drugMoveMult = 0.8f;
		movement.drugSpeed = 14;
		movement.bribeObject = popup ("Bribe", "-$200");
		movement.noDealObject = popup ("NoDeal", "No packages, no deal");
		movement.arrestNoise = new AudioClip ("arrest", 1);
		movement.bribeNoise = new AudioClip ("bribe", 1);
		movement.bagNoise = new AudioClip ("bag", 1);
		movement.sellNoise = new AudioClip ("sell", 1);
		movement.grabNoise = new AudioClip ("grab", 1);
		body (player, 0.5f, false);
		player.AddComponent<AudioSource> ();
		animate (player, "Player");
		// The ParticleSystem starts stopped, so Program prints these particles only after
		// something calls Play.
		make ("Particles", 0, 0, player.transform).AddComponent<ParticleSystem> ().emissionRate = 30;

		GameObject cop = make ("Cop", 0, 0, null, "Cop", 2);
		CopMovement police = cop.AddComponent<CopMovement> ();
		police.speed = 3;
		police.visionAngle = 0.5f;
		police.idleTurnSpeed = 2;
		police.appearCooldown = 1;
		police.disappearCooldown = 2;
		police.alertCooldown = 3;
		police.chaseSpeed = 6;
		police.chaseAcc = 3;
		police.chaseTurnSpeed = 3;
		police.chaseStartSpeed = 2;
		body (cop, 0.5f, false);
		animate (cop, "Cop");
		// Placed 0.5 along the cop's local y, so it turns and moves with the cop.
		make ("Flashlight", 0, 0.5f, cop.transform).AddComponent<Light> ();

		GameObject drug = make ("Drug", 0, 0, null, "Drug", 2);
		drug.AddComponent<Drug> ();
		body (drug, 0.5f, true);
		show (drug, "drug");

		GameObject spawner = make ("Spawner", -10, 10);
		CreateCops cops = spawner.AddComponent<CreateCops> ();
		cops.baseCopCount = 2;
		cops.copCountIncrease = 1;
		cops.baseDrugCount = 3;
		cops.drugCountIncrease = 2;
		// Both templates leave the scene here, inside the builder, so the awake pass Engine.load
		// makes after the builder never reaches them.
		cops.copObject = Engine.prefab (cop);
		cops.drugObject = Engine.prefab (drug);

		GameObject dealer = make ("Dealer", 0, -30, null, "Home", 2);
		dealer.AddComponent<Dealer> ();
		body (dealer, 1.5f, true);
		show (dealer, "dealer");

		GameObject arrow = make ("Arrow", 0, 0);
		arrow.AddComponent<PlayerArrow> ().radius = 3;
		show (arrow, "arrow");

		GameObject canvas = make ("Canvas", 0, 0);
		canvas.AddComponent<CanvasScaler> ();
		GameObject counter = make ("Counter", 0, 0, canvas.transform);
		counter.AddComponent<Text> ();
		// The Counter's parent has no Button, so Program prints its Text as a plain line.
		counter.AddComponent<CountPoints> ();
		shop (canvas.transform);

		GameObject speakers = make ("Music", 0, 0);
		MusicPlayer music = speakers.AddComponent<MusicPlayer> ();
		music.intro = make ("Intro", 0, 0, speakers.transform).AddComponent<AudioSource> ();
		music.intro.clip = new AudioClip ("intro", 8);
		music.loop = make ("Loop", 0, 0, speakers.transform).AddComponent<AudioSource> ();
		music.loop.clip = new AudioClip ("loop", 32);
		make ("FPS", 0, 0).AddComponent<FPSDisplay> ();
	}

	// The upgrade screen and its score board, each button wired as in the inspector
	static void shop (Transform canvas) {
		GameObject screen = make ("Upgrades", 0, 0, canvas);
		UpgradeController upgrades = screen.AddComponent<UpgradeController> ();
		upgrades.speedMult = 1;
		upgrades.dashMult = 1;
		upgrades.drugMult = 2;
		upgrades.speedUpgrade = 0.5f;
		upgrades.dashUpgrade = 0.25f;
		upgrades.drugUpgrade = 1;
		upgrades.copSpeedIncrease = 0.5f;
		upgrades.speedLevel = 1;
		upgrades.drugLevel = 1;
		upgrades.speedBaseCost = 2;
		upgrades.speedCostInc = 1;
		upgrades.dashBaseCost = 2;
		upgrades.dashCostInc = 2;
		upgrades.drugBaseCost = 3;
		upgrades.drugCostInc = 2;
		upgrades.drugSellPrice = 100;
		upgrades.bribePrice = 200;
		upgrades.loseScreen = make ("LoseScreen", 0, 0, screen.transform);
		make ("Bye", 0, 1, upgrades.loseScreen.transform).AddComponent<Text> ();
		make ("Score", 0, 0, upgrades.loseScreen.transform).AddComponent<Text> ();
		string[] names = { "Speed", "Dash", "Packing" }, prefaces = { "Run faster", "Dash faster", "Pack lighter" };
		for (int a = 0; a < 3; a++) {
			// A fresh copy each pass: the lambda would otherwise capture the single loop variable,
			// and every button would call upgrade (3) once the loop ends.
			int power = a;
			UpgradeText label = button (names [a], screen.transform, () => upgrades.upgrade (power)).AddComponent<UpgradeText> ();
			label.power = a;
			label.preface = prefaces [a];
			label.zeroText = "Learn to dash";
		}
		// The three upgrade buttons above keep an empty label, so Program shows them as "[Speed:
		// ]" and so on until their Text is set.
		button ("Sell", screen.transform, upgrades.sellDrug, "Sell one").AddComponent<SellText> ();
		button ("SellAll", screen.transform, upgrades.sellAllDrugs, "Sell all").AddComponent<SellText> ();
		button ("Next", screen.transform, upgrades.nextNight, "Next night");
	}

	static GameObject make (string name, float x, float y, Transform parent = null, string tag = "Untagged", int layer = 0) {
		GameObject obj = new GameObject (name);
		obj.tag = tag;
		obj.layer = layer;
		// The parent is set before localPosition, so x and y are relative to the parent when there
		// is one.
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3 (x, y, 0);
		return obj;
	}

	static void text (string name, float x, float y, string words) {
		make (name, x, y).AddComponent<TextMesh> ().text = words;
	}

	static void show (GameObject obj, string sprite) {
		obj.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = sprite };
	}

	static void body (GameObject obj, float radius, bool trigger) {
		// Trigger bodies get only the circle; solid ones also get a Rigidbody2D.
		if (!trigger)
			obj.AddComponent<Rigidbody2D> ();
		CircleCollider2D circle = obj.AddComponent<CircleCollider2D> ();
		circle.radius = radius;
		circle.isTrigger = trigger;
	}

	static void animate (GameObject obj, string sheet) {
		// The sprite stays null here, so Program prints the object's name with nothing after it
		// until a sprite is assigned.
		obj.AddComponent<SpriteRenderer> ();
		CharacterAnimation animation = obj.AddComponent<CharacterAnimation> ();
		animation.animationName = sheet;
		animation.frameSpeed = 1;
	}

	// A patrol or dealer point with the radius around it that positions are picked in
	static void point (string tag, float x, float y, float radius) {
		// Name and tag are the same string, Point or DealerPoint.
		GameObject obj = make (tag, x, y, null, tag, 2);
		obj.AddComponent<CopPoint> ();
		body (obj, radius, true);
	}

	static GameObject popup (string name, string words) {
		GameObject obj = make (name, 0, 0);
		obj.AddComponent<TextMesh> ().text = words;
		TextPopup popup = obj.AddComponent<TextPopup> ();
		popup.fadeStart = 0.5f;
		popup.fadeSpeed = 1;
		popup.riseSpeed = 1;
		popup.outline = true;
		obj.AddComponent<TextOutline> ().outlineColor = new Color (0, 0, 0, 1);
		// Returned as a template out of the scene, so the popup itself never shows.
		return Engine.prefab (obj);
	}

	static GameObject button (string name, Transform parent, Action click, string label = "") {
		GameObject obj = make (name, 0, 0, parent);
		obj.AddComponent<Button> ().onClick = click;
		// Program prints the button with this Label's text in brackets and skips the Label as a
		// line of its own, since its parent has a Button.
		make ("Label", 0, 0, obj.transform).AddComponent<Text> ().text = label;
		return obj;
	}
}
