/*
 * Drives one mode-selection button. On Start it shows the title, the cleared-stage progress read
 * from player prefs and a row of difficulty icons. On touch it begins the fade to the stage scene
 * and stores the chosen mode and its stage count in DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMode : MonoBehaviour {
	
	public string title;
	public int level;
	public int stageMax;

	public Text textTitle;
	public Text textNumber;
	public GameObject[] difficulty;
	public GameObject imageCheck;
	
	public void ButtonTouch(){
		Camera.main.GetComponent<ModeController>().fadeController.SceneChange(FadeController.SCENE.STAGE);
		DataManager.Instance.strMode = this.title;
		DataManager.Instance.stageMax = this.stageMax;
		AudioManager.Instance.PlaySE ("se_enter_001");
	}
	
	private void SetTextTitle(){
		this.textTitle.text = title;
	}
	
	private void SetTextStage(int num1,int num2){
		this.textNumber.text = string.Format ("{0}/{1}",num1, num2);
		// When the cleared count equals the stage total, the count text is hidden and the check
		// image is shown instead.
		if (num1 == num2) {
			this.textNumber.enabled = false;
			this.imageCheck.SetActive(true);
		} else {
			this.textNumber.enabled = true;
			this.imageCheck.SetActive(false);
		}
	}
	
	private void SetDifficulty(int level){
		// A level above the icon count leaves the icons unchanged. Otherwise the first `level`
		// icons are switched on.
		if (this.difficulty.Length < level)	return;
		if (this.difficulty.Length < 1) return;
		
		for (int i = 0; i < this.difficulty.Length; i++) {
			this.difficulty[i].SetActive (false);
		}
		
		for (int i = 0; i < level; i++) {
			this.difficulty[i].SetActive (true);
		}
		
		// Level 0 still lights the icon at index 1, so that case needs at least two icons.
		if (level == 0) {
			this.difficulty[1].SetActive (true);
		}
	}

	void Start () {
		// The prefs key is built from the upper-cased title, so a title of Easy reads
		// CLEAR_EASY_MAX, with 0 as the default.
		string strModeKey = "CLEAR_" + title.ToUpper() + "_MAX";
		int clearStage = PlayerPrefs.GetInt (strModeKey,0);

		this.SetTextTitle ();
		this.SetTextStage (clearStage, this.stageMax);
		this.SetDifficulty (this.level);
	}
}
