/*
 * Builds the equip screen's item grid from the character's inventory and marks the two equipped
 * slots. Only items whose type is below 100 are shown. ReceiveInitDispItemList is the entry point
 * that ItemSetAction calls after a change: it clears the grid's children, then repopulates the
 * grid in item-id order. Each icon stores the item number in its ItemId label. An equipped icon
 * also gets a Sprite-setNum_01 or _02 badge, which ItemSetAction reads to choose between equip and
 * unequip.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemSetManageController : MonoBehaviour {

    // GameObject
    public GameObject cimc;
    public GameObject cds;
    public GameObject mmc;
    // Component
    // Object
    private DataCharacterAllInventry dcai;
    private DataCharacterSetting charaSetData;
    private DataCharacterStatus charaData;
    private LoadXmlData loadXmlObj;
    // その他
    private GameObject rootObj;

	void Awake(){
        loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent <LoadXmlData>();
        dcai = GameObject.Find ("CharacterInventryManageController").gameObject.GetComponent <DataCharacterAllInventry>();
        charaSetData = GameObject.Find ("CharacterDataSetting").gameObject.GetComponent <DataCharacterSetting>();
        charaData = GameObject.Find ("CharacterDataStatus").gameObject.GetComponent <DataCharacterStatus>();
        // References are taken in Awake so they exist before any Start method in the scene runs.
        rootObj = GameObject.Find ("ItemSet").gameObject;
	}

	// Use this for initialization
	void Start () {
	}

    //---
    void InitItemList(){

        GameObject dob = rootObj.transform.FindChild ("DispItemIcon/Scroll View/Grid-DispItemIcon").gameObject;
        foreach (Transform child in dob.transform){
            // Unity completes these destroys at the end of the frame, so the grid still holds the
            // old children while DispItemList adds the new icons.
            Destroy(child.gameObject);
        }
    }

    void DispItemList(){

        // Item ids equipped in slots 0 and 1; each inventory entry below is compared with them to
        // place badges.
        int haveId1 = charaSetData.GetItemSlotItemId (0);
        int haveId2 = charaSetData.GetItemSlotItemId (1);
       
        rootObj.transform.FindChild ("Sprite-ItemSlot/Label").gameObject.GetComponent<UILabel> ().text = charaData.GetItemSlotMax ().ToString();

        // A copy is sorted so the inventory's own list order is left unchanged. The comparer
        // orders by ascending item id.
        List<DataCharacterItem> tarooo = new List<DataCharacterItem>(dcai.charaItemList);
        tarooo.Sort((DataCharacterItem bfr , DataCharacterItem aft)=> { return (int)(bfr.GetItemId() - aft.GetItemId());} );

        int defindex = 0;
        foreach(DataCharacterItem eachItem in tarooo){
            DataItem itemInfo = loadXmlObj.GetItemsInfo ((uint)eachItem.GetItemId ());
            // Types 100 and above belong to the ItemUse screen and are skipped without advancing
            // defindex.
            if (itemInfo.GetItemType () >= 100) {
                continue;
            }
            GameObject newObj = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ItemIcon"), new Vector3(1, 1, 1), Quaternion.identity);
            newObj.transform.parent = GameObject.Find ("Grid-DispItemIcon").transform;
            newObj.transform.localScale = new Vector3(1, 1, 1);
            newObj.transform.localPosition = new Vector3(0, 0, 0);
            // defindex gives zero-padded names in display order, e.g. the third shown icon becomes
            // Button-ItemIcon002.
            newObj.name = "Button-ItemIcon" + string.Format("{0:D3}", defindex) ;

            newObj.transform.FindChild ("Background").gameObject.GetComponent <UISprite> ().spriteName = "item_icon_" + string.Format("{0:D4}", eachItem.GetItemId ());
            newObj.transform.FindChild ("ItemId").gameObject.GetComponent <UILabel> ().text = itemInfo.GetItemNo().ToString();
            // The stock label appears only for counts above one, padded to three digits, e.g. 5
            // shows 005.
            if (1 < eachItem.GetItemCount ()) {
                newObj.transform.FindChild ("Label-ItemStock").gameObject.GetComponent <UILabel> ().text = string.Format ("{0:D3}", eachItem.GetItemCount ());
            } else {
                newObj.transform.FindChild ("Label-ItemStock").gameObject.SetActive (false);
            }
            // Slot 0's id is checked first, so if both slots hold the same id only the _01 badge
            // is drawn.
            if(haveId1 == eachItem.GetItemId()){
                newObj.transform.FindChild ("Background").gameObject.GetComponent <UISprite> ().color = Color.gray;
                GameObject newObj1 = (GameObject)Object.Instantiate(Resources.Load("Prefabs/StatusItemSetNum"), new Vector3(1, 1, 1), Quaternion.identity);
                newObj1.transform.parent = newObj.transform.FindChild ("Background").gameObject.transform;
                newObj1.transform.localScale = new Vector3(1, 1, 1);
                newObj1.transform.localPosition = new Vector3(40, 40, 0);
                newObj1.name = "Sprite-setNum_01";
                newObj1.GetComponent<UISprite>().spriteName = "itemset_number_1";
                newObj1.GetComponent<UISprite>().depth = 2;
            }
            else if(haveId2 == eachItem.GetItemId()){
                newObj.transform.FindChild ("Background").gameObject.GetComponent <UISprite> ().color = Color.gray;
                GameObject newObj1 = (GameObject)Object.Instantiate(Resources.Load("Prefabs/StatusItemSetNum"), new Vector3(1, 1, 1), Quaternion.identity);
                newObj1.transform.parent = newObj.transform.FindChild ("Background").gameObject.transform;
                newObj1.transform.localScale = new Vector3(1, 1, 1);
                newObj1.transform.localPosition = new Vector3(40, 40, 0);
                newObj1.name = "Sprite-setNum_02";
                newObj1.GetComponent<UISprite>().spriteName = "itemset_number_2";
                newObj1.GetComponent<UISprite>().depth = 2;
            }

            defindex++;
        }
        // Asks the UIGrid to lay out its children again now that the icons were added.
        GameObject.Find ("Grid-DispItemIcon").transform.GetComponent<UIGrid>().repositionNow = true;
    }

	//-------------------------------------
	public void BackStatusPage(){
		// Asks mmc's ReceiveChangeMenuRequest handler to switch menus, passing 0.
		mmc.SendMessage ("ReceiveChangeMenuRequest",0);
	}

	//-------------------------------------
    public void ReceiveInitDispItemList(){
        InitItemList ();
        DispItemList ();
    }

}
