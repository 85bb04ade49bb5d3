/*
 * Clover list bar button: on click, plays sound effect 5 and sends the bar's number to
 * ShopManageController.ReceiveSelectCloverBar.
 */
using UnityEngine;

public class GachaCloverListAction : MonoBehaviour
{
	ShopManageController shmc;
	

	void Start()
	{
        shmc = GameObject.Find("ShopManageController").gameObject.GetComponent<ShopManageController>();
    }
	
	void  OnClick ()
	{
        // Everything from index 16 of the object name must be digits, or int.Parse throws.
        string getClNo = gameObject.name.Substring(16);
        int clNo = int.Parse(getClNo);

        //SE VOL--------------------------
        SoundManager.Instance.PlaySE(5);
        //-------------------------------
        shmc.SendMessage("ReceiveSelectCloverBar", clNo);
	}
}
