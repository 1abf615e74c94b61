/*
 * Loads the scene at build index 1 five seconds after start.
 */
using UnityEngine;


public class Loading : MonoBehaviour {

	void Start () {
		Invoke("LevelLoad",5f);
	}
	
	void Update () {
	
	}
	void LevelLoad()
	{
		Application.LoadLevel(1);
	}
}
