/*
 * On click, tells the scene's TopManageController that the opening has finished, so the player can
 * skip it.
 */
using UnityEngine;

public class OpeningSkipAction : MonoBehaviour {

    private TopManageController tmc;

	// Use this for initialization
	void Start () {
		tmc = GameObject.Find ("TopManageController").gameObject.GetComponent<TopManageController>();
	}

    void OnClick () {
        tmc.CallbackFinishedOpening();
    }
}
