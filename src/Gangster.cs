using UnityEngine;
using System.Collections;
using System;

public class Gangster : MonoBehaviour {
	
	public Animator Anim;
	public float totalHealth;
	public GunCS Gun;
	public Transform MainBody;
	public enum e {Normal , Fighter , Shooter};
	public enum b {RunAway , StreetFighting , StreetShooting};
	public enum Weapon {Normal, Bat , Pistol , Rifle}
	public Weapon GansgterWeapon;
	public bool CombatMode;
	public bool Alerted;
	public NavMeshAgent Agent;
	public GameObject PlayerTarget;
	public GameObject CurrTargetObj;
	public GameObject PlayerTargetVehicle;
	public string[] HittingStrings = new string [] {"Hit" , "Hit_1" , "Hit_2" , "Hit_3"};
	public string targetName {get ; set;}
	private int idleIndex,walkIndex , runIndex , shootIndex;
	
	public float walkRadius = 15f;
	public float walkSpeed = 2;
	public float runSpeed = 4;
	public float stayTime = 5f;
	public float shootTime = 5f;
	public float NextDistance;
	public float attackTime = 5f;
	
	private float meleSpeed;
	
	public SkinnedMeshRenderer Skin;
    public Material[] Faces , Uniforms;
    private bool isNearTo;
    private NavMeshPath path;
    public Vector3 currTarget;
    private bool activateShoot , isDead;
    public bool canStop;
	public bool canShoot;
	private bool OnHit;
	
	private EnemyLocator HealthBar;
	
	private int hitIndex;
	public GameObject MoneyPack;
	
	public int ShootTypeIndex;
	
	public SphereCollider RightHandCollider;
	public SphereCollider LeftHandCollider;
	public SphereCollider RightFootCollider;
	public SphereCollider LeftFootCollider;
	public CapsuleCollider BatCollider;
	// The running move coroutine, so that stopping it stops that one.
	private IEnumerator moveRoutine;

	public void setBehaviour(string type)
	{
		
		// Unknown strings leave the weapon unchanged and still start the enemy.
		if(type .Equals("Normal"))
			GansgterWeapon = Weapon.Normal ;
		else if(type .Equals("Bat"))
			GansgterWeapon = Weapon.Bat;
		else if(type .Equals("Pistol"))
			GansgterWeapon = Weapon.Pistol;
		else if(type .Equals("Rifle"))
			GansgterWeapon = Weapon.Rifle;
				
		StartEnemy();
	}
	
	
	private void StartEnemy()
	{
		changeUniform();
		
		HealthBar = GetComponentInParent<EnemyLocator>();
		Anim.Rebind();
			
		// Unarmed uses animation set 0 and weapon slot 10; the bat shares animation set 0 with
		// slot 0, and pistol and rifle use matching indices 1 and 2.
		if(GansgterWeapon == Weapon.Normal)
		{
			SwitchMyWeapon(0,10);
			CombatMode = false;
			
		}
		else if(GansgterWeapon == Weapon.Bat )
		{
			SwitchMyWeapon(0,0);
			CombatMode = true;
		}
		else if(GansgterWeapon == Weapon.Pistol)
		{
			SwitchMyWeapon(1,1);
			CombatMode = true;
		}
		else if(GansgterWeapon == Weapon.Rifle)
		{
			SwitchMyWeapon(2,2);
			CombatMode = true;
		}
		Gun.isGansgter = true;
		
		Anim.SetBool("CombatMode" ,CombatMode);
		// All strike colliders start off; animation events enable them only during a punch, kick
		// or bat swing.
		RightHandCollider.enabled = false;
		LeftHandCollider.enabled = false;
		LeftFootCollider.enabled = false;
		RightFootCollider.enabled = false;
		BatCollider.enabled = false;
		
		StartIdle(0);
		
		targetName = ("Player");
		// hitIndex is randomised but Damage always fires HittingStrings[0].
		hitIndex = UnityEngine.Random.Range (0 , HittingStrings.Length);
		
		StartCoroutine (moveRoutine = move ());
		
	}
	
