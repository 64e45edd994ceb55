using UnityEngine;

/// <summary>
/// Sits on the player's car: its launchers (0 the gun, 1 the missile launcher) and the hand-over
/// of the car's controls to and from the player.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public WeaponLauncher[] weaponLauncher;

	public void Attach()
	{
		GetComponent<RCCCarControllerV2>().enabled = true;
	}

	public void Detach()
	{
		// Only the controls go; the car itself stays where it stands.
		GetComponent<RCCCarControllerV2>().enabled = false;
	}

	public void RefreshClicked()
	{
		// Keeps the heading, clears pitch and roll, and lifts the car 1 unit so the wheels clear
		// the ground.
		transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
		transform.position += Vector3.up;
	}
}
