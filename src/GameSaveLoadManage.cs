/*
 * Stores the player's game state in Unity's PlayerPrefs and restores it into the scene's data
 * components. Each category has a save method and a load method. The save method reads a data
 * component, builds a Dictionary, has JsonManage encode it to a JSON string and writes that string
 * under a fixed key. The load method reads the key, decodes the string back into a Dictionary and
 * passes each recognised entry to the component's setters. Data objects are found by GameObject
 * name on first use and cached in the fields; Awake keeps a single instance alive across scenes,
 * sets the EncryptedPlayerPrefs keys the status category needs and loads a scene-dependent set of
 * categories, while SaveAllData writes every category and then calls PlayerPrefs.Save.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every save method returns false without writing when encoding returns null. Every load method
/// returns false and leaves its component unchanged when the key is missing, the stored string is
/// null or decoding returns null; otherwise it returns true after applying the entries. Parse
/// failures on individual values are not caught and reach the caller as exceptions.
/// </summary>
public class GameSaveLoadManage : MonoBehaviour {
	/****************
	 * スタータスData型の宣言
	 * */
	public GameObject dcsObj;
	/// <summary>
	/// These references to the objects holding each data category may be left unassigned. The first
	/// save or load of a category then finds the object by name and caches it, so later calls skip
	/// the lookup.
	/// </summary>
	public GameObject dcqpObj;
	public GameObject dcsetObj;
	public GameObject dcaiObj;
	public GameObject dccmn;
	public GameObject dcdia;
	public GameObject dcmg;
	public GameObject soundObj;
    /// <summary>
    /// Awake always overwrites this with a lookup of JsonManageController, so a value assigned in
    /// the inspector does not survive. Every encode and decode in this class goes through it.
    /// </summary>
    public JsonManage jsmng;
    /// <summary>
    /// Assigned only in Awake. The weapon and armor saves read attack and defense from the master
    /// records it returns, not from the owned items.
    /// </summary>
    private LoadXmlData loadXmlObj;

    /// <summary>
    /// Being static, this flag is shared by every instance of the component and keeps its value
    /// across scene loads. It records that a persistent instance already exists.
    /// </summary>
    public static bool created = false;

	// Awake
	private void Awake ()
	{
        // ダブりたくないゲームオブジェクト（自分自身）なのでシーンをまたいで存続可能とする
        if (!created)
        {
            // そのゲームオブジェクトを他のシーンをまたいで使いまわすようにするメソッド
            DontDestroyOnLoad(gameObject);
            // Only the first instance reaches this line. Any instance created later, for example
            // when a scene containing this object loads again, sees true and destroys its own
            // GameObject instead.
            created = true;
        }
        else
        {
            // 新規に生成されたゲームオブジェクトは破壊する
            Destroy(this.gameObject);
        }
		// GameMaster管理のオブジェクトを取得
        jsmng = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        // Both lookups run on every Awake, including that of a duplicate being destroyed, because
        // Destroy only takes effect after the current frame's update. If either named object is
        // absent from the scene, Find returns null and the chained call throws.
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();

		// Load Automatically
        // 暗号化鍵を設定
        EncryptedPlayerPrefs.keys = new string[5] { "PLACEHOLDER_KEY_1", "PLACEHOLDER_KEY_2", "PLACEHOLDER_KEY_3", "PLACEHOLDER_KEY_4", "PLACEHOLDER_KEY_5" };
		// メニュー画面とチュートリアル画面の場合明示的に取得する
	    if ("Menu" == Application.loadedLevelName)
		{
			// Application.loadedLevelName picks which categories are restored. The Menu scene
			// loads every category through LoadAllData, and a scene not named in these branches
			// loads nothing here. The EncryptedPlayerPrefs keys set just above must already be in
			// place, because the status load reads through them.
			LoadAllData();
	    }
        else if ("Tutorial" == Application.loadedLevelName)
        {
            // Tutorial restores every category except quest progress and the mini game record. The
            // bool results are ignored, so a missing key leaves that component as it was.
            LoadCharacterDataStatus("dcs");
            LoadCharacterDataSetting("dcset");
            LoadCharacterDataCommon("common");
            LoadCharacterDataInventryItem("invItem");
            LoadCharacterDataInventrySeal("invSeal");
            LoadCharacterDataInventryFashion("invFashion");
            LoadCharacterDataInventryWeapon("invWeapon");
            LoadCharacterDataInventryArmor("invArmor");
            // Each kind is paired with the key the save method writes for it: 2 with recordWep, 3
            // with recordAmr, 1 with recordIte, 5 with recordFas, 6 with recordEne and 7 with
            // recordNpc. The load method trusts this pairing and does not derive the key from the
            // kind.
            LoadCharacterDataKataripedia(2, "recordWep");
            LoadCharacterDataKataripedia(3, "recordAmr");
            LoadCharacterDataKataripedia(1, "recordIte");
            LoadCharacterDataKataripedia(5, "recordFas");
            LoadCharacterDataKataripedia(6, "recordEne");
            LoadCharacterDataKataripedia(7, "recordNpc");
            LoadSoundManager("sound");
        }
        else if ("Title" == Application.loadedLevelName)
        {
            // Title restores only the status category.
            LoadCharacterDataStatus("dcs");
        }
        else if ("LogicPuzzle" == Application.loadedLevelName)
        {
            // LogicPuzzle restores only the mini game record. Other categories keep whatever the
            // persistent components already hold.
            LoadCharacterDataMiniGame("recordMiniGame");
        }
	}

	// ゲームデータの全てを保存
	public void SaveAllData()
	{
		// キャラクターステータスを保存
		SaveCharacterDataStatus ();
		// キャラクター設定を保存
		SaveCharacterDataSetting();
		// キャラクタークエスト進捗を保存
		SaveCharacterDataQuestProgress ();
		// キャラクターその他情報を保存
		SaveCharacterDataCommon ();
		// 所持アイテムを保存
		SaveCharacterDataInventryItem ();
		// 所持封印を保存
		SaveCharacterDataInventrySeal ();
		// 所持ファッション情報を保存
		SaveCharacterDataInventryFashion ();
		// 所持武器情報を保存
		SaveCharacterDataInventryWeapon ();
		// 所持防具情報を保存
		SaveCharacterDataInventryArmor ();
        // カタリビディア武器情報を保存
        SaveCharacterDataKataripedia(2);
        // カタリビディア防具情報を保存
        SaveCharacterDataKataripedia(3);
        // カタリビディアアイテム情報を保存
        SaveCharacterDataKataripedia(1);
        // カタリビディアファッション情報を保存
        SaveCharacterDataKataripedia(5);
        // カタリビディア敵情報を保存
        SaveCharacterDataKataripedia(6);
        // カタリビディアNPC情報を保存
        SaveCharacterDataKataripedia(7);
        // サウンド情報を保存
        SaveSoundManager();
        // ミニゲーム情報を保存
        SaveCharacterDataMiniGame();
		// PlayPrefsデータを保存
		PlayerPrefs.Save ();
	}

	// ゲームデータの全てを読込
	public void LoadAllData()
	{
		// キャラクターステータスを取得する
		LoadCharacterDataStatus ("dcs");
		// キャラクター設定を取得する
		LoadCharacterDataSetting ("dcset");
		// キャラクタークエスト進捗を取得する
		LoadCharacterDataQuestProgress ("dcqp");
		// キャラクター共通情報を取得する
		LoadCharacterDataCommon ("common");
		// 所持アイテムを取得する
		LoadCharacterDataInventryItem ("invItem");
		// 所持封印を取得する
		LoadCharacterDataInventrySeal ("invSeal");
		// 所持ファッションを取得する
		LoadCharacterDataInventryFashion ("invFashion");
		// 所持武器情報を取得する
		LoadCharacterDataInventryWeapon ("invWeapon");
		// 所持防具情報を取得する
		LoadCharacterDataInventryArmor ("invArmor");
		// カタリビディア武器情報を取得する
		LoadCharacterDataKataripedia(2, "recordWep");
		// カタリビディア防具情報を取得する
		LoadCharacterDataKataripedia(3, "recordAmr");
		// カタリビディアアイテム情報を取得する
		LoadCharacterDataKataripedia(1, "recordIte");
		// カタリビディアファッション情報を取得する
		LoadCharacterDataKataripedia(5, "recordFas");
		// カタリビディア敵情報を取得する
		LoadCharacterDataKataripedia(6, "recordEne");
		// カタリビディアNPC情報を取得する
		LoadCharacterDataKataripedia(7, "recordNpc");
		// サウンド情報を取得する
		LoadSoundManager ("sound");
        // ミニゲーム情報を取得する
        LoadCharacterDataMiniGame("recordMiniGame");
    }

	/*
	 * キャラクターステータス情報の保存用メソッド
	 * */
	// SaveCharacterDataStatus
    // @return 保存成功；true／保存失敗；false
	public bool SaveCharacterDataStatus()
	{
		// obj確認
		if(null == dcsObj){
            // The lookup by name runs only while the field is null. After that, the cached object
            // is reused for both saving and loading status.
            dcsObj = GameObject.Find("CharacterDataStatus").gameObject;
		}
		// 値取得
		DataCharacterStatus ds1 = dcsObj.GetComponent<DataCharacterStatus> ();
		// ユニークIDが未設定なら保存しない
		if (0u == ds1.GetUniqueId())
		{
			// A unique ID of 0 counts as unset. Nothing is written, so any status already stored
			// under dcs stays unchanged.
			return false;
		}
		// save名
        Dictionary<string, object> dataDic = new Dictionary<string, object>()
        {
            { "uniqueId", ds1.GetUniqueId() },
            { "unitName", ds1.GetName() },
            { "vit", ds1.GetVit() },
            { "vitMax", ds1.GetVitMax() },
            { "recovTime", ds1.GetVitRocoveryTime() },
            { "tutorial", ds1.GetTutorial() },
            { "atk", ds1.GetAtk() },
            { "def", ds1.GetDef() },
            { "lv", ds1.GetLv() },
            { "coin", ds1.GetCoin() },
            { "clover", ds1.GetClover() },
            { "sex", ds1.GetSex() },
            { "hp", ds1.GetHp() },
            { "hpNow", ds1.GetHpNow() },
            { "exp", ds1.GetExp() },
            { "expNext", ds1.GetExpNext() },
            { "ecMax", ds1.GetEcMax() },
            { "ec", ds1.GetEc() },
            { "itemSlotMax", ds1.GetItemSlotMax() },
            { "riseExp", ds1.GetRiseValue(101) },
            { "riseCoin", ds1.GetRiseValue(102) },
            { "riseRare", ds1.GetRiseValue(103) }
        };
		// jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            // A null result from SetJsonEncodeGameData means encoding failed, and returning here
            // keeps the previous dcs value. Status is the one category written through
            // EncryptedPlayerPrefs; the other categories call PlayerPrefs directly.
            return false;
        }
		// 保存
		try
		{
			// 暗号化して保存
			EncryptedPlayerPrefs.SetString("dcs", jsonSerializeString);
			// 正常終了
			return true;
		}
		catch(PlayerPrefsException)
		{
			// 異常終了
			return false;
		}
	}

	/*
	 * キャラクターステータス情報の取得用メソッド
	 * */
	// LoadCharacterDataStatus
	// @param string prefkey
    // @return ロード成功；true／ロード失敗；false
    public bool LoadCharacterDataStatus(string prefKey)
	{
		// PlayerPrefs.Haskey で存在確認
		// ロードする値が存在しない場合は抜ける
		if(!EncryptedPlayerPrefs.HasKey(prefKey)){
			// Status is also the one category read through EncryptedPlayerPrefs, so both HasKey
			// and GetString rely on the keys Awake assigns.
			return false;
		}
        // 値取得。復号化した値を取得し、jsonデシリアライズ
        string jsonDeserializeString = EncryptedPlayerPrefs.GetString(prefKey, "default");
        // A null string ends the load. Any non-null string, including the "default" fallback
        // passed above, goes on to decoding, and the decoder's result decides whether the load
        // continues.
        if (null == jsonDeserializeString)
        {
            return false;
        }
        // ゲームマスター管理のオブジェクトがnullなら再度取得
        if (null == jsmng)
        {
            // Only the status load repeats the JsonManage lookup when jsmng is null. The other
            // loads use the field exactly as Awake left it.
            jsmng = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(jsonDeserializeString);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord) {
            // Returning before the component is fetched keeps the in-memory status unchanged on
            // any decode failure.
            return false;
        }
        // obj確認
        if (null == dcsObj)
        {
            // Same lazy lookup as in the save method, so loading first also fills the cache for
            // later saves.
            dcsObj = GameObject.Find("CharacterDataStatus").gameObject;
        }
        // 値取得
        DataCharacterStatus ds1 = dcsObj.GetComponent<DataCharacterStatus>();
        // jsonデシリアライズした値からロード
        foreach (KeyValuePair<string, object> keyValue in parsedRecord)
        {
            // Entries are matched by key, so their order in the decoded dictionary does not matter
            // and unknown keys are skipped. Converting with ToString and then Parse accepts
            // whatever numeric type the decoder produced, as long as its text is a plain integer.
            // A value with a fraction, or one outside the target type's range, makes Parse throw
            // part-way, with the earlier fields already set.
            if ("uniqueId" == keyValue.Key) {
                ds1.SetUniqueId(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("unitName" == keyValue.Key)
            {
                ds1.SetName(keyValue.Value.ToString());
            }
            else if ("vit" == keyValue.Key)
            {
                ds1.SetVit(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("vitMax" == keyValue.Key)
            {
                ds1.SetVitMax(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("recovTime" == keyValue.Key)
            {
                // recovTime is parsed with DateTime.Parse under the current culture. The stored
                // text must therefore be in a form that culture accepts.
                ds1.SetVitRocoveryTime(DateTime.Parse(keyValue.Value.ToString()));
            }
            else if ("tutorial" == keyValue.Key)
            {
                // The tutorial value is read as uint like most status fields. A negative value in
                // the save makes UInt32.Parse throw.
                ds1.SetTutorial(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("atk" == keyValue.Key)
            {
                ds1.SetAtk(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("def" == keyValue.Key)
            {
                ds1.SetDef(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("lv" == keyValue.Key)
            {
                ds1.SetLv(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("coin" == keyValue.Key)
            {
                ds1.SetCoin(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("clover" == keyValue.Key)
            {
                ds1.SetClover(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("sex" == keyValue.Key)
            {
                ds1.SetSex(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("hp" == keyValue.Key)
            {
                ds1.SetHp(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("hpNow" == keyValue.Key)
            {
                // hpNow, exp, expNext and itemSlotMax are parsed as signed int, unlike the uint
                // fields around them. A negative stored value is accepted here but would throw in
                // a uint field.
                ds1.SetHpNow(int.Parse(keyValue.Value.ToString()));
            }
            else if ("exp" == keyValue.Key)
            {
                ds1.SetExp(int.Parse(keyValue.Value.ToString()));
            }
            else if ("expNext" == keyValue.Key)
            {
                ds1.SetExpNext(int.Parse(keyValue.Value.ToString()));
            }
            else if ("ecMax" == keyValue.Key)
            {
                ds1.SetEcMax(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("ec" == keyValue.Key)
            {
                // The value saved from GetEc comes back through SetEcTotal.
                ds1.SetEcTotal(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("itemSlotMax" == keyValue.Key)
            {
                ds1.SetItemSlotMax(int.Parse(keyValue.Value.ToString()));
            }
            else if ("riseExp" == keyValue.Key)
            {
                // The stored riseExp is multiplied by 100 and truncated to int before
                // SetRiseValue. A stored 1.25 gives 125, and a stored 0.5 gives 50.
                float valueA = float.Parse(keyValue.Value.ToString());
                ds1.SetRiseValue(101, (int)(valueA * 100.0f));
            }
            else if ("riseCoin" == keyValue.Key)
            {
                // riseCoin uses the same scaling, so a stored 2 becomes 200.
                float valueB = float.Parse(keyValue.Value.ToString());
                ds1.SetRiseValue(102, (int)(valueB * 100.0f));
            }
            else if ("riseRare" == keyValue.Key)
            {
                // riseRare is not scaled, only truncated toward zero. A stored 3.7 becomes 3, and
                // -1.5 becomes -1.
                float valueC = float.Parse(keyValue.Value.ToString());
                ds1.SetRiseValue(103, (int)valueC);
            }
        }
		// 正常終了
		return true;
	}

	/*
	 * キャラクター設定情報の保存用メソッド
	 * */
    // save
	public bool SaveCharacterDataSetting()
	{
		// obj確認
		if(null == dcsetObj){
			// Looked up by name only while the field is null, and cached for the matching load.
			dcsetObj = GameObject.Find ("CharacterDataSetting").gameObject;
		}
		// 値取得
		DataCharacterSetting dc1 = dcsetObj.GetComponent<DataCharacterSetting>();
        // 顔が未設定(0)なら保存しない
        if (0 == dc1.GetAvatarFace()) {
            // Face 0 counts as an unset avatar. Nothing is written, so the last dcset save with a
            // non-zero face stays in place.
            return false;
        }
		// save名
        Dictionary<string, object> dataDic = new Dictionary<string, object>()
        {
            { "set_skill", dc1.GetSetSkill() },
            { "set_wep", dc1.GetSetWeapon() },
            { "set_amr", dc1.GetSetArmor() },
            { "set_seal", dc1.GetSetSeal() },
            { "set_item_id_0", dc1.GetItemSlotItemId(0) },
            { "set_item_id_1", dc1.GetItemSlotItemId(1) },
            { "set_item_count_0", dc1.GetItemSlotItemCount(0) },
            { "set_item_count_1", dc1.GetItemSlotItemCount(1) },
            { "set_head", dc1.GetAvatarHead() },
            { "set_face", dc1.GetAvatarFace() },
            { "set_acc", dc1.GetAvatarAccessory() },
            { "set_top", dc1.GetAvatarTop() },
            { "set_btm", dc1.GetAvatarBottom() }
        };
		// jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            // From this category on, writes use plain PlayerPrefs.SetString. PlayerPrefs.Save is
            // only called from SaveAllData, so a single save method leaves its value in Unity's
            // in-memory preferences until Save runs or Unity writes them on quit.
            return false;
        }
		// 保存
		try
		{
            // The dcset key must match the key that LoadAllData and the Tutorial branch of Awake
            // pass to LoadCharacterDataSetting.
            PlayerPrefs.SetString("dcset", jsonSerializeString);
			// 正常終了
			return true;
		}
		catch(PlayerPrefsException)
		{
			// 異常終了
			return false;
		}
	}

	/*
	 * キャラクター設定情報の取得用メソッド
	 * */
    // load
	public bool LoadCharacterDataSetting(string prefKey)
	{
		// PlayerPrefs.Haskey で存在確認
		// ロードする値が存在しない場合は抜ける
		if(!PlayerPrefs.HasKey(prefKey)){
			return false;
		}
        // 値取得
        string encryptedData = PlayerPrefs.GetString(prefKey);
        // The string read here is the JSON text exactly as SaveCharacterDataSetting wrote it, with
        // no extra decoding step before GetJsonDecodeGameData.
        if (null == encryptedData)
        {
            return false;
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(encryptedData);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord) {
            return false;
        }
        // obj確認
        if (null == dcsetObj)
        {
            dcsetObj = GameObject.Find("CharacterDataSetting").gameObject;
        }
        // 値取得
        DataCharacterSetting dc1 = dcsetObj.GetComponent<DataCharacterSetting>();
        // jsonデシリアライズした値からロード
        foreach (KeyValuePair<string, object> keyValue in parsedRecord)
        {
            // The four equipment selections (skill, weapon, armor, seal) are parsed as uint. The
            // item slot and avatar values below are parsed as int.
            if ("set_skill" == keyValue.Key)
            {
                dc1.SetSetSkill(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("set_wep" == keyValue.Key)
            {
                dc1.SetSetWeapon(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("set_amr" == keyValue.Key)
            {
                dc1.SetSetArmor(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("set_seal" == keyValue.Key)
            {
                dc1.SetSetSeal(UInt32.Parse(keyValue.Value.ToString()));
            }
            else if ("set_item_id_0" == keyValue.Key)
            {
                // Only item slots 0 and 1 are saved and restored, each through separate ID and
                // count keys. Any other slot index is neither written nor read.
                dc1.SetItemSlotItemId(0, int.Parse(keyValue.Value.ToString()));
            }
            else if ("set_item_id_1" == keyValue.Key)
            {
                dc1.SetItemSlotItemId(1, int.Parse(keyValue.Value.ToString()));
            }
            else if ("set_item_count_0" == keyValue.Key)
            {
                dc1.SetItemSlotItemCount(0, int.Parse(keyValue.Value.ToString()));
            }
            else if ("set_item_count_1" == keyValue.Key)
            {
                dc1.SetItemSlotItemCount(1, int.Parse(keyValue.Value.ToString()));
            }
            else if ("set_head" == keyValue.Key)
            {
                dc1.SetAvatarHead(int.Parse(keyValue.Value.ToString()));
            }
            else if ("set_face" == keyValue.Key)
            {
                // set_face can only be non-zero here, because a save with face 0 was never
                // written.
                dc1.SetAvatarFace(int.Parse(keyValue.Value.ToString()));
            }
            else if ("set_acc" == keyValue.Key)
            {
                dc1.SetAvatarAccessory(int.Parse(keyValue.Value.ToString()));
            }
            else if ("set_top" == keyValue.Key)
            {
                dc1.SetAvatarTop(int.Parse(keyValue.Value.ToString()));
            }
            else if ("set_btm" == keyValue.Key)
            {
                dc1.SetAvatarBottom(int.Parse(keyValue.Value.ToString()));
            }
        }
		// 正常終了
		return true;
	}

	/*
	 * クエスト進捗情報の保存用メソッド
	 * */
    // save
	public bool SaveCharacterDataQuestProgress ()
	{
		// obj確認
		if(null == dcqpObj){
			// Looked up by name only while the field is null, and shared with the quest progress
			// load.
			dcqpObj = GameObject.Find ("CharacterDataQuestProgress").gameObject;
		}
		// 値取得
		DataCharacterQuestProgress dqp = dcqpObj.GetComponent<DataCharacterQuestProgress>();
        // Dictionaryにデータを加工する
        Dictionary<string, object> dataDic = new Dictionary<string, object>();
		// Quest numbers are 1-based in DataCharacterQuestProgress but stored under 0-based string
		// keys. With a count of 3, quests 1, 2 and 3 are written under "0", "1" and "2".
		for( int i = 0; i < dqp.GetQuestProgressCount(); i++){
			// 要素に加える
			bool value = dqp.GetQuestProgress(i + 1);
			// Each i is visited once, so Add never meets a duplicate key.
			dataDic.Add (i.ToString(), value);
		}
        // jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            return false;
        }
		// 保存
		try
		{
            // Quest progress lives under dcqp, the key LoadAllData passes. The Tutorial branch of
            // Awake does not load it.
            PlayerPrefs.SetString("dcqp", jsonSerializeString);
			// 正常終了
			return true;
		}
		catch(PlayerPrefsException)
		{
            // A PlayerPrefsException is logged and turned into a false result instead of reaching
            // the caller.
            Debug.Log("serializeble failed");
			// 異常終了
			return false;
		}
	}

	/*
	 * クエスト進捗情報の取得用メソッド
	 * */
    // load
	public bool LoadCharacterDataQuestProgress (string prefKey)
	{
		// PlayerPrefs.Haskey で存在確認
		// ロードする値が存在しない場合は抜ける
		if(!PlayerPrefs.HasKey(prefKey)){
			return false;
		}
        // 値取得
        string encryptedData = PlayerPrefs.GetString(prefKey);
        if (null == encryptedData)
        {
            return false;
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(encryptedData);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord) {
            return false;
        }
        // obj確認
        if (null == dcqpObj)
        {
            dcqpObj = GameObject.Find("CharacterDataQuestProgress").gameObject;
        }
        // 値取得
        DataCharacterQuestProgress dqp = dcqpObj.GetComponent<DataCharacterQuestProgress>();
        //取得した値をセットする
        foreach (KeyValuePair<string, object> keyValue in parsedRecord)
        {
            // Adding 1 turns each key back into a quest number, so "0" restores quest 1. Entries
            // are applied one at a time without clearing first, so quests absent from the save
            // keep their current state. A key that is not an integer, or a value that is not
            // true/false text, throws.
            dqp.SetQuestProgress(int.Parse(keyValue.Key) + 1, Boolean.Parse(keyValue.Value.ToString()));
        }
		// 正常終了
		return true;
	}

	/*
	 * キャラクター共通情報の保存用メソッド
	 * */
	// SaveCharacterDataCommon
    // @return 保存成功；true／保存失敗；false
    public bool SaveCharacterDataCommon()
	{
		// obj確認
		if(null == dccmn){
			// Looked up by name only while the field is null.
			dccmn = GameObject.Find ("CharacterDataCommon").gameObject;
		}
		// 値取得
		DataCharacterCommon dcc = dccmn.GetComponent<DataCharacterCommon>();
        // Dictionaryにデータを加工する
        Dictionary<string, object> dataDic = new Dictionary<string, object>()
        {
            { "preReg", dcc.GetPreRegFlg() },
            { "gacha", dcc.GetGachaFlg() },
            { "miniGame", dcc.GetMiniGameFlg() },
            { "news", dcc.GetNewsFlg() }
        };
		// Tips flags follow the four fixed flags as tipsInfo_0, tipsInfo_1 and so on, one for each
		// index below GetTipsStatusCount.
		for(int i = 0; i < dcc.GetTipsStatusCount(); i++){
			// 要素に加える
			bool value = dcc.GetTipsStatus(i);
			dataDic.Add ("tipsInfo_" + i, value);
		}
        // jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            // Unlike the status, setting and quest progress saves, the write below has no
            // PlayerPrefsException handler, so such an exception reaches the caller.
            return false;
        }
		// 保存
        PlayerPrefs.SetString("common", jsonSerializeString);
		// 正常終了
		return true;
	}

	/*
	 * キャラクター共通情報の取得用メソッド
	 * */
	// LoadCharacterDataCommon
	// @param string prefkey
    // @return ロード成功；true／ロード失敗；false
    public bool LoadCharacterDataCommon(string prefKey)
	{
		// PlayerPrefs.Haskey で存在確認
		// ロードする値が存在しない場合は抜ける
		if(!PlayerPrefs.HasKey(prefKey)){
			return false;
		}
        // 値取得
        string encryptedData = PlayerPrefs.GetString(prefKey);
        if (null == encryptedData)
        {
            return false;
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(encryptedData);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord) {
            return false;
        }
        // obj確認
        if (null == dccmn)
        {
            dccmn = GameObject.Find("CharacterDataCommon").gameObject;
        }
        // 値取得
        DataCharacterCommon dcc = dccmn.GetComponent<DataCharacterCommon>();
		// Counts how many tips entries have been applied so far. It is also the only index the
		// next tipsInfo key is compared against.
		int tipsStatusNum = 0;
        // jsonデシリアライズした値からロード
        foreach( KeyValuePair<string, object> keyValue in parsedRecord){
            if ("preReg" == keyValue.Key)
            {
                dcc.SetPreRegFlg(Boolean.Parse(keyValue.Value.ToString()));
            }
            else if (("tipsInfo_" + tipsStatusNum) == keyValue.Key)
            {
                // A tips entry applies only when its index equals the counter, so tips entries
                // must arrive in ascending order. Keys met as tipsInfo_1, tipsInfo_0, tipsInfo_2
                // set only index 0: tipsInfo_1 fails to match the counter 0, tipsInfo_0 matches
                // and raises the counter to 1, and tipsInfo_2 then fails to match 1.
                dcc.SetTipsStatus(tipsStatusNum, Boolean.Parse(keyValue.Value.ToString()));
                tipsStatusNum++;
            }
            else if ("gacha" == keyValue.Key)
            {
                dcc.SetGachaFlg(Boolean.Parse(keyValue.Value.ToString()));
            }
            else if ("miniGame" == keyValue.Key)
            {
                dcc.SetMiniGameFlg(Boolean.Parse(keyValue.Value.ToString()));
            }
            else if ("news" == keyValue.Key)
            {
                dcc.SetNewsFlg(Boolean.Parse(keyValue.Value.ToString()));
            }
        }
		// 正常終了
		return true;
	}

	/*
	 * アイテム所持リストの保存用メソッド
	 * */
    // save
	public bool SaveCharacterDataInventryItem()
	{
		// obj確認
		if(null == dcaiObj){
			// Items, seals, fashion, weapons and armor all share this inventory controller object
			// and its single dcaiObj cache.
			dcaiObj = GameObject.Find ("CharacterInventryManageController").gameObject;
		}
		// 値取得
		DataCharacterAllInventry dci = dcaiObj.GetComponent<DataCharacterAllInventry>();
        // Dictionaryにデータを加工する
        Dictionary<string, object> dataDic = new Dictionary<string, object>();
        // Each owned item becomes a nested string dictionary under itemList_0, itemList_1 and so
        // on. The index only keeps the keys unique; the load discards it and rebuilds the list in
        // the decoder's enumeration order.
        int cnt = 0;
        foreach(DataCharacterItem item in dci.charaItemList) {
            // All three values are stored as text. registDate goes through DateTime.ToString in
            // the current culture and is read back with DateTime.Parse under the culture in effect
            // at load time.
            Dictionary<string, string> tmpDic = new Dictionary<string, string>()
            {
                {"itemId", item.GetItemId().ToString() },
                {"itemCount", item.GetItemCount().ToString() },
                {"registDate", item.GetItemRegistDate().ToString() }
            };
            dataDic.Add("itemList_" + cnt.ToString(), tmpDic);
            cnt++;
        }
        // jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            return false;
        }
		// 保存
        PlayerPrefs.SetString("invItem", jsonSerializeString);
		// 正常終了
		return true;
	}

	/*
	 * アイテム所持情報の取得用メソッド
	 * */
    // load
	public bool LoadCharacterDataInventryItem(string prefKey)
	{
		// PlayerPrefs.Haskey で存在確認
		// ロードする値が存在しない場合は抜ける
		if(!PlayerPrefs.HasKey(prefKey)){
			return false;
		}
        // 値取得
        string encryptedData = PlayerPrefs.GetString(prefKey);
        if (null == encryptedData)
        {
            return false;
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(encryptedData);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord) {
            return false;
        }
        // obj確認
        if (null == dcaiObj)
        {
            dcaiObj = GameObject.Find("CharacterInventryManageController").gameObject;
        }
        // 値取得
        DataCharacterAllInventry dci = dcaiObj.GetComponent<DataCharacterAllInventry>();
        // The list is cleared only after decoding has succeeded, so a missing or unreadable save
        // leaves the current items in place. Once it is cleared, an exception while parsing an
        // entry leaves the list holding only the entries added before it.
        dci.charaItemList.Clear();
        // 一つ目の子獲得
        List<object> parsedChildRecode = new List<object>();
        // The top-level keys such as itemList_0 are dropped here. Only the nested records are
        // kept, in enumeration order.
        foreach (KeyValuePair<string, object> keyValue in parsedRecord)
        {
            object tmpObj = keyValue.Value;
            parsedChildRecode.Add(tmpObj);
        }
        // The foreach casts each nested value to Dictionary<string, object>, so the decoder must
        // return nested objects as that type; any other type throws InvalidCastException.
        foreach (Dictionary<string, object> childRecord in parsedChildRecode)
        {
            // DataCharacterItem作成
            DataCharacterItem dcis = new DataCharacterItem();
            // 詳細獲得
            foreach (KeyValuePair<string, object> keyValue in childRecord)
            {
                if ("itemId" == keyValue.Key)
                {
                    // Each recognised field is set on a fresh DataCharacterItem. A field missing
                    // from the record is simply never set by this loop.
                    int value = int.Parse(keyValue.Value.ToString());
                    dcis.SetItemId(value);
                }
                else if ("itemCount" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcis.SetItemCount(value);
                }
                else if ("registDate" == keyValue.Key)
                {
                    DateTime value = DateTime.Parse(keyValue.Value.ToString());
                    dcis.SetItemRegistDate(value);
                }
            }
            // DateCharaのリストに追加
            dci.charaItemList.Add(dcis);
        }
		// 正常終了
		return true;
	}
	/*
	 * 封印所持リストの保存用メソッド
	 * */
	// save
	public bool SaveCharacterDataInventrySeal()
	{
		// obj確認
		if(null == dcaiObj){
			// The seal save uses the same shared inventory object as the other inventory
			// categories.
			dcaiObj = GameObject.Find ("CharacterInventryManageController").gameObject;
		}
		// 値取得
		DataCharacterAllInventry dci = dcaiObj.GetComponent<DataCharacterAllInventry>();
        // Dictionaryにデータを加工する
        Dictionary<string, object> dataDic = new Dictionary<string, object>();
        int cnt = 0;
        // Seals are written the same way as items, keyed sealList_N, with ec stored alongside the
        // ID and registration date.
        foreach (DataCharacterSeal item in dci.charaSealList) {
            Dictionary<string, string> tmpDic = new Dictionary<string, string>()
            {
                {"sealId", item.GetSealId().ToString() },
                {"ec", item.GetEc().ToString() },
                {"registDate", item.GetSealRegistDate().ToString() }
            };
            dataDic.Add("sealList_" + cnt.ToString(), tmpDic);
            cnt++;
        }
        // jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            return false;
        }
		// 保存
        PlayerPrefs.SetString("invSeal", jsonSerializeString);
		// 正常終了
		return true;
	}

	/*
	 * 封印所持情報の取得用メソッド
	 * */
	// load
	public bool LoadCharacterDataInventrySeal(string prefKey)
	{
		// PlayerPrefs.Haskey で存在確認
		// ロードする値が存在しない場合は抜ける
		if(!PlayerPrefs.HasKey(prefKey)){
			return false;
		}
        // 値取得
        string encryptedData = PlayerPrefs.GetString(prefKey);
        if (null == encryptedData)
        {
            return false;
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(encryptedData);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord)
        {
            return false;
        }
        // obj確認
        if (null == dcaiObj)
        {
            dcaiObj = GameObject.Find("CharacterInventryManageController").gameObject;
        }
        // 値取得
        DataCharacterAllInventry dci = dcaiObj.GetComponent<DataCharacterAllInventry>();
        // As with items, clearing waits until decoding succeeds, and the list is rebuilt from the
        // nested records in enumeration order.
        dci.charaSealList.Clear();
        List<object> parsedChildRecode = new List<object>();
        foreach (KeyValuePair<string, object> keyValue in parsedRecord)
        {
            object tmpObj = keyValue.Value;
            parsedChildRecode.Add(tmpObj);
        }
        // Each nested value is cast to Dictionary<string, object>, the same requirement on the
        // decoder as for items.
        foreach (Dictionary<string, object> childRecord in parsedChildRecode)
        {
            // DataCharacterSeal作成
            DataCharacterSeal dcss = new DataCharacterSeal();
            // 詳細獲得
            foreach (KeyValuePair<string, object> keyValue in childRecord)
            {
                if ("sealId" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcss.SetSealId(value);
                }
                else if ("ec" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    // ec is read back as int, matching the int text GetEc produced on save.
                    dcss.SetEc(value);
                }
                else if ("registDate" == keyValue.Key)
                {
                    DateTime value = DateTime.Parse(keyValue.Value.ToString());
                    dcss.SetSealRegistDate(value);
                }
            }
            // DateCharaのリストに追加
            dci.charaSealList.Add(dcss);
        }
		// 正常終了
		return true;
	}
	/*
	 * ファッション所持リストの保存用メソッド
	 * */
	// save
	public bool SaveCharacterDataInventryFashion()
	{
		// obj確認
		if(null == dcaiObj){
			dcaiObj = GameObject.Find ("CharacterInventryManageController").gameObject;
		}
		// 値取得
		DataCharacterAllInventry dci = dcaiObj.GetComponent<DataCharacterAllInventry>();
        // Dictionaryにデータを加工する
        Dictionary<string, object> dataDic = new Dictionary<string, object>();
        int cnt = 0;
        // Fashion entries carry only an ID and a registration date, keyed fashionList_N.
        foreach (DataCharacterFashion items in dci.charaFashionList) {
            Dictionary<string, string> tmpDic = new Dictionary<string, string>()
            {
                {"fashionId", items.GetFashionId().ToString() },
                {"registDate", items.GetFashionRegistDate().ToString() }
            };
            dataDic.Add("fashionList_" + cnt.ToString(), tmpDic);
            cnt++;
        }
        // jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            return false;
        }
		// 保存
        PlayerPrefs.SetString("invFashion", jsonSerializeString);
		// 正常終了
		return true;
	}

	/*
	 * ファッション所持情報の取得用メソッド
	 * */
	// load
	public bool LoadCharacterDataInventryFashion(string prefKey)
	{
		// PlayerPrefs.Haskey で存在確認
		// ロードする値が存在しない場合は抜ける
		if(!PlayerPrefs.HasKey(prefKey)){
			return false;
		}
        // 値取得
        string encryptedData = PlayerPrefs.GetString(prefKey);
        if (null == encryptedData)
        {
            return false;
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(encryptedData);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord)
        {
            return false;
        }
        // obj確認
        if (null == dcaiObj)
        {
            dcaiObj = GameObject.Find("CharacterInventryManageController").gameObject;
        }
        // 値取得
        DataCharacterAllInventry dci = dcaiObj.GetComponent<DataCharacterAllInventry>();
        // Cleared after a successful decode; the entries then come back through the same two
        // passes used for items and seals.
        dci.charaFashionList.Clear();
        List<object> parsedChildRecode = new List<object>();
        foreach (KeyValuePair<string, object> keyValue in parsedRecord)
        {
            object tmpObj = keyValue.Value;
            parsedChildRecode.Add(tmpObj);
        }
        foreach (Dictionary<string, object> childRecord in parsedChildRecode)
        {
            // DataCharacterFashion作成
            DataCharacterFashion dcf = new DataCharacterFashion();
            // 詳細獲得
            foreach (KeyValuePair<string, object> keyValue in childRecord)
            {
                // Only fashionId and registDate are recognised; any other field in a record is
                // ignored.
                if ("fashionId" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcf.SetFashionId(value);
                }
                else if ("registDate" == keyValue.Key)
                {
                    DateTime value = DateTime.Parse(keyValue.Value.ToString());
                    dcf.SetFashionRegistDate(value);
                }
            }
            // DateCharaのリストに追加
            dci.charaFashionList.Add(dcf);
        }
		// 正常終了
		return true;
	}
	/*
	 * 武器所持リストの保存用メソッド
	 * */
	// save
	public bool SaveCharacterDataInventryWeapon()
	{
		// obj確認
		if(null == dcaiObj){
			dcaiObj = GameObject.Find ("CharacterInventryManageController").gameObject;
		}
		// 値取得
		DataCharacterAllInventry dci = dcaiObj.GetComponent<DataCharacterAllInventry>();
        // Dictionaryにデータを加工する
        Dictionary<string, object> dataDic = new Dictionary<string, object>();
        int cnt = 0;
        // Each weapon is saved with an attack value from the master record for its weapon ID, not
        // from the owned weapon. For that lookup the ID is cast to uint without a range check, so
        // a negative ID wraps to a large value.
        foreach (DataCharacterWeapon item in dci.charaWeaponList)
        {
            // GetWeaponsInfo must return a non-null record for every owned weapon ID; otherwise
            // the GetAtk call below throws and nothing is written.
            DataWeapon dataWeapon = loadXmlObj.GetWeaponsInfo((uint)(item.GetWeaponId()));
            // The avatar and atlas names are stored as returned, while every other field goes
            // through ToString.
            Dictionary<string, string> tmpDic = new Dictionary<string, string>()
            {
                {"uniqueId", item.GetUniqueId().ToString() },
                {"weaponId", item.GetWeaponId().ToString() },
                {"wName", item.GetWeaponName().ToString() },
                {"equipLv", item.GetEquipLv().ToString() },
                {"grade", item.GetGrade().ToString() },
                {"exp", item.GetExp().ToString() },
                {"nextExp", item.GetNextExp().ToString() },
                {"atk", dataWeapon.GetAtk().ToString() },
                {"ec", item.GetEc().ToString() },
                {"avatarName", item.GetWeaponAvaterName() },
                {"avatarAtlasName", item.GetWeaponAtlasName() },
                {"registDate", item.GetWeaponRegistDate().ToString() }
            };
            // Weapons are keyed weaponList_N, with N counting up from 0 in list order.
            dataDic.Add("weaponList_" + cnt.ToString(), tmpDic);
            cnt++;
        }
        // jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            return false;
        }
		// 保存
        PlayerPrefs.SetString("invWeapon", jsonSerializeString);
		// 正常終了
		return true;
	}

	/*
	 * 武器所持情報の取得用メソッド
	 * */
	// load
	public bool LoadCharacterDataInventryWeapon(string prefKey)
	{
		// PlayerPrefs.Haskey で存在確認
		// ロードする値が存在しない場合は抜ける
		if(!PlayerPrefs.HasKey(prefKey)){
			return false;
		}
        // 値取得
        string encryptedData = PlayerPrefs.GetString(prefKey);
        if (null == encryptedData)
        {
            return false;
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(encryptedData);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord)
        {
            return false;
        }
        // obj確認
        if (null == dcaiObj)
        {
            dcaiObj = GameObject.Find("CharacterInventryManageController").gameObject;
        }
        // 値取得
        DataCharacterAllInventry dci = dcaiObj.GetComponent<DataCharacterAllInventry>();
        // The weapon list is cleared only after decoding succeeds, then rebuilt from the nested
        // records.
        dci.charaWeaponList.Clear();
        List<object> parsedChildRecode = new List<object>();
        foreach (KeyValuePair<string, object> keyValue in parsedRecord)
        {
            object tmpObj = keyValue.Value;
            parsedChildRecode.Add(tmpObj);
        }
        foreach (Dictionary<string, object> childRecord in parsedChildRecode)
        {
            // DataCharacterWeapon作成
            DataCharacterWeapon dcw = new DataCharacterWeapon();
            // 詳細獲得
            foreach (KeyValuePair<string, object> keyValue in childRecord)
            {
                // Each recognised field is set on a fresh DataCharacterWeapon. Unknown fields are
                // skipped, and missing ones are never set.
                if ("uniqueId" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetUniqueId(value);
                }
                else if ("weaponId" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetWeaponId(value);
                }
                else if ("wName" == keyValue.Key)
                {
                    string value = keyValue.Value.ToString();
                    dcw.SetWeaponName(value);
                }
                else if ("equipLv" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetEquipLv(value);
                }
                else if ("grade" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetGrade(value);
                }
                else if ("exp" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetExp(value);
                }
                else if ("nextExp" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetNextExp(value);
                }
                else if ("atk" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    // The attack saved from master data is restored onto the owned weapon through
                    // SetWeaponAtk, so after a load the weapon carries the master value from the
                    // time of saving.
                    dcw.SetWeaponAtk(value);
                }
                else if ("ec" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetEc(value);
                }
                else if ("avatarName" == keyValue.Key)
                {
                    string value = keyValue.Value.ToString();
                    dcw.SetWeaponAvatarName(value);
                }
                else if ("avatarAtlasName" == keyValue.Key)
                {
                    string value = keyValue.Value.ToString();
                    dcw.SetWeaponAtlasName(value);
                }
                else if ("registDate" == keyValue.Key)
                {
                    DateTime value = DateTime.Parse(keyValue.Value.ToString());
                    dcw.SetWeaponRegistDate(value);
                }
            }
            // DateCharaのリストに追加
            dci.charaWeaponList.Add(dcw);
        }
		// 正常終了
		return true;
	}
	/*
	 * 防具所持リストの保存用メソッド
	 * */
	// save
	public bool SaveCharacterDataInventryArmor()
	{
		// obj確認
		if(null == dcaiObj){
			dcaiObj = GameObject.Find ("CharacterInventryManageController").gameObject;
		}
		// 値取得
		DataCharacterAllInventry dci = dcaiObj.GetComponent<DataCharacterAllInventry>();
        // Dictionaryにデータを加工する
        Dictionary<string, object> dataDic = new Dictionary<string, object>();
        int cnt = 0;
        foreach (DataCharacterArmor item in dci.charaArmorList)
        {
            // Armor mirrors the weapon save. def comes from the master record that GetArmorsInfo
            // returns for the uint-cast armor ID, and that record must exist for every owned
            // armor.
            DataArmor dataArmor = loadXmlObj.GetArmorsInfo((uint)(item.GetArmorId()));
            Dictionary<string, string> tmpDic = new Dictionary<string, string>()
            {
                {"uniqueId", item.GetUniqueId().ToString() },
                {"armorId", item.GetArmorId().ToString() },
                {"aName", item.GetArmorName().ToString() },
                {"equipLv", item.GetEquipLv().ToString() },
                {"grade", item.GetGrade().ToString() },
                {"exp", item.GetExp().ToString() },
                {"nextExp", item.GetNextExp().ToString() },
                {"def", dataArmor.GetDef().ToString() },
                {"ec", item.GetEc().ToString() },
                {"registDate", item.GetArmorRegistDate().ToString() }
            };
            // Armor is keyed armorList_N, in list order.
            dataDic.Add("armorList_" + cnt.ToString(), tmpDic);
            cnt++;
        }
        // jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            return false;
        }
		// 保存
        PlayerPrefs.SetString("invArmor", jsonSerializeString);
		// 正常終了
		return true;
	}

	/*
	 * 防具所持情報の取得用メソッド
	 * */
	// load
	public bool LoadCharacterDataInventryArmor(string prefKey)
	{
		// PlayerPrefs.Haskey で存在確認
		// ロードする値が存在しない場合は抜ける
		if(!PlayerPrefs.HasKey(prefKey)){
			return false;
		}
        // 値取得
        string encryptedData = PlayerPrefs.GetString(prefKey);
        if (null == encryptedData)
        {
            return false;
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(encryptedData);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord)
        {
            return false;
        }
        // obj確認
        if (null == dcaiObj)
        {
            dcaiObj = GameObject.Find("CharacterInventryManageController").gameObject;
        }
        // 値取得
        DataCharacterAllInventry dci = dcaiObj.GetComponent<DataCharacterAllInventry>();
        // The armor list is cleared only after decoding succeeds, then rebuilt from the nested
        // records.
        dci.charaArmorList.Clear();
        List<object> parsedChildRecode = new List<object>();
        foreach (KeyValuePair<string, object> keyValue in parsedRecord)
        {
            object tmpObj = keyValue.Value;
            parsedChildRecode.Add(tmpObj);
        }
        foreach (Dictionary<string, object> childRecord in parsedChildRecode)
        {
            // DataCharacterArmor作成
            DataCharacterArmor dcw = new DataCharacterArmor();
            // 詳細獲得
            foreach (KeyValuePair<string, object> keyValue in childRecord)
            {
                if ("uniqueId" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetUniqueId(value);
                }
                else if ("armorId" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetArmorId(value);
                }
                else if ("aName" == keyValue.Key)
                {
                    string value = keyValue.Value.ToString();
                    dcw.SetArmorName(value);
                }
                else if ("equipLv" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetEquipLv(value);
                }
                else if ("grade" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetGrade(value);
                }
                else if ("exp" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetExp(value);
                }
                else if ("nextExp" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetNextExp(value);
                }
                else if ("def" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    // The def saved from master data is restored onto the owned armor through
                    // SetArmorDef.
                    dcw.SetArmorDef(value);
                }
                else if ("ec" == keyValue.Key)
                {
                    int value = int.Parse(keyValue.Value.ToString());
                    dcw.SetEc(value);
                }
                else if ("registDate" == keyValue.Key)
                {
                    DateTime value = DateTime.Parse(keyValue.Value.ToString());
                    dcw.SetArmorRegistDate(value);
                }
            }
            // DateCharaのリストに追加
            dci.charaArmorList.Add(dcw);
        }
		// 正常終了
		return true;
	}
	/*
	 * サウンド情報の保存用メソッド
	 * */
	// save
	public bool SaveSoundManager()
	{
		// obj確認
		if(null == soundObj){
			// The sound settings live on the SoundManager's volume member, which both save and
			// load reach through sm.volume.
			soundObj = GameObject.Find ("SoundManageController").gameObject;
		}
		// 値取得
		SoundManager sm = soundObj.GetComponent<SoundManager>();
        // Dictionaryにデータを加工する
        Dictionary<string, object> dataDic = new Dictionary<string, object>()
        {
            { "bgm_volume", sm.volume.GetBgmVolume() },
            { "se_volume", sm.volume.GetSeVolume() },
            { "bgm_mute", sm.volume.GetBgmMute() },
            { "se_mute", sm.volume.GetSeMute() }
        };
        // jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            return false;
        }
		// 保存
        PlayerPrefs.SetString("sound", jsonSerializeString);
		// 正常終了
		return true;
	}

	/*
	 * サウンド情報の取得用メソッド
	 * */
	// load
	public bool LoadSoundManager(string prefKey)
	{
		// PlayerPrefs.Haskey で存在確認
		// ロードする値が存在しない場合は抜ける
		if(!PlayerPrefs.HasKey(prefKey)){
			return false;
		}
        // 値取得
        string encryptedData = PlayerPrefs.GetString(prefKey);
        if (null == encryptedData)
        {
            return false;
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(encryptedData);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord)
        {
            return false;
        }
        // obj確認
        if (null == soundObj)
        {
            soundObj = GameObject.Find("SoundManageController").gameObject;
        }
        // 値取得
        SoundManager sm = soundObj.GetComponent<SoundManager>();
        // jsonデシリアライズした値からロード
        foreach (KeyValuePair<string, object> keyValue in parsedRecord)
        {
            // Volumes come back as float and mute flags as bool. float.Parse reads the decoded
            // value's ToString text under the current culture, so its decimal separator must match
            // that culture's.
            if ("bgm_volume" == keyValue.Key)
            {
                sm.volume.SetBgmVolume(float.Parse(keyValue.Value.ToString()));
            }
            else if ("se_volume" == keyValue.Key)
            {
                sm.volume.SetSeVolume(float.Parse(keyValue.Value.ToString()));
            }
            else if ("bgm_mute" == keyValue.Key)
            {
                sm.volume.SetBgmMute(bool.Parse(keyValue.Value.ToString()));
            }
            else if ("se_mute" == keyValue.Key)
            {
                sm.volume.SetSeMute(bool.Parse(keyValue.Value.ToString()));
            }
        }
		// 正常終了
		return true;
	}

    /*
	 * カタリビディア情報の保存用メソッド
	 * */
    public bool SaveCharacterDataKataripedia(int kind)
    {
        // obj確認
        if (null == dcdia)
        {
            // Looked up by name only while the field is null, and shared by all six Kataripedia
            // kinds.
            dcdia = GameObject.Find("CharacterDataKataribedia").gameObject;
        }
        // 値取得
        DataCharacterKataribedia dckt = dcdia.GetComponent<DataCharacterKataribedia>();
        // Dictionaryにデータを加工する
        Dictionary<string, object> dataDic = new Dictionary<string, object>();
        string recode = string.Empty;
        // Only kinds 1, 2, 3, 5, 6 and 7 select a list and a key. This mapping must stay in step
        // with the key LoadAllData and Awake pass for each kind.
        if (kind == 2)
        {
            foreach (KeyValuePair<int, bool> wepData in dckt.wepBediaList)
            {
                // Each entry is stored with its int key as text and its bool as "True" or "False".
                // Boolean.Parse on load accepts that text.
                dataDic.Add(wepData.Key.ToString(), wepData.Value.ToString());
            }
            // recordWep is the key the loads pair with kind 2; the other branches set the key for
            // their own kind in the same way.
            recode = "recordWep";
        }
        else if (kind == 3)
        {
            foreach (KeyValuePair<int, bool> amrData in dckt.amrBediaList)
            {
                dataDic.Add(amrData.Key.ToString(), amrData.Value.ToString());
            }
            recode = "recordAmr";
        }
        else if (kind == 1)
        {
            foreach (KeyValuePair<int, bool> iteData in dckt.iteBediaList)
            {
                dataDic.Add(iteData.Key.ToString(), iteData.Value.ToString());
            }
            recode = "recordIte";
        }
        else if (kind == 5)
        {
            foreach (KeyValuePair<int, bool> fasData in dckt.fasBediaList)
            {
                dataDic.Add(fasData.Key.ToString(), fasData.Value.ToString());
            }
            recode = "recordFas";
        }
        else if (kind == 6)
        {
            foreach (KeyValuePair<int, bool> eneData in dckt.eneBediaList)
            {
                dataDic.Add(eneData.Key.ToString(), eneData.Value.ToString());
            }
            recode = "recordEne";
        }
        else if (kind == 7)
        {
            foreach (KeyValuePair<int, bool> npcData in dckt.npcBediaList)
            {
                dataDic.Add(npcData.Key.ToString(), npcData.Value.ToString());
            }
            recode = "recordNpc";
        }
        // jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            return false;
        }
        // 保存
        PlayerPrefs.SetString(recode, jsonSerializeString);
        // 正常終了
        return true;
    }

    /*
     * カタリビディア情報の取得用メソッド
     * */
    public bool LoadCharacterDataKataripedia(int kind, string prefKey)
    {
        // PlayerPrefs.Haskey で存在確認
        // ロードする値が存在しない場合は抜ける
        if (!PlayerPrefs.HasKey(prefKey))
        {
            return false;
        }
        // 値取得
        string encryptedData = PlayerPrefs.GetString(prefKey);
        if (null == encryptedData)
        {
            return false;
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(encryptedData);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord)
        {
            return false;
        }
        // obj確認
        if (null == dcdia)
        {
            dcdia = GameObject.Find("CharacterDataKataribedia").gameObject;
        }
        // 値取得
        DataCharacterKataribedia dckt = dcdia.GetComponent<DataCharacterKataribedia>();
        // Only the list for the given kind is cleared, and only after decoding succeeded; the
        // other kinds' lists are untouched.
        if (kind == 2)
        {
            dckt.wepBediaList.Clear();
        }
        else if (kind == 3)
        {
            dckt.amrBediaList.Clear();
        }
        else if (kind == 1)
        {
            dckt.iteBediaList.Clear();
        }
        else if (kind == 5)
        {
            dckt.fasBediaList.Clear();
        }
        else if (kind == 6)
        {
            dckt.eneBediaList.Clear();
        }
        else if (kind == 7)
        {
            dckt.npcBediaList.Clear();
        }
        // jsonデシリアライズしたレコードをbool値に変換してリストに加える
        foreach (KeyValuePair<string, object> keyValue in parsedRecord)
        {
            // The kind is checked again for each entry. Keys are parsed as int and values as bool,
            // and an entry that fails to parse throws with the list already cleared and partly
            // refilled.
            if (kind == 2) {
                dckt.wepBediaList.Add(int.Parse(keyValue.Key.ToString()), Boolean.Parse(keyValue.Value.ToString()));
            }
            else if (kind == 3)
            {
                dckt.amrBediaList.Add(int.Parse(keyValue.Key.ToString()), Boolean.Parse(keyValue.Value.ToString()));
            }
            else if (kind == 1)
            {
                dckt.iteBediaList.Add(int.Parse(keyValue.Key.ToString()), Boolean.Parse(keyValue.Value.ToString()));
            }
            else if (kind == 5)
            {
                dckt.fasBediaList.Add(int.Parse(keyValue.Key.ToString()), Boolean.Parse(keyValue.Value.ToString()));
            }
            else if (kind == 6)
            {
                dckt.eneBediaList.Add(int.Parse(keyValue.Key.ToString()), Boolean.Parse(keyValue.Value.ToString()));
            }
            else if (kind == 7)
            {
                dckt.npcBediaList.Add(int.Parse(keyValue.Key.ToString()), Boolean.Parse(keyValue.Value.ToString()));
            }
        }
        // 正常終了
        return true;
    }

    /*
	 * ミニゲーム情報の保存用メソッド
	 * */
    public bool SaveCharacterDataMiniGame()
    {
        // obj確認
        if (null == dcmg)
        {
            // Looked up by name only while the field is null.
            dcmg = GameObject.Find("CharacterDataMiniGame").gameObject;
        }
        // 値取得
        DataCharacterMiniGame dckt = dcmg.GetComponent<DataCharacterMiniGame>();
        // Dictionaryにデータを加工する
        Dictionary<string, object> dataDic = new Dictionary<string, object>();
        // The mini game record always goes to recordMiniGame, the key used by the loads in
        // LoadAllData and in the LogicPuzzle branch of Awake.
        string recode = "recordMiniGame";
        foreach (KeyValuePair<int, string> miniGame in dckt.miniGameInfo)
        {
            // Keys are ints stored as text. Values are already strings, so ToString returns the
            // same text.
            dataDic.Add(miniGame.Key.ToString(), miniGame.Value.ToString());
        }
        // jsonシリアライズ
        string jsonSerializeString = jsmng.SetJsonEncodeGameData(dataDic);
        // serializeできてないので保存しない
        if (null == jsonSerializeString)
        {
            return false;
        }
        // 保存
        PlayerPrefs.SetString(recode, jsonSerializeString);
        // 正常終了
        return true;
    }

    /*
     * ミニゲーム情報の取得用メソッド
     * */
    public bool LoadCharacterDataMiniGame(string prefKey)
    {
        // PlayerPrefs.Haskey で存在確認
        // ロードする値が存在しない場合は抜ける
        if (!PlayerPrefs.HasKey(prefKey))
        {
            return false;
        }
        // 値取得
        string encryptedData = PlayerPrefs.GetString(prefKey);
        if (null == encryptedData)
        {
            return false;
        }
        // json文字列をデシリアライズ
        Dictionary<string, object> parsedRecord = jsmng.GetJsonDecodeGameData(encryptedData);
        // 保存データの取得に失敗したら抜ける
        if (null == parsedRecord)
        {
            return false;
        }
        // obj確認
        if (null == dcmg)
        {
            dcmg = GameObject.Find("CharacterDataMiniGame").gameObject;
        }
        // 値取得
        DataCharacterMiniGame dckt = dcmg.GetComponent<DataCharacterMiniGame>();

        // Cleared only after decoding succeeds. Each key is parsed back to int and each value kept
        // as text, so the map is rebuilt with the entries that were saved.
        dckt.miniGameInfo.Clear();
        foreach (KeyValuePair<string, object> keyValue in parsedRecord)
        {
            dckt.miniGameInfo.Add(int.Parse(keyValue.Key.ToString()), keyValue.Value.ToString());
        }
        // 正常終了
        return true;
    }
}
