/// <summary>
/// Holds one weapon record that starts empty and is filled through setters. Most getters return
/// fields as stored, while the icon getter substitutes a fixed default when no name was set.
/// </summary>
public class DataWeapon{
	private uint weaponNo;
	private string name;
	private uint atk;
	private uint ec;
	private uint grade;
	private int evolutionId;
	private string iconName;
	private string avatarAtlas;			//進化前のアバターATLAS
	private string avatarName;			//進化前のアバタースプライト名
	private string explanation;
	
	
	
	public DataWeapon(){}
	
	/// <summary>
	/// The weapon id accessors read and write the weaponNo field.
	/// </summary>
	public uint GetWeaponId(){
		return weaponNo;
	}
	
	public void SetWeaponId(uint w){
		weaponNo = w;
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
	
	
	public string GetAvatarAtlas(){
		return avatarAtlas;
	}
	
	public void SetAvatarAtlas(string atn){
		avatarAtlas = atn;
	}
	
	public string GetAvatarName(){
		return avatarName;
	}
	
	public void SetAvatarName(string avn){
		avatarName = avn;
	}
	
	public uint GetEc(){
		return ec;
	}
	
	public void SetEc(uint e){
		ec = e;
	}
	
	public uint GetGrade(){
		return grade;
	}
	
	public void SetGrade(uint g){
		grade = g;
	}
	
	public uint GetAtk(){
		return atk;
	}
	
	public void SetAtk(uint a){
		atk = a;
	}
	
	/// <summary>
	/// The evolution id is a signed int, unlike the unsigned values here, so negative values can be
	/// stored; it defaults to 0.
	/// </summary>
	public int GetEvolId(){
		return evolutionId;
	}
	
	public void SetEvolId(int ev){
		evolutionId = ev;
	}
	
	/// <summary>
	/// A null iconName yields a fixed default weapon icon name instead of null.
	/// </summary>
	public string GetIconName(){
		if(iconName!=null){
			return iconName;
		}
		return "weapon_icon_0000";
	}
	
	public void SetIconName(string ic){
		iconName = ic;
	}
}
