using UnityEngine;

/// <summary>
/// Sits on each scene's loading object; goster shows its screen before a scene load.
/// </summary>
public class Loading : MonoBehaviour {
	public GameObject screen;
	static Loading instance;

	void Awake () {
		instance = this;
	}

	public static void goster(){
		instance.screen.SetActiveRecursively(true);
	}
}
