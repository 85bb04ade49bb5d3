/*
 * Clicking sends this object's name to BattleManageController as a friend request, then destroys
 * this object's grandparent.
 */
using UnityEngine;

public class BattleFriendReqAction : MonoBehaviour {
    private GameObject bmc;
    void Start() {
        this.bmc = GameObject.Find("BattleManageController").gameObject;
    }

    void OnClick() {
        this.bmc.SendMessage("WrapperFriendRequestAction", this.gameObject.name);
        Destroy(gameObject.transform.parent.gameObject.transform.parent.gameObject);
    }

}
