/*
 * Keeps a wrapping index into a sprite array: CountUp and CountDown step count and wrap at either
 * end, and ReturnSprite gives the sprite at count, or null with a log line when count is out of
 * range.
 */
using UnityEngine;

public class ChangeSprites : MonoBehaviour
{
    //差し替えたいスプライト
    public Sprite[] sprites;
    public int count;


    public void CountUp()
    {
        count++;
        if (count >= sprites.Length)
        {
            count = 0;
        }
    }
    public void CountDown()
    {
        count--;
        if (count < 0)
        {
            count = sprites.Length - 1;
        }
    }

    public bool IsRangeArray()
    {
        if (count < 0)
        {
            return false;
        }
        if (count >= sprites.Length)
        {
            return false;
        }
        return true;
    }

    public Sprite ReturnSprite()
    {
        if (IsRangeArray())
        {
            return (sprites[count]);
        }

        Debug.Log("warning ChangeSprite");

        return (null);
    }
}
