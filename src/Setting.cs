/*
 * Applies and stores the sound and control-scheme choices kept in PlayerPrefs: Start restores
 * them, and SettingPanel, called from UI buttons with a name string, changes them and saves the
 * new value.
 */
using UnityEngine;

public class Setting : MonoBehaviour {

	/// <summary>
	/// Set only in Start; SettingPanel leaves it unchanged.
	/// </summary>
	public static bool isSoundOn;
	public GameObject soundOnButton, soundOffButton;
	public GameObject Buttons, TiltButton, SteeringButton;
	

	void Start () 
	{
		// A stored 0 means sound on, so a missing key defaults to on; AudioListener.pause then
		// silences or resumes all audio.
		if (PlayerPrefs.GetInt ("sound") == 0) 
		{
			isSoundOn = true;
		} 
		else 
		{
			isSoundOn = false;
		}
		if (isSoundOn) 
		{
			AudioListener.pause = false;
			soundOnButton.SetActive (true);
			soundOffButton.SetActive (false);
		} 
		else 
		{
			AudioListener.pause = true;
			soundOnButton.SetActive (false);
			soundOffButton.SetActive (true);
		}
		// 0 shows steering, 1 tilt and 2 buttons; 0 is the default, and any other value leaves all
		// three as placed in the scene.
		if (PlayerPrefs.GetInt("control") == 0) 
		{
			Buttons.SetActive(false);
			TiltButton.SetActive(false);
			SteeringButton.SetActive(true);
		} 
		else if (PlayerPrefs.GetInt("control") == 1) 
		{
			Buttons.SetActive(false);
			TiltButton.SetActive(true);
			SteeringButton.SetActive(false);	
		}
		else if(PlayerPrefs.GetInt("control") == 2)
		{
			Buttons.SetActive(true);
			TiltButton.SetActive(false);
			SteeringButton.SetActive(false);	
		}
	}

	
	void Update () 
	{
	
	}

	/// <summary>
	/// Writes the same codes Start reads, so the choice survives the next load.
	/// </summary>
	public void SettingPanel (string SettingButtons)
	{
		if(SettingButtons == "soundon")
		{
			AudioListener.pause = false;
			PlayerPrefs.SetInt("sound",0);
			soundOnButton.SetActive(true);
			soundOffButton.SetActive(false);
		}
		if(SettingButtons == "soundoff")
		{
			AudioListener.pause = true;
			PlayerPrefs.SetInt("sound",1);
			soundOnButton.SetActive(false);
			soundOffButton.SetActive(true);
		}
		if(SettingButtons == "steering")
		{
			Buttons.SetActive(false);
			TiltButton.SetActive(false);
			SteeringButton.SetActive(true);
			PlayerPrefs.SetInt("control",0);
		}
		if(SettingButtons == "buttons")
		{
			Buttons.SetActive(true);
			TiltButton.SetActive(false);
			SteeringButton.SetActive(false);
			PlayerPrefs.SetInt("control",2);
		}
		if(SettingButtons == "tilt")
		{
			Buttons.SetActive(false);
			TiltButton.SetActive(true);
			SteeringButton.SetActive(false);
			PlayerPrefs.SetInt("control",1);
		}
		
	}
}
