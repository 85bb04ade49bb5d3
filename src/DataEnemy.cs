/// <summary>
/// Holds one enemy definition as read-only-style data: id, level, type, hp, exp and money rewards,
/// attack, defence, atlas and image names, description and name. Every member is a plain get/set
/// pair with no checks or defaults, so unset strings stay null and unset numbers stay 0.
/// </summary>
public class  DataEnemy {
	
	//member valiable
	
	private int 		enemyId;
	private uint		lv;			//レベル
	private uint		eneType;	//敵の種類
	/// <summary>
	/// hp, atk and def are int here but uint in DataBaseStatus. Copying them into a DataEnemyStatus
	/// needs a cast, and a negative value would wrap.
	/// </summary>
	private int			hp;			//敵のHP
	private int			exp;		//経験値
	private int			money;		//金
	private int			atk;
	private int			def;
	
	private string		atlasName;	//敵のアトラス名
	private string		imgName;	//敵の画像ネーム
	private string		explanation;//敵の説明
	private string		name;		//敵のネーム
	
	
	public DataEnemy(){
	}
	
	public int    GetEnemyId(){
		return enemyId;
	}
	
	public void    SetEnemyId( int e ){
		enemyId = e;
	}
	
	public uint    GetLv(){
		return lv;
	}
	
	public void    SetLv( uint l ){
		lv = l;
	}
	
	public uint    GetEnemyType(){
		return eneType;
	}
	
	public void    SetEnemyType( uint eTy ){
		eneType = eTy;
	}

	public int     GetHp(){
		return hp;
	}
	
	public void    SetHp( int nHp ){
		hp = nHp;
	}
	
	public string  GetImgName(){
		return imgName;
	}
	
	public void    SetImgName( string im ){
		imgName = im;
	}

	public string  GetAtlasName(){
		return atlasName;
	}
	
	public void    SetAtlasName( string an ){
		atlasName = an;
	}

	public int     GetExp(){
		return exp;
	}
	
	public void    SetExp( int e ){
		exp = e;
	}

	public int     GetMoney(){
		return money;
	}
	
	public void    SetMoney( int m ){
		money = m;
	}

	public int     GetEnemyAtk(){
		return atk;
	}
	
	public void    SetEnemyAtk( int at ){
		atk = at;
	}

	public int     GetEnemyDef(){
		return def;
	}
	
	public void    SetEnemyDef( int df ){
		def = df;
	}

	public string GetEnemyName()
	{
		return name;
	}

	public void SetEnemyName( string nm )
	{
		name = nm;
	}

	public string GetExplanation()
	{
		return explanation;
	}

	public void SetExplanation( string ex )
	{
		explanation = ex;
	}




}
