using UnityEngine;

/// <summary>
/// Picks a sprite from a named sheet under Resources each frame and faces the character along its
/// velocity.
/// </summary>
public class CharacterAnimation : MonoBehaviour
{
	public string animationName; // Name of animation to play
	public float frameSpeed; // Frame speed

	float frame; // Current frame
	Rigidbody2D rigidThing; // Rigidbody

	// Use this for initialization
	void Start ()
	{
		//Getting variables
		rigidThing = GetComponent<Rigidbody2D> ();
		frame = 0.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Rotate the character
		if (rigidThing.velocity != Vector2.zero)
			transform.rotation = Quaternion.EulerAngles (0.0f, 0.0f, MathHelper.getVectorAngle (rigidThing.velocity) - (Mathf.PI / 2.0f));
		// Runs even when standing still, so the standing frame is shown as soon as velocity hits
		// zero.
		updateFrame ();
		
	}
	
	// Updates the animation frame of the character
	void updateFrame ()
	{
		// Get all the sprites
		Sprite[] frames = Resources.LoadAll<Sprite> ("Animations/" + animationName);
		if (rigidThing.velocity == Vector2.zero) {
			// If the character isnt moving, display the standing frame and reset the frame counter
			frame = 0.0f;
			// Index 2 is the standing frame; the sheet needs at least three sprites.
			GetComponent<SpriteRenderer> ().sprite = frames [2];
		} else {
			// If he is moving, alter the frame based on time		
			frame += Time.deltaTime * frameSpeed * 15.0f;
			// Walking frames start at index 3 and wrap across the whole sheet, e.g. frame 4.2 on a
			// 6-sprite sheet gives (4+3)%6 = sprite 1.
			GetComponent<SpriteRenderer> ().sprite = frames [((int)frame + 3) % frames.Length];
		}

	}
}
