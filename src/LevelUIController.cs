/*
 * Level-selection screen. On start it marks stage buttons as locked or playable, and Escape
 * returns to mission selection. Play and Back play the click sound, wait briefly, and load a scene
 * chosen by an id (1 mission selection, 2 gameplay, 3 main menu), unloading unused assets after
 * each load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelUIController : MonoBehaviour {
	public GameObject[] stagesArray;
	public GameObject loadingPanel;
	public GameObject StoreUI ; 
	private int unlockedLevels = 1;
	void Start () {
        StartCoroutine(InstantiateStages());
        print("uk : Level Selection");
    }
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MissionSelection");
			Resources.UnloadUnusedAssets();
		}
    }

	IEnumerator InstantiateStages()
	{
        Debug.Log("unlocked stages " + unlockedLevels);
        for (int i = 0; i < stagesArray.Length; i++)
		{
			// A stage whose index is below unlockedLevels hides its lock overlay and enables its
			// parent button. With unlockedLevels at 1, only index 0 is playable.
			if(i < unlockedLevels)
			{
				stagesArray[i].SetActive(false);
                stagesArray[i].transform.parent.GetComponent<UnityEngine.UI.Button>().interactable = true;
            }
			else
			{
				stagesArray[i].SetActive(true);
                stagesArray[i].transform.parent.GetComponent<UnityEngine.UI.Button>().interactable = false;

            }
        }
		yield return new WaitForSeconds(0.2f);
	}

	public void Play()
	{
		GameObject admob = GameObject.FindGameObjectWithTag("Admob");
		if(admob != null)
		{
			admob.SendMessage("HideBanner");
		}
		// The loading panel appears at once, while the scene load waits for the coroutine's 0.08 s
		// delay.
		StartCoroutine(waitforSound(2));
		loadingPanel.SetActive(true);

	}
	IEnumerator waitforSound(int id)
	{
		if (Constants.isSoundOn() && GameController.Instance.soundController != null) {
			GameController.Instance.soundController.ButtonClick ();
		}

		yield return new WaitForSeconds(.08f);
		switch (id) {
		case 1:
			Application.LoadLevel("MissionSelection");
			Resources.UnloadUnusedAssets();
			break;
		case 2:
			Application.LoadLevel("GamePlayScene");
			  Resources.UnloadUnusedAssets();
			break;
		case 3:
			Application.LoadLevel ("MainMenuScene");
			  Resources.UnloadUnusedAssets();
			break;

		}
	}


	public void BackClicked(){
		StartCoroutine (waitforSound (1));
	}
		
}
