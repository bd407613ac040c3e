/*
 * Buttons on the failed screen: Restart loads "Level1" and Home loads "MainMenu", and both reset
 * Time.timeScale to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class GameFailedScript : MonoBehaviour {


    public GameObject VideoButton;
	public Text cashtext;
    
    // Use this for initialization
    void Start () {

    }

    public void RestartClicked()
    {
        Application.LoadLevel("Level1");
        Time.timeScale = 1;
    }
    public void HomeClicked()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
}
