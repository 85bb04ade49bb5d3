/*
 * Records one owned fashion by its master id and the date it was registered.
 */
using System;
using UnityEngine;

public class DataCharacterFashion {		

    private int		fashionId;	 		// ファッションマスタで参照できるファッションID
    private DateTime 	registDate; 		// 登録日
 	
	public DataCharacterFashion(){
		
	}
	
	public int GetFashionId(){
		return this.fashionId;
	}
	
	public void SetFashionId(int i){
		this.fashionId = i;
	}
		
    public DateTime GetFashionRegistDate()
    {
        return this.registDate;  
        
    }
    public void SetFashionRegistDate(DateTime dTime)
    {
        this.registDate = dTime;
    }
	
}
