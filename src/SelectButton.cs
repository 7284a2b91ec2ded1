/*
 * Shows or hides selectionIndicator to mark the button as selected.
 */
using UnityEngine;

public class SelectButton : MonoBehaviour {

    public GameObject selectionIndicator;

    public void selected() {
        selectionIndicator.SetActive(true);
    }

    public void deselected() {
        selectionIndicator.SetActive(false);
    }
}
