/*
 * Routes taps on a friend or request row to FriendManageController, tagging each with the row
 * number read from the object's name. A tap on the row passes along the call count shown in the
 * row, while the two buttons go through SendMessage.
 */
using UnityEngine;

/* MEMO -----------------------------
 
	フレンド -> フレンド一覧・リクエスト一覧の行毎のアクションスクリプト
	行のタッチで詳細、解除ボタン・承認ボタンで確認ポップアップを表示する
 * ----------------------------------*/
public class FriendListTouchAction : MonoBehaviour {

	private GameObject frmc;

	// Use this for initialization
	void Start () {
		frmc = GameObject.Find ("FriendManageController").gameObject;

		// 解除ボタン・承認ボタンのイベント登録
		UIButton uiRemove = gameObject.transform.FindChild ("Sprite-RemoveBtn").gameObject.GetComponent ("UIButton") as UIButton;
		// EventDelegate.Set replaces any handlers already on the button instead of adding to them.
		EventDelegate.Set (uiRemove.onClick, new EventDelegate.Callback (OnClickRemove));
		UIButton uiAgree = gameObject.transform.FindChild ("Sprite-Agree").gameObject.GetComponent ("UIButton") as UIButton;
		EventDelegate.Set (uiAgree.onClick, new EventDelegate.Callback (OnClickAgree));
	}

	// 行の番号（"Button-FriendData_NN" の NN）
	int RowNo () {
		// Reads the characters at index 18 and 19, so a name shorter than 20 characters throws,
		// and a pair that is not digits fails to parse.
		return int.Parse (gameObject.name.Substring (18, 2));
	}

	void OnClick () {
		// 詳細を表示する（コール回数は行の表示のまま）
		string callStr = gameObject.transform.FindChild ("Label-CallCnt").gameObject.GetComponent<UILabel> ().text;
		frmc.GetComponent<FriendManageController> ().ReceiveFriendDetail (RowNo (), callStr);
	}

	void OnClickRemove () {
		frmc.SendMessage ("ReceiveDecideCancelAction", RowNo ());
	}

	void OnClickAgree () {
		frmc.SendMessage ("ReceiveDecideAgreeAction", RowNo ());
	}
}
