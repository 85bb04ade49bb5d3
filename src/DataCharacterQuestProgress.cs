/*
 * Stores a cleared or not-cleared flag per quest on one object that survives scene loads. Quest
 * numbers are shifted down by one before they are used as keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataCharacterQuestProgress : MonoBehaviour {
    private Dictionary<int,bool> questClear = new Dictionary<int,bool>();
    public static bool created = false;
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
	
	/// <summary>
	/// Quest 1 is stored under key 0. The call adds a new key or overwrites an existing one.
	/// </summary>
	public void SetQuestProgress(int questNo,bool qProg){
		if (!this.questClear.ContainsKey(questNo-1)) { 
			this.questClear.Add(questNo-1,qProg);
		} else {
			this.questClear[questNo-1] = qProg;
		}
	}
	
	/// <summary>
	/// Returns false for any quest number that has never been set.
	/// </summary>
	public bool GetQuestProgress(int questNo){
		if (!this.questClear.ContainsKey(questNo-1)){
			return false;
		}
		bool retPrg = this.questClear[questNo-1];   
		return retPrg;
	}
    
    public int GetQuestProgressCount() {
        return this.questClear.Count;
    }    
	
	private void LoadCharacterQuestProg(){
		
	}
	
	
}
