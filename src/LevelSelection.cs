/*
 * Hides the first count-minus-one objects of each list, using the saved "unlock" and "unlock2"
 * counts; a count of 3 hides entries 0 and 1, while 0 or 1 hides none.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	int unlockedLevels;
	int unlockedLevels2;
	public List <GameObject> LevelsToUnlock;
	public List <GameObject> LevelsToUnlock2;

	void Start () {
		unlockedLevels = PlayerPrefs.GetInt("unlock");
		for(int i =0; i <= unlockedLevels-2;i++)
		{
			LevelsToUnlock[i].SetActive(false);
		}
		unlockedLevels2 = PlayerPrefs.GetInt("unlock2"); 
		for(int j = 0;j <= unlockedLevels2 - 2;j++)
		{
			LevelsToUnlock2[j].SetActive(false);
		}
		}
	void Update () {
	}
}
