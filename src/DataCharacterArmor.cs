/*
 * Holds one owned armor piece: its unique id, master armor id, name, level, grade, exp, ec and
 * defense. It also provides the level-up and stat-growth arithmetic used to preview upgrades.
 * Defense is stored already scaled by the level stored at the time of the call.
 */
using System;
using UnityEngine;

public class DataCharacterArmor {		

    private int		uniqueId;	 		// エントリーナンバー（ユニークにつかう）
	private int		armorId;	 		// 防具マスタで参照できるエントリーナンバー
	private string 	aName;				// 防具名称
	private int 		equipLv;		 	// 装備Lv
	private int		grade;
    private int		exp;				// 経験値
	private int		nextExp;			    // 次の経験値
	private int		ec;					// 鋳潰し経験値
	private int		def;				// 防御
	private DateTime 	registDate; 		// 登録日
 	
	public DataCharacterArmor(){
		
	}
	
	public int GetUniqueId(){
		return uniqueId;
	}
	
	public void SetUniqueId(int i){
		this.uniqueId = i;
	}	
	
	public int GetArmorId(){
		return armorId;
	}
	
	public void SetArmorId(int i){
		this.armorId = i;
	}
	
    public string GetArmorName()
    {
        return this.aName;  
        
    }
	
	public void SetArmorName(string str){
		this.aName = str;
	}

	public int GetGrade(){
		return this.grade;
	}
	
	public void SetGrade(int g){
		this.grade = g;
	}	
	
	public int GetEquipLv(){
		return this.equipLv;
	}
	
	public void SetEquipLv(int l){
		this.equipLv = l;
	}	
	
	public int GetExp(){
		return this.exp;
	}
	
	public void SetExp(int e){
		this.exp = e;
	}	

	public int GetNextExp(){
		return this.nextExp;
	}
	
	public void SetNextExp(int e){
		this.nextExp = e;
	}		
	
	public int GetEc(){
		return this.ec;
	}
	
	public void SetEc(int e){
		this.ec = e;
	}	
	
    public DateTime GetArmorRegistDate()
    {
        return this.registDate;  
        
    }
    public void SetArmorRegistDate(DateTime dTime)
    {
        this.registDate = dTime;
    }
    
	public int GetArmorDef(){
		return this.def;
	}
	
	public void SetArmorDef(int amrDef){
        // At level 1 or below the master defense is kept. Otherwise it becomes floor(def × (1 + lv
        // × 0.04)): def 33 at level 3 gives floor(36.96) = 36.
        if (1 >= this.equipLv) {
            this.def = amrDef;
        } else {
        	this.def = Mathf.FloorToInt(amrDef*(1+(this.equipLv*0.04f)));       
		}
	}	
	
	//消費Spを求める
	public int GetMatPoint(int rare) {
		// Cost is a base value per rarity 1–6 plus the current level; rarity 3 at level 4 gives 15
		// + 4 = 19. Any other rarity returns 0.
		int matPoint = 0;
		switch (rare){
			case 1:
				matPoint = 3 + this.equipLv;
				break;
			case 2:
				matPoint = 6 + this.equipLv;
				break;
			case 3:
				matPoint = 15 + this.equipLv;
				break;
			case 4:
				matPoint = 30 + this.equipLv;
				break;
			case 5:
				matPoint = 65 + this.equipLv;
				break;
			case 6:
				matPoint = 100 + this.equipLv;
				break;
			default:	
				break;
		}
		return matPoint;
	}
	
	//レベルアップしたか
	public int PreLevelUp(int e, int r, out int ne, out int oute) {
		int tmpLv = this.equipLv;
		int tmpNextExp = this.nextExp;
		int tmpExp = this.exp + e;
		// Adds e to the current exp and spends nextExp per level while possible, getting each new
		// target from CalculateNextExp. It stops at level 10 and keeps any leftover exp in oute.
		// Nothing on the object changes.
		while (tmpNextExp <= tmpExp && tmpLv < 10) {
			tmpLv = tmpLv + 1;
			tmpExp = tmpExp - tmpNextExp;
			tmpNextExp = Common.CalculateNextExp(tmpLv,r);
			Debug.Log("next exp:"+tmpNextExp);
		}
		ne = tmpNextExp;
		oute = tmpExp;
		if (10 <= tmpLv) {
			tmpLv = 10;
		} 		
		return tmpLv;
	}
	
	//レベル上昇に伴うステータスの上昇の計算
	public int PreNextSpec(int d, int l) {
		int retD = d;
		if (1 >= l) {
			return retD;
		}
    	// Same growth formula as SetArmorDef, but for a level passed in, so callers can preview
    	// the stat at a target level.
    	retD = Mathf.FloorToInt(d*(1+(l*0.04f)));
		return retD;
	}
	
	
}
