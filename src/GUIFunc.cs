using UnityEngine;

public class GUIFunc : MonoBehaviour {

	// When true, the menu opens straight on the level-set choice; a caller sets it.
	public static bool moreselection;
}
