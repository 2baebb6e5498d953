using UnityEngine;

/// <summary>
/// Reads arrows and Shift each frame, steers the Rigidbody2D toward a target velocity, and handles
/// cops, packages and home.
/// </summary>
public class PlayerMovement : MonoBehaviour {
	public static PlayerMovement instance;
	//Value, in units per second, to move in direction of input
	public float movementSpeed;
	//Value, in units per second, by which the velocity may change toward the input
	public float rotateAcc;
	//Value, in units, of how long the cop's flashlight is
	public float copLightRange;
	//Value, in the range (0, 1), of the multiplier per "level" of drug
	public float drugMoveMult;
	//Speed when dashing
	public float drugSpeed; 
	//Prefab spawned when you bribe a cop
	public GameObject bribeObject;
	public GameObject noDealObject;

	public Vector3 startPosition;

	private float particleRate;
	private float startSpeed;

	private ParticleSystem particles;
	private Rigidbody2D rigidThing;
	[HideInInspector]
	public AudioSource source;
	public AudioClip arrestNoise; // When you die
	public AudioClip bribeNoise; // When the cop stops you
	public AudioClip bagNoise; //Pulling out a drug bag
	public AudioClip sellNoise; // Selling
	public AudioClip grabNoise; // Collecting bag
	// Use this for initialization
	void Awake () {
		instance = this;
		source = GetComponent<AudioSource> ();
		particles = transform.GetComponentInChildren<ParticleSystem> ();
		// Caches the inspector rate before zeroing it so startParticles can restore it; a rate
		// above zero marks the dash window.
		particleRate = particles.emissionRate;
		particles.emissionRate = 0;
	}
	void Start () {
		rigidThing = GetComponent<Rigidbody2D> ();

		startPosition = transform.position;

		startSpeed = movementSpeed;

		reset ();
	}
	public void reset () {
		transform.position = startPosition;
		transform.rotation = Quaternion.identity;
		movementSpeed = startSpeed;
	}
	void startParticles () {
		// Cancels any pending stopParticles so a second dash restarts the full 0.5 second window.
		CancelInvoke ();
		particles.emissionRate = particleRate;
		Invoke ("stopParticles", 0.5f);
	}
	void stopParticles () {
		particles.emissionRate = 0;
	}
	
	// Update is called once per frame
	void Update () {
		updateMovement ();
	}
	void updateMovement () {
		if (Input.GetKeyDown (KeyCode.LeftShift) || Input.GetKeyDown (KeyCode.RightShift)) {
			if (GameController.instance.points > 0) {
				source.PlayOneShot (bagNoise);
				GameController.instance.points--;
				// Undoes one pickup's slowdown by dividing by the factor pickups multiply by; with
				// drugMoveMult 0.8 and drugMult 2 that factor is 0.9.
				movementSpeed /= 1- (1-drugMoveMult) / UpgradeController.instance.drugMult;
				GetComponentInChildren<ParticleSystem>().Stop();
				GetComponentInChildren<ParticleSystem>().Play();
				startParticles();
			}
		}
		Vector2 desired = Vector2.zero;
		
		//Get arrow key input
		if (Input.GetKey(KeyCode.LeftArrow)) {
			//Move left
			desired.x = -movementSpeed * 1;
		}
		else if (Input.GetKey(KeyCode.RightArrow)) {
			//Move right
			desired.x = movementSpeed;
		}
		if (Input.GetKey(KeyCode.UpArrow)) {
			//Move up
			desired.y = movementSpeed;
		}
		else if (Input.GetKey(KeyCode.DownArrow)) {
			//Move down
			desired.y = -1 * movementSpeed;
		}
		// While the upgrade screen is open the target is zero, so the player brakes to a stop.
		if (UpgradeController.instance.gameObject.activeInHierarchy) {
			desired = Vector2.zero;
		}
		//Set the velocity to move in the desired direction
		else if (desired != Vector2.zero) {
			// Dash speed only applies inside the particle window and once dashLevel is above 0.
			if (particles.emissionRate > 0 && UpgradeController.instance.dashLevel > 0) {
				desired = MathHelper.resizeVector(desired, drugSpeed * UpgradeController.instance.dashMult);
			}
			else {
				desired = MathHelper.resizeVector(desired, movementSpeed + UpgradeController.instance.speedMult);
			}
		}
		
		//How much the velocity may change this frame
		float frameSpeed = rotateAcc * Time.deltaTime * UpgradeController.instance.speedMult;

		// Snaps when within one frame's change, otherwise steps exactly frameSpeed toward the
		// target, so velocity never overshoots.
		if ((rigidThing.velocity - desired).magnitude <= frameSpeed) {
			rigidThing.velocity = desired;
		}
		else {
			rigidThing.velocity += MathHelper.resizeVector(desired - rigidThing.velocity, frameSpeed);
		}
	}
	void OnCollisionEnter2D (Collision2D other) {
		if (other.gameObject.tag == "Cop") {
			// A bribe costs bribePrice; with less, the score board opens as a loss.
			if (GameController.instance.money < UpgradeController.instance.bribePrice) {
				UpgradeController.instance.gameObject.SetActive(true);
				UpgradeController.instance.loseScreen.SetActive(true);
				UpgradeController.instance.winner = false;
				source.PlayOneShot(arrestNoise);
				rigidThing.velocity = Vector2.zero;
			}
			else {
				Instantiate(bribeObject, transform.position - new Vector3(0, -0.1f, 0), Quaternion.identity);
				GameController.instance.money -= UpgradeController.instance.bribePrice;
				Destroy (other.gameObject);
				source.PlayOneShot(bribeNoise);
			}
		}
	}
	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "Drug") {
			GameController.instance.points++;
			movementSpeed *= 1 - ((1-drugMoveMult) / UpgradeController.instance.drugMult);
			Destroy (other.gameObject);
			GameController.instance.drugCount--;
			source.PlayOneShot(grabNoise);
		}
		else if (other.gameObject.tag == "Home") {
			// Home opens the upgrade screen only while carrying a package; otherwise a popup
			// appears 2 units above it.
			if (GameController.instance.points > 0) {
				// Reaching home with packages on night 7 wins the run.
				if (GameController.instance.day == 7) {
					UpgradeController.instance.gameObject.SetActive(true);
					UpgradeController.instance.loseScreen.SetActive(true);
					UpgradeController.instance.winner = true;
					rigidThing.velocity = Vector2.zero;
				}
				else {
					UpgradeController.instance.gameObject.SetActive(true);
					rigidThing.velocity = Vector2.zero;
				}
			}
			else {
				Instantiate(noDealObject, other.transform.position + new Vector3(0,2,-0.1f), Quaternion.identity);
			}
		}
	}
	void setAngle (float angle) {
		transform.rotation = Quaternion.EulerAngles(0, 0, angle - Mathf.PI/2);
	}
	float getAngle () {
		return transform.eulerAngles.z * Mathf.PI / 180 + Mathf.PI/2;
	}
}
