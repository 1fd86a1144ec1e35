/*
 * Shakes the object's rotation for 1.5 seconds each time it is enabled.
 */
using UnityEngine;
using DG.Tweening;

public class ShakeImageEffect : MonoBehaviour {
	void OnEnable () {
		transform.DOShakeRotation (1.5f, 90, 10, 90);
	}
}
