using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 声音管理：音效按Sound表id播放，背景音乐用单独的循环AudioSource。AudioSource挂在SoundMono上
/// </summary>
public class SoundManager : SingleInstance<SoundManager>
{
    private SoundMono soundMono;
    private AudioSource bgmSource;
    private List<SoundRefection> sounds = new List<SoundRefection>();
    private bool muteBgm;

    public bool MuteSound { get; set; }

    /// <summary>
    /// Setting true stops the music; setting false plays the remembered track again.
    /// </summary>
    public bool MuteBgm
    {
        get { return muteBgm; }
        set
        {
            muteBgm = value;
            if (!IsHaveBgm)
            {
                return;
            }
            if (muteBgm)
            {
                bgmSource.Stop();
            }
            else if (!bgmSource.isPlaying)
            {
                bgmSource.Play();
            }
        }
    }

    public bool IsHaveBgm
    {
        get { return bgmSource != null && bgmSource.clip != null; }
    }

    public void PlayBtnSound()
    {
        PlaySound(1);
    }

    /// <summary>
    /// One-shot sound on a free AudioSource; a new one is added when all are busy.
    /// </summary>
    public void PlaySound(int id)
    {
        if (MuteSound)
        {
            return;
        }
        AudioClip clip = LoadClip(id);
        if (clip == null)
        {
            return;
        }
        CheckHost();
        SoundRefection sound = sounds.Find(s => !s.isPlaying);
        if (sound == null)
        {
            sound = new SoundRefection();
            sound.thisAudioSource = soundMono.gameObject.AddComponent<AudioSource>();
            sounds.Add(sound);
        }
        sound.soundId = id;
        sound.isPlaying = true;
        sound.clipLength = clip.length;
        sound.thisAudioSource.clip = clip;
        sound.thisAudioSource.Play();
        sound.ieTimer = SoundTimer(sound);
        soundMono.StartCoroutine(sound.ieTimer);
    }

    /// <summary>
    /// The track is remembered even while muted, and starts when the music is unmuted.
    /// </summary>
    public void PlayBGMusic(int id)
    {
        AudioClip clip = LoadClip(id);
        if (clip == null)
        {
            return;
        }
        CheckHost();
        bgmSource.clip = clip;
        if (!muteBgm)
        {
            bgmSource.Play();
        }
    }

    private AudioClip LoadClip(int id)
    {
        Sound sound;
        if (!SingleInstance<CoreStaticData>.GetInstance().SoundDic.TryGetValue(id, out sound))
        {
            Debug.LogWarning("can not find sound by id : " + id);
            return null;
        }
        return Resources.Load<AudioClip>("Sound/" + sound.name);
    }

    /// <summary>
    /// Creates the host object with the bgm source on first use; it is kept across scenes.
    /// </summary>
    private void CheckHost()
    {
        if (soundMono == null)
        {
            soundMono = new GameObject("SoundManager").AddComponent<SoundMono>();
            Object.DontDestroyOnLoad(soundMono.gameObject);
            bgmSource = soundMono.gameObject.AddComponent<AudioSource>();
            bgmSource.loop = true;
            sounds.Clear();
        }
    }

    /// <summary>
    /// Frees the entry when its clip has played to the end.
    /// </summary>
    private IEnumerator SoundTimer(SoundRefection sound)
    {
        yield return new WaitForSeconds(sound.clipLength);
        sound.isPlaying = false;
    }
}