	private void changeUniform()
	{
		// Skin must have at least three materials: slot 0 takes a face and slot 2 a uniform;
		// changing sharedMaterials affects the renderer's materials, not a per-instance copy.
		int UniformIndex = UnityEngine.Random.Range(0 , Uniforms.Length);
		int FaceIndex = UnityEngine.Random.Range (0 , Faces.Length);
		Material[] SkinMaterials = Skin.sharedMaterials;
		SkinMaterials[0] = Faces[FaceIndex];
		SkinMaterials[2] = Uniforms[UniformIndex];
		Skin.sharedMaterials = SkinMaterials;
		
	}
	
	
	private IEnumerator findingPlayerVehicle()
	{
		yield return new WaitForSeconds(
			UnityEngine.Random.Range(1f , 2f) );
		print(PlayerTargetVehicle + " Searching...");
		// Polls for the tagged object about once a second until one exists, then makes it the aim
		// target.
		while(PlayerTargetVehicle == null)
		{
			PlayerTargetVehicle = GameObject.FindGameObjectWithTag("VehiclePlayer");
			yield return null;
			yield return new WaitForSeconds(1f);
		}
		targetName ="Vehicle";
		CurrTargetObj = PlayerTargetVehicle;
		print("Found : " + targetName + "   =>" + CurrTargetObj.name);
		StopCoroutine(findingPlayerVehicle());
	}
	
	private IEnumerator findingPlayer()
	{
		yield return new WaitForSeconds(
			UnityEngine.Random.Range(1f , 2f) );
		print(targetName + " Searching...");
		while(PlayerTarget == null)
		{
			PlayerTarget = GameObject.FindGameObjectWithTag("CameraLookAt");
			yield return null;
			yield return new WaitForSeconds(1f);
		}
		targetName =("Player");
		CurrTargetObj = PlayerTarget;
		print("Found : " + targetName +"   =>" + CurrTargetObj.name);
		StopCoroutine(findingPlayer());
	}
	
	public void ChangeAimTarget(string t)
	{
		if(t == "Player")
		{
			// A lookup is started only when no reference is cached; otherwise the cached object is
			// reused at once.
			if(PlayerTarget == null)
			{
				StopCoroutine(findingPlayer());
				StartCoroutine(findingPlayer());
			}
			else
				CurrTargetObj = PlayerTarget;
		}
		
		else if(t == "Vehicle")
		{
			if(PlayerTargetVehicle == null)
			{
				StopCoroutine(findingPlayerVehicle());
				StartCoroutine(findingPlayerVehicle());
			}
			else
				CurrTargetObj = PlayerTargetVehicle;
		}
			
	}
	
