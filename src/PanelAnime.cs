/*
 * Plays a short pulse on a UI panel once AnimeStart is called. Update grows the uniform scale to
 * 1.2 and back to 1.0 twice, then stops and resets the scale to 1.0.
 */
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

	void Update () {
		if (!this.animeFlag)
			return;

		Vector3 scale = this.rectTransform.localScale;
		// Even counts grow and odd counts shrink, and reaching each limit bumps the count. A
		// countMax of 4 therefore means two pulses of about 0.1 s each way.
		if (this.count % 2 == 0) {
			scale.x += Time.deltaTime * speed;
			if (scale.x > scaleMax) {
				scale.x = scaleMax;
				this.count++;
			}
		} else {
			scale.x -= Time.deltaTime * speed;
			if (scale.x < 1.0f) {
				scale.x = 1.0f;
				this.count++;
			}
		}
		scale.y = scale.x;
		this.rectTransform.localScale = scale;

		if (this.count >= countMax) {
			this.animeFlag = false;
			this.count = 0;
			scale.x = 1.0f;
			scale.y = 1.0f;
			this.rectTransform.localScale = scale;
		}
	}
}
