/*
 * After a 0.1 second wait, compares the title text with a fixed string and picks the win or lose
 * clip from SoundEffectController to play.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BattleBalanceSoundController : MonoBehaviour {

    public AudioSource audioSource;
    public Text title;

    // Use this for initialization
    void Start () {
        StartCoroutine(playSoundAfterDelay());
    }

    IEnumerator playSoundAfterDelay(){
        yield return new WaitForSeconds(0.1f);
        // Only an exact match selects the win sound; any other text, including an empty one, plays
        // the lose sound.
        if (title.text == "挑战成功")
        {
            audioSource.clip = SoundEffectController.getInstance().getWinSound();
        }
        else
        {
            audioSource.clip = SoundEffectController.getInstance().getLoseSound();
        }
        audioSource.Play();
    }
}
