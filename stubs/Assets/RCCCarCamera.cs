// Replacement for the car-controller asset's chase camera: follows the player's car (tagged
// VehiclePlayer) from behind and above while attached.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour {

	public float distance = 6f;
	public float height = 2f;
	public Transform playerCar;

	public void Attach(){
		GameObject car = GameObject.FindGameObjectWithTag ("VehiclePlayer");
		if (car)
			playerCar = car.transform;
	}

	public void Detach(){
		playerCar = null;
	}

	void LateUpdate(){
		if (!playerCar)
			return;
		transform.position = playerCar.position - playerCar.forward * distance + Vector3.up * height;
		transform.LookAt (playerCar);
	}
}
