using UnityEngine;

public class GameController : MonoBehaviour
{

	public static GameController instance; // Singleton pattern
	
	/// <summary>
	/// Cached per scene; cleared in OnLevelWasLoaded.
	/// </summary>
	GameObject[] copPoints; // Stores all cop points to save time finding them. Its never changed anyway
	bool startGame; // After player selects to start game after looking at the menus, tell it is time

	//Counters
	public int day; // Day
	public int points; // Points of drugs acquired. Used to increase day
	public int money; // Money of how much drugs sold. Used to buy stuff
	public int drugCount; // How many drugs are around waiting to be spawned, or collected

	void Awake ()
	{
		// Make singleton
		if (instance != null) {
			// Survives scene loads, so a copy made on reloading a scene destroys itself and keeps
			// the first instance.
			Destroy (gameObject);
			return;
		}
		startGame = false;
		Cursor.visible = false;
		DontDestroyOnLoad (transform.gameObject);
		instance = this;
	}

	// Reset when player collect drug
	public void resetLevel ()
	{
		PlayerMovement.instance.reset ();
		CreateCops.instance.spawn ();
		Dealer.instance.spawn ();
	}

	// Handles menus and level loading
	void Update ()
	{
		// All this handles what menus to show and what to do to make it 
		if (Application.loadedLevelName == "test") {
			Cursor.visible = UpgradeController.instance.gameObject.activeInHierarchy;
	
		} else {
			// Loading waits one frame after Space so the LOADING text can show before the blocking
			// load.
			if (startGame) {
				Application.LoadLevel ("test");
				startGame = false;
			} else {
				if (Input.GetKeyDown (KeyCode.Space)) {
					if (Application.loadedLevelName == "Title") {
						Application.LoadLevel ("Help");
					} else if (Application.loadedLevelName == "Help") { 
						GameObject.Find ("Loading").GetComponent<TextMesh> ().text = "LOADING";
						startGame = true;

					}
					Cursor.visible = false;
				} else {
					Cursor.visible = false;
				}

			}
		}
	}

	// Gets list of cop points
	public GameObject[] getCopPoints ()
	{
		// Finds all cop points if they have not been found already
		if (copPoints == null)
			copPoints = GameObject.FindGameObjectsWithTag ("Point");
		// Stays cached while in the test scene and is cleared on any other scene.
		return copPoints;
	}

	// Resets cop points when a level is loaded
	void OnLevelWasLoaded (int level)
	{
		if (Application.loadedLevelName != "test")
			copPoints = null;
	}
}
