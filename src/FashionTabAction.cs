/*
 * Parses the digit at index 6 of this tab's tag as the fashion type, plays a sound, and sends it
 * to ReceiveSelectTab.
 */
using UnityEngine;

public class FashionTabAction : MonoBehaviour {
	GameObject fsmc;

	// Use this for initialization
	void Start () {
		fsmc = GameObject.Find ("FashionSetManageController");
	}

	void OnClick(){
		// タグからファッション種別の数値を取得
		int fType = int.Parse (this.gameObject.tag.Substring (6, 1));
		// 効果音
		SoundManager.Instance.PlaySE (5);
		// タブ切替を送る
		fsmc.SendMessage ("ReceiveSelectTab", fType);
	}
}
