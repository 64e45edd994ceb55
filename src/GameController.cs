/*
 * Singleton holding the selected mission, level and vehicle, the shared sound controller, and the
 * end-of-level flags that UI scripts read and reset.
 */
using UnityEngine;

public class GameController : Singleton<GameController>
{


    public int SelectedMission = 1;
    public int SelectedLevel = 1;
    public int SelectedVehicle;
  
    public SoundController soundController;



    public bool isGameCompleted;
    public int cameFromLevelCompleted;

    public void MissionUnLock()
    {
        if (Instance.SelectedMission == 1)
            PlayerPrefs.SetInt("Mission_1", 0);
        else if (Instance.SelectedMission == 2)
            PlayerPrefs.SetInt("Mission_2", 0);
        
    }


    public int GetUnlockLevels()
    {
        int total = PlayerPrefs.GetInt(SelectedMission + "_", 1);
        print("levels unlock :" + total);
        return total;
    }
    public void SetUnlockLevels()
    {
        // Unlocks the next level only when the level just played is the highest unlocked one. For
        // example, with key 2_ at 5 and level 5 played, the key becomes 6; the value stops at 20.
        if (SelectedLevel == GetUnlockLevels())
        {
            int val = GetUnlockLevels();
            if (val != 20)
            {
                val++;
                PlayerPrefs.SetInt(SelectedMission + "_", val);
                print("Total Levels Unlock = " + GetUnlockLevels());
            }
        }
    }
}
