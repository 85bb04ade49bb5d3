/*
 * Builds the use screen's item grid from the character's inventory, showing only items of type 100
 * and above. ReceiveInitDispItemList clears the grid's children and repopulates the grid in
 * item-id order; ItemUseAction sends it after each use. Each icon's ItemId label carries the item
 * number that ItemUseAction reads on tap.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemUseManageController : MonoBehaviour {

    // GameObject
    public GameObject cimc;
    public GameObject mmc;
    // Component
    // Object
    private DataCharacterAllInventry dcai;
    private DataCharacterSetting charaSetData;
    private LoadXmlData loadXmlObj;
    // その他
    private GameObject rootObj;

	void Awake(){
        loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent <LoadXmlData>();
        dcai = GameObject.Find ("CharacterInventryManageController").gameObject.GetComponent <DataCharacterAllInventry>();
        // References are taken in Awake so they exist before any Start method in the scene runs.
        rootObj = GameObject.Find ("ItemUse").gameObject;
	}

	// Use this for initialization
	void Start () {

	}

    //---
    void InitItemList(){

        GameObject dob = rootObj.transform.FindChild ("DispItemIcon/Scroll View/Grid-DispItemUseIcon").gameObject;
        foreach (Transform child in dob.transform){
            // Unity finishes these destroys at the end of the frame, after DispItemList has
            // already added the new icons.
            Destroy(child.gameObject);
        }
    }

    void DispItemList(){

        List<DataCharacterItem> tarooo = new List<DataCharacterItem>(dcai.charaItemList);
        // A sorted copy leaves the inventory list untouched; order is ascending item id.
        tarooo.Sort((DataCharacterItem bfr , DataCharacterItem aft)=> { return (int)(bfr.GetItemId() - aft.GetItemId());} );

        int defindex = 0;
        foreach(DataCharacterItem eachItem in tarooo){
            DataItem itemInfo = loadXmlObj.GetItemsInfo ((uint)eachItem.GetItemId ());
            // Equippable items below type 100 are skipped but still advance defindex. Names
            // therefore follow each item's position in the full sorted list, e.g. the fourth entry
            // is Button-ItemIcon003 even if earlier entries were skipped.
            if (itemInfo.GetItemType () < 100) {
                defindex++;
                continue;
            }
            GameObject newObj = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ItemUseIcon"), new Vector3(1, 1, 1), Quaternion.identity);
            newObj.transform.parent = GameObject.Find ("Grid-DispItemUseIcon").transform;
            newObj.transform.localScale = new Vector3(1, 1, 1);
            newObj.transform.localPosition = new Vector3(0, 0, 0);
            newObj.name = "Button-ItemIcon" + string.Format("{0:D3}", defindex) ;

            newObj.transform.FindChild ("Background").gameObject.GetComponent <UISprite> ().spriteName = "item_icon_" + string.Format("{0:D4}", eachItem.GetItemId ());
            newObj.transform.FindChild ("ItemId").gameObject.GetComponent <UILabel> ().text = itemInfo.GetItemNo().ToString();
            // Stock appears zero-padded to three digits only when the count is above one.
            if (1 < eachItem.GetItemCount ()) {
                newObj.transform.FindChild ("Label-ItemStock").gameObject.GetComponent <UILabel> ().text = string.Format ("{0:D3}", eachItem.GetItemCount ());
            } else {
                newObj.transform.FindChild ("Label-ItemStock").gameObject.SetActive (false);
            }
            defindex++;
        }
        GameObject.Find ("Grid-DispItemUseIcon").transform.GetComponent<UIGrid>().repositionNow = true;
    }

	//-------------------------------------
	public void BackStatusPage(){
		mmc.SendMessage ("ReceiveChangeMenuRequest",0);
	}

	//-------------------------------------
    public void ReceiveInitDispItemList(){
        InitItemList ();
        DispItemList ();
    }

}
