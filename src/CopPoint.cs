using UnityEngine;

/// <summary>
/// Marker for a patrol or spawn area; its CircleCollider2D radius sets how far around it positions
/// are picked.
/// </summary>
public class CopPoint : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
