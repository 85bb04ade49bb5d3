using UnityEngine;

public class EquipTabAction : MonoBehaviour {

	private GameObject ecmc;

	// Use this for initialization
	void Start () {
		ecmc = GameObject.Find("EquipChgManageController");
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnClick()
	{
		// The tab number is the seventh character of the tag, so the tag must be at least seven
		// characters and that character a digit.
		int tab = int.Parse(gameObject.tag.Substring(6, 1));
		ecmc.SendMessage("ReceiveSelectTab", tab);
	}
}
