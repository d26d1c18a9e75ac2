/*
 * Scales a sprite against the area that the main orthographic camera can see, and centres the
 * sprite on the camera, using one of several fit modes. Start applies the mode set in the
 * inspector. The overload that takes a mode stores it and applies it again at once.
 */
using UnityEngine;

public class AutoScaling : MonoBehaviour {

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
		// Needs a SpriteRenderer with a sprite on the same object.
		spriteRenderer = GetComponent<SpriteRenderer>();
		Vector3 screenScale = Vector3.one;
		screenScale.y = Camera.main.orthographicSize * 2.0f;
		// This is the view size in world units: the height is twice the orthographic size and the
		// width follows the screen aspect. For example, size 5 on a 1080x1920 screen gives 5.625
		// wide by 10 high.
		screenScale.x = screenScale.y / Screen.height * Screen.width;

		Vector3 spriteScale  = Vector3.zero;
		Vector3 scale = Vector3.one;
		Vector3 scaleAdjust = Vector3.one;
		spriteScale.x = spriteRenderer.sprite.bounds.size.x;
		spriteScale.y = spriteRenderer.sprite.bounds.size.y;
		// These per-axis factors would make the sprite fill the view exactly. A sprite 2.5 wide in
		// that 5.625-wide view gets 2.25.
		scaleAdjust.x = screenScale.x / spriteScale.x;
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
		// SMALL keeps the aspect and uses the smaller factor, so the whole sprite fits. BIG uses
		// the larger factor, so the sprite covers the view and overflows on the other axis.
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
		
		// Any mode but NONE replaces the scale and moves the object to the camera's x and y with z
		// set to 0. NONE leaves the transform untouched.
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
