using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// The loading screen; the bar follows the asynchronous load until the scene is in.
/// </summary>
public class LaodingScene : MonoBehaviour
{
	public GameObject LoadingScreen;
	public Scrollbar progressBar;

	public void startScene(string sceneName, bool showAd, string adNetwork)
	{
		LoadingScreen.SetActive(true);

		if(showAd && IntegrationManager.Instance != null)
		{
			if(adNetwork.Equals("Unity"))
				IntegrationManager.Instance.ShowUnity_SkipableVideo();
		}

		StartCoroutine(LoadAsync(sceneName));
	}

	IEnumerator LoadAsync(string sceneName)
	{
		AsyncOperation ap = SceneManager.LoadSceneAsync(sceneName);
		while(!ap.isDone)
		{
			progressBar.size = ap.progress;
			yield return null;
		}
	}
}
