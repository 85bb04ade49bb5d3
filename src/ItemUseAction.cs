/*
 * Handles a tap on one usable item icon. It dims the list behind a gray layer and opens an item
 * popup whose action button uses the item. Using an item plays a sound, lowers its stock through
 * DataCharacterAllInventry and applies an effect chosen by item type. Type 100 adds to vitality.
 * Types 101 to 103 each animate the icon upward, add a keep icon to the header once, and record a
 * rise value in DataCharacterStatus. After a use, the popup closes and ItemUseManageController
 * rebuilds the grid. OnClick must run first, because it sets rootObj for the other methods.
 */
using UnityEngine;

public class ItemUseAction : MonoBehaviour {
    // GameObject
    private GameObject cimc;
    private GameObject rootObj;
    private GameObject iumc;
    /// <summary>
    /// Item master data and the inventory entry for the tapped item. Both are set in
    /// CreatePopupItemSet and used again by UseItem when the button is pressed.
    /// </summary>
    private DataItem di;
    private DataCharacterItem dci;
    // Component
    // Object
    private DataCharacterStatus dcst;
    private DataCharacterAllInventry dcai;
    private LoadXmlData loadXmlObj;
    private MenuHeader mh;

	// Use this for initialization
	void Start () {
        iumc = GameObject.Find ("ItemUseManageController");
        cimc = GameObject.Find ("CharacterInventryManageController");
        dcai = cimc.GetComponent <DataCharacterAllInventry> ();
        dcst = GameObject.Find ("CharacterDataStatus").gameObject.GetComponent <DataCharacterStatus> ();
        loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent <LoadXmlData>();
        // Each named scene object must exist; a missing one makes the chained call on the Find
        // result throw.
        mh = GameObject.Find ("Sprite-Header").gameObject.GetComponent <MenuHeader>();
	}

    void OnClick() {
        rootObj = GameObject.Find ("DispItemIcon").gameObject;

        //griの禁止
        GameObject gObj = rootObj.transform.FindChild ("Scroll View").gameObject;
        // Disables the list's scroll view while the popup is open; ClosePopupItemUse enables it
        // again.
        gObj.SetActive (false);

        //レイヤーの追加
        GameObject layer = (GameObject)Object.Instantiate(Resources.Load("Prefabs/PopupGrayLayer"), new Vector3(1, 1, 1), Quaternion.identity);
        layer.name = "Sprite-blockLayer";
        layer.transform.parent = rootObj.transform;
        layer.transform.localScale = new Vector3(1, 1, 1);
        layer.transform.localPosition = new Vector3(0, 0, 0);
        // The prefab's PopupLayerAction is stripped. The layer is found later by the name
        // Sprite-blockLayer when the popup closes.
        Destroy(layer.GetComponent<PopupLayerAction>());


        // 押されたアイテムのIdx
        int tarIdx = int.Parse (gameObject.transform.FindChild ("ItemId").gameObject.GetComponent <UILabel> ().text);


        CreatePopupItemSet (tarIdx);
    }

    /// <summary>
    /// Builds the PopupItemSet prefab with the item's details. Unlike the equip screen, the action
    /// button always gets the UseItem handler.
    /// </summary>
    public void CreatePopupItemSet(int tarIdx) {
        dci = dcai.charaItemList [dcai.SearchCharaItemByItemId (tarIdx)];
        // オブジェクトの追加
        GameObject newObj = (GameObject)Object.Instantiate (Resources.Load ("Prefabs/PopupItemSet"), new Vector3 (1, 1, 1), Quaternion.identity);
        // UseItem and ClosePopupItemUse search for the name Sprite-PopupItem, so it must stay in
        // step with them.
        newObj.name = "Sprite-PopupItem";
        newObj.transform.parent = rootObj.transform;
        newObj.transform.localScale = new Vector3 (1, 1, 1);
        newObj.transform.localPosition = new Vector3 (0, 0, 0);

        //sprite(icon)
        di = loadXmlObj.GetItemsInfo ((uint)dci.GetItemId ());
        newObj.transform.FindChild ("Sprite-ItemIcon").gameObject.GetComponent <UISprite> ().spriteName = di.GetIconName ();

        //Label(Name)
        newObj.transform.FindChild ("Label-ItemName").gameObject.GetComponent <UILabel> ().text = di.GetName ();

        //Label(Spec)
        newObj.transform.FindChild ("Label-ItemSpec").gameObject.GetComponent <UILabel> ().text = di.GetSpec ();

        //Label(Explanation)
        newObj.transform.FindChild ("Label-ItemExplanation").gameObject.GetComponent <UILabel> ().text = di.GetExplanation ();
       
        //Button
        newObj.transform.FindChild ("Button-ActionButton").gameObject.transform.FindChild ("Label").gameObject.GetComponent <UILabel> ().text = "つかう";
        UIButton button3 = newObj.transform.FindChild ("Button-ActionButton").gameObject.GetComponent ("UIButton") as UIButton;
        EventDelegate.Set (button3.onClick, this.UseItem);


        //Ui-Button(Quit)
        UIButton button2 = newObj.transform.FindChild ("Button-Quit").gameObject.GetComponent ("UIButton") as UIButton;
        EventDelegate.Set (button2.onClick, this.ClosePopupItemUse);
    }

