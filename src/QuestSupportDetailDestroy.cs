/*
 * On click, destroys the support detail popup (this button's parent) and shows the Quest object's
 * SupportList child again.
 */
using UnityEngine;

/* MEMO -----------------------------
 
 
	サポート詳細ポップアップウィンドウの破棄
 * ----------------------------------*/
public class QuestSupportDetailDestroy : MonoBehaviour
{
	GameObject qmc;
	GameObject rootObj;
		
	void Start()
	{
		rootObj = GameObject.Find ("Quest").gameObject;
	}

	void  OnClick ()
	{
		Destroy (gameObject.transform.parent.gameObject);
		rootObj.transform.FindChild("SupportList").gameObject.SetActive(true);
	}
}
