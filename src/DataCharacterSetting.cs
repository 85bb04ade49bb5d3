/*
 * Holds the player's current loadout as one component that outlives scene changes. This covers the
 * equipped weapon and armor unique ids, the set skill and seal ids, two item slots, the five
 * avatar part ids, the current stage and quest, and the support player's id, attack and friend
 * flag. Awake keeps the first instance with DontDestroyOnLoad and destroys any later copy, using
 * the static created flag. Most members are plain accessors. The item slot and fashion methods add
 * the rules: an item id of 0 marks an empty slot, and fashion parts are read and written through
 * an eFashionType value.
 */
using UnityEngine;

public class DataCharacterSetting : MonoBehaviour
{
    /// <summary>
    /// UnsetSetSkill writes 0 here, so 0 means no skill is set.
    /// </summary>
    private uint skillId;           //セットしているスキルのId
    private uint weaponUniqueId;    //装備している武器のユニークId
    private uint armorUniqueId;     //装備している防具のユニークId
    /// <summary>
    /// UnsetSetSeal writes 0 here, so 0 means no seal is set.
    /// </summary>
    private uint sealId;            //セットしているキットのId
    private int headId;             //アバターの頭
    private int faceId;             //アバターの顏
    private int accessaryId;        //アバターのアクセサリー
    private int topId;              //アバターの胴体
    private int bottomId;           //アバターの足
    private int nowStageId;         //現在のステージId
    private int nowQuestId;         //現在のクエストId
    private int supportId;          //支援者のユーザーId
    private int supportAtk;         //支援者の攻撃力
    private bool isFriend;          //支援者が友人かどうか
    /// <summary>
    /// itemId and itemCount are parallel arrays for two slots. Only indexes 0 and 1 exist; any
    /// other index throws IndexOutOfRangeException in every slot method.
    /// </summary>
    private int[] itemId = new int[2];      //スロットのアイテムId
    private int[] itemCount = new int[2];   //スロットのアイテム個数

	/// <summary>
	/// Static, so it is shared by all instances of this class. It stays true for the rest of the
	/// run, since nothing here resets it.
	/// </summary>
	public static bool created = false;

	 void Awake()
     {

	  	// The first instance to wake keeps its game object across scene loads; any instance
	  	// created after it destroys its own game object.
	  	if(!created) 
		{
			DontDestroyOnLoad(this.gameObject);
			created = true;
		}
		else 
		{
			//２個眼が作られたら壊しちゃいます
			Destroy(this.gameObject);
		}
	 }

	// Use this for initialization
	void Start ()
    {		
		
	}

    //Set装備のIdをget
    public uint GetSetWeapon()
    {
        return weaponUniqueId;
    }

    //Set装備のIdをset
    public void SetSetWeapon(uint uniId)
    {
        weaponUniqueId = uniId;
    }

    //Set装備のIdをget
    public uint GetSetArmor()
    {
        return armorUniqueId;
    }
    //Set装備のIdをset
    public void SetSetArmor(uint uniId)
    {
        armorUniqueId = uniId;
    }

    //SetスキルのIdをget
    public uint GetSetSkill()
    {
        return skillId;
    }

    //Setスキルをセットする
    public void SetSetSkill(uint targetSkillId)
    {
        skillId = targetSkillId;
    }

    //Setスキルを解除する
    public void UnsetSetSkill()
    {
        skillId = 0;
    }

    //Setキットを取得
    public uint GetSetSeal()
    {
        return sealId;
    }

    //Setキットをセットする
    public void SetSetSeal(uint targetSealId)
    {
        sealId = targetSealId;
    }

    //Setキットを解除する
    public void UnsetSetSeal()
    {
        sealId = 0;
    }

    //ItemSlotのitemIdをget
    public int GetItemSlotItemId( int idx )
    {
        return itemId[idx];
    }

    //ItemSlotのitemIdをset
    public void SetItemSlotItemId( int idx, int itId )
    {
        itemId[idx] = itId;
    }

    //スロットにセットしているアイテムの個数をゲット
    public int GetItemSlotItemCount( int idx)
    {
        return itemCount[idx];
    }

    //スロットにセットしているアイテムの個数をセット
    public void SetItemSlotItemCount( int idx, int hasCnt )
    {
        // The count is stored first and then checked, so zero or a negative count clears the whole
        // slot. For example, SetItemSlotItemCount(1, 0) leaves itemId[1] at 0, and
        // GetEmptyItemSlotIndex can then return 1.
        itemCount[idx] = hasCnt;

        if( 0 >= itemCount[idx] )
        {
            UnsetItemSlot( idx );  
        }
    }

    //itemSlot情報をﾜﾝｾｯﾄでセットする。
    public void SetItemSlotInfo( int idx, int targetItemId, int cnt )
    {
        // Stores both values as given, without the clearing that SetItemSlotItemCount applies to a
        // count of zero or less.
        itemId[idx] = targetItemId;
        itemCount[idx] = cnt;
    }

    //itemSlotの登録を解除する
    public void UnsetItemSlot( int idx )
    {
        itemId[idx] = 0;
        itemCount[idx] = 0;
    }

    //空のスロットのインデックスを取得する
    public int GetEmptyItemSlotIndex()
    {
        // Slot 0 is checked before slot 1, so the lowest empty index wins. When both slots hold an
        // item, 99 is returned, and callers must treat it as meaning there is no free slot.
        if( 0 == itemId[0] )
        {
            return 0;
        }
        else if( 0 == itemId[1] )
        {
            return 1;
        }

        return 99;
    }


