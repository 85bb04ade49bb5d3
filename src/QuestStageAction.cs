/*
 * Stage button: on click, plays sound effect 17 and sends the stage number to
 * QuestManageController.ReceiveSelectStage.
 */
using UnityEngine;

/* MEMO -----------------------------
 
	クエスト -> ステージ毎のアクションスクリプト
 * ----------------------------------*/
public class QuestStageAction : MonoBehaviour
{
	GameObject qmc;
	

	void Start ()
	{
		qmc = GameObject.Find ("QuestManageController") as GameObject;
	}

	void OnClick ()
	{
        SoundManager.Instance.PlaySE(17);
        // The three characters at index 12 of the name must be digits; for example, "007" parses
        // to 7.
        string getStageNum = gameObject.name.Substring(12, 3);
		int stageNo = int.Parse(getStageNum);
		qmc.SendMessage ("ReceiveSelectStage",stageNo);
	}
}
