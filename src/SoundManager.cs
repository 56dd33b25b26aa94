/*
 * Holds the game's audio sources, kept alive across scene loads from Start, with a play method and
 * often a stop method for each. The train move sound is the only one this class sets to loop.
 * Playing the stop or accident sound ends that loop first, so they never play together.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource TrainStartSound;

    public AudioSource TrainStopSound;

    public AudioSource TrainMoveSound;

    public AudioSource TrackSwitchSound;

    public AudioSource JunctionRotateSound;

    public AudioSource TrainAccidentSound;

    public AudioSource WinSound;

    public AudioSource LooseSound;

    public AudioSource popupSound;

    public AudioSource popupCloseSound;

    public AudioSource BGMusic;

    private void Start()
    {
        // Persists the whole GameObject, so the sources referenced here survive loads only if they
        // sit on this object or its children.
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
    }

    private void Update()
    {
    }

    public void playBGMusic()
    {
        this.BGMusic.Play();
    }

    public void stopBGMusic()
    {
        this.BGMusic.Stop();
    }

    public void playTrainStartSound()
    {
        this.TrainStartSound.Play();
    }

    public void playTrainStopSound()
    {
        this.stopTrainMoveSound();
        this.TrainStopSound.Play();
    }

    public void playTrainMoveSound()
    {
        // loop is set on every play because stopTrainMoveSound clears it.
        this.TrainMoveSound.loop = true;
        this.TrainMoveSound.Play();
    }

    public void playTrackSwitchSound()
    {
        this.TrackSwitchSound.Play();
    }

    public void playJunctionRotateSound()
    {
        this.JunctionRotateSound.Play();
    }

    public void playTrainAccidentSound()
    {
        this.stopTrainMoveSound();
        this.TrainAccidentSound.Play();
    }

    public void playwinSound()
    {
        this.WinSound.Play();
    }

    public void playpopupSound()
    {
        this.popupSound.Play();
    }

    public void playpopupCloseSound()
    {
        this.popupCloseSound.Play();
    }

    public void playLooseSound()
    {
        this.LooseSound.Play();
    }

    public void stopTrainStartSound()
    {
        this.TrainStartSound.Stop();
    }

    public void stopTrainStopSound()
    {
        this.TrainStopSound.Stop();
    }

    public void stopTrainMoveSound()
    {
        this.TrainMoveSound.loop = false;
        this.TrainMoveSound.Stop();
    }

    public void stopTrackSwitchSound()
    {
        this.TrackSwitchSound.Stop();
    }

    public void stopJunctionRotateSound()
    {
        this.JunctionRotateSound.Stop();
    }

    public void stopTrainAccidentSound()
    {
        this.TrainAccidentSound.Stop();
    }
}
