/*
 * Holds game-wide flags (pre-registration, gacha, news, mini-game) and a table of per-index tip
 * flags on one object that survives scene loads. Start sets the defaults and seeds the tip table.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataCharacterCommon : MonoBehaviour {
	private bool preRegFlg;				//プレ登録フラグ					
	private bool gachaFlg;				//ガチャリリースフラグ					
	private bool newsFlg;				//NEWSフラグ
	private bool miniGameFlg;			//ミニゲーム解放フラグ
    public static bool created = false;
    private Dictionary<int, bool> tipsInfo = new Dictionary<int, bool>();
	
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
		// newsFlg is not set here and stays at its default of false.
		this.preRegFlg = false;
		this.gachaFlg = true;
		this.miniGameFlg = true;
		InitTipsInfo();
	}
	
	//プレ登録情報
	public bool GetPreRegFlg(){
		return this.preRegFlg;
	}
	
	public void SetPreRegFlg(bool flg){
		this.preRegFlg = flg;
	}
	
	//ガチャ情報
	public bool GetGachaFlg(){
		return this.gachaFlg;
	}
	
	public void SetGachaFlg(bool flg){
		this.gachaFlg = flg;
	}
	
	//新聞情報
	public bool GetNewsFlg(){
		return this.newsFlg;
	}
	
	public void SetNewsFlg(bool flg){
		this.newsFlg = flg;
	}		
	
	//ミニゲーム情報
	public bool GetMiniGameFlg(){
		return this.miniGameFlg;
	}
	
	public void SetMiniGameFlg(bool flg){
		this.miniGameFlg = flg;
	}	
	
    /// <summary>
    /// Returns false for an index that is not in the table.
    /// </summary>
    public bool GetTipsStatus(int idx) {
        foreach(KeyValuePair<int, bool> q in tipsInfo) {
            if (idx == q.Key) {
                return q.Value;
            }
        }
        return false;
    }       
    
    public int GetTipsStatusCount() {
        return this.tipsInfo.Count;
    }       
	
    /// <summary>
    /// Returns the live dictionary, so changes made by the caller show up here.
    /// </summary>
    public Dictionary<int ,bool> GetTipsStatusAll() {
        return this.tipsInfo;
    }   
    
    public void SetTipsStatus(int idx,bool flg) {
        this.tipsInfo[idx] = flg;
    }
    
    /// <summary>
    /// Seeds keys 0 through 16 with false, skipping keys that already exist, so values set before
    /// Start survive.
    /// </summary>
    private void InitTipsInfo() {
        for(int i = 0; i <= 16; i++){
            if (this.tipsInfo.ContainsKey(i)) {
                continue;
            }
            this.tipsInfo.Add(i,false);       
        }
    }
    
}
