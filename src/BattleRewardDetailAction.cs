/*
 * Opens a read-only detail popup when a reward icon is clicked. OnClick reads the Kind and ItemId
 * labels on the icon, loads the matching record from LoadXmlData, and fills a type-specific prefab
 * placed under the icon's grandparent. The built popup then gets a shared name, its own UI panel,
 * a close handler on Button-Quit and a collider over its area.
 */
using UnityEngine;


public class BattleRewardDetailAction : MonoBehaviour {
    
    private GameObject rootObj;
    LoadXmlData loadXmlObj;
    
	void Awake () {
        // Looked up in Awake so it is ready before any click; rootObj depends on the hierarchy and
        // is set in Start.
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
	}
	void Start () {
        // The grandparent, above the icon container, is the object that hosts the detail popup.
        rootObj = this.gameObject.transform.parent.gameObject.transform.parent.gameObject;
	}

	private void OnClick()
	{

		GameObject detailObj = null;

		// Kind and ItemId were written as text by BattleRewardController.SetRewardIconImage;
		// int.Parse throws if that text is not a number.
		int kind = int.Parse( this.gameObject.transform.FindChild("Kind").gameObject.GetComponent<UILabel>().text );
		int id = int.Parse( this.gameObject.transform.FindChild("ItemId").gameObject.GetComponent<UILabel>().text );
		// Kind follows the reward atlas numbering: 1 item, 2 weapon, 3 armor, 4 seal, 5 fashion.
		switch( kind )
		{
		case 1:
			// Each case instantiates its prefab, parents it to rootObj and resets the local scale
			// and position, so it sits centred at unit size.
			detailObj = (GameObject)Instantiate (Resources.Load("Prefabs/PopupItemSet"), new Vector3 (1, 1, 1), Quaternion.identity);
			detailObj.transform.parent = rootObj.gameObject.transform;
			detailObj.transform.localScale = new Vector3(1,1,1);
			detailObj.transform.localPosition = new Vector3(0,0,0);
            
            // The id is cast to uint for the lookup; the record supplies the icon, name, spec and
            // explanation text.
            DataItem dataItem = loadXmlObj.GetItemsInfo((uint)id);
            detailObj.transform.FindChild("Sprite-ItemIcon").gameObject.GetComponent<UISprite>().spriteName = dataItem.GetIconName();
            detailObj.transform.FindChild("Label-ItemName").gameObject.GetComponent<UILabel>().text = dataItem.GetName();
            detailObj.transform.FindChild("Label-ItemSpec").gameObject.GetComponent<UILabel>().text = dataItem.GetSpec();
            detailObj.transform.FindChild("Label-ItemExplanation").gameObject.GetComponent<UILabel>().text = dataItem.GetExplanation();
            
            
            // The action button is hidden because this popup only describes the reward.
            detailObj.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
			break;
		case 2:
			detailObj = (GameObject)Instantiate (Resources.Load("Prefabs/PopupWeaponSet"), new Vector3 (1, 1, 1), Quaternion.identity);
			detailObj.transform.parent = rootObj.gameObject.transform;
			detailObj.transform.localScale = new Vector3(1,1,1);
			detailObj.transform.localPosition = new Vector3(0,0,0);
			
			DataWeapon dataWeapon = loadXmlObj.GetWeaponsInfo((uint)id);
			detailObj.transform.FindChild("Sprite-WeaponIcon").gameObject.GetComponent<UISprite>().spriteName = dataWeapon.GetIconName();
			detailObj.transform.FindChild("Label-WeaponName").gameObject.GetComponent<UILabel>().text = dataWeapon.GetName();
			// The weapon spec label shows raw attack, and the comparison label is hidden because
			// nothing is compared here.
			detailObj.transform.FindChild("Label-WeaponSpec").gameObject.GetComponent<UILabel>().text = dataWeapon.GetAtk().ToString();
			detailObj.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = dataWeapon.GetEc().ToString();
			detailObj.transform.FindChild("Label-WeaponExplanation").gameObject.GetComponent<UILabel>().text = dataWeapon.GetExplanation();
			
			detailObj.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
			detailObj.transform.FindChild("Label-WeaponSpecDiff").gameObject.SetActive(false);
			break;
		case 3:
			detailObj = (GameObject)Instantiate (Resources.Load("Prefabs/PopupArmorSet"), new Vector3 (1, 1, 1), Quaternion.identity);
			detailObj.transform.parent = rootObj.gameObject.transform;
			detailObj.transform.localScale = new Vector3(1,1,1);
			detailObj.transform.localPosition = new Vector3(0,0,0);
			
			DataArmor dataArmor = loadXmlObj.GetArmorsInfo((uint)id);
			detailObj.transform.FindChild("Sprite-ArmorIcon").gameObject.GetComponent<UISprite>().spriteName = dataArmor.GetIconName();
			detailObj.transform.FindChild("Label-ArmorName").gameObject.GetComponent<UILabel>().text = dataArmor.GetName();
			detailObj.transform.FindChild("Label-ArmorSpec").gameObject.GetComponent<UILabel>().text = dataArmor.GetDef().ToString();
			detailObj.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = dataArmor.GetEc().ToString();
			detailObj.transform.FindChild("Label-ArmorExplanation").gameObject.GetComponent<UILabel>().text = dataArmor.GetExplanation();
			
			detailObj.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
			detailObj.transform.FindChild("Label-ArmorSpecDiff").gameObject.SetActive(false);
			break;
		case 4:
			detailObj = (GameObject)Instantiate (Resources.Load("Prefabs/PopupSealSet"), new Vector3 (1, 1, 1), Quaternion.identity);
			detailObj.transform.parent = rootObj.gameObject.transform;
			detailObj.transform.localScale = new Vector3(1,1,1);
			detailObj.transform.localPosition = new Vector3(0,0,0);
			
			DataSeal dataSeal = loadXmlObj.GetSealsInfo((uint)id);
			detailObj.transform.FindChild("Sprite-SealIcon").gameObject.GetComponent<UISprite>().spriteName = dataSeal.GetIconName();
			detailObj.transform.FindChild("Label-SealName").gameObject.GetComponent<UILabel>().text = dataSeal.GetName();
			detailObj.transform.FindChild("Label-SealSpec").gameObject.GetComponent<UILabel>().text = dataSeal.GetExplanation();
			//skill_dataからとってくる。ID一致で
			detailObj.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = dataSeal.GetEc().ToString();
                
                // A seal's effect value is used as a skill id: that skill's explanation fills the
                // seal explanation label, while the seal's own explanation goes to the spec label.
                DataSkill dataSkill = loadXmlObj.GetSkillsInfo(dataSeal.GetEffect());
            
			detailObj.transform.FindChild("Label-SealExplanation").gameObject.GetComponent<UILabel>().text = dataSkill.GetExplanation();
			detailObj.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
			break;
		case 5:
			detailObj = (GameObject)Instantiate (Resources.Load("Prefabs/PopupFashionSet"), new Vector3 (1, 1, 1), Quaternion.identity);
			detailObj.transform.parent = rootObj.gameObject.transform;
			detailObj.transform.localScale = new Vector3(1,1,1);
			detailObj.transform.localPosition = new Vector3(0,0,0);
			
			DataFashion dataFashion = loadXmlObj.GetFashionsInfo((uint)id);
			detailObj.transform.FindChild("Sprite-FashionIcon").gameObject.GetComponent<UISprite>().spriteName = dataFashion.GetIconName();
			detailObj.transform.FindChild("Label-FashionName").gameObject.GetComponent<UILabel>().text = dataFashion.GetName();
			detailObj.transform.FindChild("Label-FashionExplanation").gameObject.GetComponent<UILabel>().text = dataFashion.GetExplanation();
			
			detailObj.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
			break;
		default:
			break;
		}
		
		detailObj.name = "PopupDetail";
		UIPanel detailPanel = detailObj.AddComponent<UIPanel>();
		// The popup gets its own UIPanel at depth 5, so it draws as a separate panel above panels
		// of lower depth.
		detailPanel.depth = 5;
		
		// Closing is handled by DestroyThisParent on the quit button.
		detailObj.transform.FindChild("Button-Quit").gameObject.AddComponent<DestroyThisParent>();
		
		BoxCollider detailBoxCol = detailObj.AddComponent<BoxCollider>();
        // A 640 by 486 collider makes the whole popup area hit-testable by the UI.
        detailBoxCol.size = new Vector3(640,486,0);
		
	}
    
    
    
}
