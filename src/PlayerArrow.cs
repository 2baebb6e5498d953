using UnityEngine;

public class PlayerArrow : MonoBehaviour
{

	public float radius; // Distance from center of camera
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Point towards dealer from player
		GameObject dealer = GameObject.Find ("Dealer");
		// Dealer is found by name every frame.
		setAngle (MathHelper.getVectorAngle (dealer.transform.position - PlayerMovement.instance.transform.position));

		// Move around player
		Vector3 targetPos = PlayerMovement.instance.transform.position + (Vector3)MathHelper.getVectorFromAngle (getAngle (), radius);
		targetPos.z = transform.position.z;
		transform.position = targetPos;

		// Hide if dealer is within orbit already
		if (((Vector2)(transform.position - dealer.transform.position)).magnitude < radius)
			transform.position = new Vector3 (-500.0f, 500.0f, transform.position.z);
	}

	// Get angle in radians (0, 360)
	float getAngle ()
	{
		return transform.eulerAngles.z * Mathf.PI / 180.0f;
	}

	// Set angle of object
	void setAngle (float angle)
	{
		transform.rotation = Quaternion.EulerAngles (0.0f, 0.0f, angle);
	}
}
