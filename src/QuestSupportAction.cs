/*
 * Supporter button: on click, sends ReceiveSupportDetail to QuestManageController with the two
 * digits at index 18 of this object's name.
 */
using UnityEngine;

/* MEMO -----------------------------
 
	クエスト -> サポーター毎のアクションスクリプト
 * ----------------------------------*/
public class QuestSupportAction : MonoBehaviour
{
	GameObject qmc;
	

	void Start ()
	{
		qmc = GameObject.Find ("QuestManageController") as GameObject;
	}

	void OnClick ()
	{
		int supportNo = int.Parse(gameObject.name.Substring(18,2));
		qmc.SendMessage ("ReceiveSupportDetail",supportNo);
	}
}
