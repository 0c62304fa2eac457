/*
 * Reveals groups of dot objects cumulatively according to the saved level number, once when the
 * component starts. Level N from 2 to 8 switches on the first N−1 lists, so each higher level
 * shows everything the lower one did plus one more list. Objects are only ever activated here;
 * nothing is hidden, so any dot already visible in the scene stays visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListDots : MonoBehaviour {
	/// <summary>
	/// Seven inspector-filled lists; list k is shown for every level from k+1 upward. Each list the
	/// current level reaches must be assigned, since its Count is read during Start.
	/// </summary>
	public List<GameObject> DotsList1;
	public List<GameObject> DotsList2;
	public List<GameObject> DotsList3;
	public List<GameObject> DotsList4;
	public List<GameObject> DotsList5;
	public List<GameObject> DotsList6;
	public List<GameObject> DotsList7;

	/// <summary>
	/// Runs once, so a level change after the scene starts does not update the dots.
	/// </summary>
	void Start(){
		SerDotsVisible ();
	}

	private void SerDotsVisible(){
		// DataManager.Level is read as-is; values below 2 or above 8 match no case and leave every
		// dot untouched. Example: Level 4 reaches case 4 and activates DotsList1, DotsList2 and
		// DotsList3.
		switch (DataManager.Level) {
		case 2:
			for (int i = 0; i < DotsList1.Count; i++) {
				DotsList1[i].SetActive(true);
			}
			break;
		case 3:
			for (int i = 0; i < DotsList1.Count; i++) {
				DotsList1[i].SetActive(true);
			}
			for (int i = 0; i < DotsList2.Count; i++) {
				DotsList2[i].SetActive(true);
			}
			break;
		case 4:
			for (int i = 0; i < DotsList1.Count; i++) {
				DotsList1[i].SetActive(true);
			}
			for (int i = 0; i < DotsList2.Count; i++) {
				DotsList2[i].SetActive(true);
			}
			for (int i = 0; i < DotsList3.Count; i++) {
				DotsList3[i].SetActive(true);
			}
			break;
		case 5:
			for (int i = 0; i < DotsList1.Count; i++) {
				DotsList1[i].SetActive(true);
			}
			for (int i = 0; i < DotsList2.Count; i++) {
				DotsList2[i].SetActive(true);
			}
			for (int i = 0; i < DotsList3.Count; i++) {
				DotsList3[i].SetActive(true);
			}
			for (int i = 0; i < DotsList4.Count; i++) {
				DotsList4[i].SetActive(true);
			}
			break;
		case 6:
			for (int i = 0; i < DotsList1.Count; i++) {
				DotsList1[i].SetActive(true);
			}
			for (int i = 0; i < DotsList2.Count; i++) {
				DotsList2[i].SetActive(true);
			}
			for (int i = 0; i < DotsList3.Count; i++) {
				DotsList3[i].SetActive(true);
			}
			for (int i = 0; i < DotsList4.Count; i++) {
				DotsList4[i].SetActive(true);
			}
			for (int i = 0; i < DotsList5.Count; i++) {
				DotsList5[i].SetActive(true);
			}
			break;
		case 7:
			for (int i = 0; i < DotsList1.Count; i++) {
				DotsList1[i].SetActive(true);
			}
			for (int i = 0; i < DotsList2.Count; i++) {
				DotsList2[i].SetActive(true);
			}
			for (int i = 0; i < DotsList3.Count; i++) {
				DotsList3[i].SetActive(true);
			}
			for (int i = 0; i < DotsList4.Count; i++) {
				DotsList4[i].SetActive(true);
			}
			for (int i = 0; i < DotsList5.Count; i++) {
				DotsList5[i].SetActive(true);
			}
			for (int i = 0; i < DotsList6.Count; i++) {
				DotsList6[i].SetActive(true);
			}
			break;
		// Highest handled level and the only case that reaches DotsList7.
		case 8:
			for (int i = 0; i < DotsList1.Count; i++) {
				DotsList1[i].SetActive(true);
			}
			for (int i = 0; i < DotsList2.Count; i++) {
				DotsList2[i].SetActive(true);
			}
			for (int i = 0; i < DotsList3.Count; i++) {
				DotsList3[i].SetActive(true);
			}
			for (int i = 0; i < DotsList4.Count; i++) {
				DotsList4[i].SetActive(true);
			}
			for (int i = 0; i < DotsList5.Count; i++) {
				DotsList5[i].SetActive(true);
			}
			for (int i = 0; i < DotsList6.Count; i++) {
				DotsList6[i].SetActive(true);
			}
			for (int i = 0; i < DotsList7.Count; i++) {
				DotsList7[i].SetActive(true);
			}
			break;
		}
	}
}
