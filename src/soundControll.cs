using UnityEngine;

// Level sound and crash sound, on the AudioSource beside it
public class soundControll : MonoBehaviour
{
    public AudioClip levelSound;
    public AudioClip crashSound;

    public void sound_()
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = levelSound;
        source.Play();
    }

    //Mute when playing, unmute when muted
    public void muteSound()
    {
        AudioSource source = GetComponent<AudioSource>();
        source.mute = !source.mute;
    }

    public void collisionImpact()
    {
        GetComponent<AudioSource>().PlayOneShot(crashSound);
    }
}
