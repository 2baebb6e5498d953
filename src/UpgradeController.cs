/*
 * Holds the upgrade multipliers, levels and prices, and runs the panel shown between nights.
 * PlayerMovement activates this panel on arrest or on reaching home, and it zeroes the player's
 * desired velocity while the panel is active. The purchase, sale and next-night handlers spend or
 * earn GameController points and money, and they do nothing while the score board is up. From the
 * score board, Space or Escape restores the run's starting values.
 */
using UnityEngine;

public class UpgradeController : MonoBehaviour {
	public static UpgradeController instance;
	//Your end-of-day score board
	public GameObject loseScreen;
	//Bool for if you won or not
	public bool winner;
	//Bonus added to movement speed and acceleration factor
	public float speedMult;
	//Multiplier for dash speed
	public float dashMult;
	//Multiplier per level of drug prep
	public float drugMult;
	//Increases for each mult upgrade
	public float speedUpgrade;
	public float dashUpgrade;
	public float drugUpgrade;
	
	//Units per second, how much faster the cops move per night
	public float copSpeedIncrease;

	//Observation variables
	public int speedLevel;
	public int dashLevel;
	public int drugLevel;
	public int speedBaseCost;
	public int speedCostInc;
	public int dashBaseCost;
	public int dashCostInc;
	public int drugBaseCost;
	public int drugCostInc;
	public int drugSellPrice;
	public int bribePrice;

	private float startSpeed;
	private float startDash;
	private float startDrug;
	// Use this for initialization
	void Awake () {
		instance = this;
		startSpeed = speedMult;
		startDash = dashMult;
		startDrug = drugMult;
		loseScreen.SetActive (false);
		gameObject.SetActive (false);
	}

	void Start () {
		
	}
	void Update () {
		if (loseScreen.active) {
			//Handles the messages on the score board
			loseScreen.transform.FindChild("Bye").GetComponent<UnityEngine.UI.Text>().text = winner ? "CRIME DOES PAY!" : "CRIME DOESN'T PAY!";
			// The score line lists money only on a win and stays empty on a loss.
			loseScreen.transform.FindChild ("Score").GetComponent<UnityEngine.UI.Text>().text = winner ? "Money earned: $" + GameController.instance.money : string.Empty;
			//To start over, press Space or Esc
			if ((Input.GetKey (KeyCode.Space) || Input.GetKey(KeyCode.Escape))) {
				Debug.Log ("CRIME DOESN'T PAY!");
				GameController.instance.day = 1;
				GameController.instance.points = 0;
				GameController.instance.money = 500;
				// This also restores the multipliers and upgrade levels, so the next run starts
				// from the inspector values.
				reset ();
				//Level restart
				if (Input.GetKey (KeyCode.Space)) {
					GameController.instance.resetLevel ();
					loseScreen.SetActive(false);
					gameObject.SetActive (false);
				}
				//Main menu
				else {
					Application.LoadLevel ("Title");
				}
			}
		}
	}
	public void upgrade (int power) {
		if (loseScreen.active) {
			return;
		}
		// The cost is read at the current level before the increment below, so the next getCost
		// call already prices the following level.
		GameController.instance.points -= getCost (power);
		switch (power) {
		case 0:
			speedMult += speedUpgrade;
			speedLevel ++;
			break;
		case 1:
			dashMult += dashUpgrade;
			dashLevel ++;
			break;
		case 2:
			drugMult += drugUpgrade;
			drugLevel++;
			break;
		}
	}
	/// <summary>
	/// Speed and drug levels reset to 1 and dash to 0, so the first purchase of each costs its base
	/// price. For example, at speed level 2 the cost is speedBaseCost + speedCostInc. An unknown
	/// power costs int.MaxValue.
	/// </summary>
	public int getCost (int power) {
		switch (power) {
		case 0:
			return speedBaseCost + (speedCostInc * (speedLevel - 1));
		case 1:
			return dashBaseCost + (dashCostInc * (dashLevel));
		case 2:
			return drugBaseCost + (drugCostInc * (drugLevel - 1));
		}
		return int.MaxValue;
	}
	public int getLevel (int power) {
		switch (power) {
		case 0:
			return speedLevel;
		case 1:
			return dashLevel;
		case 2:
			return drugLevel;
		}
		return 0;
	}
	public void sellDrug () {
		if (loseScreen.active) {
			return;
		}
		GameController.instance.money += drugSellPrice;
		GameController.instance.points --;

		PlayerMovement.instance.source.PlayOneShot(PlayerMovement.instance.sellNoise);
	}
	public void sellAllDrugs () {
		if (loseScreen.active) {
			return;
		}
		// Pays drugSellPrice for every point held and then empties the points; for example, a
		// price of 10 with 3 points adds 30.
		GameController.instance.money += drugSellPrice * GameController.instance.points;
		GameController.instance.points = 0;

		PlayerMovement.instance.source.PlayOneShot(PlayerMovement.instance.sellNoise);
	}
	public void nextNight () {
		if (loseScreen.active) {
			return;
		}
		// The day advances before GameController rebuilds the level, and hiding the panel lets
		// movement resume.
		GameController.instance.day ++;
		GameController.instance.resetLevel ();
		gameObject.SetActive (false);
	}
	public void reset () {
		speedMult = startSpeed;
		dashMult = startDash;
		drugMult = startDrug;
		speedLevel = 1;
		dashLevel = 0;
		drugLevel = 1;
	}
}
