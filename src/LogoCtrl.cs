/*
 * Shows the listed logos in turn as a splash: each starts transparent, fades in with DOTween,
 * holds, fades out and gives way to the next, then scene index 1 loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LogoCtrl : MonoBehaviour
{
	public List<Image> tranUseLogos = new List<Image>();

	void Awake()
	{
		StartCoroutine(ShowLogo());
	}

	IEnumerator ShowLogo()
	{
		for (int i = 0; i < tranUseLogos.Count; i++)
		{
			UITool.SetGameObjectActive(tranUseLogos[i],false);
		}

		yield return 0;
		int _currIndex = 0;
		while (_currIndex < tranUseLogos.Count)
		{
			if (_currIndex > 0)
			{
				UITool.SetGameObjectActive(tranUseLogos[_currIndex - 1],false);
			}
			UITool.SetGameObjectActive(tranUseLogos[_currIndex],true);
			tranUseLogos[_currIndex].color = new Color(1,1,1,0);
			tranUseLogos[_currIndex].DOColor(Color.white,1);
			// Each logo takes four seconds: a one-second fade-in inside these three seconds shown,
			// then a one-second fade-out.
			yield return new WaitForSeconds(3);
			tranUseLogos[_currIndex].DOColor(new Color(1,1,1,0),1);
			yield return new WaitForSeconds(1);
			_currIndex++;
		}

		SceneManager.LoadScene(1);
	}
}
