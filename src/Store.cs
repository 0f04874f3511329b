/*
 * Plays a store panel's slide-in tween, shows the gold prices and sends currency pack purchases to
 * IntegrationManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Store : MonoBehaviour {

	public TweenPosition tweenPos;
	public Text[] goldPrices;
	/// <summary>
	/// Prices are matched to goldPrices by index, so there need to be at least as many prices as
	/// labels.
	/// </summary>
	public int[] PriceVales=new int[3]{3, 5, 7};


	// Use this for initialization
	void Start () {
		tweenPos.enabled = true;
		// Restarts the tween from its start so the panel slides in again each time.
		tweenPos.ResetToBeginning();
		tweenPos.PlayForward();

		SetServerValues ();
	}

	void SetServerValues()
	{
		for (int i = 0; i < goldPrices.Length; i++) {
			goldPrices [i].text = PriceVales [i].ToString ();
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void BackBtnClicked()
	{
		// Destroyed in the MainMenu scene, only hidden in any other scene.
		if (SceneManager.GetActiveScene ().name == "MainMenu") {
			Destroy (gameObject);
		} else {
			gameObject.SetActive (false);
		}

	}

	public void Back_BtnClicked()
	{
		gameObject.SetActive (false);
	}

	public void CurrencyPack(string val)
	{
		// Passes the product id string straight to the consumable purchase.
		IntegrationManager.Instance.Purchase_Consumable (val);
	}



}
