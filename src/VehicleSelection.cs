/*
 * The Buy buttons open the purchasing popup, marked as vehicle or colour and as affordable or not.
 * The Purchase methods take the price from the saved Gold and save the item's key, such as
 * Vehicle1, as 1.
 */
using UnityEngine;

/// <summary>
/// The garage: the active vehicle and colour, their gold prices, and the player's gold.
/// </summary>
public class VehicleSelection : MonoBehaviour {

	public int activeVehicle, activeColor;
	public int[] vehiclePrices, colorPrices;
	public PurchasingPopUp purchasingPopUp;

	public void BuyVehicleBtnClicked ()
	{
		PurchasingPopUpShow (true, vehiclePrices [activeVehicle]);
	}

	public void BuyColorBtnClicked ()
	{
		PurchasingPopUpShow (false, colorPrices [activeColor]);
	}

	void PurchasingPopUpShow (bool type, int price)
	{
		purchasingPopUp.PurchasingType = type;
		// Gold reads 0 when never saved, so then only items priced 0 count as affordable.
		purchasingPopUp.isPurchase = PlayerPrefs.GetInt ("Gold") >= price;
		purchasingPopUp.gameObject.SetActive (true);
	}

	public void PurchaseActiveVehicle ()
	{
		Purchase ("Vehicle" + activeVehicle, vehiclePrices [activeVehicle]);
	}

	public void PurchaseActiveColor ()
	{
		Purchase ("Color" + activeColor, colorPrices [activeColor]);
	}

	void Purchase (string key, int price)
	{
		PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") - price);
		PlayerPrefs.SetInt (key, 1);
	}

}
