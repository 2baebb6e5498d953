using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Patrols between CopPoints and switches between Walking, Turning, Chasing and Alert based on how
/// long the player stays in its vision cone.
/// </summary>
public class CopMovement : MonoBehaviour
{
	public CopPoint goalPoint; // Goal point currently going to
	public Vector3 goal; // The position of our goal
	public float speed; // Move speed
	public float visionRange; // How far can this cop see?
	public float visionAngle; // Cone a cop can see
	public float idleTurnSpeed; // How fast a cop turns while looking around
	public float appearCooldown; // How long a player must be visible to a cop for them to notice him
	public float disappearCooldown; // How long a cop has to not see a player for him to notice he lost him
	public float alertCooldown; // How long, after losing the player, a cop stays alert (turning towards last seen spot)

	public float chaseSpeed; // Max Speed cops can reach whilst chasing
	public float chaseAcc; // How fast cops gain speed whilst chasing
	public float chaseTurnSpeed; // How fast cops turn whilst chasing
	public float chaseStartSpeed; // Starting speed

	// Possible statues of cops
	public enum Status
	{
		Walking, // Moving to a location
		Turning, // Turning towards the location
		Chasing, // Chasing a player
		Alert} // Alert of player

	;
	
	public Status status; // Cops current status

	float visionCooldown; // How long a player has been seen
	float stopCooldown; // How long since the cop switched to turning (So he doesnt do all the switching animations at once)
	Rigidbody2D rigidThing; // The cops rigidbody
	Light flashlight; // Cops Flashlight
	float currentSpeed; // The cops current speed
	/// <summary>
	/// Stores the starting alertCooldown, because alertCooldown itself is counted down and must be
	/// restored after each alert.
	/// </summary>
	float alertTime; // Full length of the alert cooldown

	// Use this for initialization
	void Start ()
	{
		currentSpeed = chaseStartSpeed;
		alertTime = alertCooldown;
		// Only cops that exist when this Start runs are ignored; cops spawned later ignore this
		// one from their own Start.
		CollisionHelper.ignoreCollisionWithTag (gameObject, "Cop", true); // Allow cops to overlap with each other while walking
		rigidThing = GetComponent<Rigidbody2D> (); // Get vars
		// reset needs rigidThing only indirectly, but must run before updateFlashlight so the cop
		// is already at its spawn point.
		reset ();
		flashlight = transform.FindChild ("Flashlight").GetComponent<Light> (); // Get flashlight
		updateFlashlight (); 
		// Set after reset, which zeroes it, so a player in view at spawn is not noticed instantly.
		visionCooldown = appearCooldown; // Make him do appear animation

		// CreateCops.spawn overwrites this count, so the increment only matters for cops created
		// outside spawn.
		QualitySettings.pixelLightCount++; // Add one light to the number of lights
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Vision grows with each day
		visionRange = 15.0f * Mathf.Pow (getSpeedMult (), 0.15f);

		updateFlashlight (); // Update flashlight
		// Walking speed grows with the night more slowly than chase speed, using the 0.6 power of
		// the multiplier.
		float moveAmount = speed * Time.deltaTime * Mathf.Pow (getSpeedMult (), 0.6f); // How much we move per frame
		switch (status) {
		case Status.Walking:
			// Snapping when within one frame's step avoids overshooting and jittering around the
			// goal.
			if (MathHelper.get2DDifference (transform.position, goal).magnitude <= moveAmount) {
				//Go to next point if close
				transform.position = new Vector3 (goal.x, goal.y, transform.position.z);
				// goalPoint is set, so this picks a visible neighbouring point and the cop then
				// turns to face it before walking.
				findNewPoint ();
				status = Status.Turning;
				rigidThing.velocity = Vector2.zero;
			} else {
				//Else keep moving
				rigidThing.velocity = MathHelper.resizeVector (goal - transform.position, moveAmount / Time.deltaTime);
			}

			checkForPlayerAppear (); // Check if he sees the player
			break;
		// The cop only turns while the player is out of sight, so a spotted player freezes it in
		// place while it notices.
		case Status.Turning:
			// Look around
			if (!seesPlayer ()) {
				updateTurning (); // Turn
			}
			checkForPlayerAppear (); // Check if he sees the player
			break;
		case Status.Chasing: // ARG
			updateChaseMovement ();
			checkForPlayerDisappear ();
			break;
		case Status.Alert: // PHEW
			checkForPlayerAppear ();
			alertCooldown -= Time.deltaTime; // Count down time till alert is off and cop goes back to normal
			// The cop drops back to Turning and not Walking, so it first faces its goal again.
			if (alertCooldown <= 0.0f) { 
				Debug.Log ("AND NOW I MUST RETURN TO MY ROUTE AS A FAITHFUL COP");
				status = Status.Turning; // Go back to turning
				visionCooldown = appearCooldown; // Set time till player appears, so cop can recognize
			}
			break;
		}

		// While upgrading, dont do any movement
		if (UpgradeController.instance.gameObject.activeInHierarchy) {
			rigidThing.velocity = Vector2.zero;
		}

	}

