/*
 * Runs a checkpoint race for a car. On start it reads the chosen level from MenuGUI, activates
 * that level's root object and shows its first checkpoint. Each trigger with an object tagged
 * "Finish" plays a sound, advances an index, hides all of that level's checkpoints and shows the
 * next one. Reaching the level's count sets IsGameComplete and stores the next level number in
 * PlayerPrefs. Separately, in the scene "GamePlay_1", a five second countdown runs while no wheel
 * touches a road-tagged collider, and IsGameOver is set when it expires.
 */
using System.Collections.Generic;
using UnityEngine;

public class Checkpoints : MonoBehaviour
{

	public GameObject checkMusic;
	/// <summary>
	/// Seconds left off road before game over; refilled to 5 on any frame where a wheel is on the
	/// road.
	/// </summary>
	private float timeleft ;

    int level=1 ;
    /// <summary>
    /// Position of the shown checkpoint in the current level's list, starting at 0 and advanced by
    /// each "Finish" trigger.
    /// </summary>
    int  indexNum = 0;


    public static bool IsGameComplete;
	public static bool IsGameOver;



	/// <summary>
	/// Indexed by level minus one, so level 1 uses element 0.
	/// </summary>
	public List<GameObject> levels;
	public List<GameObject> level1;
	public List<GameObject> level2;
	public List<GameObject> level3;
	public List<GameObject> level4;
	public List<GameObject> level5;


    /// <summary>
    /// The four wheels queried by isoffroad to decide whether the car has left the road.
    /// </summary>
    public WheelCollider fr; 
    public WheelCollider fl; 
    public WheelCollider br; 
    public WheelCollider bl; 


   
    void Start()
    {
		timeleft =5f;
		level = MenuGUI.levelnumber ;
		IsGameComplete = false;
		IsGameOver = false;

		// Requires MenuGUI.levelnumber to be at least 1 and within levels, and the matching
		// checkpoint list to be non-empty.
		levels [level - 1].SetActive (true);
        if (level == 1)
        {
			level1[indexNum].SetActive(true);
        }
        if (level == 2)
        {
			level2[indexNum].SetActive(true);
        }
        if (level == 3)
        {
			level3[indexNum].SetActive(true);
        }
        if (level == 4)
        {
			level4[indexNum].SetActive(true);
        }
        if (level == 5)
        {
			level5[indexNum].SetActive(true);
        }
    }

	
    void Update()
    {
        if (Application.loadedLevelName == "GamePlay_1")
        {
            // One grounded frame on the road restarts the countdown; only five consecutive seconds
            // off road end the game.
            if (isoffroad() == false)
            {
				timeleft = 5f;
            }

            if (isoffroad() == true)
            {
				timeleft -= Time.deltaTime;
				if (timeleft <= 0)
                {
					IsGameOver = true;
                }
            }
        }



    } //update


    /// <summary>
    /// Returns true only when all four wheels are off the road, each either hitting no collider or
    /// a collider not tagged "road"; one wheel on the road counts as on the road.
    /// </summary>
    bool isoffroad()
    {
        WheelHit Hitfr;
        fr.GetGroundHit(out Hitfr);

        WheelHit Hitfl;
        fl.GetGroundHit(out Hitfl);

        WheelHit Hitbr;
        br.GetGroundHit(out Hitbr);

        WheelHit Hitbl;
        bl.GetGroundHit(out Hitbl);

        if ((Hitfr.collider == null || Hitfr.collider.tag != "road") && (Hitfl.collider == null || Hitfl.collider.tag != "road") && (Hitbr.collider == null || Hitbr.collider.tag != "road")  && (Hitbl.collider == null || Hitbl.collider.tag != "road"))
        {
            return true;
        }
        
        return false;




    }





    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Finish")
        {
            checkMusic.GetComponent<AudioSource>().Play();
            indexNum = indexNum + 1;
            if (level == 1)
            {
                // Level 1 holds checkpoints at indices 0 to 3: the fourth trigger makes indexNum
                // 4, completes the level, then steps back to 3 so the last checkpoint stays shown
                // and the index stays in range.
                if (indexNum >= 4)
                {
                    print("levelcomplete");
					IsGameComplete = true;

					// The key is "unlock" when MenuGUI.LevelName is "GamePlay", otherwise
					// "unlock2".
					string levelToBeUnlocked =  MenuGUI.LevelName == "GamePlay" ? "unlock" : "unlock2";

					// Stores the number of the next level to unlock, keeping a higher one already stored.
					PlayerPrefs.SetInt(levelToBeUnlocked, Mathf.Max(PlayerPrefs.GetInt(levelToBeUnlocked), 2));
                    indexNum = indexNum - 1;
                }
				// Hiding every checkpoint before showing the current one leaves exactly one
				// active.
				foreach (GameObject obj in level1) {
					obj.SetActive (false);
				}

                print(indexNum);
                level1[indexNum].SetActive(true);
            }
            if (level == 2)
            {
                // The thresholds for levels 2 to 5 (8, 7, 7, 11) are the checkpoint counts those
                // lists must hold.
                if (indexNum >= 8)
                {
                    print("levelcomplete");
					IsGameComplete = true;
					string levelToBeUnlocked =  MenuGUI.LevelName == "GamePlay" ?  "unlock" : "unlock2" ;
                    PlayerPrefs.SetInt( levelToBeUnlocked, Mathf.Max(PlayerPrefs.GetInt(levelToBeUnlocked), 3));
                    indexNum = indexNum - 1;
                }
				foreach (GameObject obj in level2) {
					obj.SetActive (false);
				}

                level2[indexNum].SetActive(true);
            }
            if (level == 3)
            {
                if (indexNum >= 7)
                {
                    print("levelcomplete");
					IsGameComplete = true;
					string levelToBeUnlocked =  MenuGUI.LevelName == "GamePlay" ? "unlock" : "unlock2";
                    PlayerPrefs.SetInt(levelToBeUnlocked, Mathf.Max(PlayerPrefs.GetInt(levelToBeUnlocked), 4));
                    indexNum = indexNum - 1;
                }

				foreach (GameObject obj in level3) {
					obj.SetActive (false);
				}

                level3[indexNum].SetActive(true);
            }
            if (level == 4)
            {
                if (indexNum >= 7)
                {
                    print("levelcomplete");
					IsGameComplete = true;
					string levelToBeUnlocked =  MenuGUI.LevelName == "GamePlay" ? "unlock" : "unlock2";
                    PlayerPrefs.SetInt(levelToBeUnlocked, Mathf.Max(PlayerPrefs.GetInt(levelToBeUnlocked), 5));
                    indexNum = indexNum - 1;
                }
             
				foreach (GameObject obj in level4) {
					obj.SetActive (false);
				}

                level4[indexNum].SetActive(true);
            }
            if (level == 5)
            {
                if (indexNum >= 11)
                {
                    print("levelcomplete");
					IsGameComplete = true;
					string levelToBeUnlocked =  MenuGUI.LevelName == "GamePlay" ? "unlock" : "unlock2";
                    // Writes 6 directly instead of taking the maximum with the stored value.
                    PlayerPrefs.SetInt(levelToBeUnlocked, 6);
                    indexNum = indexNum - 1;
                }

				foreach (GameObject obj in level5) {
					obj.SetActive (false);
				}

                level5[indexNum].SetActive(true);
            }
        }

    }
       
    
}//class
