/*
 * Makes the attached object pulse by moving its x and y scale between 0.925 and 1.075, turning
 * around at each bound.
 */
using UnityEngine;

public class LogoScale : MonoBehaviour
{
    const float scaleRange = 0.075f;
    /// <summary>
    /// At 0.15 per second one sweep across the 0.15 range takes about a second.
    /// </summary>
    const float scaleSpeed = 0.15f;

    /// <summary>
    /// Starts growing; each bound clamps scale.x and reverses direction.
    /// </summary>
    bool scaleFlag = true;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 scale = transform.localScale;

        if (scaleFlag)
        {
            scale.x += Time.deltaTime * scaleSpeed;
            if (scale.x >= 1.0f + scaleRange)
            {
                scale.x = 1.0f + scaleRange;
                scaleFlag = false;
            }
            scale.y = scale.x;
        }
        else
        {
            scale.x -= Time.deltaTime * scaleSpeed;
            if (scale.x <= 1.0f - scaleRange)
            {
                scale.x = 1.0f - scaleRange;
                scaleFlag = true;
            }
            scale.y = scale.x;
        }
        transform.localScale = scale;
    }
}