	// Resets cop for a new game
	public void reset ()
	{
		goalPoint = null;
		visionCooldown = 0.0f;
		// Find new place to spawn
		findNewPoint ();
		// Move cop there
		transform.position = new Vector3 (goal.x, goal.y, transform.position.z);
		// Random turn
		setAngle (Random.Range (0.0f, Mathf.PI * 2.0f));

	}

	// Handle cop chasing movement
	void updateChaseMovement ()
	{

		// Face player
		float desiredAngle = MathHelper.getVectorAngle (PlayerMovement.instance.transform.position - transform.position);
		// A negative difference means turning by a positive angle reaches the target, matching the
		// branches below.
		float angleDif = MathHelper.getAngleDifference (desiredAngle, getAngle ());

		// Turn towards player
		float turnSpeed = chaseTurnSpeed * Time.deltaTime * Mathf.Pow (getSpeedMult (), 0.6f); // Buffer to ensure we dont move farther from where we want
		// Snaps when the remaining angle is within one step, so the cop does not swing back and
		// forth across the target.
		if (Mathf.Abs (angleDif) <= turnSpeed) {
			setAngle (desiredAngle);
		} else if (angleDif < 0.0f) {
			setAngle (getAngle () + turnSpeed);
		} else {
			setAngle (getAngle () - turnSpeed);
		}
		// Gain speed (and limit)
		currentSpeed += chaseAcc * Time.deltaTime * getSpeedMult ();
		// Speed cap rises with the night the same way as the multiplier, e.g. chaseSpeed 5 becomes
		// 7.5 at multiplier 1.5.
		if (currentSpeed > chaseSpeed * getSpeedMult ())
			currentSpeed = chaseSpeed * getSpeedMult ();
		// Set velosity
		rigidThing.velocity = MathHelper.getVectorFromAngle (getAngle (), currentSpeed);


	}

	// Get conversion from day to normal speed
	public float getSpeedMult ()
	{
		return (chaseSpeed + (GameController.instance.day - 1) * UpgradeController.instance.copSpeedIncrease) / chaseSpeed;
	}

	// Check if cop sees player
	void checkForPlayerAppear ()
	{
		if (seesPlayer ()) {
			// If player was seen...
			rigidThing.velocity = Vector2.zero; // Stop
			// Decrease countdown time until player is recognized
			visionCooldown -= Time.deltaTime * (Mathf.Lerp (10.0f, 1.0f, ((Vector2)(transform.position - PlayerMovement.instance.transform.position)).magnitude / visionRange) * Mathf.Pow (getSpeedMult (), 0.5f));
			// While Alert, any sighting restarts the chase immediately without waiting out the
			// countdown.
			if (visionCooldown < 0.0f || status == Status.Alert) {
				// If a cop sees the player for long enough, start chasing
				visionCooldown = disappearCooldown; // Set cooldown for losing player (give player a chance to get away)
				status = Status.Chasing;
			}
		} else {
			// Losing sight even for one frame restarts the full noticing countdown.
			visionCooldown = appearCooldown;
		}
	}

	// Check if player has gone away
	void checkForPlayerDisappear ()
	{
		if (!seesPlayer ()) {
			visionCooldown -= Time.deltaTime;
			if (visionCooldown < 0.0f) {
				// If player has been gone long enought, go to alert mode
				currentSpeed = chaseStartSpeed;
				// goalPoint is still set, so this picks a nearby visible point for the search, not
				// the player's actual position.
				findNewPoint (); // Go where player was
				status = Status.Alert;
				alertCooldown = alertTime; // Restart alert cooldown
				visionCooldown = appearCooldown; // Reset player checker cooldown
				rigidThing.velocity = Vector2.zero;
			}
		} else {
			// Any sighting during a chase restarts the full countdown for losing the player.
			visionCooldown = disappearCooldown;
		}
	}

	// Handle cop looking around
	void updateTurning ()
	{
		// Handles turning towards goal point
		float desiredAngle = MathHelper.getVectorAngle (goal - transform.position);
		float angleDif = MathHelper.getAngleDifference (desiredAngle, getAngle ());
		float turnSpeed = idleTurnSpeed * Time.deltaTime; // Buffer to ensure we dont move farther from where we want
		if (Mathf.Abs (angleDif) <= turnSpeed) {
			setAngle (desiredAngle);
			// Reaching the facing angle only starts walking from Turning; in Alert the cop keeps
			// facing the spot.
			if (status == Status.Turning) {
				status = Status.Walking;
			}
		} else if (angleDif < 0.0f) {
			setAngle (getAngle () + turnSpeed);
		} else {
			setAngle (getAngle () - turnSpeed);
		}
	}

