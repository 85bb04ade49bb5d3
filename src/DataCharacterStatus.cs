/*
 * Holds the player character's status, extending DataBaseStatus with account values: stamina (vit)
 * and its recovery time, coin, clover, equip cost (ec) and its cap, level, exp, item slot cap and
 * rise bonuses. Like the loadout component, the first instance survives scene loads and later
 * copies destroy themselves. The first Awake also fills EncryptedPlayerPrefs.keys. Exp goes in
 * through SetExp or SumExp, and CharaLevelUp then consumes it level by level, raising hp, vit, ec
 * and slot caps through getNextExp and GetUpItemSlotValue. CalculateRocoveryTime adds one vit for
 * each full five minutes since recovTime.
 */
using UnityEngine;
using System;


public class DataCharacterStatus : DataBaseStatus
{
    /*********************************************************************/
    /* フィールド
    /*********************************************************************/
    public static bool created = false;

    //共通
    private uint uniqueId;  //キャラユニークID
    /// <summary>
    /// SumVit and CalculateRocoveryTime keep this at or below vitMax; ReduceVit keeps it at or
    /// above 0.
    /// </summary>
    private uint vit;           //現在持っているResource
    private uint vitMax;            //VITmax
    private DateTime recovTime; //回復時間
    private uint tutorial;        //チュートリアルフラグ

    //個人データ
    private uint lv;            //キャラレベル
    private uint coin;          //お金の総額
    private uint clover;        //クローバーの総額
    private uint sex;           //性別 : physicalSexCharaValue.cs

    /// <summary>
    /// Signed and capped at base hp by SetHpNow, but not floored at 0.
    /// </summary>
    private int hpNow;          //現在残存HP

    //経験値
    private int exp;            //現在の経験値
    private int expNext;        //次のレベルまでの経験値

    private uint ec;            //現在のEc
    private uint ecMax;         //ECの最大値
    private uint skillNo;       //現在着用しているスキル名

    private int itemSlotMax;    //今現在アイテムをいくつまで装備できるか

    //上昇値
    private float riseExp;
    private float riseCoin;
    private float riseRare;

	/*********************************************************************/
    /* メソッド
    /*********************************************************************/

	// Use this for initialization
	 void Awake()
     {
	  	if(!created) 
		{
			DontDestroyOnLoad(this.gameObject);
			created = true;
            // Only the surviving first instance assigns the key list, so it is set once per run.
            EncryptedPlayerPrefs.keys = new string[]{"PLACEHOLDER_KEY_1", "PLACEHOLDER_KEY_2", "PLACEHOLDER_KEY_3", "PLACEHOLDER_KEY_4", "PLACEHOLDER_KEY_5" };

		}
		else 
		{
			//２個眼が作られたら壊しちゃいます
			Destroy(this.gameObject);
		}
	 }

    public uint GetUniqueId()
    {
        return uniqueId;
    }

    public void SetUniqueId( uint uni )
    {
        uniqueId = uni;
    }

    public uint GetSex()
    {
        return sex;
    }

    public void SetSex( uint se )
    {
        sex = se;
    }

    //現在のhp情報をゲット
    public int GetHpNow()
    {
        return hpNow;
    }

    /// <summary>
    /// Caps at base hp: with hp 146, SetHpNow(200) stores 146. Negative values are stored as given.
    /// </summary>
    public void SetHpNow( int nHp )
    {
        if ( hp <= nHp )
        {
            nHp = (int)hp;
        }
        hpNow = nHp;
    }

    public uint GetLv()
    {
        return lv; 
    }

    public void SetLv( uint l )
    {
        lv = l;
    }

    public uint GetCoin()
    {
        return coin;
    }

    public void SetCoin( uint c )
    {
        coin = c;
    }

    public void SumCoin( uint c )
    {
        coin += c;
    }

    /// <summary>
    /// Unsigned subtraction: callers must make sure c is not larger than coin, or the value wraps
    /// to a very large number.
    /// </summary>
    public void ReduceCoin( uint c )
    {
        coin -= c;
    }

    public uint GetClover()
    {
        return clover;
    }

    public void SetClover( uint c )
    {
        clover = c;
    }

    public void SumClover( uint c )
    {
        clover += c;
    }

    public void ReduceClover( uint c )
    {
        // Same rule as ReduceCoin: c must not exceed clover.
        clover -= c;
    }

    public uint GetEc()
    {
        return ec; 
    }

    public void SetEc( int wEc, int aEc, int sEc )
    {
        // The three parts are summed as int and cast to uint, then capped at ecMax: 2 + 1 + 3 = 6
        // with ecMax 5 stores 5.
        ec = (uint)(wEc + aEc + sEc);

        //最大コストを越えてしまった場合は、最大にバインドさせます。
        if ( ecMax < ec )
        {
            ec = ecMax;
        }
    }

    //ECをトータルで強制させる
    public void SetEcTotal( uint tEc )
    {
        ec = tEc;

        //最大コストを越えてしまった場合は、最大にバインドさせます。
        //Ecmaxが0の場合はチュートリアルやクエストの途中でないため、チェックしない
        if ( ecMax < ec
         &&  0 != ecMax )
        {
            ec = ecMax;
        }

    }

