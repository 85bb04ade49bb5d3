/// <summary>
/// Holds one seal record that starts empty and is filled through setters; the getters return fields
/// as stored, apart from the icon name fallback.
/// </summary>
public class DataSeal{
	private uint sealNo;
	private string name;
	private uint grade;
	private uint ec;
	private uint effect;
	private string iconName;
	private string explanation;
	
	public DataSeal(){}
	
	public uint GetSealNo(){
		return sealNo;
		
	}
	
	public void SetSealNo(uint sl){
		sealNo = sl;
	}
	
	public uint GetGrade(){
		return grade;
	}
	public void SetGrade(uint g){
		grade = g;	
	}
	
	public uint GetEffect(){
		return effect;
	}
	
	public void SetEffect(uint ef){
		effect = ef;
	}
	
	public uint GetEc(){
		return ec;
	}
	
	public void SetEc(uint e){
		ec = e;	
	}
	
	public string GetName(){
		return name;
	}
	
	public void SetName(string n){
		name = n;
	}
	
	public string GetExplanation(){
		return explanation;
	}
	
	public void SetExplanation(string e){
		explanation = e;
	}
	
	/// <summary>
	/// While iconName is null, this returns a fixed default icon name, so callers never get null
	/// from this getter.
	/// </summary>
	public string GetIconName(){
		if(iconName!=null){
			return iconName;
		}
		return "seal_icon_0000";
	}
	
	public void SetIconName(string ic){
		iconName = ic;
	}
}
