/*
 * Plays the game's sounds through five audio sources that are set from outside. Menu music starts
 * in Start. The start methods switch between the two music tracks, stopping one before playing the
 * other. Muting affects only the two music sources, never the three effect sounds.
 */
using UnityEngine;

public class musicManager : MonoBehaviour
{
    public AudioSource menuMusic;
    public AudioSource gameMusic;
    public AudioSource jumpSound;
    public AudioSource coinSound;
    public AudioSource powerupSound;

    void Start()
    {
        menuMusic.Play();
    }

    public void startMenuMusic()
    {
        gameMusic.Stop();
        menuMusic.Play();
    }

    public void startGameMusic()
    {
        menuMusic.Stop();
        gameMusic.Play();
    }

    public void muteMusic()
    {
        menuMusic.mute = true;
        gameMusic.mute = true;
    }

    public void unMuteMusic()
    {
        menuMusic.mute = false;
        gameMusic.mute = false;
    }

    public void playJumpSound()
    {
        jumpSound.Play();
    }

    public void playCoinSound()
    {
        coinSound.Play();
    }

    public void playPowerupSound()
    {
        powerupSound.Play();
    }
}
