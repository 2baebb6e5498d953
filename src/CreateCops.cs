using UnityEngine;

public class CreateCops : MonoBehaviour
{
	public static CreateCops instance;
	public int baseCopCount; // How many cops spawn on day one
	public int copCountIncrease; // How many more cops spawn every day

	public int baseDrugCount; // Drug spawn rate on day 1
	public int drugCountIncrease; // Drug spawn increase per day

	public GameObject copObject; // Cop Prefab
	public GameObject drugObject; // Drug Prefab

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		spawn ();
	}

	// Spawns cops 
	public void spawn ()
	{
		//Calculates how many cops and drugs to spawn based on day and the base/increase amounts
		int copCount = baseCopCount + GameController.instance.day * copCountIncrease;
		int drugCount = baseDrugCount + GameController.instance.day * drugCountIncrease;

		GameObject[] cops = GameObject.FindGameObjectsWithTag ("Cop");
		GameObject[] drugs = GameObject.FindGameObjectsWithTag ("Drug");

		//Keeps making/destroying cops as needed
		if (copCount > cops.Length) {
			for (int a = 0; a < copCount - cops.Length; a++) {
				Instantiate (copObject, transform.position, Quaternion.identity);
			}
		} else if (copCount < cops.Length) {
			for (int a = 0; a < cops.Length - copCount; a++) {
				// Destroy is deferred to the end of the frame, so the search below still finds
				// these cops and resets them too.
				Destroy (cops [a].gameObject);
			}
		}

		//Reset all the cops
		foreach (GameObject ga in GameObject.FindGameObjectsWithTag("Cop"))
			ga.GetComponent<CopMovement> ().reset ();
		// One pixel light per cop so each flashlight can be lit.
		QualitySettings.pixelLightCount = copCount; // Sets max number of lights to number of cops

		//Keeps making/destroying drugs as needed
		if (drugCount > drugs.Length) {
			for (int a = 0; a < drugCount - drugs.Length; a++) {
				Instantiate (drugObject, transform.position, Quaternion.identity);
			}
		} else if (drugCount < drugs.Length) {
			for (int a = 0; a < drugs.Length - drugCount; a++) {
				// Destroyed drugs stay findable until the frame ends, so the search below still
				// respawns them.
				Destroy (drugs [a].gameObject);
			}
		}

		//Spawn the drugs
		drugs = GameObject.FindGameObjectsWithTag ("Drug");
		for (int a = 0; a < drugs.Length; a++) {
			drugs [a].GetComponent<Drug> ().spawn ();
		}

		//Store the drug count
		GameController.instance.drugCount = drugCount;
	}
}
