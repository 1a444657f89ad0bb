/*
 * A serializable set of audio clips, edited in the Inspector wherever another component holds one.
 */
using UnityEngine;


[System.Serializable]
public class PlayerAudio
{
    public AudioClip playerJump;
    public AudioClip nindze;
    public AudioClip MineBombExplosion;
    public AudioClip laser;
    public AudioClip catDollarPickUp;
    public AudioClip bumerangasNukerta;
    public AudioClip success, fail;
    public AudioClip trampoline;
}
