using UnityEngine;

public class PanelAnime : MonoBehaviour {

	public bool animeFlag;
	private int count;
	private const float scaleMax = 1.2f;
	private const float speed = 2.0f;
	private RectTransform rectTransform;
	public CELL cell = new CELL ();

	const int countMax = 4;


	public void AnimeStart(){
		this.animeFlag = true;
	}

	void Start () {
		this.animeFlag = false;
		this.count = 0;
		this.rectTransform = GetComponent<RectTransform> ();
	}

	/// <summary>
	/// Even counts grow x toward scaleMax and odd counts shrink it back to 1, so countMax 4 gives
	/// two pulses before the scale snaps back to 1.
	/// </summary>
	void Update () {
		if (!this.animeFlag)
			return;

		Vector3 pos = this.rectTransform.localScale;
		if (this.count % 2 == 0) {
			pos.x += Time.deltaTime * speed;
			if (pos.x > scaleMax) {
				pos.x = scaleMax;
				this.count++;
			}
		} else {
			pos.x -= Time.deltaTime * speed;
			if (pos.x < 1.0f) {
				pos.x = 1.0f;
				this.count++;
			}
		}
		pos.y = pos.x;
		this.rectTransform.localScale = pos;

		if (this.count >= countMax) {
			this.animeFlag = false;
			this.count = 0;
			pos.x = 1.0f;
			pos.y = 1.0f;
			this.rectTransform.localScale = pos;
		}
	}
}
