/*
 * Opens a detail popup when a list icon is clicked, choosing the kind of entry from the icon's
 * numeric tag and reading the entry id from a child label. OnClick hides the back button, the list
 * container and, for some kinds, a tab bar or title, then calls the matching CreatePopup method.
 * That method instantiates a prefab under the PediaList object, fills it from LoadXmlData and
 * wires its Quit button to the paired Close method. Each Close method destroys the popup by name
 * and re-shows what OnClick hid, so it relies on gridObj having been set by an earlier OnClick on
 * this component.
 */
using System;
using UnityEngine;

public class PediaIconTouchAction : MonoBehaviour {

    /// <summary>
    /// The object found as PediaList in Start; popups are parented under it, and the back button
    /// and title are looked up among its parent's children.
    /// </summary>
    GameObject rootObj;
    
    /// <summary>
    /// Parent of the clicked icon, set by OnClick; every Close method walks up from it to re-show
    /// the list container, so it must be set before any popup closes.
    /// </summary>
    GameObject gridObj;
    /// <summary>
    /// Record from the latest weapon lookup; da, di, df, de and dn hold the same for armor, items,
    /// fashion, enemies and NPCs.
    /// </summary>
    DataWeapon dw;
    DataArmor da;
    DataItem di;
    DataFashion df;
    DataEnemy de;
    DataNpc dn;
    LoadXmlData loadXmlObj;
    /// <summary>
    /// Entry kind parsed from the icon tag: 1 item, 2 weapon, 3 armor, 5 fashion, 6 enemy, 7 NPC, 8
    /// quest animation, as dispatched in OnClick.
    /// </summary>
    int selType;
    int targetId;

    /// <summary>
    /// Caches the data loader and the PediaList root, which OnClick and every popup builder
    /// dereference.
    /// </summary>
    void Start() {
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
        rootObj = GameObject.Find("PediaList").gameObject;
    }

