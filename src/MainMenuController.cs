/*
 * Loads saved data, then starts background music at half volume on scene start.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {

	private string BackMusic = "GameBackground";
	void Start () {
		
		DataManager.LoadData ();
		AudioController.PlayMusic (BackMusic);
		AudioController.SetMusicVolume (0.5f);
	}
}
