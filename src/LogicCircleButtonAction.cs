/*
 * Forwards a circle button's tag to the logic controller on press, and on release resets the
 * controller's button status to zero.
 */
using UnityEngine;

public class LogicCircleButtonAction : MonoBehaviour {
	private LogicManageController lmc;

	// Use this for initialization
	void Awake () {
		// Awake fills this before any press arrives.
		lmc = GameObject.Find ("LogicManageController").gameObject.GetComponent<LogicManageController> ();
	}

	void OnPress(bool isDown){
		if (isDown) {
			Debug.Log ("Press");
			lmc.TouchCircleButton (gameObject.tag);
		} else {
			Debug.Log ("Release");
			lmc.btnStatus = 0; // 何も触っていない
		}
	}
}
