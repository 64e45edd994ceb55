using UnityEngine;

/// <summary>
/// The fighters' gun; while shooting it fires once per fireInterval along its forward. An enemy's
/// gun (isGansgter) hurts the player, the player's gun hurts gangsters.
/// </summary>
public class GunCS : MonoBehaviour
{
	public GameObject[] Weapons;
	public bool isGansgter;
	public float fireInterval = 0.2f;
	public float range = 50f;
	public float damage = 10f;

	private bool isShooting;
	private float nextFireTime;

	public void SelectWeapon(int index)
	{
		// An index with no weapon (5 or 10) hides them all, leaving the fighter unarmed.
		for(int i = 0; i < Weapons.Length; i++)
		{
			Weapons[i].SetActive(i == index);
		}
	}

	public void shoot(bool sh)
	{
		isShooting = sh;
	}

	public void setAimToTarget(Transform target)
	{
		transform.LookAt(target);
	}

	void Update()
	{
		if(!isShooting || Time.time < nextFireTime)
			return;
		nextFireTime = Time.time + fireInterval;

		RaycastHit hit;
		if(Physics.Raycast(transform.position, transform.forward, out hit, range))
		{
			if(isGansgter)
			{
				PlayerCtrl player = hit.collider.GetComponentInParent<PlayerCtrl>();
				if(player)
					player.Damage(damage);
			}
			else
			{
				Gangster enemy = hit.collider.GetComponentInParent<Gangster>();
				if(enemy)
					enemy.Damage(damage);
			}
		}
	}
}
