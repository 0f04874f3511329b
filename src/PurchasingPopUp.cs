/*
 * Chooses a confirm or a not-enough-gold layout from isPurchase each time the popup is enabled,
 * and on yes buys either the active vehicle or the active color through VehicleSelection.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasingPopUp : MonoBehaviour {

	public bool isPurchase;
	/// <summary>
	/// True buys the vehicle, false buys the color.
	/// </summary>
	public bool PurchasingType;
	public Text msg, title;
	public GameObject noBtn, yesBtn, backBtn, storeBtn;
	public GameObject storePop;

	void OnEnable()
	{

		PopUpInit ();

		print ("isPurchasing " + isPurchase);
	}

	void PopUpInit()
	{
		// Confirmation shows yes and no; the warning shows back and store.
		if (isPurchase) {

			noBtn.SetActive (true);
			yesBtn.SetActive (true);

			backBtn.SetActive (false);
			storeBtn.SetActive (false);

			msg.text = "Are You Sure ?";
			title.text = "Confirmation";
		} else {


			noBtn.SetActive (false);
			yesBtn.SetActive (false);

			backBtn.SetActive (true);
			storeBtn.SetActive (true);

			msg.text = "Not Enough Gold To Buy This \n Go To Store";
			title.text = "Warning";

		}


	}

	public void NoBtnClicked()
	{

		BackBtnClicked ();

	}

	public void YesBtnClicked()
	{
		if (PurchasingType) {
			// The popup hides itself after the purchase call.
			FindObjectOfType<VehicleSelection>().PurchaseActiveVehicle();
		} else {
			FindObjectOfType<VehicleSelection>().PurchaseActiveColor();
		}
		BackBtnClicked ();

	}

	public void BackBtnClicked()
	{
		gameObject.SetActive (false);
	}

	public void StoreBtnClicked()
	{
		storePop.SetActive (true);
	}

}
