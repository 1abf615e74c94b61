/*
 * Drives the main menu by toggling panel objects: the menu, settings, vehicle selection, a
 * level-group panel, two level lists, and quit and not-enough-coins popups. UI buttons call
 * Buttons with a name string, Escape and the back button step one panel back, and level buttons
 * call levelselect or levelselect2 to load a gameplay scene. Car choice, coins and unlock flags
 * live in PlayerPrefs, so Start restores them and changes write them back. Update keeps the play
 * button hidden while a car lock overlay shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuGUI : MonoBehaviour {

	public GameObject menuPanel,SettingPanel,VehicleSelection,LevelSelection_M,LevelSelection,LevelSelection2,quit,sorry,_plane;
	public List<GameObject> carSelection;
	/// <summary>
	/// Index of the shown car, kept in 0 to 2 by the wrap-around in carNext and carPrev, and saved
	/// as "carindex".
	/// </summary>
	int IndexNum;
	/// <summary>
	/// Static, so the values outlive the scene change made by levelselect and levelselect2.
	/// </summary>
	public static string LevelName;
	public static int levelnumber; 
	public GameObject Buggylock,Jeeplock,PlayIfLock;
	public Text MenuCoins;
	void Start () {
		MenuCoins.text = PlayerPrefs.GetInt("coins").ToString();
		IndexNum = PlayerPrefs.GetInt("carindex");
		// The saved index is 0 when the key is missing; carSelection needs at least index+1
		// entries.
		carSelection[IndexNum].SetActive(true);
		// Only the shown car's overlay is set here; the other overlay keeps its scene state until
		// carNext or carPrev runs.
		if(IndexNum ==1)
		{
			if(PlayerPrefs.GetInt("carunlocked")== 0)
			{
				Buggylock.SetActive(true);
			}
			else
			{
				Buggylock.SetActive(false);
			}
		}
			if(IndexNum ==2)
		{
			if(PlayerPrefs.GetInt("carunlocked2")== 0)
			{
				Jeeplock.SetActive(true);
			}
			else
			{
				Jeeplock.SetActive(false);
			}
		}
		if(GUIFunc.moreselection)
		{
			LevelSelection_M.SetActive(true);
		}
	}
	
	void Update () 
	{
		// Branches test the deepest panel first, so one press leaves a level list for the group
		// panel, the group panel for vehicle selection, and the menu for the quit prompt; any
		// other state, including an open quit prompt, resets to the bare menu.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			if(LevelSelection_M.activeSelf)
			{
				LevelSelection_M.SetActive (false);
				VehicleSelection.SetActive (true);
			}
			else if (LevelSelection.activeSelf || LevelSelection2.activeSelf) 
			{
				LevelSelection.SetActive (false);
				LevelSelection2.SetActive (false);
				LevelSelection_M.SetActive (true);
				}
			else if (menuPanel.activeSelf && !quit.activeSelf) 
			{
				AdsManager.Instance.Evnonix_AdmobInterstitial ();
				quit.SetActive (true);	
				} 
			else 
			{
				VehicleSelection.SetActive (false);
				LevelSelection.SetActive (false);
				LevelSelection2.SetActive (false);
				LevelSelection_M.SetActive (false);
				quit.SetActive (false);
				SettingPanel.SetActive (false);
				menuPanel.SetActive (true);
				}
			}
		_plane.gameObject.transform.eulerAngles  += new Vector3(0f, .5f, 0f);
		// Checked every frame, so the play button follows whichever lock overlay the car buttons
		// or purchases last changed.
		if(Buggylock.activeSelf|| Jeeplock.activeSelf)
		{
			PlayIfLock.SetActive(false);
		}
		else
		{
			PlayIfLock.SetActive(true);		
		}
	}
	/// <summary>
	/// Each name is tested by its own if, not else-if; a name with no match does nothing.
	/// </summary>
	public void Buttons(string buttonName)
	{
		if (buttonName == "ok") 
		{
			sorry.SetActive(false);
			VehicleSelection.SetActive (true);
			LevelSelection.SetActive (false);
			LevelSelection2.SetActive (false);
			LevelSelection_M.SetActive (false);
			menuPanel.SetActive (false);
			SettingPanel.SetActive (false);
		}
		if (buttonName == "back") 
		{
			if (LevelSelection_M.activeSelf) 
			{
				LevelSelection_M.SetActive (false);
				VehicleSelection.SetActive (true);
				SettingPanel.SetActive (false);
				menuPanel.SetActive (false);
			}
			 else if (LevelSelection.activeSelf || LevelSelection2.activeSelf) 
			{
				LevelSelection.SetActive (false);
				LevelSelection2.SetActive (false);
				LevelSelection_M.SetActive (true);
				SettingPanel.SetActive (false);
			} 
			else 
			{
				VehicleSelection.SetActive (false);
				LevelSelection.SetActive (false);
				LevelSelection2.SetActive (false);
				LevelSelection_M.SetActive (false);
				menuPanel.SetActive (true);
				SettingPanel.SetActive (false);
			}
		}

		if (buttonName == "play") 
		{
			AdsManager.Instance.HideBanner ();
			menuPanel.SetActive(false);
			VehicleSelection.SetActive(true);
			sorry.SetActive(false);
		}
		if (buttonName == "carNext") 
		{
			IndexNum++;
					// Wraps after the third car: from index 2, next gives 0.
					if (IndexNum >= 3) 
						{
							IndexNum = 0;
						}
						foreach (GameObject g in carSelection) 
						{
							g.SetActive (false);
						}
						carSelection [IndexNum].SetActive (true);
						// An unlocked car never shows its overlay; a locked buggy shows it only
						// while index 1 is shown. Example: with carunlocked 0, index 1 shows the
						// buggy lock and index 0 hides it.
						if(PlayerPrefs.GetInt("carunlocked")== 1)
						{
							Buggylock.SetActive(false);
						}
						else if(IndexNum ==1)
						{
							Buggylock.SetActive(true);
						}
						else
						{
							Buggylock.SetActive(false);
						}
						if(PlayerPrefs.GetInt("carunlocked2")== 1)
						{
							Jeeplock.SetActive(false);
						}
						else if(IndexNum ==2)
						{
							Jeeplock.SetActive(true);
						}
						else
						{
							Jeeplock.SetActive(false);
						}
						sorry.SetActive(false);
		}
		if(buttonName == "carPrev")
		{
			IndexNum--;
			if(IndexNum < 0 )
			{
				IndexNum = 2;
			}
			foreach (GameObject g in carSelection) 
			{
				g.SetActive(false);
			}
			carSelection[IndexNum].SetActive(true);
			if(PlayerPrefs.GetInt("carunlocked")== 1)
			{
				Buggylock.SetActive(false);
			}
			else if(IndexNum ==1)
			{
				Buggylock.SetActive(true);
			}
			else
			{
				Buggylock.SetActive(false);
			}
			if(PlayerPrefs.GetInt("carunlocked2")== 1)
			{
				Jeeplock.SetActive(false);
			}
			else if(IndexNum ==2)
			{
				Jeeplock.SetActive(true);
			}
			else
			{
				Jeeplock.SetActive(false);
			}
			sorry.SetActive(false);
		}
		if(buttonName == "carPlay")
		{
			VehicleSelection.SetActive(false);
			menuPanel.SetActive(false);
			SettingPanel.SetActive(false);
			LevelSelection_M.SetActive(true);
			LevelSelection.SetActive(false);
			LevelSelection2.SetActive(false);
			sorry.SetActive(false);
			// Saved here so Start shows the same car on the next menu load.
			PlayerPrefs.SetInt("carindex",IndexNum);
		}
		if(buttonName == "level1")
		{
			AdsManager.Instance.Evnonix_UnityApplovinAdmob ();
			VehicleSelection.SetActive(false);
			menuPanel.SetActive(false);
			SettingPanel.SetActive(false);
			LevelSelection_M.SetActive(false);
			LevelSelection.SetActive(true);
			LevelSelection2.SetActive(false);
			PlayerPrefs.SetInt("carindex",IndexNum);
		}
		if(buttonName == "level2")
		{
			AdsManager.Instance.Evnonix_UnityApplovinAdmob ();
			VehicleSelection.SetActive(false);
			menuPanel.SetActive(false);
			SettingPanel.SetActive(false);
			LevelSelection_M.SetActive(false);
			LevelSelection.SetActive(false);
			LevelSelection2.SetActive(true);
			PlayerPrefs.SetInt("carindex",IndexNum);
		}
		if(buttonName == "Setting")
		{
			VehicleSelection.SetActive(false);
			menuPanel.SetActive(false);
			SettingPanel.SetActive(true);
			LevelSelection_M.SetActive(false);
			LevelSelection.SetActive(false);
			LevelSelection2.SetActive(false);
			PlayerPrefs.SetInt("carindex",IndexNum);
		}
		if(buttonName == "More")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
		}
		if(buttonName == "Rateus")
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.offroad.adventure.jeep");
		}
		if(buttonName =="lck1")
		{
			// Affordability is read from the coins label, but the deduction uses the stored value;
			// the label is rewritten right after so both agree. Example: 6200 coins leaves 1200.
			if(int.Parse(MenuCoins.text)>= 5000)
			{
				PlayerPrefs.SetInt("carunlocked",1);
				int setValue = PlayerPrefs.GetInt("coins");
				PlayerPrefs.SetInt("coins", setValue - 5000);
				MenuCoins.text = PlayerPrefs.GetInt("coins").ToString();
				Buggylock.SetActive(false);
			}
			else
			{
				// The sorry popup stays open until ok, play or a car button closes it.
				sorry.SetActive(true);
			}
		}
			if(buttonName =="lck2")
		{
			if(int.Parse(MenuCoins.text)>= 7500)
			{
				PlayerPrefs.SetInt("carunlocked2",1);
				int setValue = PlayerPrefs.GetInt("coins");
				PlayerPrefs.SetInt("coins", setValue - 7500);
				MenuCoins.text = PlayerPrefs.GetInt("coins").ToString();
				Jeeplock.SetActive(false);
			}
			else
			{
				sorry.SetActive(true);
			}
		}
		if(buttonName == "yes")
		{
			Application.Quit();
		}
		if(buttonName == "no")
		{
			quit.SetActive(false);
		}
	}
		

	/// <summary>
	/// Stores the level number and scene name in the statics before loading, so they are already
	/// set when the next scene starts.
	/// </summary>
	public void levelselect(int level)
	{
		levelnumber = level;
		LevelName = "GamePlay";
		Application.LoadLevel ("GamePlay");
	}
	/// <summary>
	/// Same as levelselect, for the second level list and its own gameplay scene.
	/// </summary>
	public void levelselect2(int level)
	{
		levelnumber = level;
		LevelName = "GamePlay_1";
		Application.LoadLevel ("GamePlay_1");
	}
	}
