using UnityEngine;

/// <summary>
/// On the enemy car: keeps its behaviour and shows only the weapon that belongs to it;
/// EnemyWithCar has none.
/// </summary>
public class EnemyController : MonoBehaviour
{
	public string behaviourType;
	public GameObject GunObj;
	public GameObject MissileObj;
	public GameObject GrenadeObj;
	public GameObject MineObj;

	public void setBehaviour(string type)
	{
		behaviourType = type;
		GunObj.SetActive(type.Equals("EnemyWithGun"));
		MissileObj.SetActive(type.Equals("EnemyWithMissile"));
		GrenadeObj.SetActive(type.Equals("EnemyWithGrenade"));
		MineObj.SetActive(type.Equals("EnemyWithMine"));
	}
}
