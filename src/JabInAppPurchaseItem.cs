using UnityEngine;


/// <summary>
/// Holds the product name for each store platform; has no behaviour of its own.
/// </summary>
public class JabInAppPurchaseItem : JabJect {

	
	
	public string IOS_ITEM_NAME;
	public string ANDROID_ITEM_NAME;

	
	// Use this for initialization
	void Start () 
	{
	}
	

	
	// Update is called once per frame
	void Update () {
	
	}
}