	void Update () 
	{
		// A test key for the editor only: pressing A toggles the alert state, even before the death
		// check.
#if UNITY_EDITOR
		if(Input.GetKeyUp(KeyCode.A))
		{
			Alerted = !Alerted;
		}
#endif
		
		if(isDead)
		{
			return;
		}
			
		// While the "Hites" state plays, the enemy is frozen and stops firing, and the rest of
		// Update is skipped for this frame.
		if(Anim.GetCurrentAnimatorStateInfo(0).IsName("Hites"))
        {
			if(Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0)
			{
				Agent.speed = 0;
				Agent.acceleration = 120f;
				print("Oh man ! i' hitting....");
				canShoot = false;
				OnHit = true;
				Shooting(canShoot);
				Agent.Stop ();
				return;
			}
		}
		OnHit =false;
		
		
			
	    if(Alerted)
        {
          	// With a target, bat wielders chase to melee contact; others approach, stop within 15
          	// units once their agent arrives, and fire.
          	if(CurrTargetObj)
        	{
			meleSpeed = Mathf.MoveTowards (meleSpeed , 1 , Time.deltaTime * 2);
        	NextDistance = Vector3.Distance(transform.position , CurrTargetObj.transform.position);
	
			if(GansgterWeapon == Weapon.Bat)
			{
				// SetDestination is reissued only when the target has moved, to avoid recomputing
				// the path every frame.
				if(Agent.destination != CurrTargetObj.transform.position)
				{
					Agent.SetDestination (CurrTargetObj.transform.position);
				}
				
				
				// isNearTo is set by the trigger callbacks when a player enters or leaves this
				// enemy's trigger.
				if(isNearTo)
				{
					if(Agent.speed != 0)
					{
						StopCoroutine(moveRoutine);
						Agent.speed = 0;
						Agent.Stop();
					}
				}
				else
				{
					if(Agent.speed != runSpeed)
					{
						StopCoroutine(moveRoutine);
						Agent.speed = runSpeed;
						Agent.Resume();
					}
				}
				
				if(!canShoot)
				{
					StartRunning(meleSpeed);
					// While not attacking, the body eases back to the parent's facing; while
					// attacking it turns toward the target.
					MainBody.transform.rotation = Quaternion.Slerp(MainBody.transform.rotation , transform.parent.rotation , Time.deltaTime * 20);
				}
				else
				{
				    Vector3 dir= ( CurrTargetObj.transform.position  -   MainBody.transform.position );
	                dir.y = 0; //This allows the object to only turn horizontally
	                Quaternion rot= Quaternion.LookRotation(dir);
	                MainBody.transform.rotation = Quaternion.Slerp(MainBody.transform.rotation , rot , Time.deltaTime * 20);
		
				}
				
				Shooting(canShoot);
			}
			else
			{
					// Beyond 30 units the agent runs to the points that move picks near the target;
					// between 15 and 30 it runs straight at the target without firing; under 15 it
					// fires once the current destination is reached.
					if(NextDistance < 30)
					{	
					
						if(NextDistance < 15)
						{	
							print("Gangster: i've found point < 30 ");
		                    // remainingDistance of 1 or less is treated as arrival; acceleration
		                    // 60 brakes almost instantly, while 5 gives a gradual start.
		                    if (Agent.remainingDistance <= 1)
                           {
		                  		canShoot = true;
								activateShoot = true;
                 
                          if(Agent.speed != 0)
						      {
								Agent.acceleration = 60;
							  Agent.speed = 0;
							  Agent.Stop();
							  
							  StopCoroutine(moveRoutine);
							  StartCoroutine(moveRoutine = move());
							  
						      }
                    }
                    else
                    {
                    	print("Gangster: 'm runing to point < 30 with no shooting");
                    	if(Agent.speed != runSpeed)
						  {
							  Agent.acceleration = 5f;
							  Agent.speed =  runSpeed;
							  Agent.Resume();
						  }
                    	
                    	meleSpeed = Mathf.MoveTowards (meleSpeed , 1 , Time.deltaTime * 2);
			        	StartRunning (meleSpeed);
                    	activateShoot = false ;
				        canShoot = false;
                    }
                    
		
					Shooting(canShoot);
					if(canShoot && CurrTargetObj != null)
					{
						Gun.setAimToTarget(CurrTargetObj.transform);
					   Vector3 dir= ( CurrTargetObj.transform.position  -   MainBody.transform.position );
		               dir.y = 0; //This allows the object to only turn horizontally
		               Quaternion rot= Quaternion.LookRotation(dir);
		               MainBody.transform.rotation = Quaternion.Slerp(MainBody.transform.rotation , rot , Time.deltaTime * 10);
					}
					else
					{
						MainBody.transform.rotation = Quaternion.Slerp(MainBody.transform.rotation , transform.parent.rotation , Time.deltaTime * 10);
					}
					
					
				
						}
					else
					{
							if(Agent.destination != CurrTargetObj.transform.position)
							{
							 	// Clearing currTarget and restarting move lets a fresh point near
							 	// the target be chosen once the chase closes in.
							 	currTarget = Vector3.zero;
								
								StopCoroutine(moveRoutine);
								StartCoroutine(moveRoutine = move());
								
								Agent.SetDestination (CurrTargetObj.transform.position);
							}
							
							 if(Agent.speed != runSpeed)
						  {
							  Agent.acceleration = 5f;
							  Agent.speed =  runSpeed;
							  Agent.Resume();
						  }
						  
					  MainBody.transform.rotation = Quaternion.Slerp(MainBody.transform.rotation , transform.parent.rotation , Time.deltaTime * 10);
						
					  	meleSpeed = Mathf.MoveTowards (meleSpeed , 1 , Time.deltaTime * 2);
			        	StartRunning (meleSpeed);
					  	
					  	activateShoot = false ;
				        canShoot = false;
				        Shooting(canShoot);
					}
					}
				else
				{
					meleSpeed = Mathf.MoveTowards (meleSpeed , 1 , Time.deltaTime * 2);
			        StartRunning (meleSpeed);
			        canShoot = false;
					 
		        	Shooting(canShoot);
			  
                  if (Agent.remainingDistance <= 1)
                  {
                  		if(Agent.speed != 0)
						  {
							  Agent.acceleration = 60;
							  Agent.speed = 0;
							  Agent.Stop();
							  
							  StopCoroutine(moveRoutine);
							  StartCoroutine(moveRoutine = move());
							  
						  }
                    }
                    else 
                    {
				       if(Agent.speed != runSpeed)
						  {
							  Agent.acceleration = 5f;
							  Agent.speed =  runSpeed;
							  Agent.Resume();
						  }
                    }
				}
			}
        	}
        	else
        	{
			  meleSpeed = Mathf.MoveTowards (meleSpeed , 1 , Time.deltaTime * 2);
			  StartRunning (meleSpeed);
			  canShoot = false;
			 
		      Shooting(canShoot);
			  
                  if (Agent.remainingDistance <= 1)
                  {
                  		if(Agent.speed != 0)
						  {
							  Agent.acceleration = 60;
							  Agent.speed = 0;
							  Agent.Stop();
							  
							  StopCoroutine(moveRoutine);
							  StartCoroutine(moveRoutine = move());
							  
						  }
                    }
                    else 
                    {
				       if(Agent.speed != runSpeed)
						  {
							  Agent.acceleration = 5f;
							  Agent.speed =  runSpeed;
							  Agent.Resume();
						  }
                    }
        	}
        }
        else
        {
              // Not alerted: walk toward the wander point, then idle and pick the next one once
              // within 1 unit.
              if (Agent.remainingDistance > 1)
              {
			  	 meleSpeed = Mathf.MoveTowards (meleSpeed , 1 , Time.deltaTime * 2);
			 	 StartWalking (meleSpeed);
				  if(Agent.speed != walkSpeed)
				  {
					  Agent.acceleration = 5f;
					  Agent.speed =  walkSpeed;
					  Agent.Resume();
				  }
              }
              else
              {
			  	 meleSpeed = Mathf.MoveTowards (meleSpeed , 0 , Time.deltaTime * 2);
			  	 StartIdle(meleSpeed);
			  	 
			  	 
				  if(Agent.speed != 0)
				  {
					  Agent.acceleration = 60;
					  Agent.speed = 0;
					  Agent.Stop();
					  
					  StopCoroutine(moveRoutine);
					  StartCoroutine(moveRoutine = move());
			  
					  if(canShoot)
					  {
					  	canShoot = false;
					  }
				   }
			    }
		}
		
	}
	
	
	public void hitMe()
	{
		StopCoroutine(moveRoutine);
		isNearTo = true;
		canShoot = true;
	}
	
