/*
 * Handles a tap on one equipment entry in the equip-change screen and shows a weapon or armor
 * popup that compares that item with what the character currently wears. OnClick hides the list's
 * Scroll View, adds a gray blocking layer, reads the item's unique id from its label and,
 * depending on the manager's active tab, builds the weapon or armor popup. The popup's action
 * button is wired to ChangeWeapon or ChangeArmor only when the capacity check passes. Those
 * handlers store the choice, update the stat and the capacity totals, close the popup and ask the
 * manager to redraw its list. Start must have run, and OnClick must come before any popup handler,
 * since rootObj, touchUnique and the selected dcw or dca are only set on that path.
 */
using UnityEngine;

public class EquipChgAction : MonoBehaviour {

	/// <summary>
	/// DispEquipIcon object, set on each tap in OnClick and reused by the popup builders and close
	/// handlers, so they cannot run before a tap.
	/// </summary>
	private GameObject rootObj;
	private GameObject ecmc;			// EquipChgManageControllerのメモ
	/// <summary>
	/// Master weapon data for the tapped item, looked up by its weapon id; supplies the icon, name,
	/// Ec and explanation shown in the popup.
	/// </summary>
	private DataWeapon dw;
	private DataCharacterWeapon dcw; 	// 上記のキャラの所持武器
	/// <summary>
	/// Master armor data for the tapped item, looked up by its armor id.
	/// </summary>
	private DataArmor da;
	private DataCharacterArmor dca;		// 上記のキャラの所持防具
	
	private DataCharacterStatus dcst;
	private DataCharacterSetting charaSetData;
	private DataCharacterAllInventry dcai;

	private LoadXmlData loadXmlObj;

	/// <summary>
	/// Unique id parsed from the tapped entry's label; ChangeWeapon and ChangeArmor store it as the
	/// new equipment.
	/// </summary>
	private int touchUnique;
	
