/*
 * Keeps the status shared by enemy and character components: name, base hp, atk and def, plus a
 * signed amount and a remaining-seconds value for each attack and defence buff and debuff.
 * GetTotalAtk and GetTotalDef start from the base value, add a buff and subtract a debuff only
 * while its seconds are above zero, and never return less than 1. This class never lowers the
 * seconds itself; they change only through the setters and InitBuffDebuff.
 */
using UnityEngine;

//敵とキャラクターの共通要素であるステータスクラス
public class DataBaseStatus : MonoBehaviour
{

/*********************************************************************/
/* フィールド
/*********************************************************************/
    //ゲームを起動した瞬間の値をbackupデータとしておきます
    //クエスト、クエストを与るsupportの方がこの値は持つ
    protected string unitName;

    protected uint hp;           //キャラが自身の固有Hp
    protected uint atk;           //キャラ自体が持っているAtk
    protected uint def;           //キャラ自体が持っているDef

    /// <summary>
    /// Amounts are signed and stay stored after their seconds reach zero; the seconds alone decide
    /// whether they count.
    /// </summary>
    protected int atkBuff;           //攻撃力のBuff数値
    protected float atkBuffSec;         //攻撃力Buffの時間
    protected int defBuff;           //防御力のBuff数値
    protected float defBuffSec;         //防御力Buffの時間
    protected int atkDebuff;         //攻撃力のDebuff数値
    protected float atkDebuffSec;       //攻撃力Debuffの時間
    protected int defDebuff;         //防御力のDebuff数値
    protected float defDebuffSec;       //防御力Debuffの時間



/*********************************************************************/
/* メソッド
/*********************************************************************/
    public string GetName()
    {
        return unitName;
    }

    public void SetName( string n )
    {
        unitName = n;
    }

    public uint  GetHp()
    {
        return hp;
    }
    
    public void  SetHp( uint h )
    {
        hp = h;
    }

    public uint GetAtk()
    {
        return atk;
    }

    public void SetAtk( uint ak )
    {
        atk = ak;
    }
    
    public uint GetDef()
    {
        return def;
    }

    public void SetDef( uint df )
    {
        def = df;
    }

//buff system
    public void SetAtkBuff( int ak )
    {
        atkBuff = ak;
    }

    public void SetDefBuff( int df )
    {
        defBuff = df;
    }

    public float GetAtkBuffSec()
    {
        return atkBuffSec;
    }

    public void SetDefBuffSec( float sec )
    {
        defBuffSec = sec;
    }

    public float GetDefBuffSec()
    {
        return defBuffSec;
    }

    public void SetAtkBuffSec( float sec )
    {
        atkBuffSec = sec;
    }

//debuff system
    public void SetAtkDebuff( int ak )
    {
        atkDebuff  = ak;
    }

    public void SetDefDebuff( int df )
    {
        defDebuff = df;
    }

    public void SetAtkDebuffSec( float sec )
    {
        atkDebuffSec = sec;
    }

    public float GetAtkDebuffSec()
    {
        return atkDebuffSec;
    }

    public void SetDefDebuffSec( float sec )
    {
        defDebuffSec = sec;
    }

    public float GetDefDebuffSec()
    {
        return defDebuffSec;
    }


    /// <summary>
    /// Zeroes all eight buff and debuff values, so both totals fall back to the plain base stats.
    /// </summary>
    public void InitBuffDebuff()
    {
        atkBuff = 0;
        atkBuffSec = 0;
        defBuff =  0;
        defBuffSec = 0;

        atkDebuff = 0;
        atkDebuffSec = 0;
        defDebuff =  0;
        defDebuffSec = 0;

    }

    /// <summary>
    /// Example: atk 80, atkBuff 20 with 3 seconds left and atkDebuff 150 with 0.5 seconds left
    /// gives 80 + 20 - 150 = -50, which the floor below raises to 1.
    /// </summary>
    public int GetTotalAtk()
    {
        //アクティブスキル その他か乗算があるので自身の攻撃力は整数値にキャストする
        int tAtk = ( int )atk;

//firstBuff
        if ( 0 < atkBuffSec )
        {
            tAtk += atkBuff;
        }

//firstDebuff
        if ( 0 < atkDebuffSec )
        {
            tAtk -= atkDebuff;
        }

        // The floor keeps the total at 1 or more even when a debuff is larger than base plus buff.
        if( 0 >= tAtk )
        {
            tAtk = 1;
        }

        return tAtk;
    }

    
    /// <summary>
    /// Works like GetTotalAtk on the defence values: the buff counts only while defBuffSec is above
    /// zero, the debuff only while defDebuffSec is above zero, and the result is at least 1.
    /// </summary>
    public int GetTotalDef()
    {
        //アクティブスキル その他か乗算があるので自身の防御力は整数値にキャストする
        int tDef = ( int )def;

//firstBuff
        if ( 0 < defBuffSec ) 
        { 
            tDef += defBuff; 
        }

//firstDebuff
        if ( 0 < defDebuffSec )
        {
            tDef -= defDebuff;
        }

        if( 0 >= tDef )
        {
            tDef = 1;
        }

        return tDef;
    }

}
