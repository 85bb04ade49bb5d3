/*
 * Plays sound effect 5 and forwards a title-screen tap to TopManageController.TouchTitleScreen.
 */
using UnityEngine;

public class TopScreenAction : MonoBehaviour {
	private TopManageController tmc;
	// Use this for initialization
	void Start () {
		tmc = GameObject.Find("TopManageController").gameObject.GetComponent<TopManageController>();
	}
	
	// 画面タップ時。1回のみ
	void OnClick(){
		// 選択音出力
		SoundManager.Instance.PlaySE (5);

		tmc.TouchTitleScreen ();
	}
}
