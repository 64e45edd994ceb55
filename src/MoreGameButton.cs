/*
 * Makes the scene object named "MoreGamesPrefab" visible and clickable by turning its CanvasGroup
 * fully on whenever OpenMoreGame is called.
 */
using UnityEngine;

public class MoreGameButton : MonoBehaviour
{
    GameObject moreGameObject;
 
    void  Awake(){
        // The lookup runs once here; if no such object exists, OpenMoreGame does nothing.
        moreGameObject = GameObject.Find("MoreGamesPrefab");
    }
    public void OpenMoreGame()
    {
        if (moreGameObject)
        {
            moreGameObject.GetComponent<CanvasGroup>().alpha = 1;
            moreGameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
            moreGameObject.GetComponent<CanvasGroup>().interactable = true;
        }

    }
}
