using UnityEngine;

public class CreateObjectGrid : MonoBehaviour
{
	public int xSize, ySize; // Number of items to spawn
	public GameObject objectToCreate; // What item to spawn
	public float separation; // How far apart to spawn them

	// Use this for initialization
	void Start ()
	{
		// Spawn all children
		for (int a = 0; a < xSize; a++) {
			for (int b = 0; b < ySize; b++) {
				// Rows go downward along -y from this object's position, at its z
				Instantiate (objectToCreate, transform.position + new Vector3 (a * separation, b * -1 * separation, 0), Quaternion.identity);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
