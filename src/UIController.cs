/*
 * Handles the in-game buttons by type. Back fades to stage select and stops the music, undo and
 * retry call GameController, and hint spends a stored hint to show one more. Every type is ignored
 * during a fade-out or while gameFlag is off.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

	public enum UI_TYPE{
		BACK,
		RETRY,
		UNDO,
		HINT,
		INPUT,
	}

	public UIController.UI_TYPE type;
	public GameController gameController;

	public void ButtonTouch(){
		if (gameController.fadeController.fadeOutFlag)
			return;
		if (!gameController.gameFlag)
			return;

		switch(this.type){
		case UI_TYPE.BACK:
			gameController.fadeController.SceneChange(FadeController.SCENE.STAGE);
			if(AudioManager.Instance){
				AudioManager.Instance.StopBGM();
			}
			break;
		case UI_TYPE.UNDO:
			this.gameController.Undo();
			break;
		case UI_TYPE.RETRY:
			this.gameController.Retry();
			break;
		case UI_TYPE.HINT:
			if(DataManager.Instance.hintCount > 0){
				// Hints shown in a round are capped at two fewer than the panel count, so 6 panels
				// allow 4.
				if(gameController.hintCount < this.gameController.tblPanel.Count - 2){
					// With the eternal flag set, no hint is spent. Otherwise the new count is
					// saved to prefs at once and shown in the hint counter text.
					if(!DataManager.Instance.eternalHintFlag){
						DataManager.Instance.hintCount--;
						PlayerPrefs.SetInt("HINT_COUNT",DataManager.Instance.hintCount);
						PlayerPrefs.Save();
						Camera.main.GetComponent<InitMap>().textHint.text = string.Format("{0:D}",DataManager.Instance.hintCount);
					}
					gameController.hintCount++;
					gameController.ShowHint ();
				}
			}
			break;
		case UI_TYPE.INPUT:
			break;
		}
		// The sound plays for every type that passes the early checks, including INPUT and refused
		// hints.
		AudioManager.Instance.PlaySE ("se_enter_001");
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
