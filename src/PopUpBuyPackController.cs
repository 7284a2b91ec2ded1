/*
 * Shows a purchase popup for the pack that holds a locked mission plane, then closes it.
 * onLockedLevelClicked fills the labels from MainMenuController1 on this GameObject, activates the
 * matching pack object and switches rendering from the "Aircraft Camera" to popupCamera.
 * onButtonClosePopUpClicked reverses this. aircraftCamera is only looked up on open, so close must
 * follow an open. lastPack remembers the shown pack so the next open can hide it.
 */
using UnityEngine;
using System.Collections;

public class PopUpBuyPackController : MonoBehaviour {

    public Camera popupCamera;
    public GameObject popUpBuyAircraft;
    public UILabel labelAircraftName;
    public UILabel labelPackName;
    public UILabel labelListOfAircraft;
    public UILabel labelAircraftPrice;
    public UILabel labelPackPrice;

    public GameObject packSmall;
    public GameObject packComercial;
    public GameObject packCargo;
    public GameObject packJet;

    GameObject aircraftCamera;

    MainMenuController1 mainMenuController;

    GameObject lastPack;
    // Use this for initialization
    void Start () {
        mainMenuController = gameObject.GetComponent<MainMenuController1>();
        
    }

    public void onButtonClosePopUpClicked() {
        mainMenuController.restoreLastHangarAircraft();
        aircraftCamera.GetComponent<Camera>().enabled = true;
        popupCamera.gameObject.SetActive(false);
        mainMenuController.showMainPanel();
    }

    /// <summary>
    /// When the biller is ready, every item whose name contains pack (ignoring case) writes its
    /// price, so the last match wins and no match leaves the earlier text.
    /// </summary>
    public void updatePackPrice(string pack) {
        if (UnibillController.isBillerReady)
        {
            for (int i = 0; i < Unibiller.AllPurchasableItems.Length; i++)
            {
                if (Unibiller.AllPurchasableItems[i].name.ToLower().Contains(pack.ToLower()))
                {
                    labelPackPrice.text = Unibiller.AllPurchasableItems[i].localizedPriceString;
                }
            }
        }
        else {
            labelPackPrice.text = "Buy Pack";
        }
    }

    public void onLockedLevelClicked(MissionPlane missionPlane) {

        MainMenuController1.sharedInstace().updatePrice(labelAircraftPrice);

        // Group "Jet" is shown as "Army", so the Jet branch searches prices for "army", not "jet".
        string groupName = missionPlane.group == "Jet" ? "Army":missionPlane.group;
        labelPackName.text = "Full "+groupName+" Aircraft pack";

        ArrayList packList = mainMenuController.getPackAircraftList(missionPlane.group);
        labelListOfAircraft.text = mainMenuController.packAircraftListToString(packList);
        // This formatted price is overwritten by updatePackPrice whenever the group is one of the
        // four below.
        labelPackPrice.text =
            MainMenuController1.formatPrice(mainMenuController.getPackPrice(packList));
        if(lastPack!=null)
            lastPack.SetActive(false);
        if (missionPlane.group == "Small"){
            packSmall.SetActive(true);
            lastPack = packSmall;
            updatePackPrice(groupName);
        }else if (missionPlane.group == "Comercial"){
            packComercial.SetActive(true);
            lastPack = packComercial;
            updatePackPrice(groupName);
        }else if (missionPlane.group == "Cargo"){
            packCargo.SetActive(true);
            lastPack = packCargo;
            updatePackPrice(groupName);
        }else if (missionPlane.group == "Jet"){
            packJet.SetActive(true);
            lastPack = packJet;
            updatePackPrice(groupName);
        }


        popupCamera.gameObject.SetActive(true);

        aircraftCamera = GameObject.Find("Aircraft Camera");
        aircraftCamera.GetComponent<Camera>().enabled = false;
        // Zero offset and identity rotation under the aircraft camera make the popup camera see
        // exactly its view.
        popupCamera.transform.parent = aircraftCamera.transform;
        popupCamera.transform.localPosition = Vector3.zero;
        popupCamera.transform.localRotation = Quaternion.identity;
    }



}
