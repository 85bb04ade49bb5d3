/*
 * Forwards an arrow button's tag to the logic controller once on release, and repeatedly while the
 * button is held down.
 */
using UnityEngine;
using System.Collections;

public class LogicButtonAction : MonoBehaviour {
	private LogicManageController lmc;

	// Use this for initialization
	void Awake () {
		lmc = GameObject.Find ("LogicManageController").gameObject.GetComponent<LogicManageController> ();
	}

	void OnPress(bool isDown){
		if (isDown) {
			StartCoroutine ("CoroutineSecCount", 0.1f);
		} else {
			// The coroutine was started by its name string, which is what allows stopping it by
			// name here.
			StopCoroutine ("CoroutineSecCount");
			lmc.TouchArrowButton (gameObject.tag);
		}
	}

	/// <summary>
	/// After five ticks of t seconds (0.5 s with 0.1), every further tick sends another touch, so
	/// holding repeats every 0.1 s until release.
	/// </summary>
	IEnumerator CoroutineSecCount(float t){
		var secCnt = 0;
		// Pressの間は処理を継続する
		while (true) {
			yield return new WaitForSeconds (t);
			secCnt++;
			if(5 <= secCnt){
				// リリースしていない状態で5周したらボタンを押した状態とする
				lmc.TouchArrowButton (gameObject.tag);
			}
		}
	}
}
