using UnityEngine;

/// <summary>
/// Menu music and effect sounds; shares its object with Fading.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioSource audioMusic;
    public AudioSource audioOthers;
    public AudioClip buttonClickSound;
    public AudioClip mainMenuMusic;

    public void ButtonClick()
    {
        // The sound switch gates every click, also for callers that do not check it themselves.
        if (Constants.isSoundOn())
        {
            audioOthers.PlayOneShot(buttonClickSound);
        }
    }

    public void PlayMainMenuMusic()
    {
        // Music already playing is left alone, so coming back to the menu does not restart it.
        if (Constants.isMusicOn() && !audioMusic.isPlaying)
        {
            audioMusic.clip = mainMenuMusic;
            audioMusic.loop = true;
            audioMusic.Play();
        }
    }

    public void StopMusic()
    {
        audioMusic.Stop();
    }
}
