/*
 * The tests drive the game's scenes through Play: each one resets the engine, loads the title or
 * the first night, steps frames while holding keys, then checks the game's static singletons and
 * the engine's objects. The three properties below read GameController.instance,
 * PlayerMovement.instance and UpgradeController.instance again on every use, so they follow
 * whatever scene Play last loaded. Every test shares that static state, and the assembly-wide
 * CollectionBehavior in RuleTests turns off parallel runs so that the tests cannot overwrite it
 * for each other.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, played through the scenes that example/ builds
public class JobTests
{
	static GameController game { get { return GameController.instance; } }
	static PlayerMovement player { get { return PlayerMovement.instance; } }
	static UpgradeController shop { get { return UpgradeController.instance; } }

	[Fact]
	public void menusLeadFromTitleThroughHelpIntoTheNight ()
	{
		Play.title ();
		Play.frames (1, KeyCode.Space);
		Assert.Equal ("Help", Application.loadedLevelName);
		// The second Space only shows LOADING; the level stays Help until the next frame, so the
		// load happens one frame after the key press.
		Play.frames (1, KeyCode.Space);
		Assert.Equal ("LOADING", Play.find ("Loading").GetComponent<TextMesh> ().text);
		Assert.Equal ("Help", Application.loadedLevelName);
		Play.frames (1);
		Assert.Equal ("test", Application.loadedLevelName);
		Assert.NotNull (Play.find ("GameController"));
	}

	[Fact]
	public void arrowsSteerThePlayerAndTheCameraFollows ()
	{
		Play.night ();
		Rigidbody2D body = player.GetComponent<Rigidbody2D> ();
		Play.frames (1, KeyCode.RightArrow);
		// One frame's change is rotateAcc * deltaTime * speedMult toward movementSpeed + speedMult
		Assert.Equal (40.0f / 60.0f, body.velocity.x, 4);
		Play.frames (30, KeyCode.RightArrow);
		// At 40/60 a frame the cap of 9 (movementSpeed 8 plus speedMult 1) is reached in about
		// 13.5 frames, so 31 frames are enough to settle at it exactly.
		Assert.Equal (new Vector2 (9, 0), body.velocity);
		Vector3 camera = Camera.main.transform.position;
		Assert.Equal (player.transform.position.x, camera.x);
		Assert.Equal (player.transform.position.y, camera.y);
		Assert.Equal (-10, camera.z);
		// The player starts the night at x = 10, as theNextNightGrowsTheCityAndStartsOver shows,
		// so any rightward travel puts it past 10.
		Assert.True (player.transform.position.x > 10);
	}

	[Fact]
	public void touchingADrugCollectsItAndSlowsThePlayer ()
	{
		Play.night ();
		GameObject drug = GameObject.FindGameObjectsWithTag ("Drug") [0];
		// The drug is placed 1.5 units ahead, so running right touches it within the 20 frames.
		drug.transform.position = player.transform.position + new Vector3 (1.5f, 0, 0);
		Play.frames (20, KeyCode.RightArrow);
		Assert.Equal (1, game.points);
		// The first night starts with 5 drugs in the city (see theHudCountsTheNight), so one
		// pickup leaves 4, and the speed drops by 10%: 8 * 0.9 = 7.2.
		Assert.Equal (4, game.drugCount);
		Assert.Equal (8 * 0.9f, player.movementSpeed, 4);
		Assert.DoesNotContain (drug, Engine.objects);
	}

	[Fact]
	public void dashSpendsAPackageAndUndoesASlowdown ()
	{
		Play.night ();
		ParticleSystem particles = player.GetComponentInChildren<ParticleSystem> ();
		// With no packages the dash does nothing: the speed stays 8 and no particles are emitted.
		Play.frames (1, KeyCode.LeftShift);
		Assert.Equal (8, player.movementSpeed);
		Assert.Equal (0, particles.emissionRate);
		game.points = 1;
		player.movementSpeed = 8 * 0.9f;
		Play.frames (1, KeyCode.LeftShift);
		Assert.Equal (0, game.points);
		Assert.Equal (8, player.movementSpeed, 4);
		Assert.Equal (30, particles.emissionRate);
		// Emission stays at 30 for the dash frame plus 29 more and stops on the 31st, so the dash
		// lasts 30 frames.
		Play.frames (29);
		Assert.Equal (30, particles.emissionRate);
		Play.frames (1);
		Assert.Equal (0, particles.emissionRate);
	}

	// Frames until the cop leaves its status
	static int framesIn (CopMovement cop)
	{
		CopMovement.Status status = cop.status;
		int count = 0;
		// The 1000-frame cap ends the loop if the status never changes; a count of 1000 then means
		// the cop never left its status.
		for (; cop.status == status && count < 1000; count++)
			Play.frames (1);
		return count;
	}

	static CopMovement standCop (float x, float y, float angle)
	{
		GameObject[] cops = GameObject.FindGameObjectsWithTag ("Cop");
		// Only the first cop is kept, so no other cop can notice or chase the player during the
		// test.
		foreach (GameObject other in cops.Skip (1))
			UnityEngine.Object.Destroy (other);
		CopMovement cop = cops [0].GetComponent<CopMovement> ();
		cop.transform.position = new Vector3 (x, y, 0);
		// The sprite's up axis is what points along angle, so π/2 is taken off: with −π/2 the cop
		// at y = −13 looks down toward the player at y = −27.
		cop.transform.rotation = Quaternion.EulerAngles (0, 0, angle - Mathf.PI / 2);
		// Turning is set so that each placement starts the cop from the same status, whatever it
		// was doing before.
		cop.status = CopMovement.Status.Turning;
		return cop;
	}

	[Fact]
	public void copsChaseWhatTheySeeAndGiveUpWhenItIsGone ()
	{
		Play.night ();
		// Across a block the player is in range and in the cone, but hidden
		player.transform.position = new Vector3 (20, -27, 0);
		CopMovement cop = standCop (20, -13, -Mathf.PI / 2);
		Play.frames (60);
		Assert.NotEqual (CopMovement.Status.Chasing, cop.status);

		player.transform.position = new Vector3 (10, -10, 0);
		// The test keeps using cop, so this call must move that same first cop; here it stands 8
		// units below the player and faces up at it.
		standCop (10, -18, Mathf.PI / 2);
		int noticing = framesIn (cop);
		Assert.Equal (CopMovement.Status.Chasing, cop.status);
		// Noticing takes at least two frames, so sight alone does not switch the cop to Chasing on
		// the frame it is placed.
		Assert.InRange (noticing, 2, 30);
		Play.frames (20);
		Assert.True (((Vector2)(cop.transform.position - player.transform.position)).magnitude < 7.5f);

		player.transform.position = new Vector3 (110, -110, 0);
		// With the player far away the cop chases for about 120 frames, 2 s at 60 fps, then stays
		// Alert for about 180 frames, 3 s, before it turns again.
		Assert.InRange (framesIn (cop), 119, 122);
		Assert.Equal (CopMovement.Status.Alert, cop.status);
		Assert.InRange (framesIn (cop), 179, 182);
		Assert.Equal (CopMovement.Status.Turning, cop.status);
	}

	[Fact]
	public void aCopTakesABribeOrEndsTheRun ()
	{
		Play.night ();
		GameObject[] cops = GameObject.FindGameObjectsWithTag ("Cop");
		// A cop 0.6 units away overlaps the player on the next frame; with $500 the bribe takes
		// $200 and the cop is removed.
		cops [0].transform.position = player.transform.position + new Vector3 (0.6f, 0, 0);
		Play.frames (1);
		Assert.Equal (300, game.money);
		Assert.DoesNotContain (cops [0], Engine.objects);
		Assert.NotNull (Play.find ("Bribe(Clone)"));
		Assert.False (shop.gameObject.activeInHierarchy);

		game.money = 100;
		cops [1].transform.position = player.transform.position + new Vector3 (0.6f, 0, 0);
		// With $100 the bribe cannot be paid, so the money is unchanged and the lose screen shows
		// instead of the shop.
		Play.frames (2);
		Assert.Equal (100, game.money);
		Assert.True (shop.loseScreen.activeInHierarchy);
		Assert.Equal ("CRIME DOESN'T PAY!", Play.text ("Bye"));
	}

	[Fact]
	public void theDealerOpensTheShopOnlyForPackages ()
	{
		Play.night ();
		Play.reachDealer (0);
		Assert.False (shop.gameObject.activeInHierarchy);
		GameObject popup = Play.find ("NoDeal(Clone)");
		TextMesh outline = popup.transform.FindChild ("Outline").GetComponent<TextMesh> ();
		float y = popup.transform.position.y;
		// The NoDeal popup appears 2 units above the dealer; over the next 60 frames it rises and
		// fades, its outline copies its alpha and text, and by 120 frames it is gone.
		Assert.Equal (Dealer.instance.transform.position.y + 2, y, 1);
		Play.frames (60);
		Assert.True (popup.transform.position.y > y);
		Assert.InRange (popup.GetComponent<TextMesh> ().color.a, 0.1f, 0.9f);
		Assert.Equal (popup.GetComponent<TextMesh> ().color.a, outline.color.a);
		Assert.Equal (popup.GetComponent<TextMesh> ().text, outline.text);
		Play.frames (60);
		Assert.DoesNotContain (popup, Engine.objects);

		// Moving the dealer away for a frame ends the touch; the stub reports contacts only when
		// they begin, so without this the next reachDealer would send no new event.
		Dealer.instance.transform.position = new Vector3 (60, -30, 0);
		Play.frames (1);
		Play.reachDealer (2);
		Assert.True (shop.gameObject.activeInHierarchy);
		Assert.False (shop.loseScreen.activeInHierarchy);
	}

	[Fact]
	public void upgradesCostPackagesAndRaiseTheirLevel ()
	{
		Play.night ();
		Play.reachDealer (2);
		// At speed level 1 and dash level 0 each upgrade costs 2, which the 2 packages can pay
		// for.
		Assert.Equal ("Run faster\n\nLv1 --> Lv2\n2 Drugs", Play.find ("Speed").GetComponentInChildren<Text> ().text);
		Assert.Equal ("Learn to dash\n\nLv0 --> Lv1\n2 Drugs", Play.find ("Dash").GetComponentInChildren<Text> ().text);
		Assert.False (Play.find ("Packing").GetComponent<Button> ().interactable);
		Assert.True (Play.find ("Speed").GetComponent<Button> ().click ());
		Play.frames (1);
		Assert.Equal (0, game.points);
		Assert.Equal (2, shop.speedLevel);
		// Level 2 gives a speed multiplier of 1.5, and the 2 packages paid leave none, so dash is
		// no longer affordable.
		Assert.Equal (1.5f, shop.speedMult);
		Assert.False (Play.find ("Dash").GetComponent<Button> ().interactable);

		game.points = 5;
		shop.loseScreen.SetActive (true);
		// While the lose screen shows, upgrade(2) does nothing: the 5 points and drug level 1 stay
		// as they were.
		shop.upgrade (2);
		Assert.Equal (5, game.points);
		Assert.Equal (1, shop.drugLevel);
	}

	[Fact]
	public void sellingPaysForEachPackage ()
	{
		Play.night ();
		Play.reachDealer (3);
		Play.find ("Sell").GetComponent<Button> ().click ();
		// Each package sells for $100: Sell takes one (500 to 600), and SellAll takes the other
		// two (600 to 800).
		Assert.Equal (600, game.money);
		Play.find ("SellAll").GetComponent<Button> ().click ();
		Assert.Equal (800, game.money);
		// The buttons' interactable flags change only on the next frame, after which neither sell
		// button works.
		Play.frames (1);
		Assert.False (Play.find ("Sell").GetComponent<Button> ().interactable);
		Assert.False (Play.find ("SellAll").GetComponent<Button> ().click ());
		Assert.Equal (0, game.points);
	}

	[Fact]
	public void theNextNightGrowsTheCityAndStartsOver ()
	{
		Play.night ();
		Play.frames (30, KeyCode.RightArrow);
		Play.reachDealer (1);
		Play.find ("Next").GetComponent<Button> ().click ();
		Play.frames (1);
		Assert.Equal (2, game.day);
		Assert.False (shop.gameObject.activeInHierarchy);
		Assert.Equal (new Vector2 (10, -10), (Vector2)player.transform.position);
		// The second night has 4 cops and 7 drugs, and the HUD's drug count matches the drugs
		// actually placed.
		Assert.Equal (4, GameObject.FindGameObjectsWithTag ("Cop").Length);
		GameObject[] drugs = GameObject.FindGameObjectsWithTag ("Drug");
		Assert.Equal (7, drugs.Length);
		Assert.Equal (7, game.drugCount);
		// Points more than 70 (drugs) and 40 (dealer) away, each with its radius around it
		Assert.All (drugs, drug => Assert.True (MathHelper.get2DDistance (drug.transform.position, player.transform.position) > 68));
		Assert.True (MathHelper.get2DDistance (Dealer.instance.transform.position, player.transform.position) > 39);
	}

	[Fact]
	public void theSeventhNightEndsTheRun ()
	{
		Play.night ();
		game.day = 7;
		shop.speedLevel = 3;
		Play.reachDealer (1);
		// Reaching the dealer on night 7 ends the run with the win text, and the score shows the
		// money held.
		Assert.Equal ("CRIME DOES PAY!", Play.text ("Bye"));
		Assert.Equal ("Money earned: $500", Play.text ("Score"));
		Play.frames (1, KeyCode.Space);
		Assert.False (shop.gameObject.activeInHierarchy);
		// Space starts a new run from night 1 with the upgrades back at level 1 and the money
		// unchanged.
		Assert.Equal (1, game.day);
		Assert.Equal (500, game.money);
		Assert.Equal (1, shop.speedLevel);

		game.day = 7;
		Play.reachDealer (1);
		// On the same end screen, Escape goes back to the title instead.
		Play.frames (1, KeyCode.Escape);
		Assert.Equal ("Title", Application.loadedLevelName);
	}

	[Fact]
	public void theHudCountsTheNight ()
	{
		Play.night ();
		Assert.Equal ("Night 1\nDrugs Collected: 0\nDrugs in City: 5\n$500", Play.text ("Counter"));
	}

	[Fact]
	public void theArrowPointsAtTheDealerUntilItIsNear ()
	{
		Play.night ();
		Dealer.instance.transform.position = new Vector3 (60, -10, 0);
		Play.frames (1);
		// With the dealer 50 units to the right the arrow sits 3 units from the player in the
		// dealer's direction; with the dealer only 2 away it is parked at (−500, 500), out of
		// view.
		Assert.Equal (new Vector2 (13, -10), (Vector2)Play.find ("Arrow").transform.position);
		Dealer.instance.transform.position = new Vector3 (12, -10, 0);
		Play.frames (1);
		Assert.Equal (new Vector2 (-500, 500), (Vector2)Play.find ("Arrow").transform.position);
	}

	[Fact]
	public void charactersWalkAndStand ()
	{
		Play.night ();
		SpriteRenderer sprite = player.GetComponent<SpriteRenderer> ();
		// Player_2 is the standing frame; walking up shows Player_3 first, points the player at 0
		// degrees, reaches Player_0 after 13 frames, and 30 idle frames bring back Player_2.
		Assert.Equal ("Player_2", sprite.sprite.name);
		Play.frames (1, KeyCode.UpArrow);
		Assert.Equal ("Player_3", sprite.sprite.name);
		Assert.Equal (0, player.transform.eulerAngles.z, 3);
		Play.frames (12, KeyCode.UpArrow);
		Assert.Equal ("Player_0", sprite.sprite.name);
		Play.frames (30);
		Assert.Equal ("Player_2", sprite.sprite.name);
	}

	[Fact]
	public void theMusicLoopsFromTheIntroEnd ()
	{
		StringWriter heard = new StringWriter ();
		TextWriter console = Console.Out;
		// The sound stub writes to the console, so output is captured during loading and
		// Console.Out is restored even if the night fails to start.
		Console.SetOut (heard);
		try {
			Play.night ();
		} finally {
			Console.SetOut (console);
		}
		// Started in the fifth frame, 8 s of intro later
		Assert.Contains ("sound: loop at " + (5 / 60.0 + 8).ToString ("0.00") + " s", heard.ToString ());
	}

	[Fact]
	public void theFpsLabelSettlesOnTheFrameTime ()
	{
		Play.night ();
		Play.frames (120);
		// After 120 frames at the fixed 60 fps step the single label reads 1000/60 ≈ 16.7 ms.
		Assert.Equal ("16.7 ms (60 fps)", GUI.labels.Single ());
	}
}
