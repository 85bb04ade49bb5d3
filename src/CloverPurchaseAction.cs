/*
 * On click, passes this button's Label-ProductId text to
 * ShopManageController.PurchaseCloverAndroid.
 */
using UnityEngine;

public class CloverPurchaseAction : MonoBehaviour
{
	ShopManageController shmc;

	void  OnClick ()
	{
        shmc = GameObject.Find("ShopManageController").gameObject.GetComponent<ShopManageController>();
        
		shmc.PurchaseCloverAndroid(gameObject.transform.FindChild("Label-ProductId").gameObject.GetComponent<UILabel>().text);			
	}
}
