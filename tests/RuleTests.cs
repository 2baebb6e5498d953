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
		Assert.Equal (0, MathHelper.getAngleDifference (0, Mathf.PI), 4);
		Assert.Equal (-30 * deg, MathHelper.getAngleDifference (40 * deg, 10 * deg), 4);
		// From 180 up: target clockwise, across zero, at the opposite side, ahead
		Assert.Equal (-30 * deg, MathHelper.getAngleDifference (300 * deg, 270 * deg), 4);
		Assert.Equal (80 * deg, MathHelper.getAngleDifference (300 * deg, 20 * deg), 4);
		Assert.Equal (0, MathHelper.getAngleDifference (Mathf.PI * 1.5f, Mathf.PI * 0.5f), 4);
		Assert.Equal (30 * deg, MathHelper.getAngleDifference (200 * deg, 230 * deg), 4);
	}
}
