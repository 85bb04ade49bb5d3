/*
 * On click, parses this GameObject's tag as an id and asks SpecialManageController to show that
 * pedia detail; a non-numeric tag throws FormatException.
 */
using UnityEngine;

public class SpecialPediaSelectAction : MonoBehaviour {

	SpecialManageController spmc;
	
	void Start () {
		spmc = GameObject.Find ("SpecialManageController").gameObject.GetComponent<SpecialManageController>();	
	}

	void OnClick () {
		int showid = int.Parse(this.gameObject.tag);

		this.spmc.GetComponent<SpecialManageController>().
			DispPediaDetail (showid);
	}


}