    public uint GetEcMax()
    {
        return ecMax;
    }

    public void SetEcMax( uint em )
    {
        ecMax = em;
    }

    public int GetExp()
    {
        return exp;
    }

    public void SetExp( int e )
    {
        exp = e;
    }

    public void SumExp( int e )
    {
        exp += e;
    }

    //装備したECで足りるかどうかジャッジを行います
    public bool JudgeEc( int e , int equEc )
    {
        // Checks whether swapping an item costing equEc for one costing e stays within ecMax.
        // Example: ec 4, ecMax 5, e 3, equEc 1 gives 4 + 3 - 1 = 6, which is above 5, so the
        // result is false. Equal to the cap is allowed.
        int tarV = (int)ec;
        int maxV = (int)ecMax;

        //最大値を下回ると言う条件
        tarV = tarV + e - equEc;
        if( maxV < tarV )
        {
            return false;
        }

        return true;
    }

    public int GetExpNext()
    {
        return expNext;
    }

    public void SetExpNext( int expn )
    {
        expNext = expn;
    }

    public uint GetVit()
    {
        return vit;
    }

    public void SetVit( uint v )
    {
        vit = v;
    }

    public void SumVit( uint v )
    {
        vit += v;

        if ( vitMax < vit )
        {
            vit = vitMax;
        }
    }

    public void ReduceVit( uint v )
    {
        // Stops at 0 rather than wrapping when more is taken than is held.
        if ( vit < v )
        {
            vit = 0;
        }
        else
        {
            vit -= v;
        }
    }

    public uint GetVitMax()
    {
        return vitMax;
    }

    public void SetVitMax( uint v )
    {
        vitMax = v;
    }

    public DateTime GetVitRocoveryTime()
    {
        return recovTime;
    }

    public void SetVitRocoveryTime( DateTime rt )
    {
        recovTime = rt;
    }

    /// <summary>
    /// Each pass that finds a full five minutes between recovTime and now adds one vit and moves
    /// recovTime forward by exactly five minutes, so leftover time carries over. Example: recovTime
    /// 12 minutes ago with vit 3 and vitMax 10 adds vit twice and leaves recovTime 2 minutes ago.
    /// The third pass targets 3 minutes ahead, changes nothing and ends the loop. Once vit reaches
    /// vitMax, recovTime is set to now and the loop breaks, so no backlog is kept while stamina is
    /// full.
    /// </summary>
    public void CalculateRocoveryTime()
    {
        DateTime tTime;
        DateTime now = DateTime.Now;
        TimeSpan tSpan = new TimeSpan( 0 , 5 , 0 );
        DateTime rcvTm;

        do {

            tTime = recovTime;

            //Energy上限に達してない場合は、サーバーから貰った回復時間の判定を行います
            //規定値に達した場合は、回復時間は現在の時間にします。
            if ( vit >= vitMax )
            {
                recovTime = now;

                break;
            }

            //回復時間が足りている場合は、energyを回復
            rcvTm = recovTime + tSpan;
            if ( now > rcvTm )
            {
                vit++ ;
                recovTime = rcvTm;
            }


       } while ( rcvTm < now );
    }

   //キャラのatkをゲット
    public int GetCharaAtk( int charaAtk)
    {
        // Adds the caller's extra attack to the buffed and floored total from DataBaseStatus.
        int tAtk = GetTotalAtk() ;

        return tAtk + charaAtk;
    }

    //キャラのdefをゲット
    public int GetCharaDef( int charaDef )
    {
        int tDef = GetTotalDef();
        return tDef + charaDef;
    }


    public uint GetTutorial()
    {
        return tutorial;
    }

    public void SetTutorial( uint tu )
    {
        tutorial = tu;
    }

    public int GetItemSlotMax()
    {
        return itemSlotMax;
    }

    public void SetItemSlotMax( int slotMax )
    {
        itemSlotMax = slotMax;
    }

    /// <summary>
    /// Refills current hp to the base hp through SetHpNow.
    /// </summary>
    public void RecoveryHp()
    {
        uint tHp = GetHp();
        SetHpNow( (int)tHp );
    }

    /// <summary>
    /// Any kind other than the three rise kinds returns 0.
    /// </summary>
    public float GetRiseValue( int kind )
    {
        float val = 0;

        switch( kind )
        {
        case (int)eCustomSkill.CS_RISE_EXP:
            val = riseExp;
            break;
        case (int)eCustomSkill.CS_RISE_COIN:
            val = riseCoin;
            break;
        case (int)eCustomSkill.CS_RISE_RARE:
            val = riseRare;
            break;
        default:
            break;
        }

        return val;
    }

