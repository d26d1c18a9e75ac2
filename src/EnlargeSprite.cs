using UnityEngine;

public class EnlargeSprite : MonoBehaviour
{
    public bool scaleFlag = false;
    public Vector3 initScale;
    public float scaleSpeed = 3.0f;


    // Use this for initialization
    void Start ()
    {
        // An unset Inspector scale reads as zero x, so it falls back to 1.
        if (initScale.x == 0)
        {
            initScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        transform.localScale = new Vector3(0, 0, 0);
    }
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 scale = transform.localScale;

        // Grows from zero at scaleSpeed per second until it reaches initScale.x (at 3 it reaches 1
        // in about a third of a second), then sets scaleFlag.
        if (scale.x < initScale.x || scale.y < initScale.x)
        {
            scale.x += Time.deltaTime * scaleSpeed;
            scale.y = scale.x;
            if (scale.x >= initScale.x)
            {
                scale.x = initScale.x;
                scale.y = initScale.x;
                scaleFlag = true;
            }
            transform.localScale = scale;
        }

	}
}
