/// <summary>
/// Holds one armor definition (id, name, defence, cost, rarity, evolution target, icon name,
/// description) behind plain get/set pairs with no checks. The only logic is in GetIconName, which
/// returns a fixed default icon name while no icon name has been set.
/// </summary>
public class  DataArmor {
	
	//member valiable
	private uint armorNo;
	//  1 ヘルム

	private string	 				name;
	private uint 				def;
	private uint  			ec;
	private uint  			grade; //レア度
	private int  			evolutionId;   //進化後の武器ナンバー
	private string  			iconName;   //アイコン表示名
	private string				explanation;  //説明

	public DataArmor(){
	}

	public uint    GetArmorId(){
		return armorNo;
	}
	
	public void    SetArmorId( uint ar ){
		armorNo = ar;
	}
	
	public string  GetName(){
		return name;
	}

	public void    SetName( string n ){
		name = n;
	}

	public string  GetExplanation(){
		return explanation;
	}

	public void    SetExplanation( string e ){
		explanation = e;
	}

	public uint    GetEc(){
		return ec;
	}
	
	public void    SetEc( uint e ){
		ec = e;
	}

	public uint    GetGrade(){
		return grade;
	}
	
	public void    SetGrade( uint g ){
		grade = g;
	}

	public uint    GetDef(){
		return def;
	}
	
	public void    SetDef( uint d ){
		def = d;
	}
	
	public int     GetEvolId(){
		return evolutionId;
	}
	
	public void    SetEvolId( int ev ){
		evolutionId = ev;
	}

	/// <summary>
	/// Only null triggers the default name; an empty string set through SetIconName is returned as
	/// it is.
	/// </summary>
	public string    GetIconName(){
		if( null != iconName )
		{
			return iconName;
		}

		return "armor_icon_0000";

	}
	
	public void    SetIconName( string ic ){
		iconName = ic;
	}


}
