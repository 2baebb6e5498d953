using UnityEngine;
using UnityEngine.UI;

public class SellText : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Selling is only offered while holding at least one package.
		GetComponent<Button>().interactable = GameController.instance.points > 0;
	}
}
