/*
 * Opens a confirmation popup when an equipment icon on the synthesis screen is clicked, and routes
 * the popup's buttons back to the controller. OnClick hides the "Scroll View" and reads the
 * controller's active tab. For tab 2 or 3 it parses the icon's unique id and builds a weapon or
 * armor popup from a prefab, filled from inventory and XML data. The action button asks the
 * controller for page 3 and the material list of that id, while quit restores the scroll view and
 * page 1. Start must have cached the controller and data objects before any click.
 */
using UnityEngine;

public class SynthesisBaseDecideAction : MonoBehaviour {

    /// <summary>
    /// rootObj is found again on each click, then used as the popup parent and by the close
    /// handlers to find the scroll view.
    /// </summary>
    private GameObject rootObj,snmc;
    private DataWeapon dw;
    private DataCharacterWeapon dcw;
    private DataArmor da;
    private DataCharacterArmor dca;
    private DataCharacterAllInventry dcai;
    private LoadXmlData loadXmlObj;

    /// <summary>
    /// Copied from the controller's activeTab; 2 selects weapons, 3 armor, and any other value
    /// builds no popup.
    /// </summary>
    private int activeKind;
    /// <summary>
    /// Set by OnClick and read later by the material-select callbacks, so it holds the id of the
    /// last clicked icon.
    /// </summary>
    private int touchUnique;

    public SynthesisBaseDecideAction () {}