    //-----------------------------------
    public void UseItem(){
        Debug.Log ("UseItem");
        // di is reloaded from the current inventory entry. A count of zero or less returns before
        // any sound, stock change or effect.
        int itemnum = dci.GetItemCount ();
        di = loadXmlObj.GetItemsInfo((uint)dci.GetItemId());
        if(itemnum <= 0){
            return;
        }
        // Sound
        SoundManager.Instance.PlaySE(10);

        // Decrease用関数
        dcai.DecreaseCharacterItem((int)di.GetItemNo ());

        // Only types 100 to 103 have an effect. Any other type still goes through the decrease
        // call and closes the popup.
        switch(di.GetItemType ()){
        case 100:
            dcst.SumVit (di.GetEffect ());
            // The header's vitality display is refreshed after the status value changes.
            mh.UpdateVit();
            break;

        case 101:
            
            GameObject added = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ItemMoveIcon"),new Vector3(1,1,1), Quaternion.identity);
            added.name = "Sprite-ItemMoveIcon";
            // The flying icon copies the popup's icon sprite and starts at its local position.
            // This block must therefore run before ClosePopupItemUse destroys the popup.
            added.GetComponent<UISprite>().spriteName = GameObject.Find ("Sprite-PopupItem").gameObject.transform.FindChild ("Sprite-ItemIcon").gameObject.GetComponent <UISprite>().spriteName;
            added.transform.parent = rootObj.transform;
            added.transform.localScale = new Vector3(1, 1, 1);
            float fromx = GameObject.Find ("Sprite-PopupItem").transform.FindChild ("Sprite-ItemIcon").gameObject.transform.localPosition.x;
            float fromy = GameObject.Find ("Sprite-PopupItem").transform.FindChild ("Sprite-ItemIcon").gameObject.transform.localPosition.y;
            added.transform.localPosition = new Vector3(fromx, fromy, 0);
            added.GetComponent <TweenPosition> ().from.x = fromx;
            added.GetComponent <TweenPosition> ().from.y = fromy;
            added.GetComponent <TweenPosition> ().to.x = 0;
            // The tween runs from the popup icon's position to (0, 600); types 102 and 103 use x
            // 30 and 60 instead.
            added.GetComponent <TweenPosition> ().to.y = 600;
            // The header keep icon for this type is created only if none exists yet, so repeated
            // uses add at most one. The three types place theirs at x -30, 10 and 50.
            if(null == GameObject.Find ("Sprite-ItemKeepIcon_01")){
                GameObject frontOb = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ItemKeep"),new Vector3(1,1,1), Quaternion.identity);
                frontOb.name = "Sprite-ItemKeepIcon_01";
                frontOb.GetComponent <UISprite>().spriteName = "keep_effect_icon_1";
                frontOb.transform.parent =GameObject.Find ("Sprite-Header").gameObject.transform;
                frontOb.transform.localScale = new Vector3(1, 1, 1);
                frontOb.transform.localPosition = new Vector3(-30, -20, 1);
            }
            // The item's effect is recorded under its type code 101.
            dcst.SetRiseValue(101,(int)di.GetEffect ());
            // The moving icon is removed after half a second, whatever state its tween is in.
            Destroy(added, 0.5f);
            break;
        // Same steps as type 101, with tween target x 30, keep icon Sprite-ItemKeepIcon_02 at x 10
        // and rise value key 102.
        case 102:
            GameObject aded = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ItemMoveIcon"),new Vector3(1,1,1), Quaternion.identity);
            aded.name = "Sprite-ItemMoveIcon";
            aded.GetComponent<UISprite>().spriteName = GameObject.Find ("Sprite-PopupItem").gameObject.transform.FindChild ("Sprite-ItemIcon").gameObject.GetComponent <UISprite>().spriteName;
            aded.transform.parent = rootObj.transform;
            aded.transform.localScale = new Vector3(1, 1, 1);
            float fromxx = GameObject.Find ("Sprite-PopupItem").transform.FindChild ("Sprite-ItemIcon").gameObject.transform.localPosition.x;
            float fromyy = GameObject.Find ("Sprite-PopupItem").transform.FindChild ("Sprite-ItemIcon").gameObject.transform.localPosition.y;
            aded.transform.localPosition = new Vector3(fromxx, fromyy, 0);
            aded.GetComponent <TweenPosition> ().from.x = fromxx;
            aded.GetComponent <TweenPosition> ().from.y = fromyy;
            aded.GetComponent <TweenPosition> ().to.x = 30;
            aded.GetComponent <TweenPosition> ().to.y = 600;
            if(null == GameObject.Find ("Sprite-ItemKeepIcon_02")){
                GameObject frontObb = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ItemKeep"),new Vector3(1,1,1), Quaternion.identity);
                frontObb.name = "Sprite-ItemKeepIcon_02";
                frontObb.GetComponent <UISprite>().spriteName = "keep_effect_icon_2";
                frontObb.transform.parent =GameObject.Find ("Sprite-Header").gameObject.transform;
                frontObb.transform.localScale = new Vector3(1, 1, 1);
                frontObb.transform.localPosition = new Vector3(10, -20, 1);
            }
            dcst.SetRiseValue(102,(int)di.GetEffect ());
            Destroy(aded, 0.5f);
            break;
        // Same steps again for type 103: tween target x 60, keep icon Sprite-ItemKeepIcon_03 at x
        // 50 and rise value key 103.
        case 103:
            GameObject addd = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ItemMoveIcon"),new Vector3(1,1,1), Quaternion.identity);
            addd.name = "Sprite-ItemMoveIcon";
            addd.GetComponent<UISprite>().spriteName = GameObject.Find ("Sprite-PopupItem").gameObject.transform.FindChild ("Sprite-ItemIcon").gameObject.GetComponent <UISprite>().spriteName;
            addd.transform.parent = rootObj.transform;
            addd.transform.localScale = new Vector3(1, 1, 1);
            float fromxxx = GameObject.Find ("Sprite-PopupItem").transform.FindChild ("Sprite-ItemIcon").gameObject.transform.localPosition.x;
            float fromyyy = GameObject.Find ("Sprite-PopupItem").transform.FindChild ("Sprite-ItemIcon").gameObject.transform.localPosition.y;
            addd.transform.localPosition = new Vector3(fromxxx, fromyyy, 0);
            addd.GetComponent <TweenPosition> ().from.x = fromxxx;
            addd.GetComponent <TweenPosition> ().from.y = fromyyy;
            addd.GetComponent <TweenPosition> ().to.x = 60;
            addd.GetComponent <TweenPosition> ().to.y = 600;
            if(null == GameObject.Find ("Sprite-ItemKeepIcon_03")){
                GameObject frontOb = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ItemKeep"),new Vector3(1,1,1), Quaternion.identity);
                frontOb.name = "Sprite-ItemKeepIcon_03";
                frontOb.GetComponent <UISprite>().spriteName = "keep_effect_icon_3";
                frontOb.transform.parent =GameObject.Find ("Sprite-Header").gameObject.transform;
                frontOb.transform.localScale = new Vector3(1, 1, 1);
                frontOb.transform.localPosition = new Vector3(50, -20, 1);
            }
            dcst.SetRiseValue(103,(int)di.GetEffect ());

            Destroy(addd, 0.5f);
            break;
        default:
            break;
        }

        // Closing before the refresh message means the rebuilt grid shows with its scroll view
        // enabled again.
        ClosePopupItemUse();
        iumc.SendMessage ("ReceiveInitDispItemList");
    }


    //-----------------------------------
    public void ClosePopupItemUse(){
        // Both objects are located by the names assigned in OnClick and CreatePopupItemSet.
        Destroy(GameObject.Find("Sprite-PopupItem")); 
        Destroy(GameObject.Find("Sprite-blockLayer")); 

        //griの許可
        GameObject gObj = rootObj.transform.FindChild ("Scroll View").gameObject;
        gObj.SetActive (true);
    }
}
