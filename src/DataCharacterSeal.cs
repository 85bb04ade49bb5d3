/*
 * Records one owned seal: its master seal id (the DataSeal seal number passed in by InsertSeal),
 * an ec value and its register date.
 */
using System;
using UnityEngine;

public class DataCharacterSeal {

    private int			sealId;	 		// 印章マスタで参照できる印章ID
	private int			ec;
    private DateTime 	registDate; 		// 登録日
 	
	public DataCharacterSeal(){
		
	}
	
	public int GetSealId(){
		return this.sealId;
	}
	
	public void SetSealId(int i){
		this.sealId = i;
	}

	public int GetEc(){
		return this.ec;
	}
	
	public void SetEc(int e){
		this.ec = e;
	}

    public DateTime GetSealRegistDate()
    {
        return this.registDate;  
        
    }
    public void SetSealRegistDate(DateTime dTime)
    {
        this.registDate = dTime;
    }
	
}
