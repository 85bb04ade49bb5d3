/*
 * On click, parses the two tag characters from index 6 as a menu number and sends it to
 * MenuManageController.
 */
using UnityEngine;

public class StatusBtnAction : MonoBehaviour
{

	private GameObject mmc;
	
	// Use this for initialization
	void Start ()
	{
		mmc = GameObject.Find ("MenuManageController");
	}
	
	void OnClick ()
	{
		string tmp = gameObject.tag.Substring (6, 2);
		mmc.SendMessage ("ReceiveChangeMenuRequest", int.Parse (tmp)); 

	}

}