    //カスタムのセット
    //経験値、コインは％のため、整数値からセットし、小数値に変換する
    //レアは％にならないため、さらっとセットする
    public void SetRiseValue( int kind, int v )
    {
        // Exp and coin are stored as fractions: 25 becomes 0.25. Rare keeps the raw integer: 25
        // stays 25.0.
        float val = v * 0.01f;

        switch( kind )
        {
        case (int)eCustomSkill.CS_RISE_EXP:
            riseExp = val;
            break;
        case (int)eCustomSkill.CS_RISE_COIN:
            riseCoin = val;
            break;
        case (int)eCustomSkill.CS_RISE_RARE:
            riseRare = v;
            break;
        default:
            break;
        }
    }

    public void InitRiseValue()
    {
        riseExp = 0.0f;
        riseCoin = 0.0f;
        riseRare = 0.0f;

    }

    /*********************************************************************/
    /* チート用のメソッド
    /*********************************************************************/

    //チートモード用の初期化処理
    public void InitCharaData(  uint uid,
                                uint se,
                                string na )
    {
		//チュートリアルを終えたか
		tutorial = 50;
        //ユニークId
        uniqueId = uid;
        //レベル
        lv = 1;
        //名前
        unitName = na;

        //性別
        sex = se;

        //コイン
        coin = 0;

        //クローバー
        clover = 0;

        //コスト関係の値
        ec = 4;
        // Starting values for a new character: level 1, 146 hp, 560 exp to the next level, 10 of
        // 10 vit, and 2 item slots.
        ecMax = 5;

        //ステータス
        hp = 146;
        hpNow = 146;
        atk = 80;
        def = 60;

        //次のレベルまでの経験値
        exp = 0;
        expNext = 560;
        vit = 10;
        vitMax = 10;

        //アイテムスロットの最大数
        itemSlotMax = 2;

        //回復時間
        recovTime = DateTime.Now;

    }

    //キャラクターレベルアップ
    //Levelが上がった場合はtrue、上がらない場合はfalse
    public bool CharaLevelUp()
    {
        // The while loop lets one large exp gain raise several levels. Example: level 1, exp 600,
        // expNext 560 gives level 2, hp 2 × 146 = 292, exp 40, and expNext 528 from getNextExp.
        // Since 40 is below 528, the loop stops. Each level also raises vitMax and ecMax by one
        // and refills vit. hpNow is left unchanged; RecoveryHp refills it.
        bool ret = false;

        //必要な経験地を超えた場合にレベルアップ
        while (  expNext <= exp )
        {
            lv++;

            //ステータスのアップ
            hp = lv * 140 + lv * 6;

            //currentExpをリセット
            exp = exp - expNext;

            //次のレベルに必要な経験値をセット
            expNext = getNextExp();

            vitMax++;
            vit = vitMax;

            ecMax++;

            //アイテムスロットの増加
            itemSlotMax = GetUpItemSlotValue( lv );

            ret = true;
        }

        return ret;
    }

    //レベルに対応したアイテムスロット最大数を調べる。
    int GetUpItemSlotValue( uint l )
    {
        // Slot caps by level: 1–4 give 2, 5–9 give 3, 10–19 give 4, 20–29 give 5, 30–39 give 6,
        // 40–59 give 7, 60–79 give 8, 80–89 give 9, and 90–99 give 10. Level 0 or above 99 falls
        // back to 2.
        int val = 2;

        if ( 1 <= l && 5 > l )
        {
            val = 2;
        }
        else if ( 5 <= l && 10 > l)
        {
            val = 3;
        }
        else if ( 10 <= l && 20 > l)
        {
            val = 4;
        }
        else if ( 20 <= l && 30 > l)
        {
            val = 5;
        }
        else if ( 30 <= l && 40 > l)
        {
            val = 6;
        }
        else if ( 40 <= l && 60 > l)
        {
            val = 7;
        }
        else if ( 60 <= l && 80 > l)
        {
            val = 8;
        }
        else if ( 80 <= l && 90 > l)
        {
            val = 9;
        }
        else if ( 90 <= l && 99 >= l)
        {
            val = 10;
        }


        return val;

    }

     //次のレベルの経験値を算出するメソッド
    private int getNextExp(){

        // The total works out to lv³ + 2·lv² + 256·lv, computed from lv after the increment: level
        // 1 needs 259 and level 2 needs 528.
        float a = lv * lv ;
        int   b = Mathf.FloorToInt(a + ( 256 + lv*lv ) * lv);

        return Mathf.FloorToInt( a + b );

    }


//安全地帯作り専門のゴミメソッド

/******************************************************************************************/

    public void TestSetCharaStatus()
    {
		tutorial = 99;

        lv = 1;
        sex = 1;
        coin = 200000;
        clover = 6500;

        ec = 4;
        ecMax = 20;

        hp = 146;
        hpNow = 146;

        exp = 30;
        expNext = 560;
        vit = 5;
        vitMax = 10;

        itemSlotMax = 1;

        uniqueId = 1;
        unitName = "鮭野郎";

        // recovTime is placed 4 minutes 50 seconds in the past, so the first vit recovery is due
        // 10 seconds later.
        recovTime = DateTime.Now.Subtract  ( new TimeSpan(0, 4, 50 ));


    }


}
