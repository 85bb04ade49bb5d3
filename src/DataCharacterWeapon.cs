using UnityEngine;
using System;


/// <summary>
/// Holds one weapon the player owns: unique and master ids, name, enhancement level, rarity, exp,
/// attack, equip cost, sprite and atlas names, and the date it was obtained. Attack grows by 4% of
/// the base for each enhancement level above 1. PreLevelUp and PreNextSpec preview the level, exp
/// and attack a level-up would give without changing any field, using Common.CalculateNextExp for
/// the exp curve.
/// </summary>
public class  DataCharacterWeapon {
	
	private	int	 	uniqueId;     //キャラクターが持つ武器の固有ID
	private	int 	weaponId;      //武器ID
	private	string 	wName;         //名前
	private	int 	equipLv;      //強化値
    private int     grade;          //レア度
    private int     exp;             //経験値
    private int     nextExp;          //次レベルに必要な経験値
    private int     atk;          //装備攻撃力
    private int     ec;             //武器装備に必要なボスト消費量
    private string  avatarName; //武器SpriteName
    private string  avatarAtlasName;    //武器のアトラス名
	private	DateTime registDate;   //入手した日

	public DataCharacterWeapon(){
	}

    public int GetUniqueId()
    {
        return uniqueId; 
    }

    public void SetUniqueId( int i )
    {
        uniqueId = i;
    }

    /* getter and setter*/

    public int    GetWeaponId(){
        return weaponId;
    }

    public void   SetWeaponId( int i ){
        weaponId = i;   //DBから引いてくる情報。修正はない
    }

    public string GetWeaponName(){
        return wName;
    }

    public void   SetWeaponName( string str ){
        wName = str;   //DBから引いてくる情報。修正はない
    }

    public int GetGrade()
    {
       return grade; 
    }

    public void SetGrade( int g )
    {
        grade = g;
    }

    public int GetEquipLv(){
        return equipLv;
    }

    public void   SetEquipLv( int l ){
        equipLv = l;   //PlayerPrefsから持ってくるので、定数だがsetterは必要かも
    }

    public int GetExp()
    {
        return exp;
    }

    public void SetExp( int e )
    {
        exp = e;
    }

    public int GetNextExp()
    {
        return nextExp;
    }

    public void SetNextExp( int e )
    {
        nextExp = e;
    }

    public int GetEc()
    {
        return ec;
    }

    public void SetEc( int e )
    {
        ec = e;
    }


    public DateTime GetWeaponRegistDate(){
        return registDate;
    }

    public void SetWeaponRegistDate( DateTime dTime ){
        registDate = dTime;   //生み出された日時なので、保存した値のままでOK
    }

    
    public int    GetWeaponAtk(){
        return atk;
    }

    public void   SetWeaponAtk( int wepAtk ){

        // The result depends on equipLv at the time of the call, so SetEquipLv must run first.
        // Levels 0 and 1 keep the base value.
        if( 1 >= equipLv )
        {
            atk = wepAtk;
        }
        else
        {
            // Example: base 100 at level 5 gives floor(100 × 1.2) = 120.
            atk=Mathf.FloorToInt(wepAtk * ( 1 + equipLv * 0.04f ) );
        }

    }

    public void   SetWeaponAtlasName( string str ){
        avatarAtlasName = str;
    }

    public string GetWeaponAtlasName()
    {
        return avatarAtlasName;
      
    }

    public void   SetWeaponAvatarName( string str ){

        avatarName = str;
    }


    public string GetWeaponAvaterName()
    {
        return avatarName;
       
    }

    //武器強化に必要なマッドポイント
    public int GetMatPoint( int rare)
    {
        // The base amount depends on rarity and grows by one per enhancement level: rarity 3 at
        // level 4 needs 15 + 4 = 19. Any rarity outside 1–6 returns 0.
        int point = 0;

        switch( rare )
        {
            case 1:
                point = 3 + equipLv;
                break;
            case 2:
                point = 6 + equipLv;
                break;
            case 3:
                point = 15 + equipLv;
                break;
            case 4:
                point = 30 + equipLv;
                break;
            case 5:
                point = 65 + equipLv;
                break;
            case 6:
                point = 100 + equipLv;
                break;
            default:
                break;
        }

        return point;
    }

    //レベルアップ後の上限とその時の攻撃力、次のレベルに必要な経験値を予測する
    public int PreLevelUp( int e, int r, out int ne, out int oute)
    {
        // The preview works on local copies, so the weapon's own level and exp are untouched.
        int elv = equipLv;
        int nexte = nextExp;
        int ole = exp + e;

        // Each loop pass spends the current requirement and fetches the next one as
        // CalculateNextExp(level, rarity), which is the rarity's initial value plus level × step.
        // Example: level 1, nextExp 5, exp 2, e 10, rarity 1 gives 12. That reaches level 2 with 7
        // left and a need of 7, then level 3 with 0 left and a need of 9.
        while ( nexte <= ole )
        {
            elv ++;
            ole -= nexte;
            nexte = Common.CalculateNextExp( elv, r );
        }

        ne = nexte;
        oute = ole;

        // Only the returned level is capped at 10; ne and oute still hold the values from the
        // uncapped loop.
        if( 10 <= elv )
        {
            elv = 10;
        }

        return elv;
    }


    //プレビュー用に攻撃力を求める
    public int PreNextSpec( int a ,int l )
    {
        // Uses the same formula as SetWeaponAtk, but with a caller-given level instead of equipLv.
        int atk = a;

        if( 1 >= l )
        {
            return atk;
        }

        atk=Mathf.FloorToInt(a * ( 1 + l * 0.04f ) );

        return atk;
    }

}
