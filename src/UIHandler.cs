/*
 * Holds the main-menu panels and their back buttons; menu scripts find this object with
 * FindObjectOfType to toggle those panels.
 */
using UnityEngine;




public class UIHandler : MonoBehaviour {

    public GameObject mainMenuPanel;
    public GameObject missionSelectionPanel;
    public GameObject vehicleSelectionPanel;
    public GameObject missileScreenUI;
    public GameObject backExitBtn;
    public GameObject backMissionSelectionBtn;
    public GameObject backSpin;
    public GameObject backVehicleScreenBtn;
    public GameObject backMissileScreenBtn;
    public GameObject backInapp;
    public GameObject backMoreGame;
    

}
