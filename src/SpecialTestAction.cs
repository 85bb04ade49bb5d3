/*
 * On click, asks the SpecialManageController found at Start to display its logic puzzle list.
 */
using UnityEngine;

public class SpecialTestAction : MonoBehaviour {

	SpecialManageController smc;
	
	void Start () {
		smc = GameObject.Find ("SpecialManageController").gameObject.GetComponent<SpecialManageController>();	
	}

	void OnClick () {
		smc.DispLogicPuzzleList ();
	}


}
