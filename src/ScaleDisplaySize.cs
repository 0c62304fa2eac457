/*
 * On start, checks the main display's aspect ratio; on a 4:3 screen each object in GO is narrowed
 * to 80% width and gets 0.8 through its Alignment component, otherwise its scale is reset to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScaleDisplaySize : MonoBehaviour
{
	public List<GameObject> GO;
    void Start()
    {
		for(int i = 0; i<GO.Count; i++)
		{
			if(ConfigurateWorld() == 4)
			{
				GO[i].transform.localScale = new Vector3(0.8f, 1f, 1f);
				GO[i].GetComponent<Alignment>().SetAlignment(0.8f);
			}
			else
			{
				GO[i].transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
    }
	
	int ConfigurateWorld()
	{
		// Multiplying by 1f forces float division, e.g. 1024x768 gives 1.333, within 0.01 of 4/3,
		// so 4 is returned.
		float ratio = 1f * Display.main.renderingWidth / Display.main.renderingHeight;
		if(Mathf.Abs(ratio - (float)4f/3f) < 0.01f)
		{
			return 4;
		}
		if(Mathf.Abs(ratio - (float)16f/9f) < 0.01f)
		{
			return 9;
		}
		if(Mathf.Abs(ratio - (float)16f/10f) < 0.01f)
		{
			return 10;
		}
	return 0;
	}
}
