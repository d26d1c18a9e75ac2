/*
 * Fits a SpriteRenderer on a UI-layer object to the main orthographic camera's view with the same
 * fit modes, then centres it on the camera. It runs once at Start, or again whenever a mode is
 * passed in.
 */
using UnityEngine;

public class AutoScalingUI : MonoBehaviour {

	private SpriteRenderer spriteRenderer;

	public enum SCALE_TYPE {
		NONE,
		FIT,
		WIDTH,
		HEIGHT,
		ONLY_WIDTH,
		ONLY_HEIGHT,
		SMALL,
		BIG,
	};
	public SCALE_TYPE type;

	public void SetScaling (SCALE_TYPE type) {
		this.type = type;
		SetScaling ();
	}

	public void SetScaling () {
		// The object must carry a SpriteRenderer with a sprite assigned, or the bounds read below
		// fails.
		spriteRenderer = GetComponent<SpriteRenderer>();
		Vector3 screenScale = Vector3.one;
		screenScale.y = Camera.main.orthographicSize * 2.0f;
		// The view height is twice the orthographic size and the width is scaled by the screen
		// aspect. For example, size 5 at 1920x1080 gives about 17.78 by 10.
		screenScale.x = screenScale.y / Screen.height * Screen.width;
		
		Vector3 spriteScale  = Vector3.zero;
		Vector3 scale = Vector3.one;
		Vector3 scaleAdjust = Vector3.one;
		spriteScale.x = spriteRenderer.sprite.bounds.size.x;
		spriteScale.y = spriteRenderer.sprite.bounds.size.y;
		scaleAdjust.x = screenScale.x / spriteScale.x;
		// This is the ratio of view size to sprite size per axis. Setting both axes to these
		// ratios, as FIT does, stretches the sprite to fill the view exactly.
		scaleAdjust.y = screenScale.y / spriteScale.y;
		
		switch (this.type) {
		case SCALE_TYPE.NONE: 
			break;
		case SCALE_TYPE.WIDTH: 
			scale.x = scaleAdjust.x;
			scale.y = scale.x;
			break;
		case SCALE_TYPE.HEIGHT: 
			scale.y = scaleAdjust.y;
			scale.x = scale.y;
			break;
		case SCALE_TYPE.ONLY_WIDTH:
			scale.x = scaleAdjust.x;
			break;
		case SCALE_TYPE.ONLY_HEIGHT: 
			scale.y = scaleAdjust.y;
			break;
		// SMALL and BIG keep the aspect by using the lesser or the greater of the two ratios. With
		// ratios 2 and 3, SMALL gives 2 and BIG gives 3 on both axes.
		case SCALE_TYPE.SMALL: 
			if (scaleAdjust.x < scaleAdjust.y) {
				scale.x = scaleAdjust.x;
				scale.y = scaleAdjust.x;
			} else {
				scale.x = scaleAdjust.y;
				scale.y = scaleAdjust.y;
			}
			break;
		case SCALE_TYPE.BIG: 
			if (scaleAdjust.x > scaleAdjust.y) {
				scale.x = scaleAdjust.x;
				scale.y = scaleAdjust.x;
			} else {
				scale.x = scaleAdjust.y;
				scale.y = scaleAdjust.y;
			}
			break;
		case SCALE_TYPE.FIT: 
			scale.x = scaleAdjust.x;
			scale.y = scaleAdjust.y;
			break;
		}
		
		// With NONE the scale and position stay as they are. Every other mode also snaps the
		// object to the camera at z 0.
		if (this.type != SCALE_TYPE.NONE) {
			transform.localScale = scale;
			Vector3 cameraCulcPos = Camera.main.transform.position;
			cameraCulcPos.z = 0;
			transform.position = cameraCulcPos;
		}
	}
	
	void Start () {
		SetScaling ();
	}
}
