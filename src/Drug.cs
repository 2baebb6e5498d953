using System.Collections.Generic;
using UnityEngine;

public class Drug : MonoBehaviour
{
	public bool dontSpawn; // If true, the drug wont spawn. For trunk items

	// Use this for initialization
	void Start ()
	{
		if (!dontSpawn)
			// Spawn if needed
			spawn ();
	}

	// Spawns drug (moves it to range)
	public void spawn ()
	{
		// Finds a place to hide the drug
		List<CopPoint> sufficientPoints = new List<CopPoint> ();
		List<float> distance = new List<float> ();
		float totalDis = 0.0f;

		GameObject[] points = GameController.instance.getCopPoints ();
		for (int a = 0; a < points.Length; a++) {
			Transform trans = points [a].transform;
			Vector2 dif = trans.transform.position - PlayerMovement.instance.transform.position;
			if (dif.magnitude > 70.0f) {
				sufficientPoints.Add (trans.GetComponent<CopPoint> ());
				// Weight is the point's distance from the player
				distance.Add (dif.magnitude);
				totalDis += distance [distance.Count - 1];
			}
		}
		float randDis = Random.Range (0.0f, totalDis);
		Vector3 targetPos = Vector3.zero;
		int index = 0;
		// With no eligible point, distance[0] throws.
		while (randDis >= 0.0f) {
			randDis -= distance [index];
			if (randDis < 0.0f) {
				targetPos = sufficientPoints [index].transform.position + (Vector3)MathHelper.getVectorFromAngle (Random.Range (0, Mathf.PI * 2.0f), Random.Range (0, sufficientPoints [index].GetComponent<CircleCollider2D> ().radius));
			}
			index++;
		}
		transform.position = new Vector3 (targetPos.x, targetPos.y, transform.position.z);
	}
}