	private void OnTriggerEnter(Collider coll)
	{
		// Only bat wielders switch to melee contact, but any collider entering the trigger alerts
		// the enemy.
		if(coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("FighterPlayer")  )
		{
			if(GansgterWeapon == Weapon.Bat)
			{
				print(coll.gameObject .name + " Enemy ENTER");
				hitMe();
			}
		}
		if(!Alerted)
		{
			Alerted = true;
		}
	}
	
	private void OnTriggerExit(Collider coll)
	{
		if(coll.gameObject.tag.Equals("Player")|| coll.gameObject.tag.Equals("FighterPlayer")  )
		{
			if(GansgterWeapon == Weapon.Bat)
			{
				print(coll.gameObject .name + " Enemy EXIT");
				followMe();
			}
		}
	}
	
	public void followMe()
	{
		isNearTo = false;
		canShoot = false;
	}
	
	
	
	
	public void getAlerted()
	{
		Alerted = true;
	}
	
	/// <summary>
	/// Picks a random reachable NavMesh point, waits, then sends the agent there; when alerted with
	/// a live target the point is sampled within 15 units of the target instead of around this
	/// enemy.
	/// </summary>
	IEnumerator move()
    {
		if(!isDead)
		{
        path = new NavMeshPath();
        NavMeshHit hit;
        float radius = walkRadius;
        do
        {
			Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * radius;
			if(Alerted && CurrTargetObj != null)
			{
				radius = 15;
				randomDirection += CurrTargetObj.transform.position;
			}
			else
			{
				randomDirection += transform.position;
			}
        	
			// SamplePosition searches within radius of the random point on all areas; the
			// loop repeats until CalculatePath yields a complete path, yielding a frame each pass
			// so a failing search spreads over frames.
			if(NavMesh.SamplePosition (randomDirection , out hit, radius, NavMesh.AllAreas) && NavMesh.CalculatePath(transform.position , hit.position , NavMesh.AllAreas , path))
			{
				if(hit.position.x == Mathf.Infinity)
				{
					yield return null;
				}
			}
			
			yield return null;
			
        } while(path.status != NavMeshPathStatus.PathComplete);
		
		// hit holds the result of the last sample, the one whose path completed the loop.
		currTarget = hit.position;
		if(currTarget.x != Mathf.Infinity)
		{
			
		if(Alerted)
		{
			// Only armed gangsters that have reached a firing spot (activateShoot) keep shooting
			// for shootTime seconds before moving on; others pause 0.1 s when alerted or stayTime
			// seconds when wandering.
			if(GansgterWeapon != Weapon.Normal && activateShoot == true && CurrTargetObj != null)
			{
				canShoot = true;
				
				yield return new WaitForSeconds(shootTime);
				canShoot = false;
			}
			else
			{
				yield return new WaitForSeconds(0.1f);
			}
		}
		else
		{
			
			yield return new WaitForSeconds(stayTime);
		}
		
		Agent.SetDestination (currTarget);
		
		}
		}
		
		StopCoroutine(move());
    }
    
