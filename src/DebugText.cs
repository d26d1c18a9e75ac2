/*
 * Creates one text object from the prefab for each slot in debugText when it starts, parents each
 * to the given canvas and stacks them down the canvas.
 */
using UnityEngine;

public class DebugText : MonoBehaviour
{
    public GameObject parentCanvas;
    public GameObject prefabDebugText;

    public GameObject[] debugText;



    void Start()
    {
        for (int i = 0; i < debugText.Length; i++)
        {
            Vector3 pos = Vector3.zero;
            pos.x = 20;
            // Each row sits 20 units below the last: i = 0 gives y -20, i = 1 gives -40.
            pos.y = -20 * i - 20;

            // Kept as the position within the canvas
            debugText[i] = GameObject.Instantiate(prefabDebugText, pos, Quaternion.identity);
            debugText[i].transform.SetParent(parentCanvas.transform, false);
        }
    }

    void Update()
    {

    }
}
