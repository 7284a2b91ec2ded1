/*
 * Keeps the screen awake, then after one second grants starting balances once and loads the
 * "Loading" scene with "MainMenu" saved under TO_LOAD.
 */
using UnityEngine;

public class SplashController : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Invoke("loadGame", 1.0f);
    }

    void initGas(){
        // An unset key reads as 0, so credits are given only on the first run.
        if (PlayerPrefs.GetInt("GAS_INITIATED") == 0){
            Unibiller.CreditBalance("F.S. Points", 500);
            Unibiller.CreditBalance("Gas", 10);

            PlayerPrefs.SetInt("GAS_INITIATED", 1);
        }
    }

    void loadGame(){
        initGas();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        PlayerPrefs.SetString("TO_LOAD", "MainMenu");
        PlayerPrefs.Save();
        Application.LoadLevel("Loading");
    }
}
