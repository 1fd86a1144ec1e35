/*
 * Keeps one sound controller across scene loads and plays short clips through a single shared
 * AudioSource. The first instance to wake becomes the static instance that getInstance returns.
 * The win and lose clips are handed out to callers rather than played here.
 */
using UnityEngine;

public class SoundEffectController : MonoBehaviour {

	public AudioClip openWindow;
	public AudioClip clickSound;
	public AudioClip furySound;
	public AudioClip getCoinSound;
	public AudioClip winSound;
	public AudioClip loseSound;
	public AudioClip flipSound;
	public AudioClip upgradeSound;
	public AudioClip mouseSound;
	public AudioSource audioSource;
	private static SoundEffectController _instance;
	void Awake(){
		if (_instance == null) {
			_instance = this;
		} else {
			// A scene loaded again brings another controller; the kept one goes on playing.
			Destroy (gameObject);
		}
	}

	void Start(){
		GameObject.DontDestroyOnLoad (this.gameObject);
	}

	public static SoundEffectController getInstance(){
		return _instance;
	}

	/// <summary>
	/// Every play method reuses audioSource, so starting one clip stops whichever clip was playing.
	/// </summary>
	public void playButtonCLickSound(){
		audioSource.clip = clickSound;
		audioSource.Play();
	}

	public void playFlipSoundEffect (){
		audioSource.clip = flipSound;
		audioSource.Play();
	}

	public void playGetCoinSound(){
		audioSource.clip = getCoinSound;
		audioSource.Play();
	}

	public AudioClip getWinSound(){
		return winSound;
	}

	public AudioClip getLoseSound(){
		return loseSound;
	}

	public void playUpgradeSound(){
		audioSource.clip = upgradeSound;
		audioSource.Play();
	}
}