	// Find a new place to go
	void findNewPoint ()
	{ 
		// Finds a new point to go to
		List<CopPoint> nearPoints = new List<CopPoint> ();
		GameObject[] points = GameController.instance.getCopPoints ();

		if (goalPoint != null) {
			// Find list of all nerby points in case he gets stuck
			for (int a = 0; a < points.Length; a++) {
				Transform trans = points [a].transform;

				// Only points with a clear straight line from the cop, other than the current
				// goal, are eligible; layer mask -5 leaves out layer 2 (Ignore Raycast).
				if (!Physics2D.Raycast (transform.position, MathHelper.resizeVector (trans.transform.position - transform.position, 1.0f), ((Vector2)(trans.transform.position - transform.position)).magnitude, -5) && 
				    trans.GetComponent<CopPoint> () != goalPoint) {
					nearPoints.Add (trans.GetComponent<CopPoint> ());
				}
			}
			
			// If no other point is visible, goalPoint stays the same and a new spot inside it is
			// picked.
			if (nearPoints.Count > 0) {
				goalPoint = nearPoints [Random.Range (0, nearPoints.Count)]; // Make a new random point from the ones that are close
			}
		} else {
			// Find a point thats not too close to the player
			Vector2 playerDif;
			// Repeats until a point lies at least copLightRange from the player; if no point
			// qualifies, this loop never ends.
			do {
				goalPoint = points [Random.Range (0, points.Length)].GetComponent<CopPoint> ();
				playerDif = goalPoint.transform.position - PlayerMovement.instance.transform.position;
			} while(playerDif.magnitude < PlayerMovement.instance.copLightRange);

		}

		//Turn to position
		goal = goalPoint.transform.position + (Vector3)MathHelper.getVectorFromAngle (Random.Range (0, Mathf.PI * 2.0f), Random.Range (0, goalPoint.GetComponent<CircleCollider2D> ().radius));

	}

	// Returns if a player is in sight of a cop
	bool seesPlayer ()
	{
		// Draws vision cone
		Debug.DrawLine (flashlight.transform.position, flashlight.transform.position + (Vector3)MathHelper.getVectorFromAngle (getAngle () - visionAngle, visionRange));
		// The cone spans visionAngle radians on each side of the facing direction.
		Debug.DrawLine (flashlight.transform.position, flashlight.transform.position + (Vector3)MathHelper.getVectorFromAngle (getAngle () + visionAngle, visionRange));
		// Return true if player is inside cone and in range
		if (Mathf.Abs (MathHelper.getAngleDifference (MathHelper.getVectorAngle (PlayerMovement.instance.transform.position - flashlight.transform.position), getAngle ())) < visionAngle &&
		    ((Vector2)(PlayerMovement.instance.transform.position - flashlight.transform.position)).magnitude <= visionRange) {
			// Return false if player is behind a wall
			return !Physics2D.Raycast (flashlight.transform.position, MathHelper.resizeVector (PlayerMovement.instance.transform.position - flashlight.transform.position, 1.0f), ((Vector2)(PlayerMovement.instance.transform.position - flashlight.transform.position)).magnitude, -5, -10.0f);
		} else
			return false;
	}

	// Updates flashlight (its angle and position)
	void updateFlashlight ()
	{
		if (flashlight == null)
			flashlight = transform.FindChild ("Flashlight").GetComponent<Light> (); 
		// Spot angle is the full cone width in degrees, e.g. visionAngle 0.5 rad gives about 57.3
		// degrees.
		flashlight.spotAngle = visionAngle * 2.0f * 180.0f / Mathf.PI;
		flashlight.range = visionRange * 1.75f;
		// Only cops within copLightRange of the player light their flashlight, to stay within the
		// pixel light count.
		flashlight.enabled = ((Vector2)transform.position - (Vector2)PlayerMovement.instance.transform.position).magnitude <= PlayerMovement.instance.copLightRange;
	}

	// Sets the angle from 0-360 degree in radians
	void setAngle (float angle)
	{
		// Subtract 90 degrees so an angle of 0 is pointing right
		transform.rotation = Quaternion.EulerAngles (0.0f, 0.0f, angle - (Mathf.PI / 2.0f));
	}

	// Returns the angle from 0-360 in radians
	float getAngle ()
	{
		// Add 90 Degrees so an angle of 0 is pointing right
		return transform.eulerAngles.z * Mathf.PI / 180.0f + (Mathf.PI / 2.0f);
	}


}
