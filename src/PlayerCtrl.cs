/*
 * Drives a fighter character through Animator parameters: movement methods set blend values for
 * combat or melee mode, and enable/disable pairs switch hand, foot and bat colliders, all of which
 * Start turns off. Health is kept here and reported as a fraction between 0 and 1 to the parent
 * EnemyLocator. The first hit that brings health to zero calls PlayerDead, which plays the death
 * animation, calls UIManager.GameOver and destroys the object after two seconds. ShootTypeIndex
 * ties weapon selection to the animation parameters and decides whether the gun fires.
 */
using UnityEngine;



public class PlayerCtrl : MonoBehaviour 
{

	#region Fields

    private bool isDead;

    private EnemyLocator HealthBar;

	public GunCS gun;

	public SphereCollider RightHandCollider;
	public SphereCollider LeftHandCollider;
	public SphereCollider RightFootCollider;
	public SphereCollider LeftFootCollider;
	public CapsuleCollider BatCollider;

	#region Shooting States
	public int ShootTypeIndex;	//Shooting Weapon index
	public int WalkTypeIndex;	//Walking Type Index
	public int RunTypeIndex;	//Running Type Index
	#endregion

	public Animator myAnim;	//Component

	public bool CombatMode;

	#endregion

    private float totalHealth = 100f;

    #region Start

    void Start()
    {

		myAnim = GetComponent<Animator>();
        HealthBar = GetComponentInParent<EnemyLocator>();

		RightHandCollider.enabled = false;
		LeftHandCollider.enabled = false;
		LeftFootCollider.enabled = false;
		RightFootCollider.enabled = false;
		BatCollider.enabled = false;


		// Starts on weapon 5, the same index selected when combat mode is left.
		gun.SelectWeapon(5);
		
	}
	#endregion

    public bool getDeathInfo()
    {
        return this.isDead;
    }

    #region Damage

    /// <summary>
    /// Health starts at 100; death fires once, when it drops to 0 or below.
    /// </summary>
    public void Damage(float dmg)
    {
        if (!isDead)
        {
            totalHealth = totalHealth - dmg;
        }

        if (!isDead && totalHealth <= 0 )
        {
            totalHealth = 0;
            //Let him die
            isDead = true;
            PlayerDead();
            if (HealthBar)
            {
                HealthBar.DestroyHealthBar();
            }
        }
        // Example: 100 health and 30 damage give 70 and a bar value of 0.7; after death, health
        // stays at 0 and the bar keeps receiving 0.
        float value = totalHealth / 100;
        if (HealthBar)
        {
            HealthBar.updateBarValue(value);
        }
        


    }
    #endregion

    #region Update

    void Update()
    {
    }
	#endregion

	#region Punch Disable

	public void PunchRightEventDisable()
	{
        print("Punch Right Disable");
		RightHandCollider.enabled = false;
	}

	#endregion

	#region Punch Active

	public void PunchRightEventActive()
	{
        print("Punch Right Active");
		RightHandCollider.enabled = true;
	}

	#endregion

	#region Punch left Disable

	public void PunchLeftEventDisable()
	{
        print("Punch Left Disable");
		LeftHandCollider.enabled = false;
	}

	#endregion

	#region Punch Left Active

	public void PunchLeftEventActive()
	{
        print("Punch Left Active");
		LeftHandCollider.enabled = true;
	}

