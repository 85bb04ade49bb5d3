/*
 * Sends the ID of the friend whose Reject button was clicked to the friend controller, which must
 * exist by name in the scene.
 */
using UnityEngine;

public class FriendRejectAction : MonoBehaviour {

	private GameObject frmc;

	// Use this for initialization
	void Start () {
		frmc = GameObject.Find ("FriendManageController").gameObject;
	}

	void OnClick(){
		// ボタンを押した相手に対するRejectが押される
		GameObject parent = gameObject.transform.parent.gameObject;
		// The ID is the two characters starting at index 18 of the parent object's name; a shorter
		// or non-numeric name makes this throw.
		int friendID = int.Parse (parent.name.Substring (18,2));
		frmc.SendMessage ("ReceiveDecideRejectAction", friendID);
	}
}