	/// <summary>
	/// Damage is ignored once dead; health at or below zero kills the enemy.
	/// </summary>
	public void Damage(float dmg)
	{
		if(isDead)
			return;
		totalHealth -= dmg;
		
		if(totalHealth <= 0)
		{
			totalHealth = 0;
			isDead = true;
			
			
			EnemyDead();
			
			if(HealthBar)
				HealthBar.DestroyHealthBar();
		}
		else
		{
			
			// Skipped while the hit animation is already playing so repeated damage does not
			// restart it.
			if(!OnHit)
				Anim.SetTrigger(HittingStrings[0]);
			
			// Health is treated as out of 100 for the bar, e.g. 40 health gives a fill of 0.4; a
			// starting health above 100 gives a value above 1.
			float TotalHealth_Value = totalHealth /100;
			
			if(HealthBar)
			HealthBar.updateBarValue(TotalHealth_Value);
		}
	}
	
	/// <summary>
	/// Ends all movement, plays the death animation, drops cash worth 50 to 199 (Random.Range with
	/// ints excludes the upper bound), and destroys the whole root object two seconds later.
	/// </summary>
	public void EnemyDead()
	{
			StopCoroutine(moveRoutine);	
			Agent.acceleration = 60f;
			Agent.speed = 0;
			Agent.Stop ();
			canShoot = false;
			
			if(Anim)
				Anim.SetTrigger("Death");
			
			if(MoneyPack)
			{
				GameObject GiftMoney = Instantiate(MoneyPack, transform.position , Quaternion.identity) as GameObject;
				
				int cashValue = UnityEngine.Random.Range(50 , 200);
				
				// The MoneyPack prefab must have a child named MoneyStack carrying a MoneyPack
				// component, or this line throws.
				GiftMoney.transform.Find("MoneyStack").gameObject.GetComponent<MoneyPack>().SpecificCarCash = cashValue;
				GiftMoney.name = "MoneyGift +" + cashValue.ToString();
			}
			
			// Disables this object's capsule so the trigger no longer reacts to the player.
			GetComponent<CapsuleCollider>().enabled = false;
			
			
			
			
			
			UIManager ui = FindObjectOfType<UIManager>();
			
			// The tutorial step is opened only while the saved tutorial state is "None"; ui must
			// exist in the scene or this throws.
			if(PlayerPrefs.GetString("MyTutorial") == "None" )
			{
    	  		ui.openTutorialStep(6);
			}
			
			ui.UITargetStatus(1);
			
			Destroy(gameObject.transform.root.gameObject , 2);
	}
	
