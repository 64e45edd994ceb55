// Replacement for the minimap asset: the map centres on the transform given to setPlayer.
using UnityEngine;

public class MapCanvasController : MonoBehaviour {

	Transform player;

	public void setPlayer(Transform target){
		player = target;
	}

	void LateUpdate(){
		if (!player)
			return;
		transform.position = new Vector3 (player.position.x, transform.position.y, player.position.z);
	}
}
