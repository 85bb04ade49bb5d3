/*
 * Keeps the player's owned items, seals, fashions, weapons and armor in five public lists on one
 * component that survives scene loads. Callers insert entries from master-data records (DataItem,
 * DataSeal, DataFashion, DataWeapon, DataArmor), look them up, change or delete them. Weapons and
 * armor are keyed by a unique id that this class assigns, so the same master id can be owned more
 * than once. Items, seals and fashions are keyed by their master id: inserting one that already
 * exists refreshes its register date, and for items also adds to the count. The Test methods fill
 * all lists with fixed sample data, pulling weapon and armor stats from LoadXmlData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Only the first instance is kept. Its lists are the shared inventory state that other components
/// read and change through the methods below.
/// </summary>
public class DataCharacterAllInventry : MonoBehaviour {
	/// <summary>
	/// Found in Awake and used only by TestCreateWeapon and TestCreateArmor to read master stats by
	/// id.
	/// </summary>
	private LoadXmlData loadXmlObj;
	private GameSaveLoadManage slmng;
    /// <summary>
    /// Static, so it stays true for the rest of the run once the first instance has claimed it.
    /// </summary>
    public static bool created = false;
	
	/// <summary>
	/// Holds at most one entry per item id when filled through InsertItem, because InsertItem
	/// searches by id before adding.
	/// </summary>
	public List<DataCharacterItem> charaItemList = new List<DataCharacterItem>();
	public List<DataCharacterSeal> charaSealList = new List<DataCharacterSeal>();
	/// <summary>
	/// Holds one entry per fashion id when filled through InsertFashion, which searches before
	/// adding.
	/// </summary>
	public List<DataCharacterFashion> charaFashionList = new List<DataCharacterFashion>();
	/// <summary>
	/// Entries are told apart by unique id rather than weapon id, because two copies of the same
	/// weapon can be owned at once.
	/// </summary>
	public List<DataCharacterWeapon> charaWeaponList = new List<DataCharacterWeapon>();
	public List<DataCharacterArmor> charaArmorList = new List<DataCharacterArmor>();
		
	/// <summary>
	/// Keeps the first instance alive across scene loads and destroys the GameObject of any later
	/// copy. The LoadXmlData lookup below still runs in both cases.
	/// </summary>
	private void Awake() {
		if(!created) {
			DontDestroyOnLoad(this.gameObject);
			created = true;
		} else {
			Destroy(this.gameObject);
		}
		// Needs a GameObject named "AllDataList" that carries a LoadXmlData component in the scene
		// at Awake time.
		loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Linear scan that returns the first weapon with the given unique id, or null when none
	/// matches or the list is empty.
	/// </summary>
	public DataCharacterWeapon SearchCharaWeaponByUniqueId(int uId){
		foreach(DataCharacterWeapon chrWp in this.charaWeaponList){
			if(chrWp.GetUniqueId() == uId){
				return chrWp;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns one more than the highest unique id now in the list. Gaps are not reused: for ids
	/// {1, 4, 2} it returns 5, and for an empty list it returns 1. If the highest id is deleted,
	/// that id is handed out again by the next call.
	/// </summary>
	public int GetWeaponEmptyUniqueId(){
		int max = 0;
		foreach(DataCharacterWeapon chrWp in this.charaWeaponList){
			if(max < chrWp.GetUniqueId()){
				max = chrWp.GetUniqueId();
			}
		}
		return max+1;
	}
	
	/// <summary>
	/// Builds a new owned weapon at level 1 with zero exp from the master record and appends it. It
	/// always returns true.
	/// </summary>
	public bool InsertWeapon(DataWeapon wInfo){
		
		DataCharacterWeapon chrWp = new DataCharacterWeapon();
		// The id is computed before the Add, so the new entry takes max+1 of the entries already
		// present.
		chrWp.SetUniqueId(this.GetWeaponEmptyUniqueId());
		chrWp.SetWeaponId((int)wInfo.GetWeaponId());
		chrWp.SetWeaponName(wInfo.GetName());
		chrWp.SetWeaponRegistDate(System.DateTime.Now);
		chrWp.SetEquipLv(1);
		chrWp.SetExp(0);
		// The first exp target comes from Common.CalculateNextExp with level 2 and the weapon's
		// grade, which is the level the weapon is working toward.
		chrWp.SetNextExp(Common.CalculateNextExp(2,(int)wInfo.GetGrade()));
		chrWp.SetEc((int)wInfo.GetEc());
		chrWp.SetGrade((int)wInfo.GetGrade());
		chrWp.SetWeaponAtk((int)wInfo.GetAtk());
		chrWp.SetWeaponAtlasName(wInfo.GetAvatarAtlas());
		// Pads the weapon id to four digits, so weapon id 12 gives "weapon_0012".
		chrWp.SetWeaponAvatarName("weapon_"+String.Format("{0:D4}",wInfo.GetWeaponId()));
		this.charaWeaponList.Add(chrWp);	
		return true;    
	}

	/// <summary>
	/// Removes only the first entry with the matching unique id. Returns false when nothing
	/// matched.
	/// </summary>
	public bool DeleteWeapon(int uId){
		for(int i=0 ; i < this.charaWeaponList.Count ; i++){
			if(uId == this.charaWeaponList[i].GetUniqueId()){
	    		this.charaWeaponList.RemoveAt(i);
	    		return true;
			}
		}
		return false;
	}	
	
	/// <summary>
	/// Swaps the master weapon behind an existing unique id while keeping that id. Unlike
	/// InsertWeapon, it sets level 10 with zero exp and zero next exp. It does nothing if the
	/// unique id is not found.
	/// </summary>
	public void ChangeWeapon(int uId,DataWeapon wInfo){
		for(int i=0 ; i < this.charaWeaponList.Count ; i++){
			if(uId == this.charaWeaponList[i].GetUniqueId()){
				DataCharacterWeapon chrWp = this.charaWeaponList[i];
				Debug.Log("chg uni:"+uId);
				Debug.Log("chg we:"+wInfo.GetWeaponId());
				chrWp.SetWeaponId((int)wInfo.GetWeaponId());
				chrWp.SetWeaponRegistDate(System.DateTime.Now);
				chrWp.SetEquipLv(10);
				chrWp.SetWeaponName(wInfo.GetName());
				chrWp.SetExp(0);
				chrWp.SetNextExp(0);
				chrWp.SetEc((int)wInfo.GetEc());
				chrWp.SetGrade((int)wInfo.GetGrade());
				chrWp.SetWeaponAtk((int)wInfo.GetAtk());
				chrWp.SetWeaponAtlasName(wInfo.GetAvatarAtlas());
				chrWp.SetWeaponAvatarName("weapon_"+String.Format("{0:D4}",wInfo.GetWeaponId()));
				this.charaWeaponList[i] = chrWp;	
				break;
			}
		}
	}
	
	/// <summary>
	/// Linear scan that returns the first armor with the given unique id, or null when none
	/// matches.
	/// </summary>
	public DataCharacterArmor SearchCharaArmorByUniqueId(int uId){
		foreach(DataCharacterArmor chrAr in this.charaArmorList){
			if(chrAr.GetUniqueId() == uId){
				return chrAr;
			}
		}
		return null;
	}	


	/// <summary>
	/// Uses the same max+1 rule as GetWeaponEmptyUniqueId, but over the armor list, so armor and
	/// weapon ids are counted separately.
	/// </summary>
	public int GetArmorEmptyUniqueId(){
		int max = 0;
		foreach(DataCharacterArmor chrAr in this.charaArmorList){
			if(max < chrAr.GetUniqueId()){
				max = chrAr.GetUniqueId();
			}
		}
		return max+1;
	}
	
	/// <summary>
	/// Appends a new level-1 armor with zero exp built from the master record, and always returns
	/// true.
	/// </summary>
	public bool InsertArmor(DataArmor aInfo){
		
		DataCharacterArmor chrAr = new DataCharacterArmor();
		chrAr.SetUniqueId(this.GetArmorEmptyUniqueId());
		chrAr.SetArmorId((int)aInfo.GetArmorId());
		chrAr.SetArmorRegistDate(System.DateTime.Now);
		// The level must be set before SetArmorDef, because SetArmorDef scales the defense by the
		// level already stored. At level 1 the master defense is kept as is.
		chrAr.SetEquipLv(1);
		chrAr.SetArmorName(aInfo.GetName());
		chrAr.SetExp(0);
		chrAr.SetNextExp(Common.CalculateNextExp(2,(int)aInfo.GetGrade()));
		chrAr.SetEc((int)aInfo.GetEc());
		chrAr.SetGrade((int)aInfo.GetGrade());
		chrAr.SetArmorDef((int)aInfo.GetDef());
		this.charaArmorList.Add(chrAr);	
		return true;    
	}

	/// <summary>
	/// Removes the first armor with the matching unique id. Returns false if none is found.
	/// </summary>
	public bool DeleteArmor(int uId){
		for(int i=0 ; i < this.charaArmorList.Count ; i++){
			if(uId == this.charaArmorList[i].GetUniqueId()){
	    		this.charaArmorList.RemoveAt(i);
	    		return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Replaces the master armor behind an existing unique id, resetting it to level 10 with zero
	/// exp and zero next exp. It does nothing when the id is not found.
	/// </summary>
	public void ChangeArmor(int uId,DataArmor aInfo){
		for(int i=0 ; i < this.charaArmorList.Count ; i++){
			if(uId == this.charaArmorList[i].GetUniqueId()){
				DataCharacterArmor chrAr = this.charaArmorList[i];
				Debug.Log("chg uni:"+uId);
				Debug.Log("chg amr:"+aInfo.GetArmorId());
				chrAr.SetArmorId((int)aInfo.GetArmorId());
				chrAr.SetArmorRegistDate(System.DateTime.Now);
				chrAr.SetArmorName(aInfo.GetName());
				// Level 10 is stored before SetArmorDef runs, so the defense written below is the
				// master defense scaled by 1 + 10 × 0.04.
				chrAr.SetEquipLv(10);
				chrAr.SetExp(0);
				chrAr.SetNextExp(0);
				chrAr.SetEc((int)aInfo.GetEc());
				chrAr.SetGrade((int)aInfo.GetGrade());
				chrAr.SetArmorDef((int)aInfo.GetDef());
				// DataCharacterArmor is a class, so the list already holds this same object. This
				// assignment stores the same reference back.
				this.charaArmorList[i] = chrAr;	
				break;
			}
		}
	}
	
    /***********************FASHION*************************/
    public int SearchCharaFashionByFashionId(int fId) {
        // Returns the list index of the first entry with this fashion id, or -1. InsertFashion
        // uses the -1 to choose between adding and refreshing.
        for (int i = 0; i < this.charaFashionList.Count; i++) {
            if (this.charaFashionList[i].GetFashionId() == fId) {
                return i;
            }
        }
        return -1;
    }
    
    /// <summary>
    /// Adds a fashion the first time its id is seen. For an id already owned, it only updates the
    /// register date to now.
    /// </summary>
    public void InsertFashion(DataFashion fInfo) {
        if (SearchCharaFashionByFashionId((int)fInfo.GetFashionId()) == -1) {
            DataCharacterFashion dchrF = new DataCharacterFashion();
            dchrF.SetFashionId((int)fInfo.GetFashionId());
            dchrF.SetFashionRegistDate(System.DateTime.Now);
            this.charaFashionList.Add(dchrF);
        } else {
			// This branch runs only after the search found the id, so the loop reaches the match
			// and breaks before running past the end.
			for(int i=0 ; i <= charaFashionList.Count ; i++){
				if((int)fInfo.GetFashionId() == this.charaFashionList[i].GetFashionId()){
					DataCharacterFashion dchrF = this.charaFashionList[i];
					dchrF.SetFashionRegistDate(System.DateTime.Now);
					this.charaFashionList[i] = dchrF;
					break;
				}	
			}
        }
    }

	/***********************SEAL*************************/
    public int SearchCharaSealBySealId(int sId) {
        // Returns the index of the first seal with this id, or -1 when it is not owned.
        for (int i = 0; i < this.charaSealList.Count; i++) {
			if(this.charaSealList[i].GetSealId() == sId){
                return i;
            }
        }
        return -1;
    }
    
    /// <summary>
    /// The master DataSeal's seal number becomes the stored seal id. A new seal is added; an
    /// existing one only gets its register date refreshed. The ec field is not set here.
    /// </summary>
    public void InsertSeal(DataSeal slInfo) {
        if (SearchCharaSealBySealId((int)slInfo.GetSealNo()) == -1) {
            DataCharacterSeal dchrF = new DataCharacterSeal();
			dchrF.SetSealId((int)slInfo.GetSealNo());
            dchrF.SetSealRegistDate(System.DateTime.Now);
            this.charaSealList.Add(dchrF);
        } else {
			// Reached only when the seal id was found above, so the match breaks out of the loop.
			for(int i=0 ; i <= charaSealList.Count ; i++){
			    if((int)slInfo.GetSealNo() == this.charaSealList[i].GetSealId()){
					DataCharacterSeal dchrF = this.charaSealList[i];
					dchrF.SetSealRegistDate(System.DateTime.Now);
					this.charaSealList[i] = dchrF;
					break;
				}	
			}
        }
    }
	
	/***********************ITEM*************************/
    public void DecreaseCharacterItem(int itemId) {
        // Uses one unit of the item and removes the entry when its count drops to zero or below.
        // An item that is not owned is ignored.
        int idx = SearchCharaItemByItemId(itemId);
        if (idx == -1) {
            return;
        }
        this.charaItemList[idx].DecrementItemCount(1);
        if (0 >= this.charaItemList[idx].GetItemCount()) {
            this.charaItemList.RemoveAt(idx);  
        }       
    }		
	
	/// <summary>
	/// Returns the list index of the first entry with this item id, or -1. InsertItem and
	/// DecreaseCharacterItem use that index.
	/// </summary>
	public int SearchCharaItemByItemId(int itemId) {
        for (int i = 0; i < this.charaItemList.Count; i++) {
            if (this.charaItemList[i].GetItemId() == itemId) {
                return i;
            }
        }
        return -1;
    }
    
    /// <summary>
    /// Adds c units of an item, creating the entry if the item id is new. A new entry takes c as
    /// given.
    /// </summary>
    public void InsertItem(DataItem itInfo ,int c) {
        if (SearchCharaItemByItemId((int)itInfo.GetItemNo()) == -1) {
            DataCharacterItem dchrI = new DataCharacterItem();
            dchrI.SetItemId((int)itInfo.GetItemNo());
            dchrI.SetItemCount(c);
            dchrI.SetItemRegistDate(System.DateTime.Now);
            this.charaItemList.Add(dchrI);
        } else {
			for(int i=0 ; i <= charaItemList.Count ; i++){
				if((int)itInfo.GetItemNo() == this.charaItemList[i].GetItemId()){
					DataCharacterItem dchrI = this.charaItemList[i];
					Debug.Log("has count:"+dchrI.GetItemCount());
					// An owned stack at 999 or more is left unchanged, date included. The check
					// looks at the count before adding, so 998 + 5 is stored as 1003.
					if(999 <= dchrI.GetItemCount()){
						return;
					}
					int pltc = dchrI.GetItemCount()+c;
					dchrI.SetItemCount(pltc);
					dchrI.SetItemRegistDate(System.DateTime.Now);
					this.charaItemList[i] = dchrI;
					break;
				}	
			}
        }
    }	
    	
	/*TEST*/
    public void TestCreateItem(int itemId ,int iCount) {
        // Appends an item entry directly, without checking whether the id is already in the list.
        DataCharacterItem dchrI = new DataCharacterItem();
        dchrI.SetItemId(itemId);
        dchrI.SetItemCount(iCount);
        dchrI.SetItemRegistDate(System.DateTime.Now);
        this.charaItemList.Add(dchrI);
    }
	
	/// <summary>
	/// Appends a seal with no duplicate check, unlike InsertSeal.
	/// </summary>
	public void TestCreateSeal(int sealId) {
        DataCharacterSeal dchrF = new DataCharacterSeal();
        dchrF.SetSealId(sealId);
        dchrF.SetSealRegistDate(System.DateTime.Now);
        this.charaSealList.Add(dchrF);
	}
	
	/// <summary>
	/// Appends a fashion with no duplicate check, unlike InsertFashion.
	/// </summary>
	public void TestCreateFashion(int fashionId) {
        DataCharacterFashion dchrF = new DataCharacterFashion();
        dchrF.SetFashionId(fashionId);
        dchrF.SetFashionRegistDate(System.DateTime.Now);
        this.charaFashionList.Add(dchrF);
	}
	
	/// <summary>
	/// Builds an owned weapon at the given level and exp, taking name, ec, grade, attack and atlas
	/// from LoadXmlData. It requires Awake to have found loadXmlObj.
	/// </summary>
	public void TestCreateWeapon(int wId,int lv,int exp) {
		DataCharacterWeapon chrWp = new DataCharacterWeapon();
        DataWeapon wInfo = this.loadXmlObj.GetWeaponsInfo((uint)wId);
		int uId = this.GetWeaponEmptyUniqueId();
		chrWp.SetUniqueId(uId);
		chrWp.SetWeaponId(wId);
		chrWp.SetWeaponRegistDate(System.DateTime.Now);
		chrWp.SetWeaponName(wInfo.GetName());
		chrWp.SetEquipLv(lv);
		chrWp.SetExp(exp);
		// The exp target comes from Common.getRandomValue(3,5) instead of CalculateNextExp, so
		// test weapons can level with little exp.
		chrWp.SetNextExp(Common.getRandomValue(3,5));
		chrWp.SetEc((int)wInfo.GetEc());
		chrWp.SetGrade((int)wInfo.GetGrade());
		chrWp.SetWeaponAtk((int)wInfo.GetAtk());
		chrWp.SetWeaponAtlasName(wInfo.GetAvatarAtlas());
		chrWp.SetWeaponAvatarName("weapon_"+String.Format("{0:D4}",wId));
		this.charaWeaponList.Add(chrWp);
	}
	
	/// <summary>
	/// Armor counterpart of TestCreateWeapon. Defense is read from LoadXmlData by armor id.
	/// </summary>
	public void TestCreateArmor(int aId,int lv,int exp) {
		DataCharacterArmor chrAr = new DataCharacterArmor();
        DataArmor aInfo = this.loadXmlObj.GetArmorsInfo((uint)aId);
		int uId = this.GetArmorEmptyUniqueId();
		chrAr.SetUniqueId(uId);
		chrAr.SetArmorId(aId);
		chrAr.SetArmorRegistDate(System.DateTime.Now);
		chrAr.SetArmorName(aInfo.GetName());
		// Level is stored before SetArmorDef below, so the test levels 9 and 10 scale the defense;
		// a level-1 copy keeps the master value.
		chrAr.SetEquipLv(lv);
		chrAr.SetExp(exp);
		chrAr.SetNextExp(Common.getRandomValue(3,5));
		chrAr.SetEc((int)aInfo.GetEc());
		chrAr.SetGrade((int)aInfo.GetGrade());
		chrAr.SetArmorDef((int)aInfo.GetDef());
		this.charaArmorList.Add(chrAr);	
	}
	
	/// <summary>
	/// Fills every list with fixed sample entries. The Test* helpers skip duplicate checks, so
	/// calling this twice doubles the item, seal and fashion entries. Weapons and armor keep
	/// getting fresh unique ids.
	/// </summary>
	public void TestAll() {
        //アイテム
        TestCreateItem(2, 3);
        TestCreateItem(3, 11);
        TestCreateItem(4, 4);
        TestCreateItem(5, 150);
        TestCreateItem(6, 20);
        TestCreateItem(7, 10);
        TestCreateItem(8, 35);
        TestCreateItem(9, 68);
        TestCreateItem(10, 2);
        TestCreateItem(11, 2);
        TestCreateItem(12, 2);
        TestCreateItem(13, 2);
        TestCreateItem(14, 2);
        TestCreateItem(15, 2);
        TestCreateItem(16, 2);
        TestCreateItem(17, 2);
        TestCreateItem(18, 2);
        TestCreateItem(19, 2);
        TestCreateItem(20, 2);
        TestCreateItem(21, 2);
        TestCreateItem(22, 2);
        TestCreateItem(23, 2);
        TestCreateItem(24, 2);
        TestCreateItem(25, 2);
        TestCreateItem(26, 2);
        TestCreateItem(27, 2);
        TestCreateItem(28, 2);
        TestCreateItem(29, 2);
        TestCreateItem(30, 2);
        TestCreateItem(31, 2);
        TestCreateItem(32, 4);
        TestCreateItem(36, 5);
        TestCreateItem(37, 5);
        TestCreateItem(38, 5);
        TestCreateItem(39, 10);
        TestCreateItem(40, 5);
        TestCreateItem(41, 8);
        TestCreateItem(42, 4);
        TestCreateItem(43, 4);
        TestCreateItem(44, 4);

        // Each weapon id gets a level-1 copy and a level-9 copy, which end up with consecutive
        // unique ids.
        TestCreateWeapon(2,1,0);TestCreateWeapon(2,9,0);
        TestCreateWeapon(3,1,0);TestCreateWeapon(3,9,0);
        TestCreateWeapon(4,1,0);TestCreateWeapon(4,9,0);
        TestCreateWeapon(5,1,0);TestCreateWeapon(5,9,0);
        TestCreateWeapon(6,1,0);TestCreateWeapon(6,9,0);
        TestCreateWeapon(7,1,0);TestCreateWeapon(7,9,0);
        TestCreateWeapon(8,1,0);TestCreateWeapon(8,9,0);
        TestCreateWeapon(9,1,0);TestCreateWeapon(9,9,0);
        TestCreateWeapon(10,1,0);TestCreateWeapon(10,9,0);
        TestCreateWeapon(11,1,0);TestCreateWeapon(11,9,0);
        TestCreateWeapon(12,1,0);TestCreateWeapon(12,9,0);
        TestCreateWeapon(13,1,0);TestCreateWeapon(13,9,0);
        TestCreateWeapon(14,1,0);TestCreateWeapon(14,9,0);
        TestCreateWeapon(15,1,0);TestCreateWeapon(15,9,0);
        TestCreateWeapon(16,1,0);TestCreateWeapon(16,9,0);
        TestCreateWeapon(17,1,0);TestCreateWeapon(17,9,0);
        TestCreateWeapon(18,1,0);TestCreateWeapon(18,9,0);
        TestCreateWeapon(19,1,0);TestCreateWeapon(19,9,0);
        TestCreateWeapon(20,1,0);TestCreateWeapon(20,9,0);
        TestCreateWeapon(21,1,0);TestCreateWeapon(21,9,0);
        TestCreateWeapon(22,1,0);TestCreateWeapon(22,9,0);
        TestCreateWeapon(23,1,0);TestCreateWeapon(23,9,0);
        TestCreateWeapon(24,1,0);TestCreateWeapon(24,9,0);
        TestCreateWeapon(25,1,0);TestCreateWeapon(25,9,0);
        TestCreateWeapon(26,1,0);TestCreateWeapon(26,9,0);
        TestCreateWeapon(27,1,0);TestCreateWeapon(27,9,0);
        TestCreateWeapon(28,1,0);TestCreateWeapon(28,9,0);
        TestCreateWeapon(29,1,0);TestCreateWeapon(29,9,0);
        TestCreateWeapon(30,1,0);TestCreateWeapon(30,9,0);
        TestCreateWeapon(31,1,0);TestCreateWeapon(31,9,0);
        TestCreateWeapon(32,1,0);TestCreateWeapon(32,9,0);
        TestCreateWeapon(33,1,0);TestCreateWeapon(33,9,0);
        TestCreateWeapon(34,1,0);TestCreateWeapon(34,9,0);
        TestCreateWeapon(35,1,0);TestCreateWeapon(35,9,0);
        TestCreateWeapon(36,1,0);TestCreateWeapon(36,9,0);
        TestCreateWeapon(37,1,0);TestCreateWeapon(37,9,0);
        TestCreateWeapon(38,1,0);TestCreateWeapon(38,9,0);
        TestCreateWeapon(39,1,0);TestCreateWeapon(39,9,0);
        TestCreateWeapon(40,1,0);TestCreateWeapon(40,9,0);
        TestCreateWeapon(41,1,0);TestCreateWeapon(41,9,0);
        TestCreateWeapon(42,1,0);TestCreateWeapon(42,9,0);
        TestCreateWeapon(43,1,0);TestCreateWeapon(43,9,0);
        TestCreateWeapon(44,1,0);TestCreateWeapon(44,9,0);
        TestCreateWeapon(45,1,0);TestCreateWeapon(45,9,0);

		// These weapon ids are added once each, at level 10.
		TestCreateWeapon(1001,10,0);
        TestCreateWeapon(1002,10,0);
        TestCreateWeapon(1003,10,0);
        TestCreateWeapon(1004,10,0);
        TestCreateWeapon(1005,10,0);
        TestCreateWeapon(1006,10,0);
        TestCreateWeapon(1007,10,0);
        TestCreateWeapon(1008,10,0);
        TestCreateWeapon(1009,10,0);
        TestCreateWeapon(1010,10,0);
        TestCreateWeapon(1011,10,0);
        TestCreateWeapon(1012,10,0);
        TestCreateWeapon(1013,10,0);
        TestCreateWeapon(1014,10,0);
        TestCreateWeapon(1015,10,0);
        TestCreateWeapon(1016,10,0);
        TestCreateWeapon(1017,10,0);
        TestCreateWeapon(1018,10,0);
        TestCreateWeapon(1019,10,0);
        TestCreateWeapon(1020,10,0);
        TestCreateWeapon(1021,10,0);
        TestCreateWeapon(1022,10,0);
        TestCreateWeapon(1023,10,0);
        TestCreateWeapon(1024,10,0);
        TestCreateWeapon(1025,10,0);
        TestCreateWeapon(1026,10,0);
        TestCreateWeapon(1027,10,0);
        TestCreateWeapon(1028,10,0);
        TestCreateWeapon(1029,10,0);
        TestCreateWeapon(1030,10,0);
        TestCreateWeapon(1031,10,0);
        TestCreateWeapon(1032,10,0);
        TestCreateWeapon(1033,10,0);
        TestCreateWeapon(1034,10,0);
        TestCreateWeapon(1035,10,0);
        TestCreateWeapon(1036,10,0);
        TestCreateWeapon(1037,10,0);
        TestCreateWeapon(1038,10,0);
        TestCreateWeapon(1039,10,0);
        TestCreateWeapon(1040,10,0);
        TestCreateWeapon(1041,10,0);
        TestCreateWeapon(1042,10,0);
        TestCreateWeapon(1043,10,0);
        TestCreateWeapon(1044,10,0);
        TestCreateWeapon(1045,10,0);
        
        // Seals are appended in the order written here, so the list order is not sorted by id.
        TestCreateSeal(2);
        TestCreateSeal(3);
        TestCreateSeal(4);
        TestCreateSeal(11);
        TestCreateSeal(12);
        TestCreateSeal(13);
        TestCreateSeal(5);
        TestCreateSeal(6);
        TestCreateSeal(7);
        TestCreateSeal(8);
        TestCreateSeal(9);
        TestCreateSeal(10);
		
        // Fashion ids are added in groups by thousand, and some numbers inside a group are
        // skipped.
        TestCreateFashion(1);
        TestCreateFashion(2);
        TestCreateFashion(3);
        TestCreateFashion(4);
        TestCreateFashion(5);
        TestCreateFashion(6);
        TestCreateFashion(7);
        TestCreateFashion(8);
		
        TestCreateFashion(1001);
        TestCreateFashion(1002);
        TestCreateFashion(1003);
        TestCreateFashion(1004);
        TestCreateFashion(1005);
        TestCreateFashion(1006);
        TestCreateFashion(1007);
        TestCreateFashion(1008);
        TestCreateFashion(1009);
        TestCreateFashion(1011);
        TestCreateFashion(1012);
        TestCreateFashion(1013);
        TestCreateFashion(1014);
        TestCreateFashion(1015);
        TestCreateFashion(1016);
        TestCreateFashion(1017);
        TestCreateFashion(1018);
        TestCreateFashion(1019);
        TestCreateFashion(1020);
        TestCreateFashion(1021);
		
        TestCreateFashion(2001);
        TestCreateFashion(2002);
        TestCreateFashion(2003);
        TestCreateFashion(2004);
        TestCreateFashion(2005);
        TestCreateFashion(2006);
        TestCreateFashion(2007);
        TestCreateFashion(2008);
        TestCreateFashion(2009);
        TestCreateFashion(2010);
        TestCreateFashion(2011);
        TestCreateFashion(2012);
        TestCreateFashion(2013);
        TestCreateFashion(2014);
        TestCreateFashion(2015);
        TestCreateFashion(2016);
        TestCreateFashion(2017);
        TestCreateFashion(2018);
        TestCreateFashion(2019);
        TestCreateFashion(2020);
        TestCreateFashion(2021);
        TestCreateFashion(2022);
        TestCreateFashion(2023);
        TestCreateFashion(2024);
        TestCreateFashion(2025);
        TestCreateFashion(2026);
		TestCreateFashion(2027);
		
        TestCreateFashion(3001);
        TestCreateFashion(3002);
		TestCreateFashion(3003);
		TestCreateFashion(3004);
		TestCreateFashion(3005);
		TestCreateFashion(3006);
		TestCreateFashion(3007);
		TestCreateFashion(3008);
        TestCreateFashion(3009);
        TestCreateFashion(3010);
        TestCreateFashion(3011);
        TestCreateFashion(3012);
        TestCreateFashion(3013);
        TestCreateFashion(3014);
        TestCreateFashion(3015);
        TestCreateFashion(3016);
        TestCreateFashion(3017);
        TestCreateFashion(3018);
        TestCreateFashion(3019);
        TestCreateFashion(3020);
        TestCreateFashion(3022);
        TestCreateFashion(3028);
        TestCreateFashion(3030);
        TestCreateFashion(3031);
        TestCreateFashion(3032);

        TestCreateFashion(4001);
        TestCreateFashion(4002);
        TestCreateFashion(4003);
        TestCreateFashion(4004);
        TestCreateFashion(4005);
        TestCreateFashion(4006);
        TestCreateFashion(4007);
        TestCreateFashion(4008);
        TestCreateFashion(4009);
		
		// Armor ids are added in level-1 and level-9 pairs, like the weapons, followed by the
		// 1000-range ids at level 10.
		TestCreateArmor(2,1,0);TestCreateArmor(2,9,0);
		TestCreateArmor(3,1,0);TestCreateArmor(3,9,0);
		TestCreateArmor(4,1,0);TestCreateArmor(4,9,0);
		TestCreateArmor(5,1,0);TestCreateArmor(5,9,0);
		TestCreateArmor(6,1,0);TestCreateArmor(6,9,0);
		TestCreateArmor(7,1,0);TestCreateArmor(7,9,0);
		TestCreateArmor(8,1,0);TestCreateArmor(8,9,0);
		TestCreateArmor(9,1,0);TestCreateArmor(9,9,0);
		TestCreateArmor(10,1,0);TestCreateArmor(10,9,0);
		TestCreateArmor(11,1,0);TestCreateArmor(11,9,0);
		TestCreateArmor(12,1,0);TestCreateArmor(12,9,0);
		TestCreateArmor(13,1,0);TestCreateArmor(13,9,0);
		TestCreateArmor(14,1,0);TestCreateArmor(14,9,0);
		TestCreateArmor(15,1,0);TestCreateArmor(15,9,0);
		TestCreateArmor(16,1,0);TestCreateArmor(16,9,0);
		TestCreateArmor(17,1,0);TestCreateArmor(17,9,0);
		TestCreateArmor(18,1,0);TestCreateArmor(18,9,0);
		TestCreateArmor(19,1,0);TestCreateArmor(19,9,0);
		TestCreateArmor(20,1,0);TestCreateArmor(20,9,0);
		TestCreateArmor(21,1,0);TestCreateArmor(21,9,0);
		TestCreateArmor(22,1,0);TestCreateArmor(22,9,0);
		TestCreateArmor(23,1,0);TestCreateArmor(23,9,0);
		TestCreateArmor(24,1,0);TestCreateArmor(24,9,0);
		TestCreateArmor(25,1,0);TestCreateArmor(25,9,0);
		TestCreateArmor(26,1,0);TestCreateArmor(26,9,0);
		TestCreateArmor(27,1,0);TestCreateArmor(27,9,0);
		TestCreateArmor(28,1,0);TestCreateArmor(28,9,0);
		TestCreateArmor(29,1,0);TestCreateArmor(29,9,0);
		TestCreateArmor(30,1,0);TestCreateArmor(30,9,0);
		TestCreateArmor(31,1,0);TestCreateArmor(31,9,0);
		TestCreateArmor(32,1,0);TestCreateArmor(32,9,0);
		TestCreateArmor(33,1,0);TestCreateArmor(33,9,0);
		TestCreateArmor(34,1,0);TestCreateArmor(34,9,0);
		TestCreateArmor(35,1,0);TestCreateArmor(35,9,0);
		TestCreateArmor(36,1,0);TestCreateArmor(36,9,0);
		TestCreateArmor(37,1,0);TestCreateArmor(37,9,0);
		TestCreateArmor(38,1,0);TestCreateArmor(38,9,0);
		TestCreateArmor(39,1,0);TestCreateArmor(39,9,0);

		TestCreateArmor(1001,10,0);
		TestCreateArmor(1002,10,0);
		TestCreateArmor(1003,10,0);
		TestCreateArmor(1004,10,0);
		TestCreateArmor(1005,10,0);
		TestCreateArmor(1006,10,0);
		TestCreateArmor(1007,10,0);
		TestCreateArmor(1008,10,0);
		TestCreateArmor(1009,10,0);
		TestCreateArmor(1010,10,0);
		TestCreateArmor(1011,10,0);
		TestCreateArmor(1012,10,0);
		TestCreateArmor(1013,10,0);
		TestCreateArmor(1014,10,0);
		TestCreateArmor(1015,10,0);
		TestCreateArmor(1016,10,0);
		TestCreateArmor(1017,10,0);
		TestCreateArmor(1018,10,0);
		TestCreateArmor(1019,10,0);
		TestCreateArmor(1020,10,0);
		TestCreateArmor(1021,10,0);
		TestCreateArmor(1022,10,0);
		TestCreateArmor(1023,10,0);
		TestCreateArmor(1024,10,0);
		TestCreateArmor(1025,10,0);
		TestCreateArmor(1026,10,0);
		TestCreateArmor(1027,10,0);
		TestCreateArmor(1028,10,0);
		TestCreateArmor(1029,10,0);
		TestCreateArmor(1030,10,0);
		TestCreateArmor(1031,10,0);
		TestCreateArmor(1032,10,0);
		TestCreateArmor(1033,10,0);
		TestCreateArmor(1034,10,0);
		TestCreateArmor(1035,10,0);
		TestCreateArmor(1036,10,0);
		TestCreateArmor(1037,10,0);
		TestCreateArmor(1038,10,0);
		TestCreateArmor(1039,10,0);
		
	}
}