	public void StartIdle(float currentSpeed)
    {
		if(Anim.GetBool("CombatMode"))
		{
			// Resetting CombatType to 0 returns combat animations to idle; IdleType follows the
			// current animation set.
			if(Anim.GetFloat("CombatType") != 0)
			{
				Anim.SetFloat("CombatType" , 0);
				Anim.ResetTrigger("Evading");
			}
			
			if(Anim.GetFloat("IdleType") != ShootTypeIndex)
			{
				Anim.SetFloat("IdleType" , ShootTypeIndex);
				
			}
		}
		else
		{
			// The check compares against currentSpeed but always writes 0, so the melee blend is
			// forced to idle.
			if(Anim.GetFloat("MeleeType") != currentSpeed)
			{
				Anim.SetFloat("MeleeType" , 0);
				
			}
			
			if(Anim.GetBool("Melee"))
			{
				Anim.SetBool("Melee" , false);
				Anim.ResetTrigger("Evading");
			}
		}
    }
    
    public void StartWalking(float currentSpeed)
    {
    	if(Anim.GetBool("CombatMode"))
		{
			Anim.SetFloat("CombatType" , 1);
			Anim.SetFloat("WalkType" , ShootTypeIndex);
		}
		else
		{
			Anim.SetFloat("MeleeType" , currentSpeed);
			
			if(!Anim.GetBool("Melee"))
			{
				Anim.SetBool("Melee" , true);
			}
		}
    }
    public void StartRunning(float currentSpeed)
    {
    		if(Anim.GetBool("CombatMode"))
		{
			Anim.SetFloat("CombatType" , 2);
			Anim.SetFloat("RunType" , ShootTypeIndex);
		}
		else
		{
			Anim.SetFloat("MeleeType" , currentSpeed);
			
			if(!Anim.GetBool("Melee"))
			{
				Anim.SetBool("Melee" , true);
			}
		} 
    }
	
    public void SwitchMyWeapon(int AnimIndex , int weaponIndex)
    {
		print("Anim : " + AnimIndex + "\nWeapon : " + weaponIndex);
		Anim.SetFloat("ShootType" , AnimIndex);
		Gun.SelectWeapon (weaponIndex);
		 ShootTypeIndex = AnimIndex;
	}
	
	/// <summary>
	/// CombatType 3 is the shooting pose; the gun only fires for animation sets above 0, so unarmed
	/// and bat enemies never call Gun.shoot.
	/// </summary>
	public void Shooting(bool shoot)
    {	
    		if(shoot)
    		{
    			if(Anim.GetFloat("CombatType") != 3)
    			{
    				Anim.SetFloat("CombatType" , 3);
    			}
    		}
    		
    		
    		if(ShootTypeIndex >0)
    		Gun.shoot(shoot);
    }
    
    
    private void Dead()
    {	
		canStop = true;
		canShoot = false;
    }
    
    
    /// <summary>
    /// These are called by animation events and switch each strike collider on only for the hitting
    /// frames.
    /// </summary>
    public void PunchRightEventDisable()
    {
    	print("Punch Right Disable");
    	RightHandCollider.enabled = false;    
    }
    public void PunchRightEventActive()
    {
    	print("Punch Right Active");
    	RightHandCollider.enabled = true;    
    }
    public void PunchLeftEventDisable()
    {
    	print("Punch Left Disable");
    	LeftHandCollider.enabled = false;    
    }
    public void PunchLeftEventActive()
    {
    	print("Punch Left Active");
    	LeftHandCollider.enabled = true;    
    }
    public void KickLeftEventActive()
    {
    	
    	LeftFootCollider.enabled = true;    
    }
    public void KickLeftEventDisable()
    {
    	
    	LeftFootCollider.enabled = false;    
    }

    public void KickRightEventActive()
    {
    	
    	RightFootCollider.enabled = true;    
    }
    
    public void KickRightEventDisable()
    {
    	
    	RightFootCollider.enabled = false; 
    }
    
 	
 	public void BatEventActive()
 	{
 		print("Bat Left Active");
 		BatCollider.enabled = true;
 	}
  	
  	public void BatEventDisactive()
 	{
 		print("Bat Left DisActive");
 		BatCollider.enabled = false;
 	}
   
  
}
