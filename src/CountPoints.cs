using UnityEngine;

public class CountPoints : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// UI is scaled so a 450 pixel-high screen is scale 1, e.g. 900 pixels gives scale 2.
		transform.parent.GetComponent<UnityEngine.UI.CanvasScaler> ().scaleFactor = Screen.height / 450.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Updates the text
		GetComponent<UnityEngine.UI.Text> ().text = "Night " + GameController.instance.day.ToString () + "\nDrugs Collected: " + GameController.instance.points.ToString () + "\nDrugs in City: " + GameController.instance.drugCount.ToString () + "\n$" + GameController.instance.money.ToString ();
	}
}
