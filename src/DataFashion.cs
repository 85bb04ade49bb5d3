/// <summary>
/// Holds one avatar fashion part: id, name, rarity, slot type, icon, atlas and sprite names, and
/// description. Only GetIconName adds logic, returning a fixed default icon name while none has
/// been set.
/// </summary>
public class  DataFashion {
		
	//member valiable
	private uint fashionNo;
	//  1 ヘルメット

	private string	 				name;

	private uint  			grade; //レア度

	private uint				fType; //装備箇所

	private string				iconName; //アイコンネーム
	private string				avatarAtlas; //アバターに使うアトラス名
	private string				avatarName;  //アバターに使用するスプライト名

	private string				explanation; //説明

	public DataFashion(){
	}

	public uint    GetFashionId(){
		return fashionNo;
	}
	
	public void    SetFashionId( uint f ){
		fashionNo = f;
	}
	
	public string  GetName(){
		return name;
	}

	public void    SetName( string n ){
		name = n;
	}

	public uint    GetFtype(){
		return fType;
	}
	
	public void    SetFtype( uint ft ){
		fType = ft;
	}
	
	public uint    GetGrade(){
		return grade;
	}
	
	public void    SetGrade( uint g ){
		grade = g;
	}
	
	public string  GetExplanation(){
		return explanation;
	}
	
	public void    SetExplanation( string e ){
		explanation = e;
	}
	
	public string    GetIconName(){
		// Only null triggers the default; an empty string is returned as it is.
		if( null != iconName )
		{
			return iconName;
		}

		return "fashion_icon_0000";

	}
	
	public void SetIconName( string ic ){
		iconName = ic;
	}

	/// <summary>
	/// The atlas and sprite names have no fallback and return null until set.
	/// </summary>
	public string GetAvatarAtlas(){
		return avatarAtlas;
	}
	
	public void SetAvatarAtlas( string atn ){
		avatarAtlas = atn;
	}

	public string GetAvatarName(){
		return avatarName;
	}
	
	public void SetAvatarName( string avn ){
		avatarName = avn;
	}

}
