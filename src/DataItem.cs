/// <summary>
/// Holds one item record that starts empty and is filled through setters. Each getter returns its
/// field as stored, except the icon name, which has a fallback. Numbers default to zero and strings
/// to null until they are set.
/// </summary>
public class DataItem{
	private uint itemNo;
	private string name; 
	private uint type = 0;	//0:アイテム 1:武器 2:スキル 3:防具
	private uint grade;
	private uint effect;
	private string spec;
	private string explanation;
	private string iconName;
	
	
	public DataItem(){}
	
	
	public uint GetItemNo(){
		return itemNo;
	}
	
	public void SetItemNo(uint i){
		itemNo = i;
	}
	
	public string GetName(){
		return name;
		
	}
	
	public void SetName(string n){
		name = n;
	}
	
	public string GetSpec(){
		return spec;
	}
	
	public void SetSpec(string sp){
		spec = sp;
	}
	
	public string GetExplanation(){
		return explanation;
	}
	
	public void SetExplanation(string e){
		explanation = e;
	}
	
	/// <summary>
	/// While iconName is null, which it is until SetIconName gets a value, this returns a fixed
	/// default icon name instead of null.
	/// </summary>
	public string GetIconName(){
		if(iconName!=null){
			return iconName;
		}
		return "item_icon_0000";
	}
	
	public void SetIconName(string ic){
		iconName = ic;
	}
	
	public uint GetItemType(){
		return type;
	}
	
	public void SetItemType(uint ty){
		type = ty;
	}
	
	public uint GetItemGrade(){
		return grade;
	}
	
	public void SetItemGrade(uint g){
		grade = g;
	}
	
	public uint GetEffect(){
		return effect;
	}
	
	public void SetEffect(uint ef){
		effect = ef;
	}

}
