// Stand-in for the ads and in-app purchase services, which are not rebuilt: a purchase is
// answered unpaid, so no gold is given, and no ad is shown; both say so on standard output.
using UnityEngine;

public class IntegrationManager : MonoBehaviour {

	public static IntegrationManager Instance;

	void Awake ()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void Purchase_Consumable (string productId)
	{
		print ("Purchase " + productId + ": unpaid, no gold given");
	}

	public void SpecialAdsCalling ()
	{
		print ("Ad call: no ad shown");
	}
}
