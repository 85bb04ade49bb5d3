/*
 * Represents a stack of one owned item: the master item id, how many are held, and when it was
 * registered.
 */
using UnityEngine;
using System;

public class DataCharacterItem {

    private int uniqueId; 				// エントリーナンバー（ユニークにつかう）
	private int itemId;	 		 		// アイテムマスタで参照できるアイテムID
    private int itemCount; 				// アイテムを所持している数
    private DateTime registDate; 		// 登録日
 	
	public DataCharacterItem(){
	
	}
	
	public int GetItemId(){
		return this.itemId;
	}
	
	public void SetItemId(int i){
		this.itemId = i;
	}	
		
	public int GetItemCount(){
		return this.itemCount;
	}
	
	public void SetItemCount(int i){
		this.itemCount = i;
	}
	
	/// <summary>
	/// Subtracts without a lower bound; DecreaseCharacterItem removes the entry once the count
	/// reaches zero or below.
	/// </summary>
	public void DecrementItemCount(int i){
		this.itemCount = this.itemCount - i;
	}
	
    public DateTime GetItemRegistDate()
    {
        return this.registDate;  
        
    }
    public void SetItemRegistDate(DateTime dTime)
    {
        this.registDate = dTime;
    }
	
}
