/*
 * Grows a UI line from its starting position toward targetPos over 0.05 seconds. It stretches the
 * RectTransform's width for DIR_LR or its height for DIR_UD. Start records the initial position
 * that the distance is measured from.
 */
using UnityEngine;

//----------------------------------------------------
public class LineAnime : MonoBehaviour {

	public enum DIR2
	{
		DIR_LR,
		DIR_UD,
	}

	public DIR2	dir;

	const float timeMax = 0.05f;
	private RectTransform rectTransform;

	public Vector3				targetPos;
	private Vector3				initPos;

	private float time;

	// Use this for initialization
	void Start () {
		rectTransform = this.GetComponent<RectTransform>();
		initPos = rectTransform.localPosition;

		time = 0;
	}

	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;

		// Clamping time makes the length reach the full distance exactly. With a distance of 100,
		// 0.025 seconds gives a length of 50.
		if(time > timeMax)
		{
			time = timeMax;
		}

		if( dir == DIR2.DIR_UD )
		{
			var distance = Mathf.Abs(initPos.y - targetPos.y);

			var size = rectTransform.sizeDelta;

			size.y = distance * (time/timeMax);

			if(size.y > distance)
			{
				size.y = distance;
			}

			rectTransform.sizeDelta = size;
		}
		else if( dir == DIR2.DIR_LR )
		{
			var distance = Mathf.Abs(initPos.x - targetPos.x);

			var size = rectTransform.sizeDelta;

			size.x = distance * (time/timeMax);

			if(size.x > distance)
			{
				size.x = distance;
			}

			rectTransform.sizeDelta = size;
		}
	}
}
