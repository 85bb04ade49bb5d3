/*
 * Holds the live status of one enemy in battle on top of DataBaseStatus. It adds level, type,
 * current hp, exp and money rewards, enemy id, and sprite names. InitEnemyData clears most of
 * these before the component is filled for a new enemy.
 */
using UnityEngine;

public class DataEnemyStatus : DataBaseStatus
{
/*********************************************************************/
/* フィールド
/*********************************************************************/
    //個人データ
    private uint lv;      //キャラレベル
    private uint eneType;      //敵の種類
    private int hpNow;      //敵の現在HP
    private int exp;      //経験値
    private int money;        //金
    private int enemyId;      //敵のID
    private string atlasName;      //敵のアトラス名
    private string imgName;     //画像名

/*********************************************************************/
/* メソッド
/*********************************************************************/

    public void InitEnemyData()
    {
        // Leaves eneType, atlasName, unitName and the buff and debuff values as they were;
        // InitBuffDebuff clears the latter separately.
        lv = 0;         //レベル
        exp = 0;
        money = 0;
        enemyId = 0;
        hp = 0;
        hpNow = 0;
        imgName = null;
        atk = 0;
        def = 0;
    }

    public uint GetLv()
    {
        return lv; 
    }

    public void SetLv( uint l )
    {
        lv = l;
    }

    public uint GetEnemyType()
    {
        return eneType;
    }

    public void SetEnemyType( uint eTy )
    {
        eneType = eTy;
    }

    public int GetHpNow()
    {
        return hpNow;
    }

    public void SetHpNow( int nHp )
    {
        // Floors current hp at 0, but unlike the character's SetHpNow there is no upper cap at
        // base hp.
        if ( 0 >= nHp )
        {
            nHp = 0;
        }
        hpNow = nHp;
    }

    public string GetImgName()
    {
        return imgName;
    }

    public void SetImgName( string im )
    {
        imgName = im;
    }

    public string GetAtlasName()
    {
        return atlasName;
    }

    public void SetAtlasName( string an )
    {
        atlasName = an;
    }

    public int GetExp()
    {
        return exp;
    }

    public void SetExp( int e )
    {
        exp = e;
    }

    public int GetMoney()
    {
        return money;
    }

    public void SetMoney( int m )
    {
        money = m;
    }

    public int GetEnemyId()
    {
        return enemyId;
    }

    public void SetEnemyId( int e )
    {
        enemyId = e;
    }
}
