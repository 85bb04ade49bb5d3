using UnityEngine;

public class EquipPageAction : MonoBehaviour {

	private GameObject ecmc;

	// Use this for initialization
	void Start () {
		ecmc = GameObject.Find("EquipChgManageController");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		Debug.Log("click:");
		// One script serves both arrows; the object name picks the direction.
		if("Sprite-LeftArrow" == gameObject.name)
		{
			ecmc.SendMessage("ReceiveActionPage", -1);
		}else if("Sprite-RightArrow" == gameObject.name){
			ecmc.SendMessage("ReceiveActionPage", 1);
		}
	}
}
