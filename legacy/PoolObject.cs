/*
 * When enabled with a positive lifetime, the object waits that many seconds and then hands its
 * GameObject back to ObjectPool; disabling it stops the pending wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolObject : MonoBehaviour
{
	public string poolName;
	public bool isPooled;
	public float lifetime;
	
	private void OnEnable()
	{
        if (lifetime > 0)
        {
            StartCoroutine(AutoDestroy(lifetime));
        }
	}

	private void OnDisable()
    {
		StopAllCoroutines();
	}
	
	IEnumerator AutoDestroy(float time)
	{
        yield return new WaitForSeconds(time);
		ObjectPool.Recycle(gameObject);
	}
}
