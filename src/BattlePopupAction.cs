/*
 * Drives the buttons of the battle confirmation popups. Start sets their labels from the parent's
 * tag and may rename a button, and OnClickThis branches on the button's GameObject name, so those
 * renames decide which branch a click later takes. A first Left click swaps in a second
 * confirmation whose left button leads to the quest-loss handler. Right closes the popup and, for
 * pu_1 or pu_2 parents, resumes the battle. Left3 fires the character's skill through
 * BattleSkillController.
 */
using UnityEngine;

public class BattlePopupAction : MonoBehaviour {
    
    private GameObject parentObj;
    private GameObject bmc;
    private BattleSkillController bsc;
    
	void Start () {
	    bmc = GameObject.Find("BattleManageController");
        string thisName = this.gameObject.name;
        parentObj = this.gameObject.transform.parent.gameObject;
        string parentTag = parentObj.tag;

        if("pu_1" == parentTag)
        {
            if(thisName == "Button-PopupBtnLeft"){
                this.gameObject.GetComponentInChildren<UILabel>().text = "はい";
            }else if(thisName == "Button-PopupBtnRight")
            {
                this.gameObject.GetComponentInChildren<UILabel>().text = "いいえ";
            }
        }else if("pu_3" == parentTag)
        {
            if(thisName == "Button-PopupBtnLeft"){
                // The new name sends a click on this button to the Left3 branch, which uses the
                // skill instead of opening the give-up confirmation.
                this.gameObject.name = "Button-PopupBtnLeft3";//救助の主従分け
                this.gameObject.GetComponentInChildren<UILabel>().text = "はい";
            }else if(thisName == "Button-PopupBtnRight")
            {
                this.gameObject.GetComponentInChildren<UILabel>().text = "いいえ";
            }
        }
        
        bsc = GameObject.Find("BattleSkillController").GetComponent<BattleSkillController>();
	}
    
    public void OnClickThis()
    {
        if("Button-PopupBtnLeft" == this.gameObject.name)
        {
            //オヤダマを削除して、
            string oyadamaName = this.gameObject.transform.parent.gameObject.name;
            // Destroy takes effect at the end of the frame, so the parent and grandparent
            // transforms walked on the next lines are still valid here.
            Destroy(GameObject.Find(oyadamaName).gameObject);
            
            GameObject btlPopupObj = this.gameObject.transform.parent.gameObject.transform.parent.gameObject;
            btlPopupObj.tag = "pu_2";
            
            GameObject battlePopup = (GameObject)Instantiate (Resources.Load("Prefabs/PopupBattle"), new Vector3 (1, 1, 1), Quaternion.identity);
            battlePopup.transform.FindChild("Label-explanation").GetComponent<UILabel>().text = "本当に諦めてよろしいですか？";
            // The rename sends a click on the new popup's left button to the WrapperQuestLoseInit
            // branch rather than opening yet another confirmation.
            battlePopup.transform.FindChild("Button-PopupBtnLeft").name = "Button-PopupBtnLeft2";
            battlePopup.transform.parent = btlPopupObj.transform;
            battlePopup.transform.localScale = new Vector3(1,1,1);
            battlePopup.transform.localPosition = new Vector3(0,0,0);
            battlePopup.name = "PopupBattle";//Cloneを除去
            
            
        }else if("Button-PopupBtnRight" == this.gameObject.name)
        {
            //オヤダマを削除して、
            string oyadamaName = this.gameObject.transform.parent.gameObject.transform.parent.gameObject.name;
            // Right and Left3 destroy the object named like the grandparent, while Left destroys
            // the one named like the direct parent.
            Destroy(GameObject.Find(oyadamaName).gameObject);
            
            //posがpu_1,pu_2それ以外だったら開始をタグから判断して。
            if("pu_1" == parentObj.tag || "pu_2" == parentObj.tag)
            {
                //戦闘を再開させる
                bmc.GetComponent<BattleManageController>().pauseFlg = false;
                // pauseFlg is cleared and ResumeAllMeter is sent to restart the battle; with any
                // other parent tag the popup is only closed.
                bmc.SendMessage("ResumeAllMeter");
            }
        }else if("Button-PopupBtnLeft2" == this.gameObject.name)
        {
            bmc.SendMessage("WrapperQuestLoseInit");
        }else if("Button-PopupBtnLeft3" == this.gameObject.name){
            // The skill fires before the popup is destroyed; OnThisClick looks up the skill set on
            // the character each time.
            bsc.OnThisClick();
            //オヤダマを削除して、
            string oyadamaName = this.gameObject.transform.parent.gameObject.transform.parent.gameObject.name;
            Destroy(GameObject.Find(oyadamaName).gameObject);
        }
        
    }
    
}
