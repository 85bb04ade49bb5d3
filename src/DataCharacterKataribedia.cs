/*
 * Keeps six separate id-to-flag tables, one each for weapons, armor, fashions, enemies, items and
 * NPCs, on one object that survives scene loads. Search methods return the stored flag or false.
 * Add methods record only the first flag given for an id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DataCharacterKataribedia : MonoBehaviour {
    public static bool created = false;
	/// <summary>
	/// Public tables, so code elsewhere can read or write them without going through the Add and
	/// Search methods.
	/// </summary>
	public Dictionary<int,bool> wepBediaList = new Dictionary<int,bool>();
	public Dictionary<int,bool> amrBediaList = new Dictionary<int,bool>();
	public Dictionary<int,bool> fasBediaList = new Dictionary<int,bool>();
	public Dictionary<int,bool> eneBediaList = new Dictionary<int,bool>();
	public Dictionary<int,bool> iteBediaList = new Dictionary<int,bool>();
	public Dictionary<int,bool> npcBediaList = new Dictionary<int,bool>();
	
    /// <summary>
    /// The first instance survives scene loads; any later copy destroys its own GameObject.
    /// </summary>
    private void Awake() {
        if(!created) {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        } else {
            Destroy(this.gameObject);
        }
    } 

	// Use this for initialization
	void Start () {
	
	}
	//武器が結果画面で出たかどうか
	public bool SearchWeaponRecord(int wId) {
        // Returns the stored flag for this id, or false when the id has never been recorded.
        // Converting the bool to a string and back gives the same value.
        foreach(KeyValuePair<int, bool> q in wepBediaList) {
            if (wId == q.Key) {
                bool wkb = q.Value;
                return Boolean.Parse(wkb.ToString());
            }
        }
        return false;
	}
	
	public void AddWeaponRecord(int wId,bool result){
        // A later call for an id that is already present is ignored, even if it passes a different
        // result.
        if (this.wepBediaList.ContainsKey(wId)) {
            return;
        }
        this.wepBediaList.Add(wId, result);
	}
	
	//防具が結果画面で出たかどうか
	public bool SearchArmorRecord(int aId) {
        foreach(KeyValuePair<int, bool> q in amrBediaList) {
            if (aId == q.Key) {
                bool wka = q.Value;
                return Boolean.Parse(wka.ToString());
            }
        }
        return false;
	}
	
	public void AddArmorRecord(int aId,bool result){
        if (this.amrBediaList.ContainsKey(aId)) {
            return;
        }
        this.amrBediaList.Add(aId, result);
	}
	
	//ファッションが結果画面で出たかどうか
	public bool SearchFashionRecord(int fId) {
        foreach(KeyValuePair<int, bool> q in fasBediaList) {
            if (fId == q.Key) {
                bool wkb = q.Value;
                return Boolean.Parse(wkb.ToString());
            }
        }
        return false;
	}
	
	public void AddFashionRecord(int fId,bool result){
        if (this.fasBediaList.ContainsKey(fId)) {
            return;
        }
        this.fasBediaList.Add(fId, result);
	}		
	
	//敵が結果画面で出たかどうか
	public bool SearchEnemyRecord(int eId) {
        foreach(KeyValuePair<int, bool> q in eneBediaList) {
            if (eId == q.Key) {
                bool wkb = q.Value;
                return Boolean.Parse(wkb.ToString());
            }
        }
        return false;
	}
	
	public void AddEnemyRecord(int eId,bool result){
        if (this.eneBediaList.ContainsKey(eId)) {
            return;
        }
        this.eneBediaList.Add(eId, result);
	}
	
	//アイテムが結果画面で出たかどうか
	public bool SearchItemRecord(int iId) {
        foreach(KeyValuePair<int, bool> q in iteBediaList) {
            if (iId == q.Key) {
                bool wkb = q.Value;
                return Boolean.Parse(wkb.ToString());
            }
        }
        return false;
	}
	
	public void AddItemRecord(int iId,bool result){
        if (this.iteBediaList.ContainsKey(iId)) {
            return;
        }
        this.iteBediaList.Add(iId, result);
	}
	
	//NPCが結果画面で出たかどうか
	public bool SearchNpcRecord(int nId) {
        foreach(KeyValuePair<int, bool> q in npcBediaList) {
            if (nId == q.Key) {
                bool wkb = q.Value;
                return Boolean.Parse(wkb.ToString());
            }
        }
        return false;
	}
	
	public void AddNpcRecord(int nId,bool result){
        if (this.npcBediaList.ContainsKey(nId)) {
            return;
        }
        this.npcBediaList.Add(nId, result);
	}
	
	/// <summary>
	/// Fills the tables with sample records. The repeated calls for weapon 6 and fashion 1 have no
	/// effect because those ids are already present.
	/// </summary>
	public void TestAll() {
		AddWeaponRecord(1,true);
		AddWeaponRecord(2,true);
		AddWeaponRecord(3,true);
		AddWeaponRecord(6,true);
		AddWeaponRecord(6,true);

		AddArmorRecord(1,true);
		AddArmorRecord(3,true);

		AddFashionRecord(1,true);
		AddFashionRecord(1,true);
		AddFashionRecord(2,true);
		AddFashionRecord(1001,true);
		AddFashionRecord(2001,true);
		AddFashionRecord(3001,true);
		AddFashionRecord(4001,true);
		
		// Records enemies 1–45 and 1001–1020, which is 65 entries.
		for(int i =1;i <= 45 ;i++){
			AddEnemyRecord(i,true);
		}

		for(int i =1001;i <= 1020 ;i++){
			AddEnemyRecord(i,true);
		}
		
		AddItemRecord(2,true);
		AddItemRecord(4,true);
		
		for(int i =1;i <= 7 ;i++){
			AddNpcRecord(i,true);
		}
	}
	
}
