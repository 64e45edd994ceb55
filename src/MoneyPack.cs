using UnityEngine;

/// <summary>
/// On the MoneyStack child of the cash a dead gangster drops; the player, on foot or in the car,
/// collects it by touching it.
/// </summary>
public class MoneyPack : MonoBehaviour
{
	public int SpecificCarCash;

	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("FighterPlayer") || coll.gameObject.tag.Equals("VehiclePlayer"))
		{
			Constants.SetTotalCash(SpecificCarCash);

			UIManager ui = FindObjectOfType<UIManager>();
			ui.TotalCashEarn += SpecificCarCash;
			ui.UICollectCash();
			ui.setPickupMoney(SpecificCarCash);

			// Removes the whole dropped pack, not just this child.
			Destroy(transform.root.gameObject);
		}
	}
}
