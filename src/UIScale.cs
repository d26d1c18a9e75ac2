/*
 * While scaleFlag is on, pulses the UI element's x and y scale between its starting x scale minus
 * and plus rangeScale at speed per second; when off, it snaps back to the starting scale.
 */
using UnityEngine;

public class UIScale : MonoBehaviour
{
    public bool scaleFlag = false;
    public float speed;
    public float rangeScale;

    Vector3 initScale;
    bool direction = false;

    RectTransform recttransform;

    // Use this for initialization
    void Start()
    {
        recttransform = GetComponent<RectTransform>();
        // The starting scale is captured once in Start and is both the pulse centre and the value
        // restored when scaleFlag turns off.
        initScale = recttransform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (scaleFlag)
        {
            Vector3 scale = recttransform.localScale;

            if (direction == false)
            {
                scale.x += speed * Time.deltaTime;
                if (scale.x >= initScale.x + rangeScale)
                {
                    scale.x = initScale.x + rangeScale;
                    direction = true;
                }
            }
            else
            {
                scale.x -= speed * Time.deltaTime;
                if (scale.x <= initScale.x - rangeScale)
                {
                    scale.x = initScale.x - rangeScale;
                    direction = false;
                }
            }
            // y always copies x, so an element with unequal starting x and y scales becomes
            // square-scaled while pulsing.
            scale.y = scale.x;

            recttransform.localScale = scale;
        }
        else
        {
            recttransform.localScale = initScale;
        }
    }
}
