/*
 * Connects to Google Play billing through the Prime31 GoogleIAB plugin and turns owned products
 * into PlayerPrefs flags that other scripts read. The remove-ads product sets NoAdsBuy to 1, and
 * the unlock product sets TotalAntsUnlocked to 7. Start subscribes the handlers before it queries
 * the inventory, so the query result reaches them. The same flag writes run on a fresh purchase
 * and on every inventory result.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class AndroidInApps : MonoBehaviour
{
	/// <summary>
	/// Static handle to the last instance whose Start has run; null until then.
	/// </summary>
	public static AndroidInApps obj;

	private void Start()
	{
		AndroidInApps.obj = this;
		string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init(base64EncodedPublicKey);
		GoogleIABManager.purchaseSucceededEvent += this.purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += this.purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += this.queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += this.queryInventoryFailedEvent;
		string[] skus = new string[]
		{
			"com.ant.simulator.kids.game.noads",
			"com.ant.simulator.kids.game.unlockants"
		};
		GoogleIAB.queryInventory(skus);
	}

	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
		if (purchase.productId == "com.ant.simulator.kids.game.noads")
		{
			PlayerPrefs.SetInt("NoAdsBuy", 1);
		}
		if (purchase.productId == "com.ant.simulator.kids.game.unlockants")
		{
			// 7 is the value at which AntSelectionButtonActions clears all six ant locks.
			PlayerPrefs.SetInt("TotalAntsUnlocked", 7);
		}
	}

	/// <summary>
	/// A failed purchase starts a new inventory query. Any product the store already reports as
	/// owned is then written back through queryInventorySucceededEvent.
	/// </summary>
	private void purchaseFailedEvent(string error, int errorcode)
	{
		string[] skus = new string[]
		{
			"com.ant.simulator.kids.game.noads",
			"com.ant.simulator.kids.game.unlockants"
		};
		GoogleIAB.queryInventory(skus);
	}

	private void queryInventoryFailedEvent(string error)
	{
	}

	private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		Utils.logObject(purchases);
		Utils.logObject(skus);
		// Nothing in this handler clears a flag when a product is missing from the list, so these
		// flags are only ever set here.
		foreach (GooglePurchase purchase in purchases)
		{
			if (purchase.productId == "com.ant.simulator.kids.game.noads")
			{
				PlayerPrefs.SetInt("NoAdsBuy", 1);
			}
			if (purchase.productId == "com.ant.simulator.kids.game.unlockants")
			{
				PlayerPrefs.SetInt("TotalAntsUnlocked", 7);
			}
		}
	}
}
