using System.Collections.Generic;
using UnityEngine;

public class Dealer : MonoBehaviour
{
	public static Dealer instance;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		spawn ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	// Spawns the dealer
	public void spawn ()
	{
		// Find all points more than 40 units from the player (random selection point)
		GameObject[] points = GameObject.FindGameObjectsWithTag ("DealerPoint");
		// Points must be tagged DealerPoint and carry a CopPoint and a CircleCollider2D.
		List<CopPoint> sufficientPoints = new List<CopPoint> ();
		List<float> distance = new List<float> ();
		float totalDis = 0.0f;

		for (int a = 0; a < points.Length; a++) {
			Transform trans = points [a].transform;
			Vector2 dif = trans.transform.position - PlayerMovement.instance.transform.position;
			if (dif.magnitude > 40.0f) {
				sufficientPoints.Add (trans.GetComponent<CopPoint> ());
				// Weight is the point's distance from the player
				distance.Add (dif.magnitude);
				totalDis += distance [distance.Count - 1];
			}
		}

		// Pick a random distance
		float randDis = Random.Range (0.0f, totalDis);
		Vector3 targetPos = Vector3.zero;
		int index = 0;

		//Find where that random distance falls
		while (randDis >= 0.0f) {
			randDis -= distance [index];
			if (randDis < 0.0f) {
				targetPos = sufficientPoints [index].transform.position + (Vector3)MathHelper.getVectorFromAngle (Random.Range (0, Mathf.PI * 2.0f), Random.Range (0, sufficientPoints [index].GetComponent<CircleCollider2D> ().radius));
			}
			index++;
		}

		//Move him there
		transform.position = new Vector3 (targetPos.x, targetPos.y, transform.position.z);
	}
}
