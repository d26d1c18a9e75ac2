/*
 * Runs the mode screen: it loads the sound settings, keeps the title music playing, and its back
 * button fades to the title unless a fade-out is already running.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeController : MonoBehaviour {

	public FadeController fadeController;

	public void ButtonTouch(){
		if (fadeController.fadeOutFlag)	return;
		fadeController.SceneChange (FadeController.SCENE.TITLE);
		AudioManager.Instance.PlaySE ("se_enter_001");
	}

	void Start () {
		// This check is needed because Instance returns null when no DataManager is in the scene.
		if(DataManager.Instance){
			DataManager.Instance.LoadSoundFlag();
		}
		if (!AudioManager.Instance.IsPlayingBGM ()) {
			AudioManager.Instance.PlayBGM ("bgm_title");
		}
	}

	void Update () {
	}
}
