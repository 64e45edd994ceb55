using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The health bar over a fighter; it turns to face MainCamera every LateUpdate.
/// </summary>
public class EnemyLocator : MonoBehaviour
{
	public Image HealthBar;
	public Camera MainCamera;

	public void updateBarValue(float value)
	{
		// PlayerCtrl keeps updating the bar after death, once it is already destroyed.
		if(HealthBar)
			HealthBar.fillAmount = value;
	}

	public void DestroyHealthBar()
	{
		if(HealthBar)
			Destroy(HealthBar.gameObject);
	}

	public void changeMainCamera(Camera cam)
	{
		MainCamera = cam;
	}

	void LateUpdate()
	{
		if(HealthBar && MainCamera)
			HealthBar.transform.LookAt(MainCamera.transform);
	}
}
