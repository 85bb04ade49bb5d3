/*
 * Serves both buttons of the quest popup, branching on this object's name; the popup is the
 * button's parent.
 */
using UnityEngine;

/* MEMO -----------------------------
 
 
	イベント戦うポップアップのアクションイベント


 * ----------------------------------*/
public class QuestPopupAction : MonoBehaviour
{
	public GameObject qmc;
	
	void Start ()
	{
		qmc = GameObject.Find ("QuestManageController").gameObject;	
	}
		
	void  OnClick ()
	{
        switch (gameObject.name) 
        {
          // OK sends ReceiveDispFriendList to QuestManageController and then closes the popup. NG
          // only closes it. Any other name does nothing.
          case "Button-Ok":
            qmc.SendMessage("ReceiveDispFriendList");
            Destroy(gameObject.transform.parent.gameObject);
            break;
           case "Button-Ng":
            Destroy(gameObject.transform.parent.gameObject);
            break;
          default:
            break;
        }
    }
}
