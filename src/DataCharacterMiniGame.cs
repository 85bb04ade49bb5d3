/*
 * Stores best scores for mini-games as strings keyed by index, plus the id of the logic currently
 * in use. It is kept on one object that survives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataCharacterMiniGame : MonoBehaviour {
    public static bool created = false;
    private int nowLogicId = 0; //今使っているロジックID    
	public Dictionary<int,string> miniGameInfo = new Dictionary<int,string>();
	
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
        this.nowLogicId = 0;
	}

    public void SetLogicIdNow(int l) {
        this.nowLogicId = l;   
    }

    public int GetLogicIdNow() {
        return this.nowLogicId;   
    }
    
	/// <summary>
	/// Returns null when no score has been stored for this index.
	/// </summary>
	public string GetBestScore(int idx) {
        foreach(KeyValuePair<int, string> q in miniGameInfo) {
            if (idx == q.Key) {
                return q.Value;
            }
        }
        return null;
	}
	
	/// <summary>
	/// Overwrites any existing score for the index. Scores are strings, so nothing compares the new
	/// one with the old.
	/// </summary>
	public void SetBestScore(int idx,string scoreStr) {
        if (this.miniGameInfo.ContainsKey(idx)) {
            this.miniGameInfo[idx] = scoreStr;
        } else {
	        this.miniGameInfo.Add(idx,scoreStr);
        }
	}
	
   public int GetBestScoreCount() {
        return this.miniGameInfo.Count;
    }       
	
    public Dictionary<int ,string> GetBestScoreAll() {
        return this.miniGameInfo;
    }       

}
