using UnityEngine;

/// <summary>
/// Plays music and sound effects by clip name; one copy lives on across scene loads. Music plays
/// only while DataManager's bgmFlag is on, effects only while its seFlag is on.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
    public AudioClip[] bgm;
    public AudioClip[] se;

    private AudioSource bgmSource;
    private AudioSource seSource;

    void Awake()
    {
        // A second tagged copy removes itself, as DataManager does.
        if (1 < GameObject.FindGameObjectsWithTag("AudioManager").Length)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);

        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        seSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayBGM(string name)
    {
        if (!DataManager.Instance.bgmFlag)
        {
            return;
        }
        bgmSource.clip = FindClip(bgm, name);
        bgmSource.Play();
    }

    public void StopBGM()
    {
        bgmSource.Stop();
    }

    public bool IsPlayingBGM()
    {
        return bgmSource.isPlaying;
    }

    public void PlaySE(string name)
    {
        if (!DataManager.Instance.seFlag)
        {
            return;
        }
        seSource.PlayOneShot(FindClip(se, name));
    }

    private AudioClip FindClip(AudioClip[] clips, string name)
    {
        return System.Array.Find(clips, clip => clip.name == name);
    }
}
