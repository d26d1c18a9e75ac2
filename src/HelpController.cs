/*
 * Runs the help screen: it starts the title music if none is playing and fades back to the title
 * on a Fire1 press.
 */
using UnityEngine;

public class HelpController : MonoBehaviour {

	public FadeController fadeController;

	void Start () {
		if (!AudioManager.Instance.IsPlayingBGM ()) {
			AudioManager.Instance.PlayBGM ("bgm_title");
		}
	}
	
	void Update () {
		// While a fade-out runs, presses trigger no further scene change or sound.
		if (fadeController.fadeOutFlag) return;
		if (Input.GetButtonDown ("Fire1")) {
			fadeController.SceneChange (FadeController.SCENE.TITLE);
			AudioManager.Instance.PlaySE ("se_enter_001");
		}
	}
}
