/*
 * ItemPurchased carries a product id, a success flag and a quantity, which defaults to 1.
 * Purchases, ownership checks and restores all go through Store. Each successful or restored id
 * raises OnPurchase, if it is set, with a succeeded item of quantity 1, while failures are only
 * printed. CheckItemPurchased answers within the same call through the caller's handler.
 */
using UnityEngine;

public class ItemPurchased  {
			
			
			public int Quantity=1;
			public ItemPurchased(string _ID , bool _PurchaseSucceeded , int _Quantity=1)
			{
				ItemID=_ID;
				Quantity=_Quantity;
				PurchaseSucceeded=_PurchaseSucceeded;
				
				
			}
			
			public string ItemID{get;set;}
			public bool PurchaseSucceeded{get;set;}
			
}
/// <summary>
/// Purchase singleton over the platform's store: its answers come back through OnPurchased /
/// OnPurchaseFail.
/// </summary>
public class JabInAppPurchase : JabSingleton<JabInAppPurchase> {
	
	
		public JabJect.EventOccured OnPurchase;
	
	// Use this for initialization
		void Start () {
		SetupPurchaseCallBacks();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void RestoreTransactions()
	{
		// Restored ids take the same route as new purchases, so listeners receive identical items
		// for both.
		foreach (string id in Store.Restore()) OnPurchased(id);
	}
public void SetupPurchaseCallBacks()
	{
	}
	
	 public void CheckItemPurchased(string _ID , JabJect.EventOccured _OnResponse)
	 {
		_OnResponse(this, new ItemPurchased(_ID, Store.Owned(_ID)));
	 } 
	
	public void PurchaseProduct(string _ProductID)
	{
		print("PURCHASE " + _ProductID);

		Store.Purchase(_ProductID, OnPurchased, OnPurchaseFail);
	}
	
	
	
	

	private void OnPurchaseFail (string _Error)
	{
		print("###################### " + _Error);
	
	}
	
	private void OnPurchased (string productId)
	{
		if(OnPurchase!=null)
		{
			OnPurchase(this , new ItemPurchased(productId , true , 1));
		}
	}

}
