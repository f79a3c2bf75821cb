using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingBar : MonoBehaviour
{
	public string sceneName;
	public Slider loadingBar;
	public Text progressText;

	void Start ()
	{
		StartCoroutine (LoadAsync (sceneName));
	}

	// FYI: Had to seperate this function from the main Load, in order to use coroutines to make sure we don't 
	// have a blackscreen when transitioning
	IEnumerator LoadAsync (string sceneLoad)
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync (sceneLoad);

		while (!operation.isDone) {
			float progress = Mathf.Clamp01 (operation.progress / .9f);
			loadingBar.value = progress;
			progressText.text = (progress * 100f).ToString ("f0") + "%";
			yield return null;
		}
	}

}
