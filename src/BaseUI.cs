/*
 * Button handlers for an in-game panel. Each one plays the click sound only when sound is enabled
 * and a sound controller exists. It then reloads the current scene, returns to the main menu, or
 * hides the panel.
 */
using UnityEngine;

public class BaseUI : MonoBehaviour {

    
    public void Replay()
    {
        if (Constants.isSoundOn() && GameController.Instance.soundController != null)
        {
            GameController.Instance.soundController.ButtonClick();
        }
        // This is reset first because timeScale is global and survives a scene load, so a paused
        // value of 0 would freeze the reloaded scene.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);

        IntegrationManager.Instance.ReplayButton();
    }
    public void Home()
    {
        if (Constants.isSoundOn() && GameController.Instance.soundController != null)
        {
            GameController.Instance.soundController.ButtonClick();
        }
        Time.timeScale = 1;
        IntegrationManager.Instance.HomeButton();
        Application.LoadLevel("MainMenuScene");
    }

    public void Resume()
    {
        if (Constants.isSoundOn() && GameController.Instance.soundController != null)
        {
            GameController.Instance.soundController.ButtonClick();
        }
        Time.timeScale = 1;
        // Resuming only hides this panel, so the pause button can show it again.
        gameObject.SetActive(false);
    }

    public void AdsCalling()
    {
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.SpecialAdsCalling();
        }
    }
}
