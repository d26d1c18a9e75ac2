using UnityEngine;
using UnityEngine.UI;

public class SoundFlagCheck : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        ChangeSprites cs = GetComponent<ChangeSprites>();

        // Mirrors only the music flag, with sprite 0 for on and sprite 1 for off.
        if (DataManager.Instance.bgmFlag == true)
        {
            GetComponent<Image>().sprite = cs.sprites[0];
        }
        else
        {
            GetComponent<Image>().sprite = cs.sprites[1];
        }

	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
