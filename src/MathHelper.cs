using UnityEngine;

public class MathHelper
{

	// Gets a vectors angle from (0,0)
	public static float getVectorAngle (Vector2 vector)
	{
		// Zero vector gives angle 0 instead of an undefined value.
		if (vector == Vector2.zero)
						return 0.0f;
		if (vector.x >= 0.0f)
			return Mathf.Atan (vector.y / vector.x);
		else
			return Mathf.Atan (vector.y / vector.x) + Mathf.PI;
	}

	// Gets a vector from an angle and a magnitude
	public static Vector2 getVectorFromAngle (float angle, float magnitude)
	{
		return new Vector2 (Mathf.Cos (angle) * magnitude, Mathf.Sin (angle) * magnitude);
	}

	// Keeps the same direction as a vector, but adjusts the length
	public static Vector2 resizeVector (Vector2 vector, float magnitude)
	{
		float angle = getVectorAngle (vector);
		return new Vector2 (Mathf.Cos (angle) * magnitude, Mathf.Sin (angle) * magnitude);
	}

	// Gets how far to we have to turn from angle to arrive at target (Like another vector angle)
	public static float getAngleDifference (float angle, float target)
	{
		angle *= 180.0f / Mathf.PI; // Convert to degrees
		target *= 180.0f / Mathf.PI; // Convert to degrees
		float retVal = 0.0f;
		int dir = 0;
		// Basically, we want to know how many degrees we need to turn in order to arrive at our target
		if (angle < 180.0f) {
			if (angle < target) {
				if (target - 180.0f == angle) {
					retVal = 180.0f;
					dir = 0;
				} else if (target - 180.0f < angle) {
					retVal = target - angle;
					dir = 1;		
				} else {
					retVal = angle + (360.0f - target);
					dir = -1;
				}
			} else {
				retVal = angle - target;
				dir = -1;
			}
		} else {
			if (target < angle) {
				if (angle - 180.0f == target) {
					retVal = 180.0f;
					dir = 0;
				} else if (angle - 180.0f < target) {
					retVal = angle - target;
					dir = -1;
				} else {
					retVal = target + (360.0f - angle);
					dir = 1;
				}
			} else {
				retVal = target - angle;
				dir = 1;
			}
		}
		// Sign follows dir, so the result is positive when target lies counterclockwise of angle.
		return retVal * dir * Mathf.PI / 180.0f; // Convert back to radians
	}

	// Returns difference between vectors
	public static Vector2 get2DDifference (Vector3 position, Vector3 target)
	{
		return target - position;
	}

	// Returns if two numbers are close (buffer)
	public static bool approximately (float value1, float value2, float buffer)
	{
		return Mathf.Abs (value2 - value1) < buffer;
	}

	// Returns the distance between two positions in the x,y
	public static float get2DDistance (Vector3 position1, Vector3 position2)
	{
		return (new Vector2 (position1.x, position1.y) - new Vector2 (position2.x, position2.y)).magnitude;
	}

	// Returns a color as a certain lighness, a darkness (0, black to 1.0f, normal color)
	public static Color DarkenColor (Color color, float lightness)
	{
		color.r = color.r * lightness;
		color.g = color.g * lightness;
		color.b = color.b * lightness;
		return color;
	}
}
