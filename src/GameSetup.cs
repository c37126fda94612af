using UnityEngine;

/// <summary>
/// Sits on the main camera: hides the level's on-screen UI when the level is reached and holds the
/// level-finish flag.
/// </summary>
public class GameSetup : MonoBehaviour {

	public static bool isLevelFinish;
	public GameObject[] levelUI;

	public void ClearUI ()
	{
		foreach (GameObject ui in levelUI) {
			ui.SetActive (false);
		}
	}
}
