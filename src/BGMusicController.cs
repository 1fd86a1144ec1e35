/*
 * Keeps a single background-music player alive across scene loads, switches between the menu clip
 * and the game clip, and fades the volume to zero over a chosen time. Volume goes back to 1
 * whenever a level loads.
 */
using UnityEngine;

public class BGMusicController : MonoBehaviour {

    public enum MusicType
    {
        MainMenu,
        InGame
    }

    public AudioClip MainMenuGB;
    public AudioClip GameBG;

    public AudioSource BGSource;

    private static BGMusicController _instance;

    void Awake(){
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            // A scene loaded again brings another controller; the kept one goes on playing.
            Destroy(gameObject);
        }
    }

    private bool isFadingOut = false;
    private float fadeTimeFactor = 1f;

    void Update() {
        if (isFadingOut)
        {
            // Volume falls by deltaTime/fTime each frame, so a full fade from 1 takes about fTime
            // seconds; with fTime 2 it drops by 0.5 per second.
            BGSource.volume -= Time.deltaTime / fadeTimeFactor;
            if (BGSource.volume <= 0)
            {
                isFadingOut = false;
            }
        }
    }


    public static BGMusicController getInstance()
    {
        return _instance;
    }

    void Start()
    {
        // This object survives scene loads, so Awake in later scenes finds _instance already set.
        DontDestroyOnLoad(this.gameObject);
    }

    public void changeBGMusic(MusicType type)
    {
        if (type == MusicType.MainMenu)
        {
            BGSource.clip = MainMenuGB;
        }
        else
        {
            BGSource.clip = GameBG;
        }
        // Play starts the clip from the beginning even when the same clip was already playing.
        BGSource.Play();
    }

    void OnLevelWasLoaded()
    {
        // This sets the volume back to full but leaves isFadingOut untouched, so a fade that is
        // still running keeps lowering it.
        BGSource.volume = 1;
    }

    public void fadeOutBGMusic(float fTime = 1f)
    {
        fadeTimeFactor = fTime;
        isFadingOut = true;
    }

}
