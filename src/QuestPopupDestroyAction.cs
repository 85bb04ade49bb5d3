/*
 * On click, closes the popup by destroying this button's parent object.
 */
using UnityEngine;

/* MEMO -----------------------------
 
 
	ポップアップウィンドウの破棄
 * ----------------------------------*/
public class QuestPopupDestroyAction : MonoBehaviour
{
		
	void  OnClick ()
	{
		Destroy (gameObject.transform.parent.gameObject);
	}
}
