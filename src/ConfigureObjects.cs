/*
 * Chooses which dotted-line object to show from the display's aspect ratio at Awake and hands it
 * to the GameMenuController on the same object.
 */
using UnityEngine;

public class ConfigureObjects : MonoBehaviour {

	public GameObject lineDots43;
	public GameObject lineDots169;
	public GameObject lineDots1610;

	void Awake ()
	{
		ConfigurateWorld ();
	}

	void ConfigurateWorld()
	{
		// Multiplying by 1f forces float division. For 1920x1080 the ratio is 1.777…, within 0.01
		// of 16/9, so the 16:9 layout is picked.
		float currentRatio = 1f * Display.main.renderingWidth / Display.main.renderingHeight;
		// Ratios matching no check, and 5:3, leave all three objects as they are.
		if (Mathf.Abs (currentRatio - (4/3f)) < 0.01f) 
			ConfiguretionFor4x3 ();
		else if (Mathf.Abs (currentRatio - (16/9f)) < 0.01f) 
			ConfiguretionFor16x9 ();
		else if (Mathf.Abs (currentRatio - 1.6f) < 0.01f) 
			ConfiguretionFor16x10 ();
		else if (Mathf.Abs (currentRatio -(5/3f)) < 0.01f) 
			ConfiguretionFor5x3 ();

	}

	void ConfiguretionFor5x3()
	{

	}

	void ConfiguretionFor4x3()
	{
		lineDots1610.SetActive (false);
		lineDots169.SetActive (false);
		lineDots43.SetActive (true);
		GetComponent<GameMenuController>().lineDots = lineDots43;
	}

	void ConfiguretionFor16x9()
	{
		lineDots1610.SetActive (false);
		lineDots169.SetActive (true);
		lineDots43.SetActive (false);
		GetComponent<GameMenuController>().lineDots = lineDots169;
	}

	void ConfiguretionFor16x10()
	{
		lineDots1610.SetActive (true);
		lineDots169.SetActive (false);
		lineDots43.SetActive (false);
		GetComponent<GameMenuController>().lineDots = lineDots1610;
	}
}
