/*
 * Plays background music on one AudioSource: runAudioReady swaps in the ready clip only when music
 * is on, while disable and enablee stop and resume it regardless.
 */
using UnityEngine;

/// <summary>
/// The background music.
/// </summary>
public class BGMController : MonoBehaviour
{
    public AudioSource _audio;
    public AudioClip clipReady;

    public void runAudioReady()
    {
        if (GameSave.isMusicON)
        {
            _audio.clip = clipReady;
            _audio.Play();
        }
    }

    public void disable()
    {
        _audio.Stop();
    }

    public void enablee()
    {
        _audio.Play();
    }
}
