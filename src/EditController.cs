/*
 * Builds a width-by-height float grid whose border cells are 1 and interior cells 0, then writes
 * it to the log as comma-separated rows when it starts.
 */
using UnityEngine;

public class EditController : MonoBehaviour
{
    private float[,] stageMapDatas;
    private int width = 5;
    private int height = 5;


    private void InitArray(int width, int height)
    {

        // New float arrays start at 0, so only border cells need writing; a 5 by 5 grid gets 16
        // ones around 9 zeros.
        stageMapDatas = new float[height, width];

        for (int h = 0; h < this.height; h++)
        {
            for (int w = 0; w < this.width; w++)
            {
                if (w == 0 || w == this.width - 1 || h == 0 || h == this.height - 1)
                {
                    stageMapDatas[h, w] = 1;
                }
            }
        }
    }

    private void Log()
    {
        string log = string.Empty;

        for (int h = 0; h < height; h++)
        {
            for (int w = 0; w < width; w++)
            {
                // Each value is cast to int before formatting, so a cell holding 1.0 prints as 1.
                log += string.Format("{0:D}", (int)stageMapDatas[h, w]);
                if (w != width - 1)
                {
                    log += ",";
                }
            }
            if (h != width - 1)
            {
                log += "\n";
            }
        }
        Debug.Log(log);
    }

    // Use this for initialization
    void Start ()
    {
        InitArray(width, height);
        Log();


	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
