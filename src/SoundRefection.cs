/*
 * Plain record for one sound: id, AudioSource, playing flag, clip length and an IEnumerator timer.
 */
using System.Collections;
using UnityEngine;

public class SoundRefection
{
    public int soundId;
    public AudioSource thisAudioSource;
    public bool isPlaying;
    public float clipLength;
    public IEnumerator ieTimer;

    public SoundRefection()
    {

    }
}
