/*
 * Runs the result overlay. It starts with its images transparent, and when fadeFlag is set it
 * fades them in over half a second through an iTween value tween that calls SetValue. Its buttons
 * either return to stage select or go to the next stage, falling back to the mode scene after the
 * last one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultController : MonoBehaviour {

	public GameObject[] otherObject;
	public GameController gameController;
	public bool fadeFlag;
	public GameObject back;

	public void TouchButtonStageSelect(){
		gameController.fadeController.SceneChange (FadeController.SCENE.STAGE);
		AudioManager.Instance.PlaySE ("se_result");
		AudioManager.Instance.StopBGM ();
	}
	
	public void TouchButtonNext(){
		DataManager.Instance.stageNum++;
		// Going past the last stage resets stageNum to 0 and goes to the mode scene. For example,
		// with stageMax 10, stageNum 9 becomes 10 and is reset.
		if(DataManager.Instance.stageNum >= DataManager.Instance.stageMax){
			DataManager.Instance.stageNum = 0;
			gameController.fadeController.SceneChange (FadeController.SCENE.MODE);
		}else{
			gameController.fadeController.SceneChange (FadeController.SCENE.GAME);
		}
		AudioManager.Instance.PlaySE ("se_result");
		AudioManager.Instance.StopBGM ();
	}

	private void SetValue(float alpha){
		for(int i=0; i<otherObject.Length; i++){
			otherObject[i].GetComponent<Image>().color = new Color(255.0f,255.0f,255.0f,alpha);
		}
		// The backing image follows at a quarter of the alpha, ending at 0.25 black.
		back.GetComponent<Image> ().color = new Color (0f, 0f, 0f, alpha*0.25f);
	}
	
	private void Init(){
		for(int i=0; i<otherObject.Length; i++){
			otherObject[i].GetComponent<Image>().color = new Color(255.0f,255.0f,255.0f,0.0f);
		}
		back.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
	}
	
	void Start () {	
		Init ();
	}
	
	void Update () {
		if (this.fadeFlag) {
			// iTween calls SetValue by name with each interpolated float from 0 to 1.
			iTween.ValueTo (gameObject, iTween.Hash (
				"from", 0f, "to", 1f, 
				"time", .5f,
				"onupdate", "SetValue"));
			// The flag is cleared right after the tween starts, so each request starts one tween.
			this.fadeFlag = false;
		}
	}
}
