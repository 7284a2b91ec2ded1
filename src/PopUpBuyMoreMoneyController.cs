/*
 * Closes the buy-more-money popup by asking the MainMenuController1 on the same object to show the
 * main panel.
 */
using UnityEngine;

public class PopUpBuyMoreMoneyController : MonoBehaviour {
	public GameObject popUpBuyMoreMoney;
	public GameObject buttonClose;
	private MainMenuController1 mainMenuController;

	// Use this for initialization
	void Start () {
		// Expects MainMenuController1 to be on the same GameObject.
		mainMenuController = gameObject.GetComponent<MainMenuController1>();
	}
	
	public void onButtonClosePopUpClicked () {
		mainMenuController.showMainPanel();
	}
}
