/*
 * Gives a UI element a press effect. Pointer down and up events, hooked up at Start through an
 * added EventTrigger, set scaleFlag. Each frame, Update shrinks the uniform scale toward minScale
 * while the element is pressed and grows it back to the starting scale once it is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScale : MonoBehaviour {

	private RectTransform recttransform;
	private Vector3 initScale;
	private const float speed = 3.0f;
	public float minScale = 0.8f;

	//スケールフラグ
	public bool scaleFlag;

	public void OnPointerDownDelegate(PointerEventData data){
		this.scaleFlag = true;
	}
	
	public void OnPointerUpDelegate(PointerEventData data){
		this.scaleFlag = false;
	}

	void Start () {
		this.recttransform = GetComponent<RectTransform> ();
		// The scale captured at Start is the released size that Update returns to.
		this.initScale = this.recttransform.transform.localScale;
		EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
		var entryD = new EventTrigger.Entry(){eventID = EventTriggerType.PointerDown};
		entryD.callback.AddListener( ( data ) => { OnPointerDownDelegate((PointerEventData)data); } );
		var entryU = new EventTrigger.Entry(){eventID = EventTriggerType.PointerUp};
		entryU.callback.AddListener( ( data ) => { OnPointerUpDelegate((PointerEventData)data); } );
		trigger.triggers.Add(entryD);
		trigger.triggers.Add(entryU);
	}
	
	void Update () {
		Vector3 scale = this.recttransform.localScale;
		if (scaleFlag) {
			// The scale changes by speed units per second, so going from 1.0 to 0.8 takes about
			// 0.07 s.
			scale.x -= Time.deltaTime * speed;
			if(scale.x <= minScale){
				scale.x = this.minScale;
			}
		} else {
			scale.x += Time.deltaTime * speed;
			if(scale.x >= this.initScale.x){
				scale.x = this.initScale.x;
			}
		}
		// Only x is animated and y copies it, so a non-uniform starting scale becomes uniform
		// after the first frame.
		scale.y = scale.x;
		this.recttransform.localScale = scale;
	}
}
