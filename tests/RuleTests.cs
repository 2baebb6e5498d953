/*
 * These tests check the MathHelper formulas directly and use a loaded night to check
 * CollisionHelper's offscreen test and UpgradeController's costs; the jobs in JobTests depend on
 * all of these. The assembly attribute below stops all test classes from running in parallel,
 * because every night loaded through Play writes the same static engine state and singletons.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The rules the jobs rest on
public class RuleTests
{
	[Fact]
	public void angleDifferenceTurnsTheShortWay ()
	{
		float deg = Mathf.PI / 180.0f;
		// Below 180: target counterclockwise, across zero, at the opposite side, behind
		Assert.Equal (30 * deg, MathHelper.getAngleDifference (10 * deg, 40 * deg), 4);
		Assert.Equal (-60 * deg, MathHelper.getAngleDifference (10 * deg, 310 * deg), 4);
		// A target exactly opposite gives 0, with no turn either way, from below 180 as well as
		// from above.
		Assert.Equal (0, MathHelper.getAngleDifference (0, Mathf.PI), 4);
		Assert.Equal (-30 * deg, MathHelper.getAngleDifference (40 * deg, 10 * deg), 4);
		// From 180 up: target clockwise, across zero, at the opposite side, ahead
		Assert.Equal (-30 * deg, MathHelper.getAngleDifference (300 * deg, 270 * deg), 4);
		Assert.Equal (80 * deg, MathHelper.getAngleDifference (300 * deg, 20 * deg), 4);
		Assert.Equal (0, MathHelper.getAngleDifference (Mathf.PI * 1.5f, Mathf.PI * 0.5f), 4);
		Assert.Equal (30 * deg, MathHelper.getAngleDifference (200 * deg, 230 * deg), 4);
	}

	[Fact]
	public void vectorHelpersKeepDirectionAndLength ()
	{
		// A zero vector has angle 0, and angles run from 0 to 2π counterclockwise, so (−1, −1)
		// gives 1.25π rather than a negative angle.
		Assert.Equal (0, MathHelper.getVectorAngle (Vector2.zero));
		Assert.Equal (Mathf.PI / 4, MathHelper.getVectorAngle (new Vector2 (1, 1)), 4);
		Assert.Equal (Mathf.PI * 0.75f, MathHelper.getVectorAngle (new Vector2 (-1, 1)), 4);
		Assert.Equal (Mathf.PI * 1.25f, MathHelper.getVectorAngle (new Vector2 (-1, -1)), 4);
		// (−3, 4) has length 5, so resizing it to 10 doubles each component to (−6, 8) and keeps
		// the direction.
		Vector2 resized = MathHelper.resizeVector (new Vector2 (-3, 4), 10);
		Assert.Equal (-6, resized.x, 4);
		Assert.Equal (8, resized.y, 4);
		Assert.Equal (2, MathHelper.getVectorFromAngle (Mathf.PI / 2, 2).y, 4);
		Assert.Equal (new Vector2 (3, -4), MathHelper.get2DDifference (new Vector3 (1, 1, 5), new Vector3 (4, -3, 0)));
		// z is ignored: the difference (3, −4) gives a distance of 5 even though z changes by 5.
		Assert.Equal (5, MathHelper.get2DDistance (new Vector3 (1, 1, 5), new Vector3 (4, -3, 0)));
		// The tolerance is 0.1, so a gap of 0.05 counts as approximately equal and a gap of 0.2
		// does not.
		Assert.True (MathHelper.approximately (1.0f, 1.05f, 0.1f));
		Assert.False (MathHelper.approximately (1.0f, 1.2f, 0.1f));
		Color dark = MathHelper.DarkenColor (new Color (1, 0.5f, 0.2f, 0.8f), 0.5f);
		// Darkening scales r, g and b by the factor and keeps alpha as it is.
		Assert.Equal (new Color (0.5f, 0.25f, 0.1f, 0.8f), dark);
	}

	[Fact]
	public void offscreenUsesTheBoxTheCircleOrTheForcedSize ()
	{
		Play.night ();
		// The camera's orthographic size is 10, so x is on screen to about 17.8 plus the size
		GameObject drug = GameObject.FindGameObjectsWithTag ("Drug") [0];
		drug.transform.position = new Vector3 (18, 0, 0);
		// The drug's own size counts, so at x = 18, just past the view edge, it is still on
		// screen.
		Assert.False (CollisionHelper.isObjectOffscreen (drug.transform, 0));
		drug.transform.position = new Vector3 (0, -10.6f, 0);
		Assert.True (CollisionHelper.isObjectOffscreen (drug.transform, 0));
		// The second argument adds a margin: with margin 1, y = −10.6 counts as on screen again.
		Assert.False (CollisionHelper.isObjectOffscreen (drug.transform, 1));
		Transform block = Play.find ("Block(Clone)").transform;
		block.position = new Vector3 (-29, 0, 0);
		// A block is measured by its own collider, so it stays on screen until about x = −30.
		Assert.False (CollisionHelper.isObjectOffscreen (block, 0));
		block.position = new Vector3 (-30, 0, 0);
		Assert.True (CollisionHelper.isObjectOffscreen (block, 0));
	}

	[Fact]
	public void upgradeCostsGrowWithTheirLevel ()
	{
		Play.night ();
		UpgradeController shop = UpgradeController.instance;
		shop.speedLevel = 3;
		shop.dashLevel = 2;
		shop.drugLevel = 2;
		Assert.Equal (4, shop.getCost (0));
		Assert.Equal (6, shop.getCost (1));
		Assert.Equal (5, shop.getCost (2));
		// Only indices 0 to 2 are upgrades; any other index costs int.MaxValue, so no player can
		// ever afford it.
		Assert.Equal (int.MaxValue, shop.getCost (3));
	}
}
