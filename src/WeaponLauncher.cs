using UnityEngine;

/// <summary>
/// A launcher on the player's car; Shoot fires at most once per fireInterval along its forward.
/// </summary>
public class WeaponLauncher : MonoBehaviour
{
	public bool isFireMissile;
	public float fireInterval = 0.2f;	// UIManager calls Shoot every 0.22 s while fire is held
	public float range = 100f;
	public float damage = 25f;

	private float nextFireTime;

	public void Shoot()
	{
		if(Time.time < nextFireTime)
			return;
		nextFireTime = Time.time + fireInterval;

		// Each missile fired spends one stored missile.
		if(isFireMissile)
			Constants.SetTotalMissile(-1);

		RaycastHit hit;
		if(Physics.Raycast(transform.position, transform.forward, out hit, range))
		{
			Gangster enemy = hit.collider.GetComponentInParent<Gangster>();
			if(enemy)
				enemy.Damage(damage);
		}
	}
}