    void Start () {
        snmc = GameObject.Find ("SynthesisManageController");
        dcai = GameObject.Find ("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry> ();
        loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData> ();
    }

    void OnClick () {

        rootObj = GameObject.Find ("DispSynEquipIcon").gameObject;

        GameObject disp = rootObj.transform.FindChild("Scroll View").gameObject;
        disp.SetActive(false);

        activeKind = snmc.GetComponent<SynthesisManageController>().activeTab;

        touchUnique = 0;

        if(activeKind == 2){

            // int.Parse throws if the label text is not a whole number, which stops the click
            // before any popup or page change.
            touchUnique = int.Parse(gameObject.transform.FindChild("Label-UniqueId").GetComponent<UILabel>().text);

            CreatePopupWeaponConfirm(touchUnique);
                
        }else if(activeKind == 3){

            touchUnique = int.Parse(gameObject.transform.FindChild("Label-UniqueId").GetComponent<UILabel>().text);

            CreatePopupArmorConfirm(touchUnique);

        }else{}

        // Sent for every tab, including when no popup was built.
        snmc.SendMessage("ReceiveInitProgressPage",2);

    }

    public void CreatePopupWeaponConfirm(int tarUni){

        dcw = dcai.SearchCharaWeaponByUniqueId(tarUni);

        // At equip level 10 the method returns before anything is instantiated, so no popup or
        // button handler exists for this click.
        if(dcw.GetEquipLv() == 10){
            return;
        }

        // The world position passed here is superseded: after parenting to rootObj, the popup gets
        // local scale one and local position (0,-80,0).
        GameObject ttf = (GameObject)Object.Instantiate(Resources.Load("Prefabs/PopupWeaponSet"), new Vector3(1,1,1), Quaternion.identity);
        ttf.name = "Sprite-PopupConfirmWeapon";
        ttf.transform.parent = rootObj.transform;
        ttf.transform.localScale = new Vector3(1,1,1);
        ttf.transform.localPosition = new Vector3(0,-80,0);
        
        dw = loadXmlObj.GetWeaponsInfo((uint)dcw.GetWeaponId());

        ttf.transform.FindChild("Sprite-WeaponIcon").gameObject.GetComponent<UISprite>().spriteName = dw.GetIconName();
        ttf.transform.FindChild("Label-WeaponName").gameObject.GetComponent<UILabel>().text = dw.GetName();
        ttf.transform.FindChild("Label-WeaponSpec").gameObject.GetComponent<UILabel>().text = dcw.GetWeaponAtk().ToString();
        // The spec-diff label is removed so only the current attack is shown; Destroy takes effect
        // at the end of the frame.
        Destroy(ttf.transform.FindChild("Label-WeaponSpecDiff").gameObject);
        ttf.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = dw.GetEc().ToString();

        ttf.transform.FindChild("Button-ActionButton").gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "強化する";
        UIButton uibsButton = ttf.transform.FindChild("Button-ActionButton").gameObject.GetComponent("UIButton") as UIButton;
        // EventDelegate.Set replaces any delegates already on the button's onClick list with this
        // one.
        EventDelegate.Set(uibsButton.onClick, SelectMaterialWeapon);

        ttf.transform.FindChild("Label-WeaponExplanation").gameObject.GetComponent<UILabel>().text = dw.GetExplanation();

        UIButton uibbButton = ttf.transform.FindChild("Button-Quit").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(uibbButton.onClick, ClosePopupWeapon);
    }

    public void CreatePopupArmorConfirm(int tarUni){

        dca = dcai.SearchCharaArmorByUniqueId(tarUni);

        if(dca.GetEquipLv() == 10){
            return;
        }

        GameObject ttf = (GameObject)Object.Instantiate(Resources.Load("Prefabs/PopupArmorSet"), new Vector3(1,1,1), Quaternion.identity);
        ttf.name = "Sprite-PopupConfirmArmor";
        ttf.transform.parent = rootObj.transform;
        ttf.transform.localScale = new Vector3(1,1,1);
        ttf.transform.localPosition = new Vector3(0,-80,0);

        da = loadXmlObj.GetArmorsInfo ((uint)dca.GetArmorId());

        Debug.Log("icon:"+da.GetIconName());

        ttf.transform.FindChild("Sprite-ArmorIcon").gameObject.GetComponent<UISprite>().spriteName = da.GetIconName();
        ttf.transform.FindChild("Label-ArmorName").gameObject.GetComponent<UILabel>().text = da.GetName();
        ttf.transform.FindChild("Label-ArmorSpec").gameObject.GetComponent<UILabel>().text = dca.GetArmorDef().ToString();
        Destroy(ttf.transform.FindChild("Label-ArmorSpecDiff").gameObject);
        ttf.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = da.GetEc().ToString();

        ttf.transform.FindChild("Button-ActionButton").gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "強化する";
        UIButton uibsButton = ttf.transform.FindChild("Button-ActionButton").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(uibsButton.onClick, SelectMaterialArmor);

        ttf.transform.FindChild("Label-ArmorExplanation").gameObject.GetComponent<UILabel>().text = da.GetExplanation();

        UIButton uibbButton = ttf.transform.FindChild("Button-Quit").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(uibbButton.onClick, ClosePopupArmor);
    }

    public void SelectMaterialWeapon(){
        // Finds the popup by the name given when it was created; GameObject.Find returns only
        // active objects.
        Destroy(GameObject.Find("Sprite-PopupConfirmWeapon"));
        snmc.SendMessage("ReceiveInitProgressPage",3);
        // Uses touchUnique from the last OnClick, sent after the switch to page 3.
        snmc.SendMessage("ReceiveInitMaterialList",touchUnique);
    }

    public void SelectMaterialArmor(){
        Destroy(GameObject.Find("Sprite-PopupConfirmArmor"));
        snmc.SendMessage("ReceiveInitProgressPage",3);
        snmc.SendMessage("ReceiveInitMaterialList",touchUnique);
    }

    public void ClosePopupWeapon(){
        Destroy(GameObject.Find("Sprite-PopupConfirmWeapon"));

        // FindChild also finds inactive children, so the scroll view hidden in OnClick is
        // reachable here.
        GameObject disp = rootObj.transform.FindChild("Scroll View").gameObject;
        disp.SetActive(true);
        snmc.SendMessage("ReceiveInitProgressPage",1);
    }

    public void ClosePopupArmor(){
        Destroy(GameObject.Find("Sprite-PopupConfirmArmor"));

        GameObject disp = rootObj.transform.FindChild("Scroll View").gameObject;
        disp.SetActive(true);
        snmc.SendMessage("ReceiveInitProgressPage",1);
    }

}