	#endregion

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
		BatCollider.enabled = true;
	}
	public void BatEventDisactive()
	{
		BatCollider.enabled = false;
	}


	public void evade()
	{
		myAnim.SetTrigger("Evading");
	}

    /// <summary>
    /// Unlike PlayerDead, this removes the object at once and raises no game over.
    /// </summary>
    public void Detach()
    {

        if (myAnim)
        {
            myAnim.Rebind();
        }
        HealthBar.DestroyHealthBar();
        
        Destroy(this.gameObject);
    }

    public void PlayerDead()
    {
        if (myAnim)
        {
            myAnim.Rebind();
            myAnim.SetTrigger("Death");
        }
        UIManager manager = FindObjectOfType<UIManager>();
        manager.GameOver();
        Destroy(this.gameObject,2f);
        
    }

    /// <summary>
    /// Combat idle resets CombatType to 0 and matches IdleType to ShootTypeIndex; melee idle sets
    /// MeleeType to 0 whenever it differs from currentSpeed, and clears Melee.
    /// </summary>
    public void StartIdle(float currentSpeed)
	{

		if (myAnim.GetBool("CombatMode"))
		{
			if (myAnim.GetFloat("CombatType") != 0)
			{
				myAnim.SetFloat("CombatType",0);
				myAnim.ResetTrigger("Evading");
			}
			if (myAnim.GetFloat ("IdleType") != ShootTypeIndex) {
					myAnim.SetFloat("IdleType", ShootTypeIndex);
			}
		}
		else 
		{
            if (myAnim.GetFloat("MeleeType") != currentSpeed)
            {
                myAnim.SetFloat("MeleeType", 0);
            }
			if (myAnim.GetBool("Melee")){
                myAnim.SetBool("Melee", false);
				myAnim.ResetTrigger("Evading");
			}
		}
	}



	/// <summary>
	/// Walking uses CombatType 1 and running uses 2; in melee, currentSpeed feeds MeleeType
	/// directly.
	/// </summary>
	public void StartWalking(float currentSpeed)
	{
		if (myAnim.GetBool("CombatMode"))
		{
			myAnim.SetFloat("CombatType",1);
			myAnim.SetFloat("WalkType", ShootTypeIndex);
		}
		else {
            
			myAnim.SetFloat("MeleeType",currentSpeed);
            if (!myAnim.GetBool("Melee"))
            {
                myAnim.SetBool("Melee", true);
            }
		}
	}



	public void StartRunning(float currentSpeed)
	{
		if (myAnim.GetBool("CombatMode"))
		{
			myAnim.SetFloat("CombatType",2);
			myAnim.SetFloat("RunType",ShootTypeIndex);
		}
		else 
		{
            
			myAnim.SetFloat("MeleeType",currentSpeed);
            if (!myAnim.GetBool("Melee"))
            {
                myAnim.SetBool("Melee", true);
            }
		}
	}



	/// <summary>
	/// index goes only to the Animator's ShootType, while w selects the gun's weapon and becomes
	/// ShootTypeIndex.
	/// </summary>
	public void SwitchMyWeapon(int index,int w)
	{
		myAnim.SetFloat("ShootType", index);		
		gun.SelectWeapon(w);
		ShootTypeIndex = w;
	}

	public void shoot(bool shoot)
	{
        print("Shooooting");
		// CombatType 3 marks shooting, and releasing sets it to ShootTypeIndex; the gun is only
		// told to fire or stop when ShootTypeIndex is above 0.
		if (shoot) {
			myAnim.SetFloat("CombatType",3);
		}
		else {
			
			myAnim.SetFloat("CombatType",ShootTypeIndex);
		}
		if (ShootTypeIndex > 0)  {
			gun.shoot (shoot);
		}
		
		
		
	}



	public void ChangePlayerMode(int index,int w)
	{
		CombatMode = !CombatMode;
		
		ShootTypeIndex = w;
		// Rebind resets the Animator, so parameters must be set after it or they would be lost.
		myAnim.Rebind();
		myAnim.SetBool("CombatMode",CombatMode);
        
		if (CombatMode)
		{
			myAnim.SetFloat("ShootType",index);
			gun.SelectWeapon(ShootTypeIndex);
			myAnim.SetBool("IdleCombat",true);
			myAnim.SetBool("IdleMelee",false);
		}
		else 
		{
			myAnim.SetBool("IdleMelee",true);
			myAnim.SetBool("IdleCombat",false);
			gun.SelectWeapon(5);
		}
	}

	public bool getPlayerMode()
	{
		return CombatMode;
	}

	/// <summary>
	/// Reapplies the idle booleans for the current CombatMode without toggling it or changing
	/// weapons.
	/// </summary>
	public void ChangeMode()
	{
		
		if (CombatMode)
		{
			myAnim.SetBool("IdleCombat",true);
			myAnim.SetBool("IdleMelee",false);
		}
		else 
		{
			myAnim.SetBool("IdleMelee",true);
			myAnim.SetBool("IdleCombat",false);
		}
	}


	public void punch(bool p)
	{
		
		myAnim.SetBool("Punch",p);
	}
	public void kick(bool k)
	{
		
		myAnim.SetBool("Kick",k);

	}






}
