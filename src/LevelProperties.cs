/*
 * Configures one level: on Awake it spawns the player either as a fighter at a set point or as the
 * chosen vehicle. When the object carries a NavMeshAgent and vehicle enemies are configured, it
 * then starts a coroutine that places each enemy vehicle on its waypoint path. Fighter enemies are
 * never spawned on Awake; spawnFightersNow starts a coroutine that finds reachable NavMesh points
 * around this object and places fighters there one at a time. Both spawn paths share the UIManager
 * and PlayerInputCtrl found in Awake, and the tutorial flag changes which target spawned fighters
 * aim at.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelProperties : MonoBehaviour
{



    [System.Serializable]
	public class PlayerSetting
	{
        public string Name;
        public GameObject Vehicle;

		/// <summary>
		/// Filled in startVehicle from GameController's selected vehicle and used as the index into
		/// the UI manager's PlayerList.
		/// </summary>
		public int IndexOfVehicle { get; set; }
	}

    [System.Serializable]
    public class EnemyVehicles
    {
        /// <summary>
        /// Each value except None is passed by its own name as the behaviour string to the spawned
        /// EnemyController; None gets no behaviour call.
        /// </summary>
        public enum EnemyType
        {
            None = 0,
            EnemyWithCar = 1,
            EnemyWithGun = 2,
            EnemyWithMissile = 3,
            EnemyWithGrenade = 4,
            EnemyWithMine = 5,

        };
        public string Name;
        public EnemyType EnemyVehicleType;
        public int spwaningIndex;        //On this waypoint the enemy vehicle will spawned
        /// <summary>
        /// Its waypoints list is indexed by spwaningIndex both for the spawn pose and for the path
        /// start, so that index must fall within the list.
        /// </summary>
        public RCCAIWaypointsContainer path;
        public Transform initialposition;
    }

    [System.Serializable]
    public class EnemyFighters
    {
        /// <summary>
        /// Normal, Bat, Pistol and Rifle are passed by name as behaviour strings to the spawned
        /// Gangster; None leaves the behaviour unset.
        /// </summary>
        public enum EnemyType
        {
            None = 0,
            Normal = 1,
            Bat = 2,
            Pistol = 3,
            Rifle = 4,
        };
        public string Name;
        public EnemyType EnemyFighterType;
        /// <summary>
        /// How many fighters of this entry to spawn; Spwan works through entries in array order,
        /// finishing one entry before moving to the next.
        /// </summary>
        public int Count;
    }

    //Playser Start Type
    public enum MyTypeOfPlayer
	{
		Fighter,
		Vehicle

	};

    public PlayerSetting PlayerVehicle;

    public GameObject Vehicle_Enemy_Prefab;      //Prefab For Vehicle
    public GameObject Fighter_Enemy_Prefab;     //Prefab For Fighter

    public float LevelTime;     //Level time in second
    /// <summary>
    /// Also the number of VehicleEnemies entries SpwanVehicle reads, so it must not exceed that
    /// array's length.
    /// </summary>
    public int totalEnemyVehicle;           //Total enemy spawned
    public EnemyVehicles[] VehicleEnemies;  //Vehicle Enemies

    /// <summary>
    /// Total number of fighters that one Spwan run places, taken across FighterEnemies in order.
    /// </summary>
    public int totalFighters;
    public EnemyFighters[] FighterEnemies;  //Fighter Enemies

    /// <summary>
    /// Only its CalculatePath is used, to check that a sampled point is reachable; without the
    /// agent, Awake spawns no enemies.
    /// </summary>
    NavMeshAgent Spawner;   //Constraint to calculate random pointes
    PlayerInputCtrl PICTRL;     //TO start vehicle
    UIManager manager;      //UI Management
    public Transform playerStartPosition;   //Player start position
    public MyTypeOfPlayer StartingControls;
    public Transform spawnPointForPlayerFighter;

    public GameObject Endpoint;

    /// <summary>
    /// Radius of the random sphere around this object used to pick fighter spawn points, and also
    /// the maximum distance for snapping a point to the NavMesh.
    /// </summary>
    public float spawnRadius = 20f;


    public bool isTutorialLevel;


    public float getLevelTime()
    {
        return LevelTime;
    }
    public void setTutorial(bool b)
    {
        isTutorialLevel = b;
    }



    /// <summary>
    /// Stops every coroutine on this component, including an unfinished SpwanVehicle, before
    /// starting a fresh fighter run; a second call restarts the run from the first entry.
    /// </summary>
    public void spawnFightersNow()
    {
        StopAllCoroutines();
        StartCoroutine(Spwan());
    }
    public void setActiveEndPoint(bool b)
    {
        Endpoint.SetActive(b);
    }

    /// <summary>
    /// Fighter start hands the fixed spawn transform to the input controller; no vehicle is
    /// instantiated.
    /// </summary>
    void startFighter()
    {
                       //Setting whether we need car-picker or not  
        manager.setCarPicker(false);
        PICTRL.StartFighter(spawnPointForPlayerFighter);
    }

    void startVehicle()
    {
        //First start player then All enemies
        int randomIndex = Random.Range(0, VehicleEnemies.Length);


        //Start Player Vehicle
        PlayerVehicle.IndexOfVehicle = GameController.Instance.SelectedVehicle;
        print("Vehicle Index : " + PlayerVehicle.IndexOfVehicle);
        // The selected index picks a prefab from UIManager.PlayerList; the instance is stored in
        // PlayerVehicle and renamed before PICTRL.StartVehicle runs.
        GameObject targetCar = manager.PlayerList[PlayerVehicle.IndexOfVehicle];
        GameObject TheVehicle = Instantiate(targetCar, playerStartPosition.position, playerStartPosition.rotation) as GameObject;
        PlayerVehicle.Vehicle = TheVehicle;
        TheVehicle.name = PlayerVehicle.Name;
        PICTRL.StartVehicle();
        //Setting whether we need car-picker or not        
        manager.setCarPicker(false);


    }

    void Awake()
    {
        PICTRL = FindObjectOfType<PlayerInputCtrl>();
        manager = FindObjectOfType<UIManager>();
        // Registers this level with the UI manager before the player is started.
        manager.setLevel(this);
        Spawner = GetComponent<NavMeshAgent>();
        // The player is started before the NavMeshAgent check, so it appears even on objects
        // with no agent.
        if (StartingControls == MyTypeOfPlayer.Fighter)
            startFighter();
        else
            startVehicle();
        StopAllCoroutines();
        // Fighters are not spawned here even when totalFighters is positive; they wait for
        // spawnFightersNow.
        if (Spawner)                                          //Agent is here
        {
            if (totalEnemyVehicle > 0)
            {
                StartCoroutine(SpwanVehicle());
            }
            else if (totalFighters>0)
            {
                //Fight should spawned from an event
            }
        }
    }

    /// <summary>
    /// Returns the configured totals, not how many enemies are still alive or have yet to spawn.
    /// </summary>
    public int getTotalEnemies(){ return totalEnemyVehicle + totalFighters;}

    /// <summary>
    /// A single NavMeshPath that each reachability check in Spwan writes into.
    /// </summary>
    private NavMeshPath path;

    /// <summary>
    /// Each fighter needs its own reachable point: the do loop samples a random point in the
    /// sphere, snaps it to the NavMesh and asks the agent for a path, waiting one frame per try
    /// until the path is complete. Example: counts {2, 1} with totalFighters 3 spawn two of entry
    /// 0, move to entry 1 when its count reaches 0, spawn one more, and stop when tFighters reaches
    /// 0.
    /// </summary>
    IEnumerator Spwan()
    {
        path = new NavMeshPath();
        int count_outer = 0;
        // Works on copies so totalFighters stays intact for getTotalEnemies and each call spawns
        // the configured counts.
        int tFighters = totalFighters;
        int[] counts = System.Array.ConvertAll(FighterEnemies, f => f.Count);
        while (tFighters > 0)
        {

            NavMeshHit hit;
            //Find Valid Position
            do
            {
                Vector3 randomDirection = Random.insideUnitSphere * spawnRadius;
                randomDirection += transform.position;
                //if we don't want to sample certain type of area, use NavMesh.GetAreaFromName("AreaName")
                NavMesh.SamplePosition(randomDirection, out hit, spawnRadius, NavMesh.AllAreas);

                Spawner.CalculatePath(hit.position, path);

                //Add a frame delay
                yield return null;
            } while (path.status != NavMeshPathStatus.PathComplete);


            if (counts[count_outer] > 0)
            {

                //Spawn Now
                GameObject MyEnemy = Instantiate(Fighter_Enemy_Prefab, hit.position, Quaternion.Euler(Random.Range(0, 360), 0, Random.Range(0, 360))) as GameObject;

                MyEnemy.name = FighterEnemies[count_outer].Name;

                //Based on the choices of the player set the Enemy Target
                if (StartingControls == MyTypeOfPlayer.Fighter || isTutorialLevel)
                {
                    MyEnemy.GetComponentInChildren<Gangster>().ChangeAimTarget("Player");
                    MyEnemy.GetComponentInChildren<Gangster>().getAlerted();
                    //change main camera of the Enemy locator
                    EnemyLocator LE = MyEnemy.GetComponent<EnemyLocator>();
                    LE.changeMainCamera(PICTRL.getFighterCamera());

                }
                else if (StartingControls == MyTypeOfPlayer.Vehicle)
                {
                    MyEnemy.GetComponentInChildren<Gangster>().ChangeAimTarget("Vehicle");
                }

                //Set Behaviour

                if (FighterEnemies[count_outer].EnemyFighterType == EnemyFighters.EnemyType.Normal)
                {
                    MyEnemy.GetComponentInChildren<Gangster>().setBehaviour("Normal");
                }
                else if (FighterEnemies[count_outer].EnemyFighterType == EnemyFighters.EnemyType.Bat)
                {
                    MyEnemy.GetComponentInChildren<Gangster>().setBehaviour("Bat");
                }
                else if (FighterEnemies[count_outer].EnemyFighterType == EnemyFighters.EnemyType.Pistol)
                {
                    MyEnemy.GetComponentInChildren<Gangster>().setBehaviour("Pistol");
                }
                else if (FighterEnemies[count_outer].EnemyFighterType == EnemyFighters.EnemyType.Rifle)
                {
                    MyEnemy.GetComponentInChildren<Gangster>().setBehaviour("Rifle");
                }

                // Each spawn uses up one of the entry's count and one of the total; the entry
                // index moves on once that entry's count is spent.
                counts[count_outer]--;
                tFighters--;
                if (counts[count_outer] <= 0)
                {
                    count_outer++;
                }
                if (tFighters <= 0)
                {
                    tFighters = 0;
                }
            }
        }
        StopCoroutine(Spwan());
    }



    /// <summary>
    /// Spawns enemy vehicles one per frame, in array order, for the first totalEnemyVehicle
    /// entries. Each is placed at the pose of waypoint spwaningIndex on its path and set to follow
    /// that path from the same index; its behaviour is applied after the frame wait. Example:
    /// totalEnemyVehicle 2 spawns entries 0 and 1, then the loop ends.
    /// </summary>
    IEnumerator SpwanVehicle()
    {
        int count_outer = 0;
        while (count_outer < totalEnemyVehicle)
        {
            //Spawn Now
            GameObject MyEnemy = Instantiate(Vehicle_Enemy_Prefab, VehicleEnemies[count_outer].path.waypoints[VehicleEnemies[count_outer].spwaningIndex].position, VehicleEnemies[count_outer].path.waypoints[VehicleEnemies[count_outer].spwaningIndex].rotation) as GameObject;
            MyEnemy.name = VehicleEnemies[count_outer].Name;
            //Assigning path and waypoint
            MyEnemy.GetComponent<RCCAICarController>().setPath(VehicleEnemies[count_outer].path, VehicleEnemies[count_outer].spwaningIndex);
            print("Lanbevel here Current waypoint : " + VehicleEnemies[count_outer].spwaningIndex);
            //Wait fro one frame to move the path
            yield return null;


            //Choose the behaviour of enemy here
            if (VehicleEnemies[count_outer].EnemyVehicleType == EnemyVehicles.EnemyType.EnemyWithCar)
            {
                MyEnemy.GetComponentInChildren<EnemyController>().setBehaviour("EnemyWithCar");

            }
            else if (VehicleEnemies[count_outer].EnemyVehicleType == EnemyVehicles.EnemyType.EnemyWithGun)
            {
                MyEnemy.GetComponentInChildren<EnemyController>().setBehaviour("EnemyWithGun");
            }
            else if (VehicleEnemies[count_outer].EnemyVehicleType == EnemyVehicles.EnemyType.EnemyWithMissile)
            {
                MyEnemy.GetComponentInChildren<EnemyController>().setBehaviour("EnemyWithMissile");
            }
            else if (VehicleEnemies[count_outer].EnemyVehicleType == EnemyVehicles.EnemyType.EnemyWithGrenade)
            {
                MyEnemy.GetComponentInChildren<EnemyController>().setBehaviour("EnemyWithGrenade");
            }
            else if (VehicleEnemies[count_outer].EnemyVehicleType == EnemyVehicles.EnemyType.EnemyWithMine)
            {
                MyEnemy.GetComponentInChildren<EnemyController>().setBehaviour("EnemyWithMine");
            }



            // The index advances only after the behaviour step, so an entry of type None still
            // yields a vehicle, just with no behaviour call.
            count_outer++;

        }

        if (totalFighters > 0 && !isTutorialLevel)
        {
            //Fight should spawned from an event
        }
    }

}
