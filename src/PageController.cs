/*
 * Fills one page of a 3-by-3 stage grid. Start gives each button's ButtonNumber its stage index
 * from page and slot, and hides slots at or past stageMax; SetSprite shows each stage's sprite if
 * it is unlocked, or the lock sprite with the button disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageController : MonoBehaviour
{
    const int PAGE_BUTTON_COUNT = 9;    //(3 x 3)
    //ページ番号
    public int pageNumber;

    public GameObject[] gameObjects;


    private int clearNumber;


    public void SetSprite(Sprite[] sprites, Sprite spriteLock, int clear)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            // Stage index is page times 9 plus slot; e.g. page 1, slot 2 gives stage 11.
            int num = pageNumber * PAGE_BUTTON_COUNT + i;
            if (num < sprites.Length)
            {
                Image image = gameObjects[i].GetComponent<Image>();
                Button button = gameObjects[i].GetComponent<Button>();

                // Stages up to and including the clear count are open, so a clear count of 0 still
                // opens the first stage.
                if (num <= clear)
                {
                    image.sprite = sprites[num];
                    button.interactable = true;
                }
                else
                {
                    image.sprite = spriteLock;
                    button.interactable = false;
                }
            }
        }
        clearNumber = clear;
    }



    // Use this for initialization
    void Start()
    {

        bool breakFlag = false;
        for (int i = 0; i < gameObjects.Length; i++)
        {
            ButtonNumber obj = gameObjects[i].GetComponent<ButtonNumber>();
            obj.number = pageNumber * PAGE_BUTTON_COUNT + i;
            if (obj.number >= DataManager.Instance.stageMax)
            {
                gameObjects[i].SetActive(false);
                // If even the first slot is past stageMax the page has no stages, so the whole
                // page object is hidden.
                if (i == 0)
                {
                    breakFlag = true;
                }
            }
        }

        if (breakFlag)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
