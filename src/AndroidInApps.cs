using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class AndroidInApps : MonoBehaviour
{
	public static AndroidInApps obj;

	private void Start()
	{
		AndroidInApps.obj = this;
		string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init(base64EncodedPublicKey);
		GoogleIABManager.purchaseSucceededEvent += new Action<GooglePurchase>(this.purchaseSucceededEvent);
		GoogleIABManager.purchaseFailedEvent += new Action<string, int>(this.purchaseFailedEvent);
		GoogleIABManager.queryInventorySucceededEvent += new Action<List<GooglePurchase>, List<GoogleSkuInfo>>(this.queryInventorySucceededEvent);
		GoogleIABManager.queryInventoryFailedEvent += new Action<string>(this.queryInventoryFailedEvent);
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
			PlayerPrefs.SetInt("TotalAntsUnlocked", 7);
		}
	}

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
		foreach (GooglePurchase current in purchases)
		{
			if (current.productId == "com.ant.simulator.kids.game.noads")
			{
				PlayerPrefs.SetInt("NoAdsBuy", 1);
			}
			if (current.productId == "com.ant.simulator.kids.game.unlockants")
			{
				PlayerPrefs.SetInt("TotalAntsUnlocked", 7);
			}
		}
	}
}
