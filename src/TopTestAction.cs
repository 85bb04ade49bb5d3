/*
 * Title-screen test button: plays sound 5, then, by its tag, calls TopManageController's clover,
 * coin or vitality helper or loads the LogicPuzzle scene.
 */
using UnityEngine;

public class TopTestAction : MonoBehaviour {
	private TopManageController tmc;
	void Start () {
		tmc = GameObject.Find("TopManageController").gameObject.GetComponent<TopManageController>();
	}
	
	void OnClick(){
		SoundManager.Instance.PlaySE (5);

		// Any other tag only plays the sound.
		if("01" == gameObject.tag){
			tmc.TestClover();
		}else if("02" == gameObject.tag){
			tmc.TestCoin ();
		}else if("03" == gameObject.tag){
			tmc.TestVit();
		}else if("04" == gameObject.tag){
			Application.LoadLevel("LogicPuzzle");
		}
	}
}
