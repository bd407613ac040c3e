/*
 * Buttons on the level-complete screen reset Time.timeScale to 1 before leaving. Next advances
 * "C_Level" and reloads this scene, or the main menu after level 10.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour {

	public void NextClicked()
	{
		Time.timeScale = 1;
		var clevel = PlayerPrefs.GetInt ("C_Level");
		clevel++;
		PlayerPrefs.SetInt ("C_Level", clevel);

		Application.LoadLevel(Application.loadedLevel) ;
		if(clevel > 10)
		{
			Application.LoadLevel("MainMenu");
		}
	}
	public void RestartClicked()
	{
		Application.LoadLevel(Application.loadedLevel);
		Time.timeScale = 1;

	}

	public void HomeClicked()
	{
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}
}
