using UnityEngine;

/// <summary>
/// Marks where the fighter appears on leaving a vehicle; getters return world or local transform
/// values.
/// </summary>
public class PlayerVehicleSpawnPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public Vector3 getPosition(){
		return transform.position;
	}

	public Vector3 getLocalPosition(){
		return transform.localPosition;
	}

	public Quaternion getRotation(){
		return transform.rotation;
	}

	public Quaternion getLocalRotation(){
		return transform.localRotation;
	}
}
