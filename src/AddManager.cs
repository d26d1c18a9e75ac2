/*
 * Makes sure one each of the data, audio and show objects exists when this component wakes. Each
 * is looked up by tag, and its prefab is instantiated only when no object carries that tag.
 */
using UnityEngine;

public class AddManager : MonoBehaviour {

	public GameObject prefabDataManager;
	public GameObject prefabAudioManager;
	public GameObject prefabImobileShow;

	void Awake () {
		GameObject objD = GameObject.FindGameObjectWithTag ("DataManager");
		if (!objD) {
			Instantiate (prefabDataManager);
		}
		
		GameObject objA = GameObject.FindGameObjectWithTag ("AudioManager");
		if (!objA) {
			Instantiate (prefabAudioManager);
		}

		GameObject objI = GameObject.FindGameObjectWithTag ("ImobileShow");
		if (!objI) {
			GameObject pref = Instantiate (prefabImobileShow);
			// Only this instance is marked here to survive scene loads.
			DontDestroyOnLoad (pref);
		}
	}

}
