/*
 * Every frame, rebuilds an upgrade button's label from the UpgradeController level and cost for
 * the slot chosen by power (0 speed, 1 dash, 2 drug). The button is enabled only when
 * GameController points cover that cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeText : MonoBehaviour {
	public int power;
	public string preface;
	public string zeroText;
	//To make the texts on the upgrades something nice.
	void Update () {
		Cursor.visible = true;
		if (UpgradeController.instance.getLevel (power) == 0) {
			transform.GetComponentInChildren<Text>().text = zeroText;
		}
		else {
			transform.GetComponentInChildren<Text>().text = preface;
		}
		transform.GetComponentInChildren<Text>().text += "\n\nLv" + UpgradeController.instance.getLevel (power) + " --> Lv" + (UpgradeController.instance.getLevel(power)+1);
		// A cost of exactly 1 takes the singular "Drug", and any other cost takes "Drugs".
		if (UpgradeController.instance.getCost(power) == 1) {
			transform.GetComponentInChildren<Text>().text += "\n" + UpgradeController.instance.getCost (power) + " Drug";
		}
		else {
			transform.GetComponentInChildren<Text>().text += "\n" + UpgradeController.instance.getCost (power) + " Drugs";
		}
		GetComponent<Button>().interactable = GameController.instance.points >= UpgradeController.instance.getCost(power);
	}
}
