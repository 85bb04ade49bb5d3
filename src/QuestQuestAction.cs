using UnityEngine;

/* MEMO -----------------------------
 
	クエスト -> クエスト毎のアクションスクリプト
 * ----------------------------------*/
public class QuestQuestAction : MonoBehaviour
{
	GameObject qmc;
	

	void Start ()
	{
		qmc = GameObject.Find ("QuestManageController") as GameObject;
	}

	void OnClick ()
	{
        SoundManager.Instance.PlaySE(17);
        // The quest number is the three characters at index 12 of the name "Button-QuestNNN".
        string getQuestNum = gameObject.name.Substring(12, 3);
		int questNo = int.Parse(getQuestNum);
		qmc.SendMessage ("ReceiveSelectQuest",questNo);
	}
}
