/// <summary>
/// Holds one gacha entry whose four values are set once in the constructor and then only read
/// through getters.
/// </summary>
public class DataGacha{
	private int seriesId;
	private int rate;	
	private int itemKind;
	private int itemId;
	
	public DataGacha(int sId, int r, int k, int iId){
		seriesId = sId;
		rate = r;
		itemKind = k;
		itemId = iId;
	}
	
	public int GetSeriesId(){
		return seriesId;	
	}
	
	public int GetRate(){
		return rate;	
	}
	
	public int GetItemKind(){
		return itemKind;	
	}
	
	public int GetItemId(){
		return itemId;	
	}
}