	// Use this for initialization
	void Start () {
		ecmc = GameObject.Find("EquipChgManageController");
		// Calling .gameObject on a null Find result throws, so each named object must be active in
		// the scene when Start runs.
		dcai = GameObject.Find("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry>();
		dcst = GameObject.Find ("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
		charaSetData = GameObject.Find("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting>();
		loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData>();
	}
	
	// 装備枠のタップ時1回のみ
	void OnClick(){
		// 装備アイコン表示オブジェクトの取得
		rootObj = GameObject.Find("DispEquipIcon").gameObject;
		
		// ScrollViewオブジェクトを非表示に
		GameObject ordinary = rootObj.transform.FindChild("Scroll View").gameObject;
		// The list stays hidden while the popup is open; both close handlers reactivate it.
		ordinary.SetActive(false);
		
		// ダイアログのオープンを制御できるよう、レイヤーを作って阻止
		GameObject grayLayer = (GameObject)Instantiate(Resources.Load("Prefabs/PopupGrayLayer"), 
		                                                       new Vector3(1, 1, 1), Quaternion.identity);
		// The close handlers find and destroy this layer by this name.
		grayLayer.name = "Sprite-blockLayer";
		// Parent first, then reset local scale and position, so the layer sits at the root's
		// origin at unit scale whatever world position Instantiate was given.
		grayLayer.transform.parent = rootObj.transform;
		grayLayer.transform.localScale = new Vector3(1, 1, 1);
		grayLayer.transform.localPosition = new Vector3(0, 0, 0);
		
		// 灰色で覆われちゃうので、PopupLayerActionを捨てる
		Destroy(grayLayer.GetComponent<PopupLayerAction>());
		
		// 引数タブによって、切り替え
		touchUnique = 0;
		
		// Tab 2 leads to the weapon popup and tab 3 to the armor popup; int.Parse throws
		// FormatException if the label text is not an integer.
		if (ecmc.GetComponent<EquipChgManageController>().activeTab == 2){
			// タップした項目の固有IDを取得
			touchUnique = int.Parse (base.gameObject.transform.FindChild("Label-UniqueId").GetComponent<UILabel>().text);
			
			// ポップアップ武器装備要素
			CreatePopupWeaponSet(touchUnique);
		}else if(ecmc.GetComponent<EquipChgManageController>().activeTab == 3){
			// タップした項目の固有IDを取得
			touchUnique = int.Parse (base.gameObject.transform.FindChild("Label-UniqueId").GetComponent<UILabel>().text);
			
			// ポップアップ防具装備要素
			CreatePopupArmorSet(touchUnique);
		}
	}
	
	// ポップアップ内の武器装備要素を構築する
	public void CreatePopupWeaponSet(int tarUni){
		
		// 現装備武器の取得
		DataCharacterWeapon curWearWep = dcai.SearchCharaWeaponByUniqueId((int)charaSetData.GetSetWeapon());
		
		// Kept in a field because ChangeWeapon later reads this item's attack; the current weapon
		// is looked up from the id stored in the setting data.
		dcw = dcai.SearchCharaWeaponByUniqueId(tarUni);
		
		// 武器装備ポップアップのプレハブをロードし、インスタンス化
		GameObject popupWeapon = (GameObject)Instantiate(Resources.Load("Prefabs/PopupWeaponSet"), 
		                                                       new Vector3(1, 1, 1), Quaternion.identity);
		// ClosePopupWeapon finds the popup by this name.
		popupWeapon.name = "Sprite-PopupWeapon";
		popupWeapon.transform.parent = rootObj.transform;
		popupWeapon.transform.localScale = new Vector3(1, 1, 1);
		popupWeapon.transform.localPosition = new Vector3(0, 0, 0);
		
		// The owned-weapon record holds per-item values such as attack and Ec, while display data
		// comes from the XML master list keyed by weapon id.
		dw = loadXmlObj.GetWeaponsInfo((uint)dcw.GetWeaponId());

		// アイコン適応
		popupWeapon.transform.FindChild("Sprite-WeaponIcon").gameObject.GetComponent<UISprite>().spriteName = dw.GetIconName();
		
		// 名前適応
		popupWeapon.transform.FindChild("Label-WeaponName").gameObject.GetComponent<UILabel>().text = dw.GetName();
		
		// スペック
		popupWeapon.transform.FindChild("Label-WeaponSpec").gameObject.GetComponent<UILabel>().text = dcw.GetWeaponAtk().ToString();
		
		// スペック比較
		int judFlag = Common.DiffValueJudge(curWearWep.GetWeaponAtk(), dcw.GetWeaponAtk());
		// judAbs is the unsigned gap shown in the label, while judFlag picks sign and colour; for
		// example, attacks 30 and 45 give judAbs 15, shown as (+15) in blue for flag 1 or (-15) in
		// red for flag -1.
		int judAbs = Mathf.Abs(curWearWep.GetWeaponAtk() - dcw.GetWeaponAtk());
		
		// Any flag other than 0, 1 or -1 leaves the prefab's diff label unchanged.
		if(judFlag == 0){
			popupWeapon.transform.FindChild("Label-WeaponSpecDiff").gameObject.GetComponent<UILabel>().text = "(±0)";
			popupWeapon.transform.FindChild("Label-WeaponSpecDiff").gameObject.GetComponent<UILabel>().color = Color.white;
		}else if(judFlag == 1){
			popupWeapon.transform.FindChild("Label-WeaponSpecDiff").gameObject.GetComponent<UILabel>().text = "(+" + judAbs + ")";
			popupWeapon.transform.FindChild("Label-WeaponSpecDiff").gameObject.GetComponent<UILabel>().color = Color.blue;
		}else if(judFlag == -1){
			popupWeapon.transform.FindChild("Label-WeaponSpecDiff").gameObject.GetComponent<UILabel>().text = "(-" + judAbs + ")";
			popupWeapon.transform.FindChild("Label-WeaponSpecDiff").gameObject.GetComponent<UILabel>().color = Color.red;
		}
		
		// キャパチェック
		if(dcst.JudgeEc((int)dw.GetEc(), curWearWep.GetEc())){
			// JudgeEc gets the new item's Ec and the current item's Ec; only when it returns true
			// does the button get the equip text and a click handler.
			popupWeapon.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = dw.GetEc().ToString();
			popupWeapon.transform.FindChild("Button-ActionButton").gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "みにつける";
			
			UIButton UIbtnCWApp = (UIButton)popupWeapon.transform.FindChild("Button-ActionButton").gameObject.GetComponent("UIButton");
			// EventDelegate.Set replaces any onClick handlers already on the button, so it calls
			// ChangeWeapon alone.
			EventDelegate.Set( UIbtnCWApp.onClick, ChangeWeapon);
		}else{
			popupWeapon.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = dw.GetEc().ToString();
			popupWeapon.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().color = Color.red;
			// With too little capacity no handler is attached; the background is widened to 500
			// and the label to 480 so the longer message fits, and the Ec figure turns red.
			popupWeapon.transform.FindChild("Button-ActionButton").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().width = 500;
			popupWeapon.transform.FindChild("Button-ActionButton").gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().width = 480;
			popupWeapon.transform.FindChild("Button-ActionButton").gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "キャパシティが不足してます";
		}
		
		// 説明文
		popupWeapon.transform.FindChild("Label-WeaponExplanation").gameObject.GetComponent<UILabel>().text = dw.GetExplanation();
		
		// 閉じるボタンイベント
		UIButton UIbtnCWQuite = (UIButton)popupWeapon.transform.FindChild("Button-Quit").gameObject.GetComponent("UIButton");
		// Closing this way leaves the current weapon unchanged.
		EventDelegate.Set( UIbtnCWQuite.onClick, ClosePopupWeapon );
	}
	// ポップアップ内の防具装備要素を構築する
	public void CreatePopupArmorSet(int tarUni){
		
		// 現装備防具の取得
		DataCharacterArmor curArmorWep = dcai.SearchCharaArmorByUniqueId((int)charaSetData.GetSetArmor());

		// Same flow as the weapon popup, with defence in place of attack; dca is kept for
		// ChangeArmor.
		dca = dcai.SearchCharaArmorByUniqueId(tarUni);
		

		// 防具装備ポップアップのプレハブをロードし、インスタンス化
		GameObject popupArmor = (GameObject)Instantiate(Resources.Load("Prefabs/PopupArmorSet"), 
		                                                       new Vector3(1, 1, 1), Quaternion.identity);
		// ClosePopupArmor finds the popup by this name.
		popupArmor.name = "Sprite-PopupArmor";
		popupArmor.transform.parent = rootObj.transform;
		popupArmor.transform.localScale = new Vector3(1, 1, 1);
		popupArmor.transform.localPosition = new Vector3(0, 0, 0);

		da = loadXmlObj.GetArmorsInfo((uint)dca.GetArmorId());
		
		// アイコン適応
		popupArmor.transform.FindChild("Sprite-ArmorIcon").gameObject.GetComponent<UISprite>().spriteName = da.GetIconName();
		
		// 名前適応
		popupArmor.transform.FindChild("Label-ArmorName").gameObject.GetComponent<UILabel>().text = da.GetName();
		
		// スペック
		popupArmor.transform.FindChild("Label-ArmorSpec").gameObject.GetComponent<UILabel>().text = dca.GetArmorDef().ToString();
		
		// スペック比較
		int judFlag = Common.DiffValueJudge(curArmorWep.GetArmorDef(), dca.GetArmorDef());
		// For example, defences 20 and 12 give judAbs 8, shown as (+8) or (-8) depending on
		// judFlag.
		int judAbs = Mathf.Abs(curArmorWep.GetArmorDef() - dca.GetArmorDef());
		
		if(judFlag == 0){
			popupArmor.transform.FindChild("Label-ArmorSpecDiff").gameObject.GetComponent<UILabel>().text = "(±0)";
			popupArmor.transform.FindChild("Label-ArmorSpecDiff").gameObject.GetComponent<UILabel>().color = Color.white;
		}else if(judFlag == 1){
			popupArmor.transform.FindChild("Label-ArmorSpecDiff").gameObject.GetComponent<UILabel>().text = "(+" + judAbs + ")";
			popupArmor.transform.FindChild("Label-ArmorSpecDiff").gameObject.GetComponent<UILabel>().color = Color.blue;
		}else if(judFlag == -1){
			popupArmor.transform.FindChild("Label-ArmorSpecDiff").gameObject.GetComponent<UILabel>().text = "(-" + judAbs + ")";
			popupArmor.transform.FindChild("Label-ArmorSpecDiff").gameObject.GetComponent<UILabel>().color = Color.red;
		}
		
		// キャパチェック
		if(dcst.JudgeEc((int)da.GetEc(), curArmorWep.GetEc())){
			// The Ec check mirrors the weapon popup: passing wires the button to ChangeArmor.
			popupArmor.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = da.GetEc().ToString();
			popupArmor.transform.FindChild("Button-ActionButton").gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "みにつける";
			
			UIButton UIbtnCWApp = (UIButton)popupArmor.transform.FindChild("Button-ActionButton").gameObject.GetComponent("UIButton");
			EventDelegate.Set( UIbtnCWApp.onClick, ChangeArmor);
		}else{
			popupArmor.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = da.GetEc().ToString();
			popupArmor.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().color = Color.red;
			// Same widened button and shortage message as the weapon popup, with no click handler
			// set.
			popupArmor.transform.FindChild("Button-ActionButton").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().width = 500;
			popupArmor.transform.FindChild("Button-ActionButton").gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().width = 480;
			popupArmor.transform.FindChild("Button-ActionButton").gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "キャパシティが不足してます";
		}
		
		// 説明文
		popupArmor.transform.FindChild("Label-ArmorExplanation").gameObject.GetComponent<UILabel>().text = da.GetExplanation();
		
		// 閉じるボタンイベント
		UIButton UIbtnCWQuite = (UIButton)popupArmor.transform.FindChild("Button-Quit").gameObject.GetComponent("UIButton");
		// Closing this way leaves the current armor unchanged.
		EventDelegate.Set( UIbtnCWQuite.onClick, ClosePopupArmor );
	}
	
	/// <summary>
	/// The new weapon id must be stored before CalculateEquipCapacity, which reads the equipped
	/// weapon back from the setting data; attack comes from the dcw chosen in CreatePopupWeaponSet.
	/// </summary>
	public void ChangeWeapon(){
		// 武器変更
		charaSetData.SetSetWeapon((uint)touchUnique);
		
		// アタック更新
		dcst.SetAtk((uint)dcw.GetWeaponAtk());
		
		// 装備キャパ更新
		CalculateEquipCapacity();

		// ポップアップ閉じる
		ClosePopupWeapon();

		// Sent after the popup closes so the manager rebuilds the weapon list with the new
		// equipment; SendMessage reaches any component on that object with this method name.
		ecmc.SendMessage("ReceiveInitDispWeaponList");
	}
	/// <summary>
	/// Armor counterpart of ChangeWeapon, in the same order: store the id, set defence, recompute
	/// capacity, close, then refresh the list.
	/// </summary>
	public void ChangeArmor(){
		// 防具変更
		charaSetData.SetSetArmor((uint)touchUnique);

		// 守り更新
		dcst.SetDef((uint)dca.GetArmorDef());
		
		// 装備キャパ更新
		CalculateEquipCapacity();
		
		// ポップアップ閉じる
		ClosePopupArmor();
		
		ecmc.SendMessage("ReceiveInitDispArmorList");
	}
	
	// ポップアップ閉じる
	public void ClosePopupWeapon(){
		// Destroy takes effect at the end of the frame; Find returns one active object with this
		// name, so one popup is expected at a time.
		Destroy(GameObject.Find("Sprite-PopupWeapon"));
		
		// ポップアップを隠すレイヤーも削除
		Destroy(GameObject.Find("Sprite-blockLayer"));
		
		// ScrollViewオブジェクトを再表示
		GameObject scrollView = rootObj.transform.FindChild("Scroll View").gameObject;
		// The inactive Scroll View cannot be found by GameObject.Find, so it is reached through
		// rootObj's transform.
		scrollView.SetActive(true);
	}
	// ポップアップ閉じる
	public void ClosePopupArmor(){
		// Same teardown as ClosePopupWeapon, for the armor popup.
		Destroy(GameObject.Find("Sprite-PopupArmor"));
		
		// ポップアップを隠すレイヤーも削除
		Destroy(GameObject.Find("Sprite-blockLayer"));
		
		// ScrollViewオブジェクトを再表示
		GameObject scrollView = rootObj.transform.FindChild("Scroll View").gameObject;
		scrollView.SetActive(true);
	}
	
	// 装備耐久量を計算するメソッド
	public void CalculateEquipCapacity(){
		// 装備耐久量を計算し直して装備耐久量DATAに反映させる
		// 装備武器、,装備防具、セット中シールを取得
		DataCharacterWeapon setWeaponrData = dcai.SearchCharaWeaponByUniqueId((int)charaSetData.GetSetWeapon());
		// Recomputes from the equipped weapon, armor and seal ids in the setting data rather than
		// adjusting the old total.
		DataCharacterArmor setArmorData = dcai.SearchCharaArmorByUniqueId((int)charaSetData.GetSetArmor());
		DataSeal sealData = loadXmlObj.GetSealsInfo(charaSetData.GetSetSeal());

		// シールがなけりゃ0入力。あるなら入れて
		int tarEc;
		// A null seal lookup counts as 0; for example, weapon Ec 5, armor Ec 3 and no seal pass 5,
		// 3 and 0 to SetEc.
		if(sealData == null){
			tarEc = 0;
		}else{
			tarEc = (int)sealData.GetEc();
		}
		
		dcst.SetEc(setWeaponrData.GetEc(), setArmorData.GetEc(), tarEc);
	}
}
