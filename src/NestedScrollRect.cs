/*
 * A ScrollRect that passes drags along axes it cannot scroll to parent handlers. At the start of a
 * drag it compares the horizontal and vertical movement with its own enabled axes. For the rest of
 * that drag it forwards the begin, drag and end events either to the parent handlers found through
 * FindInterface or to its own ScrollRect logic.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NestedScrollRect : ScrollRect {

    //スクロールビューを直接操作しているか
    bool routeToParent = false;

    //ドラック入力が開始されたときに呼ばれます。	
    public override void OnInitializePotentialDrag(PointerEventData eventData) {
		// The potential-drag notice always goes to both the parents and this view, because routing
		// is not decided until OnBeginDrag.
		FindInterface.DoParentEventSystemHandler<IInitializePotentialDragHandler>(transform, (parent) => parent.OnInitializePotentialDrag(eventData));
        base.OnInitializePotentialDrag(eventData);
	}

    //ドラック入力が行われているときに呼ばれます。
    public override void OnDrag(PointerEventData eventData){
        if (routeToParent){
			FindInterface.DoParentEventSystemHandler<IDragHandler>(transform, (parent) => parent.OnDrag(eventData));
        }else{
            base.OnDrag(eventData);
        }
    }

    //ドラッグ入力が開始されたときに呼ばれます。
    public override void OnBeginDrag(PointerEventData eventData) {
		// With horizontal scrolling off, a delta of (10, 3) routes to the parent, while (3, 10)
		// stays here if vertical scrolling is on. Equal magnitudes never route.
		if (horizontal == false && System.Math.Abs(eventData.delta.x) > System.Math.Abs(eventData.delta.y))
			routeToParent = true;
		else if (vertical == false && System.Math.Abs(eventData.delta.x) < System.Math.Abs(eventData.delta.y))
			routeToParent = true;
		else
			routeToParent = false;

		if (routeToParent)
			FindInterface.DoParentEventSystemHandler<IBeginDragHandler>(transform, (parent) => parent.OnBeginDrag(eventData));
		else
			base.OnBeginDrag(eventData);
	}

    //ドラッグ入力が終了されたときに呼ばれます。
    public override void OnEndDrag(PointerEventData eventData)
    {
        if (routeToParent)
        {
			FindInterface.DoParentEventSystemHandler<IEndDragHandler>(transform, (parent) => parent.OnEndDrag(eventData));
        }
        else
        {
            base.OnEndDrag(eventData);
        }

        // The flag is cleared after each drag so the next drag decides afresh.
        routeToParent = false;
    }    
}