    void OnClick()
    {
        // The back button is a sibling of PediaList; it stays hidden while a popup is open and
        // each Close method re-shows it.
        GameObject btnBack = rootObj.transform.parent.gameObject.transform.FindChild("Button-back").gameObject;
        btnBack.SetActive(false);

        // Int32.Parse throws unless the tag is a plain integer, so every icon carrying this
        // component needs a numeric tag.
        selType = Int32.Parse(transform.gameObject.tag);
        // Walks icon, grid, grid's parent; for icons built by ReplayManageController under
        // PediaList/Scroll View/Grid, the object hidden next is PediaList itself.
        gridObj = transform.gameObject.transform.parent.gameObject;
        GameObject baseMEquipTabObj = gridObj.transform.parent.gameObject;

        baseMEquipTabObj.transform.parent.gameObject.SetActive(false);


        // Stays 0 when the tag matches none of the branches below.
        targetId = 0;
        // Weapons and armor share the EquipTab bar and both read Label-UniqueId; the tab is hidden
        // here and re-shown by their Close methods.
        if (selType == 2) {
            rootObj.transform.FindChild("EquipTab").gameObject.SetActive(false);
            targetId = Int32.Parse(transform.FindChild("Label-UniqueId").GetComponent<UILabel>().text);
            CreatePopupWeaponPedia(targetId);
        }
        else if(selType == 3){
            rootObj.transform.FindChild("EquipTab").gameObject.SetActive(false);
            targetId = Int32.Parse(transform.FindChild("Label-UniqueId").GetComponent<UILabel>().text);
            CreatePopupArmorPedia(targetId);
        }
        else if (selType == 1) {
            targetId = Int32.Parse(transform.FindChild("ItemId").GetComponent<UILabel>().text);
            CreatePopupItemPedia(targetId);
        }
        else if (selType == 5) {
            rootObj.transform.FindChild("FashionTab").gameObject.SetActive(false);
            targetId = Int32.Parse(transform.FindChild("FashionId").GetComponent<UILabel>().text);
            CreatePopupFashionPedia(targetId);
        }
        else if (selType == 6) { 
            targetId = Int32.Parse(transform.FindChild("EnemyId").GetComponent<UILabel>().text);
            CreatePopupGamerusPedia(targetId);
            rootObj.transform.parent.gameObject.transform.FindChild("Sprite-TitleSpecial").gameObject.SetActive(false);
        }
        else if (selType == 7) {
            targetId = Int32.Parse(transform.FindChild("NpcId").GetComponent<UILabel>().text);
            CreatePopupNpcPedia(targetId);
            rootObj.transform.parent.gameObject.transform.FindChild("Sprite-TitleSpecial").gameObject.SetActive(false);
        }
        else if (selType == 8) {
            
            // Quest 12 loads SpriteStudioData/quest_animation_12/quest_animation_12;
            // Resources.Load returns null for a missing path, and Instantiate then throws.
            targetId = Int32.Parse(transform.FindChild("Label-QuestId").GetComponent<UILabel>().text);
            Debug.Log("Quest:" + targetId);
            string _path = "quest_animation_" + targetId.ToString() + "/quest_animation_" + targetId.ToString();
            GameObject ss6Player = (GameObject)Instantiate(Resources.Load("SpriteStudioData/" + _path), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
            // Parented under the SpriteStudio camera rather than rootObj, then placed at the world
            // origin.
            ss6Player.transform.parent = GameObject.Find("SpriteStudio-Camera").gameObject.transform;
            ss6Player.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            ss6Player.transform.position = new Vector3(0.0f, 0.0f, 0.0f);//表示位置
            // Swaps the prefab's quest animation controller for the pedia variant and hands it the
            // quest number; Unity defers Destroy to the end of the frame, so both components
            // briefly coexist.
            Destroy(ss6Player.GetComponent<SsQuestAnimation>());
            ss6Player.AddComponent<SsQuestAnimationPedia>();
            ss6Player.GetComponent<SsQuestAnimationPedia>().questNo = targetId; 

        }
    }

    /// <summary>
    /// Instantiates PopupWeaponSet under rootObj at local origin with unit scale; the fixed name
    /// Sprite-PopupWeapon is how ClosePopupWeaponPedia finds it again. The id is cast to uint for
    /// the lookup, so a negative label value wraps, e.g. -1 becomes 4294967295.
    /// </summary>
    public void CreatePopupWeaponPedia(int tarId) {

        GameObject PopupWeaponSprite = (GameObject)Instantiate(Resources.Load("Prefabs/PopupWeaponSet"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
        PopupWeaponSprite.name = "Sprite-PopupWeapon";
        PopupWeaponSprite.transform.parent = rootObj.transform;
        PopupWeaponSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        PopupWeaponSprite.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        dw = loadXmlObj.GetWeaponsInfo((uint)tarId);

        PopupWeaponSprite.transform.FindChild("Sprite-WeaponIcon").gameObject.GetComponent<UISprite>().spriteName = dw.GetIconName();
        PopupWeaponSprite.transform.FindChild("Label-WeaponName").gameObject.GetComponent<UILabel>().text = dw.GetName();
        PopupWeaponSprite.transform.FindChild("Label-WeaponSpec").gameObject.GetComponent<UILabel>().text = dw.GetAtk().ToString();
        // Only the stored stats are shown: the prefab's comparison label and action button are
        // hidden.
        PopupWeaponSprite.transform.FindChild("Label-WeaponSpecDiff").gameObject.SetActive(false);
        PopupWeaponSprite.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = dw.GetEc().ToString();
        PopupWeaponSprite.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
        PopupWeaponSprite.transform.FindChild("Label-WeaponExplanation").gameObject.GetComponent<UILabel>().text = dw.GetExplanation();

        // EventDelegate.Set replaces the button's whole onClick list, so Quit calls only the close
        // method bound to this component.
        UIButton btn = (UIButton)PopupWeaponSprite.transform.FindChild("Button-Quit").gameObject.GetComponent<UIButton>() as UIButton;
        EventDelegate.Set(btn.onClick,ClosePopupWeaponPedia);
    }
    /// <summary>
    /// Undoes OnClick for weapons: destroys the popup found by name, then re-shows the container
    /// two levels above gridObj, the EquipTab bar and the back button.
    /// </summary>
    public void ClosePopupWeaponPedia() {
        GameObject baseMEquipTabObj = gridObj.transform.parent.gameObject;

        Destroy(GameObject.Find("Sprite-PopupWeapon").gameObject);
        baseMEquipTabObj.transform.parent.gameObject.SetActive(true);
        rootObj.transform.FindChild("EquipTab").gameObject.SetActive(true);
        rootObj.transform.parent.gameObject.transform.FindChild("Button-back").gameObject.SetActive(true);
    }

    /// <summary>
    /// Same steps as the weapon popup with the PopupArmorSet prefab, showing defence in place of
    /// attack.
    /// </summary>
    public void CreatePopupArmorPedia(int tarId) {

        GameObject PopupArmorSprite = (GameObject)Instantiate(Resources.Load("Prefabs/PopupArmorSet"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
        PopupArmorSprite.name = "Sprite-PopupArmor";
        PopupArmorSprite.transform.parent = rootObj.transform;
        PopupArmorSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        PopupArmorSprite.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        da = loadXmlObj.GetArmorsInfo((uint)tarId);

        PopupArmorSprite.transform.FindChild("Sprite-ArmorIcon").gameObject.GetComponent<UISprite>().spriteName = da.GetIconName();
        PopupArmorSprite.transform.FindChild("Label-ArmorName").gameObject.GetComponent<UILabel>().text = da.GetName();
        PopupArmorSprite.transform.FindChild("Label-ArmorSpec").gameObject.GetComponent<UILabel>().text = (da.GetDef()).ToString();
        PopupArmorSprite.transform.FindChild("Label-ArmorSpecDiff").gameObject.SetActive(false);
        PopupArmorSprite.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = da.GetEc().ToString();
        PopupArmorSprite.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
        PopupArmorSprite.transform.FindChild("Label-ArmorExplanation").gameObject.GetComponent<UILabel>().text = da.GetExplanation();

        UIButton btn = (UIButton)PopupArmorSprite.transform.FindChild("Button-Quit").gameObject.GetComponent<UIButton>() as UIButton;
        EventDelegate.Set(btn.onClick, ClosePopupArmorPedia);

    }
    /// <summary>
    /// Armor counterpart of ClosePopupWeaponPedia, restoring the same container, EquipTab bar and
    /// back button.
    /// </summary>
    public void ClosePopupArmorPedia() {
        GameObject baseMEquipTabObj = gridObj.transform.parent.gameObject;

        Destroy(GameObject.Find("Sprite-PopupArmor").gameObject);
        baseMEquipTabObj.transform.parent.gameObject.SetActive(true);
        rootObj.transform.FindChild("EquipTab").gameObject.SetActive(true);
        rootObj.transform.parent.gameObject.transform.FindChild("Button-back").gameObject.SetActive(true);
    }

    /// <summary>
    /// Item popup; the spec label takes the item's spec string as is, and there is no difference
    /// label to hide.
    /// </summary>
    public void CreatePopupItemPedia(int tarId) {

        GameObject PopupItemSprite = (GameObject)Instantiate(Resources.Load("Prefabs/PopupItemSet"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
        PopupItemSprite.name = "Sprite-PopupItem";
        PopupItemSprite.transform.parent = rootObj.transform;
        PopupItemSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        PopupItemSprite.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        di = loadXmlObj.GetItemsInfo((uint)tarId);

        PopupItemSprite.transform.FindChild("Sprite-ItemIcon").gameObject.GetComponent<UISprite>().spriteName = di.GetIconName();
        PopupItemSprite.transform.FindChild("Label-ItemName").gameObject.GetComponent<UILabel>().text = di.GetName();
        PopupItemSprite.transform.FindChild("Label-ItemSpec").gameObject.GetComponent<UILabel>().text = di.GetSpec();
        PopupItemSprite.transform.FindChild("Label-ItemExplanation").gameObject.GetComponent<UILabel>().text = di.GetExplanation();
        PopupItemSprite.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);

        UIButton btn = (UIButton)PopupItemSprite.transform.FindChild("Button-Quit").gameObject.GetComponent<UIButton>() as UIButton;
        EventDelegate.Set(btn.onClick, ClosePopupItemPedia);

    }
    /// <summary>
    /// Restores only the container and back button, matching what OnClick hid for items.
    /// </summary>
    public void ClosePopupItemPedia() {
        GameObject baseMBagTabObj = gridObj.transform.parent.gameObject;

        Destroy(GameObject.Find("Sprite-PopupItem").gameObject);
        baseMBagTabObj.transform.parent.gameObject.SetActive(true);
        rootObj.transform.parent.gameObject.transform.FindChild("Button-back").gameObject.SetActive(true);
    }

    /// <summary>
    /// Fashion popup showing icon, name and explanation, with the action button hidden like the
    /// others.
    /// </summary>
    public void CreatePopupFashionPedia(int tarId) {

        GameObject PopupSprite = (GameObject)Instantiate(Resources.Load("Prefabs/PopupFashionSet"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
        PopupSprite.name = "Sprite-PopupFashion";
        PopupSprite.transform.parent = rootObj.transform;
        PopupSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        PopupSprite.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        df = loadXmlObj.GetFashionsInfo((uint)tarId);

        PopupSprite.transform.FindChild("Sprite-FashionIcon").gameObject.GetComponent<UISprite>().spriteName = df.GetIconName();
        PopupSprite.transform.FindChild("Label-FashionName").gameObject.GetComponent<UILabel>().text = df.GetName();
        PopupSprite.transform.FindChild("Label-FashionExplanation").gameObject.GetComponent<UILabel>().text = df.GetExplanation();
        PopupSprite.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);

        UIButton btn = (UIButton)PopupSprite.transform.FindChild("Button-Quit").gameObject.GetComponent<UIButton>() as UIButton;
        EventDelegate.Set(btn.onClick, ClosePopupFashionPedia);

    }
    /// <summary>
    /// Restores the container, the FashionTab bar and the back button.
    /// </summary>
    public void ClosePopupFashionPedia() {
        GameObject baseMFashionTabObj = gridObj.transform.parent.gameObject;

        Destroy(GameObject.Find("Sprite-PopupFashion").gameObject);
        baseMFashionTabObj.transform.parent.gameObject.SetActive(true);
        rootObj.transform.FindChild("FashionTab").gameObject.SetActive(true);
        rootObj.transform.parent.gameObject.transform.FindChild("Button-back").gameObject.SetActive(true);
    }

    /// <summary>
    /// Enemy popup; here the Quit button and avatar sit under Sprite-Bg, unlike the equipment and
    /// item prefabs.
    /// </summary>
    public void CreatePopupGamerusPedia(int tarId) {
        GameObject PopupSprite = (GameObject)Instantiate(Resources.Load("Prefabs/PopupPediaGamerus"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
        PopupSprite.name = "Sprite-PopupGamerus";
        PopupSprite.transform.parent = rootObj.transform;
        PopupSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        PopupSprite.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        GameObject spn = PopupSprite.transform.FindChild("Sprite-ExplanationWindow/Scroll View").gameObject;
        // Sets the explanation scroll view's drag amount to 0,0 before its text is filled in.
        spn.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);


        de = loadXmlObj.GetEnemyData(tarId);
        // The avatar atlas is loaded per entry from Resources/Atlas and must be assigned before
        // spriteName so the name resolves in that atlas; a missing atlas leaves this null and
        // GetComponent then throws.
        GameObject atlasDataRootObj = Resources.Load("Atlas/" + de.GetAtlasName(), typeof(GameObject)) as GameObject ;

        PopupSprite.transform.FindChild("Sprite-Bg/Sprite-UnitAva").gameObject.GetComponent<UISprite>().atlas = atlasDataRootObj.GetComponent<UIAtlas>();//アトラス反映
        PopupSprite.transform.FindChild("Sprite-Bg/Sprite-UnitAva").gameObject.GetComponent<UISprite>().spriteName = de.GetImgName();
        PopupSprite.transform.FindChild("Sprite-ExplanationWindow/Label-UnitName").gameObject.GetComponent<UILabel>().text = de.GetEnemyName();
        string exp = string.Empty;
        // Example: an enemy with HP 120, ATK 30 and DEF 10 gets its explanation followed by the
        // lines HP:120, ATK:30 and DEF:10.
        exp = de.GetExplanation() + "\nHP:" + de.GetHp().ToString() + "\nATK:" + de.GetEnemyAtk().ToString() + "\nDEF:" + de.GetEnemyDef().ToString();
        PopupSprite.transform.FindChild("Sprite-ExplanationWindow/Scroll View/Label-Text").gameObject.GetComponent<UILabel>().text = exp;

        UIButton btn = (UIButton)PopupSprite.transform.FindChild("Sprite-Bg/Button-Quit").gameObject.GetComponent<UIButton>() as UIButton;
        EventDelegate.Set(btn.onClick, ClosePopupGamerusPedia);
    }

    /// <summary>
    /// Restores the container, back button and title that OnClick hid for enemies.
    /// </summary>
    public void ClosePopupGamerusPedia() {
        GameObject baseMEquipTabObj = gridObj.transform.parent.gameObject;

        Destroy(GameObject.Find("Sprite-PopupGamerus").gameObject);
        baseMEquipTabObj.transform.parent.gameObject.SetActive(true);
        rootObj.transform.parent.gameObject.transform.FindChild("Button-back").gameObject.SetActive(true);
        rootObj.transform.parent.gameObject.transform.FindChild("Sprite-TitleSpecial").gameObject.SetActive(true);
    }

    /// <summary>
    /// NPC popup, built like the enemy one but with the explanation text alone.
    /// </summary>
    public void CreatePopupNpcPedia(int tarId) {
        GameObject PopupPediaNpcSprite = (GameObject)Instantiate(Resources.Load("Prefabs/PopupPediaNpc"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
        PopupPediaNpcSprite.name = "Sprite-PopupNpc";
        PopupPediaNpcSprite.transform.parent = rootObj.transform;
        PopupPediaNpcSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        PopupPediaNpcSprite.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        GameObject sv = PopupPediaNpcSprite.transform.FindChild("Sprite-ExplanationWindow/Scroll View").gameObject;
        sv.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);

        dn = loadXmlObj.GetNpcData(tarId);
        GameObject atlasDataRootObj = Resources.Load("Atlas/" + dn.GetAtlasName(), typeof(GameObject)) as GameObject;
        
        PopupPediaNpcSprite.transform.FindChild("Sprite-Bg/Sprite-UnitAva").gameObject.GetComponent<UISprite>().atlas = atlasDataRootObj.GetComponent<UIAtlas>();//アトラス反映
        // The sprite name comes from the NPC id padded to four digits, e.g. id 7 gives npc_0007,
        // rather than from an image name in the data.
        PopupPediaNpcSprite.transform.FindChild("Sprite-Bg/Sprite-UnitAva").gameObject.GetComponent<UISprite>().spriteName = "npc_"+string.Format("{0:D4}", dn.GetNpcId());
        PopupPediaNpcSprite.transform.FindChild("Sprite-ExplanationWindow/Label-UnitName").gameObject.GetComponent<UILabel>().text = dn.GetNpcName();
        string exp = string.Empty;
        exp = dn.GetExplanation();
        PopupPediaNpcSprite.transform.FindChild("Sprite-ExplanationWindow/Scroll View/Label-Text").gameObject.GetComponent<UILabel>().text = exp;

        UIButton btn = (UIButton)PopupPediaNpcSprite.transform.FindChild("Sprite-Bg/Button-Quit").gameObject.GetComponent<UIButton>() as UIButton;
        EventDelegate.Set(btn.onClick, ClosePopupNpcPedia);
    }

    /// <summary>
    /// Restores the container, back button and title that OnClick hid for NPCs.
    /// </summary>
    public void ClosePopupNpcPedia() {
        GameObject baseMEquipTabObj = gridObj.transform.parent.gameObject;

        Destroy(GameObject.Find("Sprite-PopupNpc").gameObject);
        baseMEquipTabObj.transform.parent.gameObject.SetActive(true);
        rootObj.transform.parent.gameObject.transform.FindChild("Button-back").gameObject.SetActive(true);
        rootObj.transform.parent.gameObject.transform.FindChild("Sprite-TitleSpecial").gameObject.SetActive(true);
    }
}
