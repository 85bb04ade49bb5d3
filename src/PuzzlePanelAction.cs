using UnityEngine;

/* MEMO -----------------------------
 
	バトル -> パズルのパネル毎のアクションスクリプト
 * ----------------------------------*/
public class PuzzlePanelAction : MonoBehaviour
{
	GameObject pmc;

	void Start ()
	{
		pmc = GameObject.Find ("PuzzleManageController") as GameObject;
	}

	void OnClick ()
	{
		// The panel number is the two characters at index 12 of the name "Button-PanelNN".
		int panelNo = int.Parse (gameObject.name.Substring (12, 2));
		pmc.SendMessage ("ReceiveTouchPanel", panelNo);
	}
}
