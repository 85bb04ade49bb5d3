/*
 * On click, parses this GameObject's tag as an avatar number and hands it to
 * RegistManageController.ChangeSelectAvatar, so the tag must be numeric.
 */
using UnityEngine;

public class RegistAvaSelectAction : MonoBehaviour {

	private RegistManageController rgmc;

	void Start () {
		rgmc = GameObject.Find ("RegistManageController").gameObject.GetComponent<RegistManageController>();
	}

	void OnClick () {

		int selectAva = int.Parse(this.gameObject.tag);

		rgmc.ChangeSelectAvatar(selectAva);
	}

}
