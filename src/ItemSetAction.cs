/*
 * Handles a tap on one equippable item icon. It dims the list behind a gray layer and opens a
 * popup with the item's icon, name, spec and explanation, then wires the popup's action button to
 * equip or unequip. Whether the item is already equipped, and in which slot, comes from the
 * numbered badge that ItemSetManageController puts under the icon's Background. Equip and unequip
 * write through DataCharacterSetting, close the popup and ask ItemSetManageController to rebuild
 * the grid. OnClick must run before the popup methods, because it sets rootObj, which they all
 * parent to and search under.
 */
using UnityEngine;

// 装備切り替え
public class ItemSetAction : MonoBehaviour {
    // GameObject
    private GameObject cimc;
    private GameObject rootObj;
    private GameObject ismc;
    // Component
    private DataCharacterStatus dcst;
    private DataCharacterSetting dcs;
    // Object
    private DataCharacterAllInventry dcai;
    private LoadXmlData loadXmlObj;
    // その他
    private int gSlotIdx;
    private DataItem di;
    private DataCharacterItem dci;


    // Use this for initialization
    void Start () {
        // References are looked up once by scene object name, and each named object must exist. A
        // null result from Find makes the following GetComponent call throw.
        ismc = GameObject.Find ("ItemSetManageController");
        cimc = GameObject.Find ("CharacterInventryManageController");
        dcai = cimc.GetComponent <DataCharacterAllInventry> ();
        dcs = GameObject.Find ("CharacterDataSetting").gameObject.GetComponent <DataCharacterSetting> ();
        dcst = GameObject.Find ("CharacterDataStatus").gameObject.GetComponent <DataCharacterStatus> ();
        loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent <LoadXmlData>();
    }

    void OnClick() {
        rootObj = GameObject.Find ("DispItemIcon").gameObject;

        //griの禁止
        GameObject gObj = rootObj.transform.FindChild ("Scroll View").gameObject;
        // The scroll view is switched off while the popup is open so the list behind it can't be
        // used; ClosePopupItemSet switches it back on.
        gObj.SetActive (false);

        //レイヤーの追加
        GameObject layer = (GameObject)Object.Instantiate(Resources.Load("Prefabs/PopupGrayLayer"), new Vector3(1, 1, 1), Quaternion.identity);
        layer.name = "Sprite-blockLayer";
        layer.transform.parent = rootObj.transform;
        layer.transform.localScale = new Vector3(1, 1, 1);
        layer.transform.localPosition = new Vector3(0, 0, 0);
        // The prefab's PopupLayerAction component is removed, which leaves closing to
        // ClosePopupItemSet. That method finds this layer by the name Sprite-blockLayer set above.
        Destroy(layer.GetComponent<PopupLayerAction>());


        // 押されたアイテムのIdx
        int tarIdx = int.Parse (gameObject.transform.FindChild ("ItemId").gameObject.GetComponent <UILabel> ().text);

        // もうついていたら
        bool setFlg = false;
        // A child under Background marks an equipped item. Only the first child's name picks the
        // slot, e.g. Sprite-setNum_02 gives gSlotIdx 1.
        if (0 != gameObject.transform.FindChild ("Background").gameObject.transform.childCount) {
            setFlg = true;
            if ("Sprite-setNum_01" == gameObject.transform.FindChild ("Background").gameObject.transform.GetChild (0).gameObject.name) {
                gSlotIdx = 0;
            } else if ("Sprite-setNum_02" == gameObject.transform.FindChild ("Background").gameObject.transform.GetChild(0).gameObject.name) {
                gSlotIdx = 1;
            }
        }

        CreatePopupItemSet (tarIdx, setFlg);
    }

    public void CreatePopupItemSet(int tarIdx, bool setFlg) {
        // The tapped icon's ItemId label is the key into the inventory list. dci and di stay set
        // so SetItemSet can use them after the button press.
        dci = dcai.charaItemList [dcai.SearchCharaItemByItemId (tarIdx)];
        // オブジェクトの追加
        GameObject newObj = (GameObject)Object.Instantiate (Resources.Load ("Prefabs/PopupItemSet"), new Vector3 (1, 1, 1), Quaternion.identity);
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
        int setpoint = dcs.GetEmptyItemSlotIndex();
        // An equipped item gets an unequip button. Otherwise a slot index of 0 or 1 gives an equip
        // button, and any other value shows a widened slots-full label with no handler attached.
        if (setFlg == true) {
            newObj.transform.FindChild ("Button-ActionButton").gameObject.transform.FindChild ("Label").gameObject.GetComponent <UILabel> ().text = "はずす";
            UIButton button3 = newObj.transform.FindChild ("Button-ActionButton").gameObject.GetComponent ("UIButton") as UIButton;
            EventDelegate.Set (button3.onClick, this.UnsetItemSet);

        } else if (setpoint != 0 && setpoint != 1) {
            newObj.transform.FindChild ("Button-ActionButton").gameObject.transform.FindChild ("Background").gameObject.GetComponent <UISprite> ().width = 500;
            newObj.transform.FindChild ("Button-ActionButton").gameObject.transform.FindChild ("Label").gameObject.GetComponent <UILabel> ().width = 500;
            newObj.transform.FindChild ("Button-ActionButton").gameObject.transform.FindChild ("Label").gameObject.GetComponent <UILabel> ().text = "アイテムスロットがいっぱいです";
        } else {
            newObj.transform.FindChild ("Button-ActionButton").gameObject.transform.FindChild ("Label").gameObject.GetComponent <UILabel> ().text = "みにつける";
            UIButton button3 = newObj.transform.FindChild ("Button-ActionButton").gameObject.GetComponent ("UIButton") as UIButton;
            EventDelegate.Set (button3.onClick, this.SetItemSet);
        }

        //Ui-Button
        UIButton button2 = newObj.transform.FindChild ("Button-Quit").gameObject.GetComponent ("UIButton") as UIButton;
        EventDelegate.Set (button2.onClick, this.ClosePopupItemSet);
    }

    //-----------------------------------
    public void SetItemSet(){
        Debug.Log ("SetItemSet");

        // The equipped count is capped at the slot maximum, e.g. 15 held with a maximum of 10
        // stores 10.
        int itemnum = dci.GetItemCount ();
        //Max持たせまくり状態
        if(itemnum > dcst.GetItemSlotMax ()){
            itemnum = dcst.GetItemSlotMax ();
        }

        // The free slot is queried again at press time instead of reusing the value from popup
        // creation. Any result outside 0 or 1 returns without changing the setting.
        int settarget = dcs.GetEmptyItemSlotIndex ();
        if(settarget != 0 && settarget != 1){
            Debug.Log ("set failed:" + settarget);
            return;
        }
        //--------------------------------------
        dcs.SetItemSlotInfo (settarget, (int)di.GetItemNo (), itemnum); 
        ClosePopupItemSet ();
        // The grid is rebuilt so the slot badges match the new setting.
        ismc.SendMessage ("ReceiveInitDispItemList");
    }

    public void UnsetItemSet(){
        Debug.Log ("UnSetItemSet:" + gSlotIdx);
        dcs.UnsetItemSlot (gSlotIdx);
        ClosePopupItemSet ();
        ismc.SendMessage ("ReceiveInitDispItemList");
    }

    public void ClosePopupItemSet(){
        // Both objects are found by the names given when they were created.
        Destroy(GameObject.Find("Sprite-PopupItem")); 
        Destroy(GameObject.Find("Sprite-blockLayer")); 

        //griの許可
        GameObject gObj = rootObj.transform.FindChild ("Scroll View").gameObject;
        gObj.SetActive (true);
    }
}
