/*
 * Gacha skip button: on click, destroys its parent object (this button included) and sends
 * ReceiveGachaSkip to ShopManageController.
 */
using UnityEngine;

/* MEMO -----------------------------
 
	ガチャの演出を　スキップ
 * ----------------------------------*/
public class GachaSkipAction : MonoBehaviour
{
    ShopManageController shmc;
    GameObject rootObj;

	void Start ()
	{
        shmc = GameObject.Find("ShopManageController").gameObject.GetComponent<ShopManageController>();
        // The parent is cached in Start; OnClick destroys it.
        rootObj = gameObject.transform.parent.gameObject;
    }
	
	void  OnClick ()
	{        
        Debug.Log("skip");
        Destroy(rootObj.gameObject);
        shmc.SendMessage("ReceiveGachaSkip");
    }
}
