/*
 * Drives a full-screen sprite fade used for scene changes. Start makes the sprite opaque and
 * Update fades it out at alphaSpeed per second until fadeCanFlag is set. The public SceneChange
 * records the target scene and sets fadeOutFlag; Update then raises alpha and, once it reaches 1,
 * loads that scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeController : MonoBehaviour
{
    public enum SCENE
    {
        TITLE,
        MODE,
        STAGE,
        GAME,
        RESULT,
        HELP,
    }

    public bool fadeOutFlag = false;
    public bool fadeCanFlag = false;

    SCENE scene;

    SpriteRenderer spriteRenderer;

    /// <summary>
    /// Alpha changes by 3 per second, so a full fade in or out takes about a third of a second.
    /// </summary>
    const float alphaSpeed = 3.0f;

    /// <summary>
    /// Returns fadeCanFlag, which only becomes true once the opening fade has finished.
    /// </summary>
    public bool IsFadeOut()
    {
        return (fadeCanFlag);
    }

    // Use this for initialization
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        Color color = spriteRenderer.color;
        color.a = 1.0f;
        spriteRenderer.color = color;

        
    }

    public void SceneChange(SCENE scene)
    {
        fadeOutFlag = true;
        this.scene = scene;
    }

    void SceneChange()
    {
        switch (scene)
        {
            case SCENE.TITLE:
                SceneManager.LoadScene("TitleScene");
                break;
            case SCENE.MODE:
                SceneManager.LoadScene("ModeScene");
                break;
            case SCENE.STAGE:
                SceneManager.LoadScene("StageScene");
                break;
            case SCENE.GAME:
                SceneManager.LoadScene("GameScene");
                break;
            case SCENE.RESULT:
                SceneManager.LoadScene("ResultScene");
                break;
            case SCENE.HELP:
                SceneManager.LoadScene("HelpScene");
                break;
            default:
                break;
        }
    }
        
        

        // Update is called once per frame
        void Update()
    {
        Color color = spriteRenderer.color;
        // The opening fade only runs while no fade-out is requested, so a scene change started
        // mid-fade takes over and raises alpha from its current value.
        if (fadeOutFlag == false && fadeCanFlag == false)
        {
            color.a -= Time.deltaTime * alphaSpeed;
            if (color.a <= 0.0f)
            {
                fadeCanFlag = true;
            }
        }
        if (fadeOutFlag == true)
        {
            color.a += Time.deltaTime * alphaSpeed;
            if (color.a >= 1.0f)
            {
                SceneChange();
            }
        }
        spriteRenderer.color = color;


    }

}
