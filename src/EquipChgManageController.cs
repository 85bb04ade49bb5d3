/*
 * Runs the equipment-change screen. Awake finds the shared data components by scene object name.
 * Start draws the character avatar from fashion records, fills the attack, defense and cost
 * labels, and shows a paged, sortable grid of weapon icons (tab 2) or armor icons (tab 3).
 * InitEquipView is the central refresh: it empties the grid, redraws the sort button, page label,
 * tab highlight and owned count, then refills the grid for the active tab. The Receive* methods
 * reset parts of the shared state (activeTab, nowPage, sortKind) and then run that refresh;
 * ReceiveActionPage and ReceiveSelectTab are reached by SendMessage from the arrow and tab click
 * scripts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class EquipChgManageController : MonoBehaviour
{
	public GameObject cimc;
	/// <summary>
	/// Only BackStatusPage uses this, sending it a menu-change request with 0.
	/// </summary>
	public GameObject mmc;
	/// <summary>
	/// 2 selects the weapon list and 3 the armor list; any other value leaves the grid empty. Start
	/// overwrites whatever is set in the inspector with 2.
	/// </summary>
	public int activeTab = 0;

	/// <summary>
	/// These four are filled in Awake so they exist before Start and the Receive* handlers read
	/// them.
	/// </summary>
	private DataCharacterStatus charaStatus;
	private DataCharacterAllInventry dcai;
	private DataCharacterSetting charaSetData;
	private LoadXmlData loadXmlObj;
	
	private GameObject rootObj;
	private GameObject equipParamLbl;
	private GameObject pageObj;
	private GameObject charaAvatarObj;
	private GameObject equipTab;
	private GameObject equipSort;
	private GameObject equipHasCount;

	/// <summary>
	/// Loaded by GetCharaAvatarData, which must run before DispCharaAvatar reads them.
	/// </summary>
	private DataFashion headInfo;
	private DataFashion faceInfo;
	private DataFashion accessaryInfo;
	private DataFashion topInfo;
	private DataFashion bottomInfo;
	
	private GameObject avaHeadObj;
	private GameObject avaFaceObj;
	private GameObject avaAccObj;
	private GameObject avaTopObj;
	private GameObject avaBottomObj;
	private GameObject avaWeaponObj;

	/// <summary>
	/// nowPage is 1-based. maxPage is only recomputed in DispPageInfo, so it holds the value from
	/// the last refresh. sortKind cycles through 1 to 5.
	/// </summary>
	private int nowPage;
	private int maxPage;
	private int sortKind;

	/// <summary>
	/// Holds only the slice of items shown on the current page (at most 40), rebuilt on every
	/// refresh.
	/// </summary>
	private List<DataCharacterWeapon> tmpWeaponList = new List<DataCharacterWeapon>();
	private List<DataCharacterArmor> tmpArmorList = new List<DataCharacterArmor>();

	protected void Awake()
	{
		loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
		charaStatus = GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
		charaSetData = GameObject.Find("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting>();
		dcai = GameObject.Find("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry>();
	}

	// Use this for initialization
	protected void Start()
	{
		// The avatar root must be found before DispCharaAvatar, which reads charaAvatarObj. The
		// fashion records must be loaded before they are drawn.
		rootObj = GameObject.Find("Equip").gameObject;
		charaAvatarObj = rootObj.transform.FindChild("CharacterAvatar").gameObject;

		GetCharaAvatarData();
		DispCharaAvatar();
		CreateEquipValueLabel();

		// These must be set before InitEquipView, which reads all three.
		activeTab = 2;
		nowPage = 1;
		sortKind = 1;
		InitEquipView();

		ParticleSetting.InitParticleSetting();
	}

	void InitEquipView()
	{	InitEquipChgList();
		DispEquipSort();
		DispPageInfo();
		DispEquipTab();
		DispEquipHasCount();

		if(activeTab == 2){
			DispEquipWeaponList();
		}else if(activeTab == 3){
			DispEquipArmorList();
		}
	}


	private void DispPageInfo()
	{
		// Recomputes maxPage here, so the page label and ReceiveActionPage bounds follow the
		// current tab's item count.
		pageObj = GameObject.Find("Sprite-FramePage").gameObject;

		// weapon
		if(activeTab == 2){
			// 40 items per page, rounded up: 85 weapons gives 85/40 = 2.125, so 3 pages. An empty
			// list gives 0, shown as "1/0".
			maxPage = Mathf.CeilToInt(dcai.charaWeaponList.Count/ 40.0f);
		}else if(activeTab == 3){
			maxPage = Mathf.CeilToInt(dcai.charaArmorList.Count/ 40.0f);
		}
		
		GameObject pageLbl = pageObj.transform.FindChild("Label-Page").gameObject;
		pageLbl.GetComponent<UILabel>().text = nowPage + "/" + maxPage;
		
		GameObject leftArrow = pageObj.transform.FindChild("Sprite-LeftArrow").gameObject;
		GameObject rightArrow = pageObj.transform.FindChild("Sprite-RightArrow").gameObject;

		// The arrows are only greyed at the ends as a visual cue; the page bounds themselves are
		// enforced in ReceiveActionPage.
		if(nowPage == 1)
		{
			leftArrow.GetComponent<UISprite>().color = Color.gray;
		}else{
			leftArrow.GetComponent<UISprite>().color = Color.white;
		}

		if(nowPage == maxPage)
		{
			rightArrow.GetComponent<UISprite>().color = Color.gray;
		}else{
			rightArrow.GetComponent<UISprite>().color = Color.white;
		}
	}

	private void DispEquipSort()
	{
		// The sort button is created once and found by its object name. Later calls reuse the
		// equipSort field and only update the sprite.
		if(null == GameObject.Find("EquipSort"))
		{
			equipSort = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/EquipSort"),new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
			equipSort.transform.parent = rootObj.transform;
			equipSort.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			equipSort.transform.localPosition = new Vector3(320.0f, 410.0f, 0.0f);
			equipSort.name = "EquipSort";
			
			UIButton ubutton =  equipSort.GetComponent("UIButton") as UIButton;
			// EventDelegate.Set replaces any existing click handlers, so each click runs
			// ChgEquipSort exactly once.
			EventDelegate.Set(ubutton.onClick, ChgEquipSort);
		}

		GameObject equipSortObj = equipSort.transform.FindChild("Background").gameObject;
		// The sprite follows sortKind, for example "sort_button_3" for the third sort order.
		equipSortObj.GetComponent<UISprite>().spriteName = "sort_button_" + sortKind;
	}

	private void DispEquipHasCount()
	{
		if(null == GameObject.Find("EquipHasCount"))
		{
			equipHasCount = (GameObject)GameObject.Instantiate(
												Resources.Load("Prefabs/EquipHasEquip"),
												new Vector3(1.0f, 1.0f, 1.0f),
												Quaternion.identity);

			equipHasCount.transform.parent = rootObj.gameObject.transform;
			equipHasCount.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			equipHasCount.transform.localPosition = new Vector3(320.0f, 35.0f, 0.0f);
			equipHasCount.name = "EquipHasCount";
		}

		string nowCount = "0";
		int ccount = 0;
		if(activeTab == 2){
			ccount = dcai.charaWeaponList.Count;
		}else if(activeTab == 3){
			ccount = dcai.charaArmorList.Count;
		}

		// Colour warns as the count nears the fixed 200 shown below: 180 and up is red, 160 to 179
		// is yellow (165 shows yellow), and anything lower is white.
		if(180 <= ccount){
			equipHasCount.transform.FindChild("Label-NowCount").gameObject.GetComponent<UILabel>().color = Color.red;
		}else if(160 <= ccount){
			equipHasCount.transform.FindChild("Label-NowCount").gameObject.GetComponent<UILabel>().color = Color.yellow;
		}else{
			equipHasCount.transform.FindChild("Label-NowCount").gameObject.GetComponent<UILabel>().color = Color.white;
		}

		nowCount = ccount.ToString();

		equipHasCount.transform.FindChild("Label-NowCount").gameObject.GetComponent<UILabel>().text = nowCount;
		equipHasCount.transform.FindChild("Label-MaxCount").gameObject.GetComponent<UILabel>().text = " / " + 200.ToString();
	}

	private void DispEquipTab()
	{
		if(null == GameObject.Find("EquipTab"))
		{
			equipTab = (GameObject)GameObject.Instantiate(
													Resources.Load("Prefabs/EquipChgTab"), 
													new Vector3(1.0f, 1.0f, 1.0f), 
													Quaternion.identity);
			// The tab prefab is parented under DispEquipIcon rather than rootObj, so its position
			// is relative to that object.
			equipTab.transform.parent = GameObject.Find("DispEquipIcon").gameObject.transform;
			equipTab.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			equipTab.transform.localPosition = new Vector3(0.0f, 25.0f, 0.0f);
			equipTab.name = "EquipTab";
		}

		// Every tab is reset to white before the active one is greyed, so only one tab stays
		// highlighted.
		foreach(Transform item in equipTab.transform)
		{
			item.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.white;
		}

		switch (activeTab) {
			case 2:
				equipTab.transform.FindChild("Button-TabWeapon").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.gray;
				break;
				
			case 3:
				equipTab.transform.FindChild("Button-TabArmor").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.gray;
				break;
				
			default:
				break;
		}
	}

	private void ChgEquipSort()
	{
		// Wraps after 5: sortKind 5 becomes 6, which resets to 1.
		sortKind ++;

		if(5 < sortKind)
		{
			sortKind = 1;
		}

		DispEquipSort();
		// InitEquipView also calls DispEquipSort, so the sprite is set twice; the grid is rebuilt
		// in the new order.
		InitEquipView();
	}

	private void InitCharaAvatar()
	{}

	private void ChgCharaAvatar()
	{
		// Only the weapon sprite is refreshed here. The equipped weapon is found by its unique id
		// in the inventory.
		DataCharacterWeapon dcw = dcai.SearchCharaWeaponByUniqueId((int)charaSetData.GetSetWeapon());

		GameObject atlasObject = Resources.Load("Atlas/" + dcw.GetWeaponAtlasName() , typeof(GameObject)) as GameObject;
		avaWeaponObj = GameObject.Find("Equip").gameObject.transform.FindChild("CharacterAvatar").gameObject.transform.FindChild("Sprite-Weapon").gameObject;
		avaWeaponObj.GetComponent<UISprite>().atlas = atlasObject.GetComponent<UIAtlas>();
		avaWeaponObj.GetComponent<UISprite>().spriteName = dcw.GetWeaponAvaterName();
	}

	private void DispCharaAvatar()
	{
		//head set
		avaHeadObj = charaAvatarObj.transform.FindChild("Sprite-Hair").gameObject;
		
		// Head, face, top and bottom each follow the same pattern: set the atlas named by the
		// record, then use the record's sprite. When the fashion id is 0, a default sprite is
		// chosen by sex 1 or 2; other sex values leave the sprite name unchanged.
		GameObject atlasObjectHead = Resources.Load("Atlas/" + headInfo.GetAvatarAtlas() , typeof(GameObject)) as GameObject;
		avaHeadObj.GetComponent<UISprite>().atlas = atlasObjectHead.GetComponent<UIAtlas>();
		if(0 == headInfo.GetFashionId())
		{
			if(charaStatus.GetSex() == 1){
				avaHeadObj.GetComponent<UISprite>().spriteName = "fashion_1001";
			}else if(charaStatus.GetSex() == 2){
				avaHeadObj.GetComponent<UISprite>().spriteName = "fashion_1002";
			}
		}else{
			avaHeadObj.GetComponent<UISprite>().spriteName = headInfo.GetAvatarName();
		}
				
		//face set
		avaFaceObj = charaAvatarObj.transform.FindChild("Sprite-Face").gameObject;
		GameObject atlasObjectFace = Resources.Load("Atlas/" + faceInfo.GetAvatarAtlas() , typeof(GameObject)) as GameObject;
		avaFaceObj.GetComponent<UISprite>().atlas = atlasObjectFace.GetComponent<UIAtlas>();
		if(0 == faceInfo.GetFashionId())
		{
			if(charaStatus.GetSex() == 1){
				avaFaceObj.GetComponent<UISprite>().spriteName = "fashion_0001";
			}else if(charaStatus.GetSex() == 2){
				avaFaceObj.GetComponent<UISprite>().spriteName = "fashion_0002";
			}
		}else{
			avaFaceObj.GetComponent<UISprite>().spriteName = faceInfo.GetAvatarName();
		}

		//top set
		avaTopObj = charaAvatarObj.transform.FindChild("Sprite-Top").gameObject;
		GameObject atlasObjectTop = Resources.Load("Atlas/" + topInfo.GetAvatarAtlas() , typeof(GameObject)) as GameObject;
		avaTopObj.GetComponent<UISprite>().atlas = atlasObjectTop.GetComponent<UIAtlas>();
		if(0 == topInfo.GetFashionId())
		{
			if(charaStatus.GetSex() == 1){
				avaTopObj.GetComponent<UISprite>().spriteName = "fashion_2001";
			}else if(charaStatus.GetSex() == 2){
				avaTopObj.GetComponent<UISprite>().spriteName = "fashion_2002";
			}
		}else{
			avaTopObj.GetComponent<UISprite>().spriteName = topInfo.GetAvatarName();
		}

		//bottom set
		avaBottomObj = charaAvatarObj.transform.FindChild("Sprite-Bottom").gameObject;
		GameObject atlasObjectBottom = Resources.Load("Atlas/" + bottomInfo.GetAvatarAtlas() , typeof(GameObject)) as GameObject;
		avaBottomObj.GetComponent<UISprite>().atlas = atlasObjectBottom.GetComponent<UIAtlas>();
		if(0 == bottomInfo.GetFashionId())
		{
			if(charaStatus.GetSex() == 1){
				avaBottomObj.GetComponent<UISprite>().spriteName = "fashion_3001";
			}else if(charaStatus.GetSex() == 2){
				avaBottomObj.GetComponent<UISprite>().spriteName = "fashion_3002";
			}
		}else{
			avaBottomObj.GetComponent<UISprite>().spriteName = bottomInfo.GetAvatarName();
		}

		//accessory set
		avaAccObj = charaAvatarObj.transform.FindChild("Sprite-Accessary").gameObject;
		GameObject atlasObjectAcce = Resources.Load("Atlas/" + accessaryInfo.GetAvatarAtlas() , typeof(GameObject)) as GameObject;
		avaAccObj.GetComponent<UISprite>().atlas = atlasObjectAcce.GetComponent<UIAtlas>();
		// The accessory sprite is hidden when its fashion id is 0 or 4001, and shown with the
		// record's sprite otherwise.
		if(0 == accessaryInfo.GetFashionId() || 4001 == accessaryInfo.GetFashionId()){
			avaAccObj.SetActive(false);
		}else{
			avaAccObj.SetActive(true);
			avaAccObj.GetComponent<UISprite>().spriteName = accessaryInfo.GetAvatarName();
		}

		//weapon set
		DataCharacterWeapon dcw = dcai.SearchCharaWeaponByUniqueId((int)charaSetData.GetSetWeapon());
		// If no equipped weapon is found, the method stops here and the weapon sprite keeps
		// whatever it showed before.
		if(dcw == null)
		{
			return;
		}
		
		avaWeaponObj = charaAvatarObj.transform.FindChild("Sprite-Weapon").gameObject;
		GameObject atlasObjectWeapon = Resources.Load("Atlas/" + dcw.GetWeaponAtlasName() , typeof(GameObject)) as GameObject;
		avaWeaponObj.GetComponent<UISprite>().atlas = atlasObjectWeapon.GetComponent<UIAtlas>();
		avaWeaponObj.GetComponent<UISprite>().spriteName = dcw.GetWeaponAvaterName();
	}

	private void GetCharaAvatarData()
	{
		// Each avatar slot id from the character settings is cast to uint for the fashion lookup.
		headInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarHead());
		faceInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarFace());
		accessaryInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarAccessory());
		topInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarTop());
		bottomInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarBottom());
	}

	private void InitEquipLabel()
	{
	}

	private void CreateEquipValueLabel()
	{
		// The label panel is created only once, but its text is refreshed on every call. The cost
		// reads as "ec/ecMax", for example "12/30".
		if(null == GameObject.Find("Sprite-ParamLabel"))
		{
			equipParamLbl = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/EquipChgLabel"),new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
			equipParamLbl.transform.parent = rootObj.transform;
			equipParamLbl.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			equipParamLbl.transform.localPosition = new Vector3(900.0f, 220.0f, 0.0f);
			equipParamLbl.name = "Sprite-ParamLabel";
		}
		
		equipParamLbl.transform.FindChild("Label-AtkLabel").gameObject.GetComponent<UILabel>().text = charaStatus.GetTotalAtk().ToString();
		equipParamLbl.transform.FindChild("Label-DefLabel").gameObject.GetComponent<UILabel>().text = charaStatus.GetTotalDef().ToString();
		equipParamLbl.transform.FindChild("Label-Cost").gameObject.GetComponent<UILabel>().text = charaStatus.GetEc().ToString() + "/" + charaStatus.GetEcMax().ToString();
	}

	private void InitEquipChgList()
	{
		GameObject gridObj = GameObject.Find("Grid-DispEquipIcon").gameObject;
		foreach (Transform item in gridObj.transform)
		{
			// Destroy only takes effect at the end of the frame.
			Destroy(item.gameObject);
		}
		// DetachChildren empties the grid at once, so the icons added in the same frame are laid
		// out without the doomed ones.
		gridObj.transform.DetachChildren();
	}

	private void getUseWeaponList()
	{
		// The local copy shadows the field of the same name. It is sorted so dcai's own list order
		// is left untouched.
		List<DataCharacterWeapon> tmpWeaponList = new List<DataCharacterWeapon>(dcai.charaWeaponList);

		this.tmpWeaponList.Clear();

		// sort
		if(2 == sortKind){
			// Each comparer subtracts bfr from aft, so the list sorts in descending order. Kind 2
			// sorts by attack, 4 by level, 3 by grade, 5 by name in reverse order, and 1 puts the
			// newest registration first. Items that compare equal may end up in any order.
			tmpWeaponList.Sort((DataCharacterWeapon bfr, DataCharacterWeapon aft) => aft.GetWeaponAtk() - bfr.GetWeaponAtk());
		}else if(4 == sortKind){
			tmpWeaponList.Sort((DataCharacterWeapon bfr, DataCharacterWeapon aft) => aft.GetEquipLv() - bfr.GetEquipLv());
		}else if(3 == sortKind){
			tmpWeaponList.Sort((DataCharacterWeapon bfr, DataCharacterWeapon aft) => aft.GetGrade() - bfr.GetGrade());
		}else if(5 == sortKind){
			tmpWeaponList.Sort((DataCharacterWeapon bfr, DataCharacterWeapon aft) => string.Compare(aft.GetWeaponName(), bfr.GetWeaponName()));
		}else if(1 == sortKind){
			tmpWeaponList.Sort((DataCharacterWeapon bfr, DataCharacterWeapon aft) => System.DateTime.Compare(aft.GetWeaponRegistDate(), bfr.GetWeaponRegistDate()));
		}
		
		// Takes the page slice by index: page 2 covers indices 40 to 79. The loop stops early when
		// it reaches the end of the list.
		int startNumber = 40 * (nowPage -1);
		int viewCount = 0;
		for (int i = startNumber; i < 40 * nowPage; i++) {
			if(i == tmpWeaponList.Count){
				break;
			}

			this.tmpWeaponList.Add(tmpWeaponList[i]);
			viewCount ++;
		}
	}

	private void DispEquipWeaponList()
	{
		getUseWeaponList();
		// The grid's parent scroll view is reset to the top so a new page starts unscrolled.
		GameObject myScroll = GameObject.Find("Grid-DispEquipIcon").transform.parent.gameObject;
		myScroll.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);

		for(int i = 0; i < tmpWeaponList.Count; i++){
			
			DataCharacterWeapon dcw = tmpWeaponList[i];
			
			GameObject equipButton = (GameObject)GameObject.Instantiate(
																Resources.Load("Prefabs/WeaponIcon"), 
																new Vector3(1.0f, 1.0f, 1.0f), 
																Quaternion.identity);
			equipButton.transform.parent = GameObject.Find("Grid-DispEquipIcon").transform;
			equipButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			equipButton.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			// The name carries the global index, zero-padded to three digits: page 2, i = 5 gives
			// "Button-WeaponIcon045".
			equipButton.name = "Button-WeaponIcon" + string.Format("{0:D3}", i + 40 * (nowPage - 1));
			
			GameObject equipBg = equipButton.transform.FindChild("Background").gameObject;
			// The weapon id is padded to four digits, so id 12 uses "weapon_icon_0012".
			equipBg.GetComponent<UISprite>().spriteName = "weapon_icon_" + string.Format("{0:D4}", dcw.GetWeaponId());

			GameObject lvlLbl = equipButton.transform.FindChild("Label-Level").gameObject;
			lvlLbl.GetComponent<UILabel>().text = "LV" + dcw.GetEquipLv().ToString();
			
			GameObject uidLbl = equipButton.transform.FindChild("Label-UniqueId").gameObject;
			uidLbl.GetComponent<UILabel>().text = dcw.GetUniqueId().ToString();
			
			// The unique id is read back from the label text and compared with the equipped
			// weapon's id.
			int ccwi = int.Parse(uidLbl.GetComponent<UILabel>().text);
			
			if(ccwi == (int)charaSetData.GetSetWeapon()){
				// The equipped weapon's icon is greyed, given a badge at its corner, and stripped
				// of its EquipChgAction, so it cannot be chosen again.
				equipBg.GetComponent<UISprite>().color = Color.gray;
				//装備中の武器はスプライト表示とする
				GameObject equipIcon = (GameObject)GameObject.Instantiate(
																Resources.Load("Prefabs/CommonEquipIcon"), 
																new Vector3(1.0f, 1.0f, 1.0f), 
																Quaternion.identity);
				equipIcon.transform.parent = equipBg.transform;
				equipIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				equipIcon.transform.localPosition = new Vector3(40.0f, 40.0f, 0.0f);
				equipIcon.name = "Sprite-equipIcon";
				equipIcon.GetComponent<UISprite>().depth = 2;
				//装備中はチップ動作停止させる
				Destroy(equipButton.GetComponent<EquipChgAction>());
			}
		}
		
		// Asks the UIGrid to lay out the new icons on its next update.
		GameObject.Find("Grid-DispEquipIcon").transform.GetComponent<UIGrid>().repositionNow = true;
	}
	
	private void getUseArmorList()
	{
		// Same flow as getUseWeaponList, except defense replaces attack for kind 2 and the page
		// field is cleared after sorting rather than before.
		List<DataCharacterArmor> tmpArmorList = new List<DataCharacterArmor>(dcai.charaArmorList);
		
		// sort
		if(2 == sortKind){
			tmpArmorList.Sort((DataCharacterArmor bfr, DataCharacterArmor aft) => aft.GetArmorDef() - bfr.GetArmorDef());
		}else if(4 == sortKind){
			tmpArmorList.Sort((DataCharacterArmor bfr, DataCharacterArmor aft) => aft.GetEquipLv() - bfr.GetEquipLv());
		}else if(3 == sortKind){
			tmpArmorList.Sort((DataCharacterArmor bfr, DataCharacterArmor aft) => aft.GetGrade() - bfr.GetGrade());
		}else if(5 == sortKind){
			tmpArmorList.Sort((DataCharacterArmor bfr, DataCharacterArmor aft) => string.Compare(aft.GetArmorName(), bfr.GetArmorName()));
		}else if(1 == sortKind){
			tmpArmorList.Sort((DataCharacterArmor bfr, DataCharacterArmor aft) => System.DateTime.Compare(aft.GetArmorRegistDate(), bfr.GetArmorRegistDate()));
		}
		
		int startNumber = 40 * (nowPage -1);

		this.tmpArmorList.Clear();
		
		for (int i = startNumber; i < 40 * nowPage; i++) {
			
			if(i == tmpArmorList.Count){
				break;
			}
			
			this.tmpArmorList.Add(tmpArmorList[i]);
		}
	}
	
	private void DispEquipArmorList()
	{
		getUseArmorList();
		GameObject myScroll = GameObject.Find("Grid-DispEquipIcon").transform.parent.gameObject;
		myScroll.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);

		// Builds armor icons the same way as the weapon list, but marks the armor equipped in the
		// character settings.
		for(int i = 0; i < tmpArmorList.Count; i++){
			
			DataCharacterArmor dcw = tmpArmorList[i];
			
			GameObject equipButton = (GameObject)GameObject.Instantiate(
																Resources.Load("Prefabs/ArmorIcon"), 
																new Vector3(1.0f, 1.0f, 1.0f), 
																Quaternion.identity);
			equipButton.transform.parent = GameObject.Find("Grid-DispEquipIcon").transform;
			equipButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			equipButton.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			// Example: page 1, i = 0 gives "Button-ArmorIcon000".
			equipButton.name = "Button-ArmorIcon" + string.Format("{0:D3}", i + 40 * (nowPage - 1));
			
			GameObject equipBg = equipButton.transform.FindChild("Background").gameObject;
			equipBg.GetComponent<UISprite>().spriteName = "armor_icon_" + string.Format("{0:D4}", dcw.GetArmorId());
			
			GameObject lvLbl = equipButton.transform.FindChild("Label-Level").gameObject;
			lvLbl.GetComponent<UILabel>().text = "LV" + dcw.GetEquipLv().ToString();
			
			GameObject uidLbl = equipButton.transform.FindChild("Label-UniqueId").gameObject;
			uidLbl.GetComponent<UILabel>().text = dcw.GetUniqueId().ToString();
			
			int ccwi = int.Parse(uidLbl.GetComponent<UILabel>().text);
			
			if(ccwi == (int)charaSetData.GetSetArmor()){
				equipBg.GetComponent<UISprite>().color = Color.gray;
				//装備中のアーマースプライト表示とする
				GameObject equipIcon = (GameObject)GameObject.Instantiate(
																							Resources.Load("Prefabs/CommonEquipIcon"), 
																							new Vector3(1.0f, 1.0f, 1.0f), 
																							Quaternion.identity);
				equipIcon.transform.parent = equipBg.transform;
				equipIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				equipIcon.transform.localPosition = new Vector3(40.0f, 40.0f, 0.0f);
				equipIcon.name = "Sprite-equipIcon";
				equipIcon.GetComponent<UISprite>().depth = 2;
				//装備中はチップ動作停止させる
				Destroy(equipButton.GetComponent<EquipChgAction>());
			}
		}
		
		GameObject.Find("Grid-DispEquipIcon").transform.GetComponent<UIGrid>().repositionNow = true;
	}

	private Vector3 GetChangeEffectPosition()
	{
		// Chooses where the change effect appears for each tab; any other tab uses the origin.
		Vector3 ret = new Vector3(0.0f,0.0f,0.0f);
		switch(activeTab)
		{
			case 2:
				ret = new Vector3(-200.0f, 220.0f, 0.0f);
				break;
			
			case 3:
				ret = new Vector3(-100.0f, 220.0f, 0.0f);
				break;
			
			default:
				break;
		}
		return ret;
	}

	public void BackStatusPage()
	{
		mmc.SendMessage("ReceiveChangeMenuRequest", 0);
	}

	public void ReceiveReloadCharaData()
	{
		// Re-finds the avatar root, resets page and sort but keeps activeTab, then redraws the
		// avatar, labels and list in the same order as Start.
		rootObj = GameObject.Find("Equip").gameObject;
		charaAvatarObj = rootObj.transform.FindChild("CharacterAvatar").gameObject;

		nowPage = 1;
		sortKind = 1;

		GetCharaAvatarData();
		DispCharaAvatar();
		CreateEquipValueLabel();
		InitEquipView();
	}

	public void ReceiveSelectTab(int eType)
	{
		// Clicking the tab that is already active does nothing, so the page and sort order are
		// kept.
		if(activeTab == eType){
			return;
		}

		activeTab = eType;
		nowPage = 1;
		// A new tab starts on page 1 with the default sort.
		sortKind = 1;
		DispEquipSort();
		InitEquipView();
	}

	public void ReceiveActionPage(int action)
	{
		// -1 goes back a page and 1 goes forward; any other value is ignored. The forward bound
		// uses maxPage from the last refresh.
		if(action == -1)
		{
			// 戻る
			if(nowPage == 1)
			{
				return;
			}
			nowPage --;
		}else if(action == 1)
		{
			// 次へ
			if(nowPage >= maxPage)
			{
				return;
			}
			nowPage ++;
		}else{
			return;
		}

		InitEquipView();
	}

	public void ReceiveInitDispWeaponList()
	{
		// Runs after a weapon change. The page returns to 1 but the sort order is kept. The avatar
		// weapon and stat labels are updated before the list is rebuilt, so the new equipped mark
		// shows.
		nowPage = 1;
		ChgCharaAvatar();
		CreateEquipValueLabel();
		InitEquipView();

		Vector3 chgPos = GetChangeEffectPosition();
		// Plays the change particle at the tab-specific position, then sound effect 7.
		ParticleSetting.StartParticle("FashionChange/FashionChange", new Vector3(1.0f,1.0f,1.0f), new Vector3(chgPos.x, chgPos.y, 0.0f), true);
		SoundManager.Instance.PlaySE(7);
	}

	public void ReceiveInitDispArmorList()
	{
		// Same as the weapon handler but without ChgCharaAvatar, so the avatar is not redrawn
		// after an armor change.
		nowPage = 1;
		CreateEquipValueLabel();
		InitEquipView();

		Vector3 chgPos = GetChangeEffectPosition();
		ParticleSetting.StartParticle("FashionChange/FashionChange", new Vector3(1.0f,1.0f,1.0f), new Vector3(chgPos.x, chgPos.y, 0.0f), true);
		SoundManager.Instance.PlaySE(7);
	}
}
