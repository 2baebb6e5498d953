using UnityEngine;

public class CollisionHelper 
{
	// Makes an object ignore every other object that has the specified tag
	public static void ignoreCollisionWithTag(GameObject object1, string tag, bool ignore)
	{
		//Get objects
		Collider2D[] colliders = object1.GetComponents<Collider2D>();
		// Tag lookup runs per call, so objects tagged later are not ignored until this is called
		// again.
		GameObject[] otherObjects = GameObject.FindGameObjectsWithTag(tag);

		//Loop through objects and ignore collision
		foreach (GameObject ga in otherObjects)
		{
			for (int a = 0; a < colliders.Length; a++)
			{
				// Only the first Collider2D on each tagged object is paired with every collider on
				// object1.
				Physics2D.IgnoreCollision(colliders[a], ga.GetComponent<Collider2D>(), ignore);
			}
		}
	}

	// Checks if an object is far off the screen
	public static bool isObjectOffscreen(Transform trans, float forceSize)
	{
		float objSize = 0.0f; // The objects radius
		if (forceSize > 0.0f)
		{
			objSize = forceSize;
		}
		else if (trans.GetComponent<BoxCollider2D>() != null)
		{
			// If the object has a box collider, use the largest side as the size
			objSize = trans.GetComponent<BoxCollider2D>().size.x;
			if (trans.GetComponent<BoxCollider2D>().size.y > trans.GetComponent<BoxCollider2D>().size.x)
			{
				objSize = trans.GetComponent<BoxCollider2D>().size.y;
			}
			// Only x scale is used, so non-uniform scale gives a size that matches the x axis
			// alone.
			objSize *= trans.lossyScale.x;  // Alter for scale
		}
		else if (trans.GetComponent<CircleCollider2D>() != null)
		{
			//If the object has a circle Collider, use the circle collider’s radius as the size
			objSize = trans.GetComponent<CircleCollider2D>().radius;
			objSize *= trans.lossyScale.x; // Alter for scale

		}
		// Bounds assume a 16:9 view centred on the world origin, not on the camera's position,
		// e.g. orthographicSize 5 gives x limits of about ±8.89 plus the size.
		return (trans.position.x > Camera.main.orthographicSize * (16.0f / 9.0f) + objSize || // If any of these are true, it means the object is offscreen
		        trans.position.x < Camera.main.orthographicSize * (16.0f / -9.0f) - objSize ||
		        trans.position.y > Camera.main.orthographicSize + objSize ||
		        trans.position.y < Camera.main.orthographicSize * (-1.0f) - objSize);


	}
}