    //itemSlot情報のチャージを行う
    public void ChargeSetItem( int idx, int chrgCnt )
    {
        // Overwrites the count directly; unlike SetItemSlotItemCount, a count of zero here does
        // not clear the slot.
        itemCount[idx] = chrgCnt;
    }

    //アバターの装備頭情報ゲット
    public int GetAvatarHead()
    {
        return headId;
    }

    //アバターの装備頭情報セット
    public void SetAvatarHead( int tId )
    {
        headId = tId;
    }

    //アバターの装備顏情報ゲット
    public int GetAvatarFace()
    {
        return faceId;
    }

    //アバターの装備顏情報セット
    public void SetAvatarFace( int tId )
    {
        faceId = tId;
    }

    //アバターの装備アクササリー情報ゲット
    public int GetAvatarAccessory()
    {
        return accessaryId;
    }
    
    //アバターの装備アクササリー情報セット
    public void SetAvatarAccessory( int tId )
    {
        accessaryId = tId;
    }


    //アバターの装備胴体情報ゲット
    public int GetAvatarTop()
    {
        return topId;
    }

    //アバターの装備胴体情報セット
    public void SetAvatarTop( int tId )
    {
        topId = tId;
    }

    //アバターの装備足情報ゲット
    public int GetAvatarBottom()
    {
        return bottomId;
    }

    //アバターの装備足情報セット
    public void SetAvatarBottom( int tId )
    {
        bottomId = tId;
    }

    /// <summary>
    /// Maps an eFashionType value to the matching part id; any other type returns 0.
    /// </summary>
    public int GetAvatarIdByFashionType( int type )
    {
        int hold = 0;

        switch( type )
        {
        case (int)eFashionType.FACE:
            hold = faceId;
            break;
        case (int)eFashionType.HEAD:
            hold = headId;
            break;
        case (int)eFashionType.TOP:
            hold = topId;
            break;
        case (int)eFashionType.BOTTOM:
            hold = bottomId;
            break;
        case (int)eFashionType.ACCESSARY:
            hold = accessaryId;
            break;
        default:
            break;
        }

        return hold;
    }

    /// <summary>
    /// Writes the part matching the eFashionType value; any other type changes nothing.
    /// </summary>
    public void SetFashion(int type, int fId)
    {
        switch( type )
        {
        case (int)eFashionType.FACE:
            faceId = fId;
            break;
        case (int)eFashionType.HEAD:
            headId = fId;
            break;
        case (int)eFashionType.TOP:
            topId = fId;
            break;
        case (int)eFashionType.BOTTOM:
            bottomId = fId;
            break;
        case (int)eFashionType.ACCESSARY:
            accessaryId = fId;
            break;
        default:
            break;
        }
    }


    //characterのステージIdゲット
    public int GetCharacterStageId()
    {
        return nowStageId;
    }

    //characterのステージIdセット
    public void SetCharacterStageId( int sId )
    {
        nowStageId = sId;
    }

    //characterのクエストIdゲット
    public int GetCharacterQuestId()
    {
        return nowQuestId;
    }

    //characterのクエストIdセット
    public void SetCharacterQuestId( int qId )
    {
        nowQuestId = qId;
    }

    //支援者のユーザーIdをセット
    public void SetSupportUserId( int sId )
    {
        supportId = sId;
    }

    //支援者のユーザーIdをゲット
    public int GetSupportUserId()
    {
        return supportId;
    }

    //支援者の攻撃力をセット
    public void SetSupportAtk( int at )
    {
        supportAtk = at;
    }
    //支援者の攻撃力をゲット
    public int GetSupportAtk()
    {
        return supportAtk;
    }

   //支援者が友人かどうかフラグをセット。
    public void SetFriendFlg( bool f )
    {
        isFriend = f;
    }

    //支援者が友人かどうかフラグをゲット。
    public bool GetFriendFlg()
    {
        return isFriend;
    }






//どのキャラクターを使うかを決定する
//１がお姉さん
//２が人斬り
    public void InitCharaSetting( uint se )
    {
		//装備情報も初期化
		SetSetWeapon(1);
		// The weapon and armor are reset to 1 and the accessory to 4001 whatever the value of se.
		SetSetArmor(1);


        //ヘッド、顏、胴体、足
        switch( se ){
		// Only se values 1 and 2 set head, face, top and bottom; any other value leaves those four
		// ids as they were.
		case 0x00000001:
	        SetAvatarHead(1001);
		    SetAvatarFace(1);
			SetAvatarTop(2001);
			SetAvatarBottom(3001);
			break;
		case 0x00000002:
	        SetAvatarHead(1002);
		    SetAvatarFace(2);
			SetAvatarTop(2002);
			SetAvatarBottom(3002);
			break;
		}
		
		//アクセサリー
        SetAvatarAccessory(4001);

	}


//安全地帯作り専門のゴミメソッド

/******************************************************************************************/
    //TestToolで使うメソッド
    private void TestAll()
    {
        TestSetSkill();

        TestSetAvatar();

        TestSetWeapon();

        TestSetArmor();

    }

    private void TestSetSkill()
    {
        SetSetSkill(1);

        SetSetSeal(1);

    }

    private void TestSetAvatar()
    {
        SetAvatarHead(1001);
        SetAvatarFace(1);
        SetAvatarAccessory(4001);
        SetAvatarTop(2003);
        SetAvatarBottom(3001);

    }

    private void TestSetWeapon()
    {
        SetSetWeapon(1);
    }

    private void TestSetArmor()
    {
        SetSetArmor(1);
    }



}
