/*
 * Chooses what the scene shows at start: the tutorial level when Tutorial ends up true, otherwise
 * one mission and level picked from GameController or the inspector. Every other mission's and
 * level's objects are switched off.
 */
using UnityEngine;

[System.Serializable]
public class Mission
{
	public string Name;
	public GameObject MissionGame;
	public GameObject ActiveObjects;
	public GameObject DeactiveObjects;

	public Level[] Levels;
}
[System.Serializable]
public class Level
{
	public string Name;
	public GameObject LevelGame;       
	public GameObject ActiveObjects;
	public GameObject DeactiveObjects;
}

public class MissionHandler : MonoBehaviour {

    public bool Test;

	[Header("	Game Progression")]
	public int MissionNo;
	public int LevelNo;
	public Mission[] Missions;

    //Tutorial Stuffs
    public bool Tutorial;
    public GameObject TutorialLevel;


    void Awake()
    {
        // A missing key means first run: the key is created as None and the tutorial is forced on;
        // Done always turns it off, and any other stored value keeps the inspector's Tutorial
        // setting.
        if (!PlayerPrefs.HasKey("MyTutorial"))
        {
            PlayerPrefs.SetString("MyTutorial","None");
            Tutorial = true;
        }
        if (PlayerPrefs.GetString("MyTutorial") == "Done")
        {
            Tutorial = false;
        }

        if (Tutorial)
        {
            ActiveTutorial();
        }
        else
        {
           

            if (GameController.Instance && !Test)
            {
                // GameController numbers are 1-based, so mission 2 and level 1 become indices 1
                // and 0; Test keeps the inspector values instead.
                MissionNo = GameController.Instance.SelectedMission - 1;
                LevelNo = GameController.Instance.SelectedLevel - 1;
            }
            ActivatMission(MissionNo, LevelNo);
        }
    }
    void ActiveTutorial(){
        UIManager manager = FindObjectOfType<UIManager>();

        manager.openTutorialStep(0);
        
        // The flag is set before SetActive so it is already in place when activation wakes the
        // level object.
        TutorialLevel.GetComponent<LevelProperties>().setTutorial(true);
        TutorialLevel.SetActive(true);
    
    }

    /// <summary>
    /// In the chosen mission, the chosen level's game and ActiveObjects are turned on and its
    /// DeactiveObjects off, while every other level is fully off. Other missions lose their game,
    /// ActiveObjects and DeactiveObjects, but their levels are left as they were.
    /// </summary>
    void ActivatMission(int msn, int lvl)
	{
        print("Mission NO : " + MissionNo + " Level NO: " + LevelNo);
		for (int i = 0; i < Missions.Length;i++)
		{
			if (i == msn)
			{
				for (int j = 0; j < Missions[i].Levels.Length; j++)
				{
					if (j == lvl)
					{
						Missions[i].MissionGame.SetActive(true);
						Missions[i].Levels[j].LevelGame.SetActive(true);
						Missions[i].Levels[j].ActiveObjects.SetActive(true);
						Missions[i].Levels[j].DeactiveObjects.SetActive(false);
					}
					else
					{
						Missions[i].Levels[j].LevelGame.SetActive(false);
						Missions[i].Levels[j].ActiveObjects.SetActive(false);
						Missions[i].Levels[j].DeactiveObjects.SetActive(false);
					}
				}
			}
			else
			{
				Missions[i].MissionGame.SetActive(false);
				Missions[i].ActiveObjects.SetActive(false);
				Missions[i].DeactiveObjects.SetActive(false);
			}
		}
	}

    void Update()
    {
    }
}
