using UnityEngine;

/// <summary>
/// Plays the sound effects on DataCtrl's sound channel, the one the sound slider sets and a level
/// exit stops.
/// </summary>
public class AudioCtrl : MonoBehaviour
{
    public static AudioCtrl instance;

    public PlayerAudio playerAudio;

    /// <summary>
    /// The first instance keeps the static slot, as in SFXCtrl.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Play(AudioClip clip)
    {
        DataCtrl.instance.soundSource.PlayOneShot(clip);
    }

    public void Success()
    {
        Play(playerAudio.success);
    }

    public void CatDollarPickup()
    {
        Play(playerAudio.catDollarPickUp);
    }

    public void MineBombExplosion()
    {
        Play(playerAudio.MineBombExplosion);
    }

    public void PlayerJump()
    {
        Play(playerAudio.playerJump);
    }

    public void PlayerNindze()
    {
        Play(playerAudio.nindze);
    }

    public void Tramplynas()
    {
        Play(playerAudio.trampoline);
    }

    /// <summary>
    /// Starts the laser sound once for all the lasers that set shouldLaserSoundBeWorking together.
    /// </summary>
    public void Laser()
    {
        if (DataCtrl.instance.data.shouldLaserSoundBeWorking)
        {
            DataCtrl.instance.data.shouldLaserSoundBeWorking = false;
            DataCtrl.instance.soundSource.clip = playerAudio.laser;
            DataCtrl.instance.soundSource.Play();
        }
    }

    public void LaserTurnOf()
    {
        DataCtrl.instance.soundSource.Stop();
    }
}
