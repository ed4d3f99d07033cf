/*
 * Plays the click sound through the AudioSource wired into clickAudio.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour
{
    public AudioSource clickAudio; //点击音效

    public void playClickAudio()
    {
        clickAudio.Play();
    }
}
