/*
 * Moves the camera over the player after each frame's updates, keeping its own z.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

	// Follow the player
	void LateUpdate ()
	{
		transform.position = new Vector3 (PlayerMovement.instance.transform.position.x, PlayerMovement.instance.transform.position.y, transform.position.z);
	}
	
}
