/*
 * Switches the player between an on-foot fighter and a vehicle, and turns joystick input into the
 * fighter's animations. ChangePlayerCTRL toggles between the two modes, while StartFighter and
 * StartVehicle force one of them. Each hides the UI, marks the state Disconnected, attaches or
 * detaches components and starts a coroutine. That coroutine searches the scene each frame until
 * the needed controllers exist, then marks the state Connected with the new type. Every frame,
 * LateUpdate reads this shared state to fade the waiting overlay and, for a living connected
 * fighter only, to drive walk, run and idle from the joystick's Y axis.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PlayerInputCtrl : MonoBehaviour {
	
	//Player Controller Type
	public enum CTRL{NONE, Fighter, Vehicle}
	/// <summary>
	/// NONE while a connecting coroutine is searching; Fighter or Vehicle once it finishes.
	/// LateUpdate and ChangePlayerCTRL branch on this value.
	/// </summary>
	public CTRL PlayerType;
	//Player Controller State
	public enum State{NONE, Connected, Disconnected}
	/// <summary>
	/// Disconnected makes ChangePlayerCTRL, StartFighter and StartVehicle return early. Together
	/// with PleaseWait it also shows the waiting overlay.
	/// </summary>
	public State PlayerState;
	
	//Player Communication 
	public float speed = 0f;
	public float moveSpeed = 0f;
	
	//Player Parameter
	public float walkThreshold;
	/// <summary>
	/// Compared against the joystick Y axis in both directions. If runThreshold is at or below
	/// walkThreshold, the walk branch can never be reached.
	/// </summary>
	public float runThreshold;
	public float walkSpeed;
	public float walkSpeedCombat;
	public float runSpeed;
	public float runSpeedCombat;
	//Player Parameter
	
	public bool isDelay;
	public bool isShoot;
	public bool isReloading;
	/// <summary>
	/// Set when a connecting coroutine starts. Cleared when it connects or when the overlay
	/// finishes fading in LateUpdate.
	/// </summary>
	private bool PleaseWait = false;
	
	//All required object of player for Fighter Controller
	public GameObject MyPlayerObj;
	public MapCanvasController MiniMap;
	public PlayerCtrl MyPlayer;
	public ETCJoystick JoyStick;
	
	//All required object of Vehicle Controller
	public PlayerController VehicleCTRL;
	public RCCCarCamera VehiclcCameraCTRL;
	public Camera FighterCamera;
	public PlayerVehicleSpawnPoint SpawnPoint;
	public GameSceneController GameController;
	public GameObject CarPickButton;

	//UI Gameobject of player
	public GameObject AllUI;
	public GameObject FighterUI;
	public GameObject VehicleUI;
	public CanvasGroup CGPleasewait;
	//
	public GameObject[] Modes;
	/// <summary>
	/// Position within ActiveWeapons, not the weapon id itself.
	/// </summary>
	public int ShootTypeIndex = 0;
	/// <summary>
	/// Holds weapon ids 0, 1 and 2 for the keys MyBat, MyPistol and MyRifle, added in that order
	/// when the stored value is 1.
	/// </summary>
	public List<int> ActiveWeapons = new List<int>();
	
	public Camera getFighterCamera(){
		return FighterCamera;
	}
	
	void Start(){
		MiniMap = FindObjectOfType<MapCanvasController> ();
	}

	/// <summary>
	/// Adds weapons whose stored value is 1 but never removes any; within this class only
	/// ConnectingPlayer clears the list.
	/// </summary>
	public void UpdateWeapons(){
		if (PlayerPrefs.GetInt ("MyBat") == 1) {
			if(!ActiveWeapons.Contains(0)){
				ActiveWeapons.Add(0);
			}
		}
		
		if (PlayerPrefs.GetInt ("MyPistol") == 1) {
			if(!ActiveWeapons.Contains(1)){
				ActiveWeapons.Add(1);
			}
		}
		
		if (PlayerPrefs.GetInt ("MyRifle") == 1) {
			if(!ActiveWeapons.Contains(2)){
				ActiveWeapons.Add(2);
			}
		}
	}

	
	public void CarPicker(bool active){
		CarPickButton.SetActive (active);
	}

	/// <summary>
	/// Each frame, retries FindObjectOfType until the vehicle controller and then its camera both
	/// exist, holding the state at Disconnected and the type at NONE meanwhile.
	/// </summary>
	IEnumerator ConnectingVehicle(){
		ShowUI ("Vehicle");
		PleaseWait = true;
		//Search for Vehicle Controller
		while(VehicleCTRL == null){
			VehicleCTRL = FindObjectOfType<PlayerController>();
			ShowConsoleMessage("yellow","Vehicle is Connecting...");
			PlayerState = State.Disconnected;
			PlayerType = CTRL.NONE;
			yield return null;
		}
	
		//Search for Vehicle Camera Controller
		while(VehiclcCameraCTRL == null){
			VehiclcCameraCTRL = FindObjectOfType<RCCCarCamera>();
			ShowConsoleMessage("yellow","Vehicle Camera is Connecting...");
			PlayerState = State.Disconnected;
			PlayerType = CTRL.NONE;
			yield return null;
		}
		ShowConsoleMessage("green","Vehicle Camera is Connected...");


		//Then Attach Vehicle PlugINs
		PleaseWait = false;
		PlayerType = CTRL.Vehicle;
		PlayerState = State.Connected;
		VehicleCTRL.Attach ();
		VehiclcCameraCTRL.Attach ();
		MiniMap.setPlayer(VehicleCTRL.gameObject.transform);
		// Stored so a later switch back to fighter can place the new player at this point.
		SpawnPoint = FindObjectOfType<PlayerVehicleSpawnPoint> ();
		StopCoroutine(ConnectingVehicle());		
	}
	
	/// <summary>
	/// The switch only proceeds from the Connected state, so a press while a switch is still
	/// connecting leaves that switch running.
	/// </summary>
	public void ChangePlayerCTRL(){
		print ("Change Controller..........");
		// Any state other than Disconnected, including NONE, lets the switch proceed.
		if (PlayerState == State.Disconnected)
			return;
		// Every StartCoroutine in this class follows StopAllCoroutines, so two connecting loops
		// never run at once.
		StopAllCoroutines ();
		
	
		print ("Change Controller..........");
		ShowUI ("NONE");
		// Set before the coroutine starts, so a second press during the switch returns at the
		// check above.
		PlayerState = State.Disconnected;
		if (PlayerType == CTRL.Fighter) {
			if(VehicleCTRL){
				VehicleCTRL.Attach ();
			}
			
			if(VehiclcCameraCTRL){
				VehiclcCameraCTRL.Attach ();
			}
			
			if(MyPlayer){
				MyPlayer.Detach();
			}
			
			if(JoyStick){
				JoyStick.enableCamera = false;
			}
			
			StartCoroutine(ConnectingVehicle ());

			
			// Retargets every object tagged Enemy: a Gangster aims at the vehicle, and an
			// EnemyLocator in its parents switches to the vehicle camera.
			GameObject[] Enemys = GameObject.FindGameObjectsWithTag("Enemy");
			for(int i = 0;i < Enemys.Length;i++){
				if(Enemys[i].GetComponent<Gangster>()){
					Enemys[i].GetComponent<Gangster>().ChangeAimTarget("Vehicle");
				}
				
				if(Enemys[i].GetComponentInParent<EnemyLocator>()){
					Enemys[i].GetComponentInParent<EnemyLocator>().changeMainCamera(VehiclcCameraCTRL.gameObject.GetComponent<Camera> ());
				}
			}
			
		} else if (PlayerType == CTRL.Vehicle) {
			if(VehicleCTRL){
				VehicleCTRL.Detach();
			}
			
			if(VehiclcCameraCTRL){
				VehiclcCameraCTRL.Detach();
			}

			if (SpawnPoint != null) {
				// Spawns a fighter only when none exists in the scene, so repeated switches create
				// no duplicates.
				if(FindObjectOfType<PlayerCtrl>() == null){
					GameObject Player = Instantiate(MyPlayerObj,SpawnPoint.getPosition() ,SpawnPoint.getRotation() ) as GameObject;
					Player.name = "Fighter Player";
				}
				
			} else {
				ShowConsoleMessage("red","Spawn Point not found");
			}
			// ConnectingPlayer then picks up the spawned or existing fighter on a later frame.
			StartCoroutine(ConnectingPlayer ());
			
			
			
			if(JoyStick){
				JoyStick.enableCamera = true;
			}
			
			GameObject[] Enemys = GameObject.FindGameObjectsWithTag("Enemy");
			for(int i = 0;i < Enemys.Length;i++){
				if(Enemys[i].GetComponent<Gangster>()){
					Enemys[i].GetComponent<Gangster>().ChangeAimTarget("Player");
				}
				
				if(Enemys[i].GetComponentInParent<EnemyLocator>()){
					Enemys[i].GetComponentInParent<EnemyLocator>().changeMainCamera(FighterCamera);
				}
			}
			
			// Opens tutorial step 5 only while the stored tutorial value is "None".
			if(PlayerPrefs.GetString("MyTutorial") == "None"){
				UIManager uiman = FindObjectOfType<UIManager>();
				uiman.openTutorialStep(5);
			}
		}
	}

	public void StartFighter(Transform spawnPoint){
		// Unlike ChangePlayerCTRL, coroutines stop before the state check, so a call while
		// Disconnected still ends a running connection before returning.
		StopAllCoroutines ();
		if (PlayerState == State.Disconnected)
			return;
		
		
		print ("Change Controller..........");
		ShowUI ("NONE");
		PlayerState = State.Disconnected;
		if(VehicleCTRL){
			VehicleCTRL.Detach();
		}
		
		if(VehiclcCameraCTRL){
			VehiclcCameraCTRL.Detach();
		}
		
		// Spawns at the transform passed in rather than at SpawnPoint. With a null argument no
		// fighter is spawned, and ConnectingPlayer keeps searching until one appears.
		if (spawnPoint != null) {
			if(FindObjectOfType<PlayerCtrl>() == null){
				GameObject Player = Instantiate(MyPlayerObj,spawnPoint.position ,spawnPoint.rotation ) as GameObject;
				Player.name = "Fighter Player";
			}
			
		} else {
			ShowConsoleMessage("red","Spawn Point ARG not found");
		}
		StartCoroutine(ConnectingPlayer ());
		
		
		
		if(JoyStick){
			JoyStick.enableCamera = true;
		}
	}

	/// <summary>
	/// Forces vehicle mode and detaches the fighter, but unlike ChangePlayerCTRL it does not
	/// retarget enemies.
	/// </summary>
	public void StartVehicle(){
		StopAllCoroutines ();
		if (PlayerState == State.Disconnected)
			return;
		
		print ("Change Controller..........");
		ShowUI ("NONE");
		PlayerState = State.Disconnected;

		if(MyPlayer){
			MyPlayer.Detach();
		}
		
		if(JoyStick){
			JoyStick.enableCamera = false;
		}
		
		StartCoroutine(ConnectingVehicle ());
		
	}

	/// <summary>
	/// Counterpart of ConnectingVehicle for the fighter. It searches each frame for the PlayerCtrl
	/// and then the joystick, then connects, rebuilds the weapon list and starts idle.
	/// </summary>
	IEnumerator ConnectingPlayer(){
		ShowUI ("Fighter");
		PleaseWait = true;
		//Search for Palyer Controller
		while(MyPlayer == null){
			MyPlayer = FindObjectOfType<PlayerCtrl>();
			ShowConsoleMessage("yellow","Palyer is Connecting...");
			PlayerState = State.Disconnected;
			PlayerType = CTRL.NONE;
			yield return null;
		}
		
		ShowConsoleMessage("green","Player is Connected...");
		
		//Search for JoyStick
		while(JoyStick == null){
			JoyStick = FindObjectOfType<ETCJoystick>();
			ShowConsoleMessage("yellow","JoyStick is Connecting...");
			PlayerState = State.Disconnected;
			yield return null;
		}
		
		ShowConsoleMessage("green","JoyStick is Connected...");
		
		
		
		//Then Attach Player to Camera
		PleaseWait = false;
		PlayerState = State.Connected;
		PlayerType = CTRL.Fighter;
		// Relies on an EnemyLocator on the player object.
		MyPlayer.GetComponent<EnemyLocator> ().changeMainCamera (FighterCamera);
		MiniMap.setPlayer(MyPlayer.gameObject.transform);
		
		
		// Rebuilt from scratch, so weapons whose stored value is no longer 1 drop out.
		ActiveWeapons.Clear ();

		// A missing key defaults to 1, so on a first run ActiveWeapons becomes 0, 1, 2.
		if (!PlayerPrefs.HasKey ("MyBat")) {
			PlayerPrefs.SetInt("MyBat" , 1);
		}
		
		if (!PlayerPrefs.HasKey ("MyPistol")) {
			PlayerPrefs.SetInt("MyPistol" , 1);
		}
		
		if (!PlayerPrefs.HasKey ("MyRifle")) {
			PlayerPrefs.SetInt("MyRifle" , 1);
		}

		if (PlayerPrefs.GetInt ("MyBat") == 1) {
			if(!ActiveWeapons.Contains(0)){
				ActiveWeapons.Add(0);
			}
		}
		
		if (PlayerPrefs.GetInt ("MyPistol") == 1) {
			if(!ActiveWeapons.Contains(1)){
				ActiveWeapons.Add(1);
			}
		}
		
		if (PlayerPrefs.GetInt ("MyRifle") == 1) {
			if(!ActiveWeapons.Contains(2)){
				ActiveWeapons.Add(2);
			}
		}

		// Starts idle with the current stick value rather than zero.
		MyPlayer.StartIdle (JoyStick.axisY.axisValue);
		
		StopCoroutine(ConnectingPlayer());		
	}

	/// <summary>
	/// "Fighter" and "Vehicle" enable AllUI and exactly one of the two panels. Any other string,
	/// such as "NONE", hides AllUI and leaves the panels as they were.
	/// </summary>
	public void ShowUI(string typeOfUI){
		AllUI.SetActive (true);
		if (typeOfUI.Equals ("Fighter")) {
			FighterUI.SetActive (true);
			VehicleUI.SetActive (false);
		} else if (typeOfUI.Equals ("Vehicle")) {
			FighterUI.SetActive (false);
			VehicleUI.SetActive (true);
		} else {
			if(AllUI.activeInHierarchy){
				AllUI.SetActive (false);
			}
				
		}
	}
	
	/// <summary>
	/// Blended animation value: eases toward 1 for a forward walk and 2 for a forward run, -1 and
	/// -2 backward, and 0 for idle.
	/// </summary>
	private float animSpeed = 0;
	void LateUpdate(){

		// While a connecting coroutine waits, the overlay snaps fully visible and blocks input.
		if (PlayerState == State.Disconnected && PleaseWait) {
			if (CGPleasewait.alpha != 1f) {
				CGPleasewait.blocksRaycasts = true;
				CGPleasewait.alpha = 1f;
			}
		} else {
			if (CGPleasewait.alpha != 0f) {
				// Fades at 1 alpha unit per second. Starting from 1, it drops below 0.1 after
				// about 0.9 s, then snaps to 0, unblocks input and clears PleaseWait.
				CGPleasewait.alpha = Mathf.MoveTowards (CGPleasewait.alpha, 0f, Time.deltaTime);
				if (CGPleasewait.alpha < 0.1f) {
					CGPleasewait.blocksRaycasts = false;
					CGPleasewait.alpha = 0f;
					PleaseWait = false;
				}
				
			}
		}

		if (JoyStick && PlayerState == State.Connected && 
		    PlayerType == CTRL.Fighter && MyPlayer.getDeathInfo () == false) {
			// Example with walkThreshold 0.2 and runThreshold 0.8: axis 0.5 walks toward 1, 0.9
			// runs toward 2, -0.5 walks toward -1, -0.9 runs toward -2, and 0.1 idles toward 0.
			// animSpeed moves by at most 5 per second.
			if (JoyStick.axisY.axisValue > walkThreshold) {
				if (JoyStick.axisY.axisValue < runThreshold) {
					if(!isShoot && !isDelay){
						animSpeed = Mathf.MoveTowards (animSpeed, 1f, Time.deltaTime * 5f);
						MyPlayer.StartWalking (animSpeed);
					}
				} else {
					if(!isShoot && !isDelay){
						animSpeed = Mathf.MoveTowards (animSpeed, 2f, Time.deltaTime * 5f);
						MyPlayer.StartRunning (animSpeed);
					}
					
				}
			} else if (JoyStick.axisY.axisValue < walkThreshold * -1f) {
				if (JoyStick.axisY.axisValue > runThreshold  * -1f) {
					if(!isShoot  && !isDelay){
						animSpeed = Mathf.MoveTowards (animSpeed, -1f, Time.deltaTime * 5f);
						MyPlayer.StartWalking (animSpeed);
					}
				} else {
					if(!isShoot && !isDelay){
						animSpeed = Mathf.MoveTowards (animSpeed, -2f, Time.deltaTime * 5f);
						MyPlayer.StartRunning (animSpeed);
					}
					
				}
			} else {
				// Idle checks only isShoot, so during a punch or kick with the stick centred,
				// animSpeed still eases back to 0.
				if(!isShoot){
					animSpeed = Mathf.MoveTowards (animSpeed, 0f, Time.deltaTime * 5f);
					MyPlayer.StartIdle (animSpeed);
				}
				
			}
		}

	}
	
	//Action Button
	public void shooting(bool sh){
		if (isReloading)
			return;
		
		MyPlayer.shoot (sh);
		
		isShoot = sh;
		// Locks the joystick Y axis while shooting so movement input stops; punch and kick do the
		// same through isDelay.
		JoyStick.axisY.enable = !isShoot;
	}

	public void reloading(){

	}

	public void evading(){
		// Evading needs the stick pushed forward past 0.05 with no shot, punch or kick in
		// progress.
		if (!isShoot && !isDelay && JoyStick.axisY.axisValue > 0.05f) {
			MyPlayer.evade();
		} 
		
	}
	
	public void punch(bool pu){
		
		isDelay = pu;
		MyPlayer.punch (pu);
		JoyStick.axisY.enable = !isDelay;
	}

	public void bomb(){
	}
	
	public void kick(bool k){
		isDelay = k;
		MyPlayer.kick (k);
		JoyStick.axisY.enable = !isDelay;
	}
	
	public void switchMyWeapon(){

			ShootTypeIndex += 1;

			// Cycles through the unlocked weapons. With three, index 2 advances to 3 and wraps to
			// 0, so the player gets ActiveWeapons[0] at index 0.
			if (ShootTypeIndex >= ActiveWeapons.Count) {
				ShootTypeIndex = 0;
			}
			MyPlayer.SwitchMyWeapon (ActiveWeapons [ShootTypeIndex],ShootTypeIndex);

	}
	
	public void ChangePlayerMode(){
		
		// Passes the current weapon before ChangeMode. Modes[1] is shown when getPlayerMode
		// returns true, Modes[0] otherwise.
		MyPlayer.ChangePlayerMode(ActiveWeapons [ShootTypeIndex],ShootTypeIndex);
		MyPlayer.ChangeMode ();
		if(MyPlayer.getPlayerMode()){
			Modes[0].SetActive(false);
			Modes[1].SetActive(true);
		} else {
			Modes[0].SetActive(true);
			Modes[1].SetActive(false);	
		}
		
		
	}

	//Debugging
	public static void ShowConsoleMessage(string color,string message){
		// Wraps the text in a rich-text color tag, e.g. ("red", "x") logs "<color='red'>AldeVia:
		// x</color>".
		Debug.Log ("<color='" + color + "'>AldeVia: " + message + "</color>");
	}
	//Debugging
}
