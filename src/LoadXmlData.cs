/*
 * Loads the game's data tables from XML text assets under Resources/Xml and answers lookups
 * against them. Each table becomes a list of string-to-string dictionaries, one dictionary per
 * record, and lookups turn matching records into typed data objects. A static flag in Awake keeps
 * one instance alive across scene loads, and Start then runs the loaders once, after which the
 * lookup methods can be used. Every loader parses one file, walks the elements with one tag, and
 * copies only the child elements it knows into a fresh dictionary; all loaders reuse the same
 * document, asset and row fields. Lookups scan a list from the start, compare the id's decimal
 * text with the stored text, and return the first match, an empty result or null, while the gacha
 * and logic reward methods pick a row by subtracting weights from a random roll. The footer
 * message and puzzle lists are not loaded by Start and stay empty until their loaders are called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// XMLデータ取り出しクラス
/// </summary>
public class LoadXmlData : MonoBehaviour {
	
	/// <summary>
	/// Each list in this block holds one dictionary per XML record, keyed by child element name,
	/// with the element's inner text as the value; values stay strings until a lookup parses them.
	/// This one is filled only by GetPuzzle, which clears it before reloading.
	/// </summary>
	public List<Dictionary<string, string>> puzzles = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> enemys = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> skills = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> items = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> weapons = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> armors = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> seals = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> fashions = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> encounts = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> drops = new List<Dictionary<string, string>>();
	/// <summary>
	/// Filled only by GetFooterMessageFromXml, which Start does not call, so GetFooterMesInfoByNo
	/// matches nothing until that loader has run.
	/// </summary>
	public List<Dictionary<string, string>> fMessages = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> stages = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> quests = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> gachas = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> qAnimations = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> qMessages = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> tips = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> tutorials = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> npcs = new List<Dictionary<string, string>>();
	/// <summary>
	/// Holds the EquipNextExpList records; GetSynsFromXml fills it, and GetSynList and
	/// GetSynNextExp read it.
	/// </summary>
	public List<Dictionary<string, string>> nextexps = new List<Dictionary<string, string>>();
	/// <summary>
	/// Tile records from LogicPuzzlePositionList, read by the GetBaseTile lookups for positions and
	/// grid columns and rows.
	/// </summary>
	public List<Dictionary<string, string>> base_tiles = new List<Dictionary<string, string>>();
	public List<Dictionary<string, string>> logic_puzzles = new List<Dictionary<string,string>>();
	/// <summary>
	/// Weighted reward rows, grouped by rank_id, read by GetLogicReward(int rankId).
	/// </summary>
	public List<Dictionary<string, string>> logic_rewards = new List<Dictionary<string,string>>();
	
	/// <summary>
	/// Shared by every loader and replaced on each call, so after Start it holds the last file
	/// parsed, LogicRewardList; it is not kept per table.
	/// </summary>
	public XmlDocument xmlDoc;
    /// <summary>
    /// The record being built; each loader assigns a new dictionary for every element before adding
    /// it to a list, so no two records share one dictionary.
    /// </summary>
    Dictionary<string, string> obj;
	/// <summary>
	/// Asset from the most recent Resources.Load; when a path has no asset, Resources.Load returns
	/// null and reading its text throws NullReferenceException, which stops the rest of Start.
	/// </summary>
	TextAsset textXml;										// テキストアセット
	
	/// <summary>
	/// Static, so it survives scene reloads and is shared by every instance; nothing here sets it
	/// back to false.
	/// </summary>
	public static bool created = false;
	
	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// The first instance to wake sets the flag and is kept across scene changes. Any later
		// one, such as a copy placed in a scene that is loaded again, destroys its own game
		// object, so only one set of loaded lists exists.
		if(!created)
		{
			DontDestroyOnLoad(gameObject);
			created = true;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// xmlデータ読込み
	/// </summary>
	void Start () {
		// Each loader appends to its list without clearing it, so this sequence has to run only
		// once per instance; running it again would add a second copy of every record, and lookups
		// would still return the first copy. No loader reads another loader's list, so the order
		// between them carries no data dependency.
		GetItemsFromXml();
		GetSkillsFromXml();
		GetWeaponsFromXml();
		GetArmorsFromXml();
		GetSealsFromXml();
		GetFashionsFromXml();
		GetEnemysFromXml();
		GetEncountsFromXml();
		GetEnemyDropsFromXml();
		GetGachasFromXml();
		GetStagesFromXml();
		GetQuestsFromXml();
		GetQuestAnimationsFromXml();
		GetQuestMessagesFromXml();
		GetTipsFromXml();
		GetTutorialsFromXml();
		GetNpcsFromXml();
		GetSynsFromXml();
		GetBaseTileFromXml();
		GetLogicPuzzleFromXml();
		GetLogicRewardFromXml();
	}
	
	/// <summary>
	/// 敵一覧リストデータを返す.
	/// </summary>
	/// <returns>敵一覧リストデータ</returns>
	public List<Dictionary<string, string>> GetEnemyList()
	{
		// Returns the live list rather than a copy, so a caller that changes it changes what every
		// lookup on enemies sees.
		return this.enemys;
	}
	
	/// <summary>
	/// 敵一覧XMLデータを取得.
	/// </summary>
	public void GetEnemysFromXml()
	{
		// Parses EnemyList and turns each element tagged enemy into one record.
		// GetElementsByTagName matches the tag at any depth, and children with names not listed
		// below, along with text and comment nodes, are skipped.
		this.textXml = (TextAsset)Resources.Load("Xml/EnemyList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("enemy");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            // InnerText is stored unchanged, including any surrounding whitespace, so a padded
            // number will not equal the id text that the lookups compare against.
            foreach (XmlNode subnode in nodeList)
            {
				if("e_name" == subnode.Name)
				{
					// Dictionary.Add throws ArgumentException if the same child element appears
					// twice in one enemy, and that exception ends the whole load.
					this.obj.Add("e_name", subnode.InnerText);
				} 
				else if("lv" == subnode.Name)
				{
					this.obj.Add("lv", subnode.InnerText);
				}
				else if("type" == subnode.Name)
				{
					this.obj.Add("type", subnode.InnerText);
				}
				else if("e_no" == subnode.Name)
				{
					this.obj.Add("e_no", subnode.InnerText);
				}
				else if("exp" == subnode.Name)
				{
					this.obj.Add("exp", subnode.InnerText);
				}
				else if("money" == subnode.Name)
				{
					this.obj.Add("money", subnode.InnerText);
				}
				else if("explanation" == subnode.Name)
				{
					this.obj.Add("explanation", subnode.InnerText);
				}
				else if("at_name" == subnode.Name)
				{
					this.obj.Add("at_name", subnode.InnerText);
				}
				else if("e_img" == subnode.Name)
				{
					this.obj.Add("e_img", subnode.InnerText);
				}
				else if("hp" == subnode.Name)
				{
					this.obj.Add("hp", subnode.InnerText);
				}
				else if("atk" == subnode.Name)
				{
					this.obj.Add("atk", subnode.InnerText);
				}
				else if("def" == subnode.Name)
				{
					this.obj.Add("def", subnode.InnerText);
				}
			}
			// A record that lacks a child is still added; a later lookup throws
			// KeyNotFoundException when it reads the missing key.
			this.enemys.Add(this.obj);
		}
	}
	
	/// <summary>
	/// 敵ステータスデータ取得
	/// </summary>
	/// <param name="eId">敵ID</param>
	/// <returns>敵ステータスデータ</returns>
	public DataEnemyStatus GetEnemyStatusData(int eId)
	{
		// Matching uses eId's decimal text, so e_no must be written without leading zeros or
		// padding: for eId 7, "7" matches but "07" does not.
		foreach(Dictionary<string, string> enemy in enemys)
		{
			if(eId.ToString() == enemy["e_no"])
			{
				// Does not create an object: it finds the scene object named DataEnemyStatus and
				// overwrites its component, so every call returns the same instance, and a later
				// call replaces values an earlier caller still holds. GameObject.Find returns null
				// when no such active object exists, which makes this line throw.
				DataEnemyStatus data = GameObject.Find("DataEnemyStatus").gameObject.GetComponent<DataEnemyStatus>();
				// Numbers go through Parse, so an empty or non-numeric entry throws
				// FormatException, and a negative value in a field parsed as uint throws
				// OverflowException.
				data.SetLv(uint.Parse(enemy["lv"]));
				data.SetEnemyType(uint.Parse(enemy["type"]));
				data.SetExp(int.Parse(enemy["exp"]));
				data.SetMoney(int.Parse(enemy["money"]));
				data.SetEnemyId(int.Parse(enemy["e_no"]));
				// The hp text is parsed twice, as unsigned for the maximum and signed for the
				// current value, so both start out equal.
				data.SetHp(uint.Parse(enemy["hp"]));
				data.SetHpNow(int.Parse(enemy["hp"]));
				data.SetAtlasName(enemy["at_name"]);
				data.SetImgName(enemy["e_img"]);
				data.SetName(enemy["e_name"]);
				data.SetAtk(uint.Parse(enemy["atk"]));
				data.SetDef(uint.Parse(enemy["def"]));
				
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// 敵ID別出現データを取得
	/// </summary>
	/// <param name="eId">敵ID</param>
	/// <returns>出現データ</returns>
	public DataEnemy GetEnemyData(int eId)
	{
		// Unlike GetEnemyStatusData, this builds a new DataEnemy on every call and also copies the
		// explanation; hp, atk and def are parsed as signed ints here.
		foreach(Dictionary<string, string> enemy in enemys)
		{
			if(eId.ToString() == enemy["e_no"])
			{			
				DataEnemy data = new DataEnemy();
				data.SetLv(uint.Parse(enemy["lv"]));
				data.SetEnemyType(uint.Parse(enemy["type"]));
				data.SetExp(int.Parse(enemy["exp"]));
				data.SetMoney(int.Parse(enemy["money"]));
				data.SetEnemyId(int.Parse(enemy["e_no"]));
				data.SetExplanation(enemy["explanation"]);
				data.SetHp(int.Parse(enemy["hp"]));
				data.SetAtlasName(enemy["at_name"]);
				data.SetImgName(enemy["e_img"]);
				data.SetEnemyName(enemy["e_name"]);
				data.SetEnemyAtk(int.Parse(enemy["atk"]));
				data.SetEnemyDef(int.Parse(enemy["def"]));
								
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// 出現リストデータを返す.
	/// </summary>
	/// <returns>出現リストデータ</returns>
	public List<Dictionary<string, string>> GetEncountList()
	{
		// Returns the live list of encounter records rather than a copy.
		return this.encounts;
	}
	
	/// <summary>
	/// 出現XMLデータを取得.
	/// </summary>
	public void GetEncountsFromXml()
	{
		// Parses QuestEncountList, tag encount; each record ties a stage and quest pair to three
		// enemy numbers.
		this.textXml = (TextAsset)Resources.Load("Xml/QuestEncountList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("encount");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("stage_no" == subnode.Name)
				{
					this.obj.Add("stage_no", subnode.InnerText);
				} 
				else if("quest_no" == subnode.Name)
				{
					this.obj.Add("quest_no", subnode.InnerText);
				}
				else if("enemy_1" == subnode.Name)
				{
					this.obj.Add("enemy_1", subnode.InnerText);
				}
				else if("enemy_2" == subnode.Name)
				{
					this.obj.Add("enemy_2", subnode.InnerText);
				}
				else if("enemy_3" == subnode.Name)
				{
					this.obj.Add("enemy_3", subnode.InnerText);
				}
			}
			this.encounts.Add(this.obj);
		}
	}
	
	/// <summary>
	/// 出現特定データ取得
	/// </summary>
	/// <param name="sId">ステージID</param>
	/// <param name="qId">クエストID</param>
	/// <returns>出現データ</returns>
	public DataEncount GetEncountData(int sId, int qId)
	{
		// Both numbers must match; the first record for a pair wins, so a repeated pair later in
		// the file is never returned.
		foreach(Dictionary<string, string> encount in encounts)
		{
			if(sId.ToString() == encount["stage_no"]
			&& qId.ToString() == encount["quest_no"])
			{			
				DataEncount data = new DataEncount();
				data.SetStage(int.Parse(encount["stage_no"]));
				data.SetQuest(int.Parse(encount["quest_no"]));
				// Enemy slots are zero-based here, enemy_1 going to slot 0 through enemy_3 to slot
				// 2; a record without all three keys makes this throw.
				data.SetEnemyId(0, int.Parse(encount["enemy_1"]));
				data.SetEnemyId(1, int.Parse(encount["enemy_2"]));
				data.SetEnemyId(2, int.Parse(encount["enemy_3"]));
				
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// ドロップリストデータを返す.
	/// </summary>
	/// <returns>ドロップリストデータ</returns>
	public List<Dictionary<string, string>> GetEnemyDropList()
	{
		return this.drops;
	}
	
	/// <summary>
	/// ドロップXMLデータを取得.
	/// </summary>
	public void GetEnemyDropsFromXml()
	{
		// Parses EnemyDropList, tag drop: four type and id pairs for each enemy number.
		this.textXml = (TextAsset)Resources.Load("Xml/EnemyDropList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("drop");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("e_no" == subnode.Name)
				{
					this.obj.Add("e_no", subnode.InnerText);
				} 
				else if("type1" == subnode.Name)
				{
					this.obj.Add("type1", subnode.InnerText);
				}
				else if("drop_id1" == subnode.Name)
				{
					this.obj.Add("drop_id1", subnode.InnerText);
				}
				else if("type2" == subnode.Name)
				{
					this.obj.Add("type2", subnode.InnerText);
				}
				else if("drop_id2" == subnode.Name)
				{
					this.obj.Add("drop_id2", subnode.InnerText);
				}
				else if("type3" == subnode.Name)
				{
					this.obj.Add("type3", subnode.InnerText);
				}
				else if("drop_id3" == subnode.Name)
				{
					this.obj.Add("drop_id3", subnode.InnerText);
				}
				else if("type4" == subnode.Name)
				{
					this.obj.Add("type4", subnode.InnerText);
				}
				else if("drop_id4" == subnode.Name)
				{
					this.obj.Add("drop_id4", subnode.InnerText);
				}
			}
			this.drops.Add(this.obj);
		}
	}
	
	/// <summary>
	/// ドロップ特定データ取得
	/// </summary>
	/// <param name="eId">敵ID</param>
	/// <returns>ドロップデータ</returns>
	public DataDrop GetDropData(int eId)
	{
		foreach(Dictionary<string, string> drop in drops)
		{
			if(eId.ToString() == drop["e_no"])
			{			
				DataDrop data = new DataDrop();
				data.SetEnemyNo(eId);
				// Drop slots are numbered 1 to 4 here, not 0 to 3, each slot taking the typeN and
				// drop_idN pair with the same digit. The enemy number comes from eId rather than
				// being parsed from the record.
				data.SetDropItem(1, int.Parse(drop["type1"]), int.Parse(drop["drop_id1"]));
				data.SetDropItem(2, int.Parse(drop["type2"]), int.Parse(drop["drop_id2"]));
				data.SetDropItem(3, int.Parse(drop["type3"]), int.Parse(drop["drop_id3"]));
				data.SetDropItem(4, int.Parse(drop["type4"]), int.Parse(drop["drop_id4"]));
				
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// アイテムリストデータを返す.
	/// </summary>
	/// <returns>アイテムリストデータ</returns>
	public List<Dictionary<string, string>> GetItemList()
	{
		// Returns the live list of item records rather than a copy.
		return this.items;
	}
	
	/// <summary>
	/// アイテム一覧XMLデータを取得.
	/// </summary>
	public void GetItemsFromXml()
	{
		// Parses ItemList, tag item; spec is kept as text while type, effect and grade are parsed
		// as numbers by GetItemsInfo.
		this.textXml = (TextAsset)Resources.Load("Xml/ItemList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("item");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("name" == subnode.Name)
				{
					this.obj.Add("name", subnode.InnerText);
				} 
				else if("type" == subnode.Name)
				{
					this.obj.Add("type", subnode.InnerText);
				}
				else if("item_no" == subnode.Name)
				{
					this.obj.Add("item_no", subnode.InnerText);
				}
				else if("grade" == subnode.Name)
				{
					this.obj.Add("grade", subnode.InnerText);
				}
				else if("effect" == subnode.Name)
				{
					this.obj.Add("effect", subnode.InnerText);
				}
				else if("spec" == subnode.Name)
				{
					this.obj.Add("spec", subnode.InnerText);
				}
				else if("explanation" == subnode.Name)
				{
					this.obj.Add("explanation", subnode.InnerText);
				}
				else if("icon_name" == subnode.Name)
				{
					this.obj.Add("icon_name", subnode.InnerText);
				}
			}
			this.items.Add(this.obj);
		}
	}
	
	/// <summary>
	/// アイテムID別アイテム情報を取得
	/// </summary>
	/// <param name="itemId">アイテムID</param>
	/// <returns>アイテム情報</returns>
	public DataItem GetItemsInfo(uint itemId)
	{
		foreach(Dictionary<string, string> item in items)
		{
			// itemId is unsigned, so its text never has a minus sign, and a record whose item_no
			// is negative can never match.
			if(itemId.ToString() == item["item_no"])
			{			
				DataItem data = new DataItem();
				data.SetItemNo(uint.Parse(item["item_no"]));
				data.SetName(item["name"]);
				data.SetItemType(uint.Parse(item["type"]));
				data.SetSpec(item["spec"]);
				data.SetEffect(uint.Parse(item["effect"]));
				data.SetItemGrade(uint.Parse(item["grade"]));
				data.SetExplanation(item["explanation"]);
				data.SetIconName(item["icon_name"]);
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// 武器リストデータを返す.
	/// </summary>
	/// <returns>武器リストデータ</returns>
	public List<Dictionary<string, string>> GetWeaponList()
	{
		// Returns the live list of weapon records rather than a copy.
		return this.weapons;
	}
	
	/// <summary>
	/// 武器XMLデータを取得.
	/// </summary>
	public void GetWeaponsFromXml()
	{
		// Parses WeaponList, tag weapon; besides stats, each record carries the avatar atlas and
		// sprite names that GetAvatarAtlasName reads through GetWeaponsInfo.
		this.textXml = (TextAsset)Resources.Load("Xml/WeaponList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("weapon");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("name" == subnode.Name)
				{
					this.obj.Add("name", subnode.InnerText);
				} 
				else if("weapon_no" == subnode.Name)
				{
					this.obj.Add("weapon_no", subnode.InnerText);
				}
				else if("atk" == subnode.Name)
				{
					this.obj.Add("atk", subnode.InnerText);
				}
				else if("ec" == subnode.Name)
				{
					this.obj.Add("ec", subnode.InnerText);
				}
				else if("grade" == subnode.Name)
				{
					this.obj.Add("grade", subnode.InnerText);
				}
				else if("evolution_id" == subnode.Name)
				{
					this.obj.Add("evolution_id", subnode.InnerText);
				}
				else if("icon_name" == subnode.Name)
				{
					this.obj.Add("icon_name", subnode.InnerText);
				}
				else if("ava_at_name" == subnode.Name)
				{
					this.obj.Add("ava_at_name", subnode.InnerText);
				}
				else if("avatar_name" == subnode.Name)
				{
					this.obj.Add("avatar_name", subnode.InnerText);
				}
				else if("explanation" == subnode.Name)
				{
					this.obj.Add("explanation", subnode.InnerText);
				}
			}
			this.weapons.Add(this.obj);
		}
	}
	
	/// <summary>
	/// 武器ID別武器情報を取得
	/// </summary>
	/// <param name="wNo">武器ID</param>
	/// <returns>武器情報</returns>
	public DataWeapon GetWeaponsInfo(uint wNo)
	{
		foreach(Dictionary<string, string> weapon in weapons)
		{
			if(wNo.ToString() == weapon["weapon_no"])
			{			
				DataWeapon data = new DataWeapon();
				data.SetWeaponId(uint.Parse(weapon["weapon_no"]));
				data.SetName(weapon["name"]);
				data.SetAtk(uint.Parse(weapon["atk"]));
				data.SetEc(uint.Parse(weapon["ec"]));
				data.SetGrade(uint.Parse(weapon["grade"]));
				// evolution_id is parsed as a signed int, unlike the other numbers here, so a
				// negative value loads instead of throwing.
				data.SetEvolId(int.Parse(weapon["evolution_id"]));
				data.SetExplanation(weapon["explanation"]);
				data.SetIconName(weapon["icon_name"]);
				data.SetAvatarAtlas(weapon["ava_at_name"]);
				data.SetAvatarName(weapon["avatar_name"]);
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// 防具リストデータを返す.
	/// </summary>
	/// <returns>防具リストデータ</returns>
	public List<Dictionary<string, string>> GetArmorList()
	{
		return this.armors;
	}
	
	/// <summary>
	/// 防具XMLデータを取得.
	/// </summary>
	public void GetArmorsFromXml()
	{
		// Parses ArmorList, tag armor: the same shape as weapons but with def instead of atk and
		// without avatar fields.
		this.textXml = (TextAsset)Resources.Load("Xml/ArmorList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("armor");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("name" == subnode.Name)
				{
					this.obj.Add("name", subnode.InnerText);
				} 
				else if("armor_no" == subnode.Name)
				{
					this.obj.Add("armor_no", subnode.InnerText);
				}
				else if("def" == subnode.Name)
				{
					this.obj.Add("def", subnode.InnerText);
				}
				else if("ec" == subnode.Name)
				{
					this.obj.Add("ec", subnode.InnerText);
				}
				else if("grade" == subnode.Name)
				{
					this.obj.Add("grade", subnode.InnerText);
				}
				else if("evolution_id" == subnode.Name)
				{
					this.obj.Add("evolution_id", subnode.InnerText);
				}
				else if("icon_name" == subnode.Name)
				{
					this.obj.Add("icon_name", subnode.InnerText);
				}
				else if("explanation" == subnode.Name)
				{
					this.obj.Add("explanation", subnode.InnerText);
				}
			}
			this.armors.Add(this.obj);
		}
	}
	
	/// <summary>
	/// 防具ID別防具情報を取得
	/// </summary>
	/// <param name="aId">防具ID</param>
	/// <returns>防具情報</returns>
	public DataArmor GetArmorsInfo(uint aId)
	{
		// Returns the first armor whose armor_no equals aId's text, parsing ec and grade as
		// unsigned and evolution_id as signed, as for weapons.
		foreach(Dictionary<string, string> armor in armors)
		{
			if(aId.ToString() == armor["armor_no"])
			{			
				DataArmor data = new DataArmor();
				data.SetArmorId(uint.Parse(armor["armor_no"]));
				data.SetName(armor["name"]);
				data.SetDef(uint.Parse(armor["def"]));
				data.SetEc(uint.Parse(armor["ec"]));
				data.SetGrade(uint.Parse(armor["grade"]));
				data.SetEvolId(int.Parse(armor["evolution_id"]));
				data.SetExplanation(armor["explanation"]);
				data.SetIconName(armor["icon_name"]);
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// 宝石リストデータを返す.
	/// </summary>
	/// <returns>宝石リストデータ</returns>
	public List<Dictionary<string, string>> GetSealList()
	{
		return this.seals;
	}
	
	/// <summary>
	/// 宝石XMLデータを取得.
	/// </summary>
	public void GetSealsFromXml()
	{
		// Parses SealList, tag seal: name, number, grade, ec, effect, icon and explanation for
		// each seal.
		this.textXml = (TextAsset)Resources.Load("Xml/SealList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("seal");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("name" == subnode.Name)
				{
					this.obj.Add("name", subnode.InnerText);
				} 
				else if("seal_no" == subnode.Name)
				{
					this.obj.Add("seal_no", subnode.InnerText);
				}
				else if("grade" == subnode.Name)
				{
					this.obj.Add("grade", subnode.InnerText);
				}
				else if("ec" == subnode.Name)
				{
					this.obj.Add("ec", subnode.InnerText);
				}
				else if("effect" == subnode.Name)
				{
					this.obj.Add("effect", subnode.InnerText);
				}
				else if("icon_name" == subnode.Name)
				{
					this.obj.Add("icon_name", subnode.InnerText);
				}
				else if("explanation" == subnode.Name)
				{
					this.obj.Add("explanation", subnode.InnerText);
				}
			}
			this.seals.Add(this.obj);
		}
	}
	
	/// <summary>
	/// 宝石ID別宝石情報を取得
	/// </summary>
	/// <param name="sealId">宝石ID</param>
	/// <returns>宝石情報</returns>
	public DataSeal GetSealsInfo(uint sealId)
	{
		// First match wins; effect, ec and grade are parsed as unsigned, so a negative entry
		// throws OverflowException.
		foreach(Dictionary<string, string> seal in seals)
		{
			if(sealId.ToString() == seal["seal_no"])
			{			
				DataSeal data = new DataSeal();
				data.SetSealNo(uint.Parse(seal["seal_no"]));
				data.SetName(seal["name"]);
				data.SetEc(uint.Parse(seal["ec"]));
				data.SetEffect(uint.Parse(seal["effect"]));
				data.SetGrade(uint.Parse(seal["grade"]));
				data.SetExplanation(seal["explanation"]);
				data.SetIconName(seal["icon_name"]);
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// ファッションリストデータを返す.
	/// </summary>
	/// <returns>ファッションリストデータ</returns>
	public List<Dictionary<string, string>> GetFashionList()
	{
		return this.fashions;
	}
	
	/// <summary>
	/// ファッションXMLデータを取得.
	/// </summary>
	public void GetFashionsFromXml()
	{
		// Parses FashionList, tag fashion; its at_name child becomes the avatar atlas of the
		// DataFashion built later.
		this.textXml = (TextAsset)Resources.Load("Xml/FashionList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("fashion");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("name" == subnode.Name)
				{
					this.obj.Add("name", subnode.InnerText);
				} 
				else if("f_no" == subnode.Name)
				{
					this.obj.Add("f_no", subnode.InnerText);
				}
				else if("grade" == subnode.Name)
				{
					this.obj.Add("grade", subnode.InnerText);
				}
				else if("f_type" == subnode.Name)
				{
					this.obj.Add("f_type", subnode.InnerText);
				}
				else if("icon_name" == subnode.Name)
				{
					this.obj.Add("icon_name", subnode.InnerText);
				}
				else if("at_name" == subnode.Name)
				{
					this.obj.Add("at_name", subnode.InnerText);
				}
				else if("avatar_name" == subnode.Name)
				{
					this.obj.Add("avatar_name", subnode.InnerText);
				}
				else if("explanation" == subnode.Name)
				{
					this.obj.Add("explanation", subnode.InnerText);
				}
			}
			this.fashions.Add(this.obj);
		}
	}
	
	/// <summary>
	/// ファッションID別ファッション情報を取得
	/// </summary>
	/// <param name="fId">ファッションID</param>
	/// <returns>ファッション情報</returns>
	public DataFashion GetFashionsInfo(uint fId)
	{
		foreach(Dictionary<string, string> fashion in fashions)
		{
			if(fId.ToString() == fashion["f_no"])
			{			
				DataFashion data = new DataFashion();
				data.SetFashionId(uint.Parse(fashion["f_no"]));
				data.SetName(fashion["name"]);
				data.SetFtype(uint.Parse(fashion["f_type"]));
				data.SetGrade(uint.Parse(fashion["grade"]));
				data.SetExplanation(fashion["explanation"]);
				data.SetIconName(fashion["icon_name"]);
				// at_name fills the avatar atlas here, the same role ava_at_name plays for
				// weapons.
				data.SetAvatarAtlas(fashion["at_name"]);
				data.SetAvatarName(fashion["avatar_name"]);
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// アバター画像名保持アトラス名を取得
	/// </summary>
	/// <param name="eType">武器/ファッションタイプ</param>
	/// <param name="targetId">武器/ファッションID</param>
	/// <returns>アバター画像名保持アトラス名</returns>
	public string GetAvatarAtlasName(int eType, uint targetId)
	{
		// Returns null when eType is neither 5 nor 2, or when no record has targetId. Type 5 looks
		// up fashions and type 2 weapons: GetAvatarAtlasName(2, 12) returns weapon 12's
		// ava_at_name, while (3, 12) returns null without any lookup.
		string atName = null;
		
		if(5 == eType)
		{
			DataFashion data = GetFashionsInfo(targetId);
			if(data == null)
			{
				return atName;
			}
			atName = data.GetAvatarAtlas();
		}
		else if(2 == eType)
		{
			DataWeapon data = GetWeaponsInfo(targetId);
			if(data == null)
			{
				return atName;
			}
			atName = data.GetAvatarAtlas();
		}
		
		return atName;
	}
	
	/// <summary>
	/// スキルリストデータを返す.
	/// </summary>
	/// <returns>スキルリストデータ</returns>
	public List<Dictionary<string, string>> GetSkillList()
	{
		// Returns the live list of skill records rather than a copy.
		return this.skills;
	}
	
	/// <summary>
	/// スキルXMLデータを取得.
	/// </summary>
	public void GetSkillsFromXml()
	{
		// Parses SkillList, tag skill: number, type, effect, effect time, cost and explanation per
		// skill.
		this.textXml = (TextAsset)Resources.Load("Xml/SkillList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("skill");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("name" == subnode.Name)
				{
					this.obj.Add("name", subnode.InnerText);
				} 
				else if("type" == subnode.Name)
				{
					this.obj.Add("type", subnode.InnerText);
				}
				else if("skill_no" == subnode.Name)
				{
					this.obj.Add("skill_no", subnode.InnerText);
				}
				else if("effect" == subnode.Name)
				{
					this.obj.Add("effect", subnode.InnerText);
				}
				else if("effect_time" == subnode.Name)
				{
					this.obj.Add("effect_time", subnode.InnerText);
				}
				else if("cost" == subnode.Name)
				{
					this.obj.Add("cost", subnode.InnerText);
				}
				else if("explanation" == subnode.Name)
				{
					this.obj.Add("explanation", subnode.InnerText);
				}
			}
			this.skills.Add(this.obj);
		}
	}
	
	/// <summary>
	/// スキルID別スキル情報を取得
	/// </summary>
	/// <param name="skillId">スキルID</param>
	/// <returns>スキル情報</returns>
	public DataSkill GetSkillsInfo(uint skillId)
	{
		// First skill whose skill_no equals skillId's text; every numeric field is parsed as
		// unsigned.
		foreach(Dictionary<string, string> skill in skills)
		{
			if(skillId.ToString() == skill["skill_no"])
			{			
				DataSkill data = new DataSkill();
				data.SetSkillNo(uint.Parse(skill["skill_no"]));
				data.SetName(skill["name"]);
				data.SetSkillType(uint.Parse(skill["type"]));
				data.SetEffect(uint.Parse(skill["effect"]));
				data.SetEffectTime(uint.Parse(skill["effect_time"]));
				data.SetExplanation(skill["explanation"]);
				data.SetCost(uint.Parse(skill["cost"]));
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// フッターメッセージリストデータを返す.
	/// </summary>
	/// <returns>フッターメッセージリストデータ</returns>
	public List<Dictionary<string, string>> GetFootersMessageList()
	{
		return this.fMessages;
	}
	
	/// <summary>
	/// フッターメッセージXMLデータを取得.
	/// </summary>
	public void GetFooterMessageFromXml()
	{
		// Parses FooterMessageList, tag message. QuestMessageList uses the same tag, which causes
		// no mixing because each loader parses its own document.
		this.textXml = (TextAsset)Resources.Load("Xml/FooterMessageList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("message");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("mes_no" == subnode.Name)
				{
					this.obj.Add("mes_no", subnode.InnerText);
				} 
				else if("comment" == subnode.Name)
				{
					this.obj.Add("comment", subnode.InnerText);
				}
			}
			this.fMessages.Add(this.obj);
		}
	}
	
	/// <summary>
	/// Always returns an object, never null; when no record matches the chosen number, its fields
	/// keep whatever DataFooterMessage's constructor gives them.
	/// </summary>
	public DataFooterMessage GetFooterMesInfoByNo(int chgPage, uint mNo)
	{
		uint number;
		
		// Numbers below 99 are used as given; 99 and above, 99 included, switch to a random
		// choice. For mNo 5 the record "5" is searched, while for mNo 150 the number searched
		// depends on the rolls.
		if(99u > mNo)
		{//基本枠内の番号の場合はその番号を取得
			number = mNo;
		}
		else
		{
			// An even roll takes a number from Common.getRandomValue(100, 112), and an odd roll
			// uses chgPage instead, so the same mNo can yield a random message or the one numbered
			// by the page passed in.
			int tmp = Common.getRandomValue(1, 101);
			if(tmp % 2 == 0)
			{
				number = (uint)Common.getRandomValue(100, 112);
			}
			else
			{
				number = (uint)chgPage;
			}
		}
		
		DataFooterMessage data = new DataFooterMessage();
		foreach(Dictionary<string, string> dataMapping in fMessages)
		{
			// The loop stops at the first record with the chosen number, so a repeated mes_no
			// later in the file is never returned.
			if(number.ToString() == dataMapping["mes_no"])
			{			
				data.SetNo(number); 
				data.SetComment(dataMapping["comment"]);
				break;
			}
		}
		
		return data;
	}
	
	/// <summary>
	/// ステージリストデータを返す.
	/// </summary>
	/// <returns>ステージリストデータ</returns>
	public List<Dictionary<string, string>> GetStageList()
	{
		// Returns the live list of stage records rather than a copy.
		return this.stages;
	}
	
	/// <summary>
	/// ステージXMLデータを取得.
	/// </summary>
	public void GetStagesFromXml()
	{
		// Parses StageList, tag stage: number, name, two atlas names and a background name per
		// stage.
		this.textXml = (TextAsset)Resources.Load("Xml/StageList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("stage");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("stage_no" == subnode.Name)
				{
					this.obj.Add("stage_no", subnode.InnerText);
				} 
				else if("name" == subnode.Name)
				{
					this.obj.Add("name", subnode.InnerText);
				}
				else if("at_name" == subnode.Name)
				{
					this.obj.Add("at_name", subnode.InnerText);
				}
				else if("at_l_name" == subnode.Name)
				{
					this.obj.Add("at_l_name", subnode.InnerText);
				}
				else if("bg_name" == subnode.Name)
				{
					this.obj.Add("bg_name", subnode.InnerText);
				}
			}
			this.stages.Add(this.obj);
		}
	}
	
	/// <summary>
	/// ステージ情報取得
	/// </summary>
	/// <param name="sNo">ステージ番号</param>
	/// <returns>ステージデータ</returns>
	public DataStage GetStageInfoByNo(uint sNo)
	{
		// The stage number stored on the result is sNo itself rather than a value parsed from the
		// record, so no number parsing can fail here.
		foreach(Dictionary<string, string> stage in stages)
		{
			if(sNo.ToString() == stage["stage_no"])
			{			
				DataStage data = new DataStage();
				data.SetStageNo(sNo);
				data.SetStName(stage["name"]);
				data.SetAtlasName(stage["at_name"]);
				data.SetAtlasListName(stage["at_l_name"]);
				data.SetBgName(stage["bg_name"]);
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns the number of stages.
	/// </summary>
	public int GetStageInfoCount()
	{
		// Counts loaded records, any repeated stage numbers included, not distinct stages.
		return this.stages.Count;
	}
	
	/// <summary>
	/// クエストリストデータを返す.
	/// </summary>
	/// <returns>クエストリストデータ</returns>
	public List<Dictionary<string, string>> GetQuestList()
	{
		// Returns the live list of quest records rather than a copy.
		return this.quests;
	}
	
	/// <summary>
	/// クエストXMLデータを取得.
	/// </summary>
	public void GetQuestsFromXml()
	{
		// Parses QuestList, tag quest; terminated holds text that lookups compare with "true" and
		// then parse with bool.Parse.
		this.textXml = (TextAsset)Resources.Load("Xml/QuestList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("quest");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("stage_no" == subnode.Name)
				{
					this.obj.Add("stage_no", subnode.InnerText);
				} 
				else if("quest_no" == subnode.Name)
				{
					this.obj.Add("quest_no", subnode.InnerText);
				}
				else if("payment" == subnode.Name)
				{
					this.obj.Add("payment", subnode.InnerText);
				}
				else if("name" == subnode.Name)
				{
					this.obj.Add("name", subnode.InnerText);
				}
				else if("terminated" == subnode.Name)
				{
					this.obj.Add("terminated", subnode.InnerText);
				}
			}
			this.quests.Add(this.obj);
		}
	}
	
	/// <summary>
	/// 最終階層クエスト情報取得
	/// </summary>
	/// <param name="sNo">ステージ番号</param>
	/// <returns>クエストデータ</returns>
	public DataQuest GetTerminateQuest(uint sNo)
	{
		foreach(Dictionary<string, string> quest in quests)
		{
			// The comparison is exact and case-sensitive, so "True" or " true" never matches here
			// even though bool.Parse would accept them; the first such quest of the stage is
			// returned, or null.
			if(sNo.ToString() == quest["stage_no"] 
			&& "true" == quest["terminated"])
			{			
				DataQuest data = new DataQuest();
				data.SetStageNo(uint.Parse(quest["stage_no"]));
				data.SetQuestNo(uint.Parse(quest["quest_no"]));
				data.SetPayment(uint.Parse(quest["payment"]));
				data.SetName(quest["name"]);
				data.SetTerminated(bool.Parse(quest["terminated"]));
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// ステージ指定クエストID配列取得
	/// </summary>
	/// <param name="sNo">ステージ番号</param>
	/// <returns>クエストID配列</returns>
	public List<int> GetQuestsFromStageId(string sNo)
	{	
		// sNo is compared as given, so callers must pass the stored text exactly; the list follows
		// file order and is empty when nothing matches.
		List<int> idList = new List<int>();
		
		foreach(Dictionary<string, string> quest in quests)
		{
			if(sNo == quest["stage_no"])
			{
				idList.Add(int.Parse(quest["quest_no"]));
			}
		}
		
		return idList;
	}
	
	/// <summary>
	/// クエストNo別クエストデータを取得
	/// </summary>
	/// <param name="qNo">クエストNo</param>
	/// <returns>クエストデータ</returns>
	public DataQuest GetQuestInfoByNo(uint qNo)
	{
		foreach(Dictionary<string, string> quest in quests)
		{
			// Matches on quest_no alone, so if two stages reuse a quest number, the record earlier
			// in the file is returned.
			if(qNo.ToString() == quest["quest_no"])
			{			
                DataQuest data = new DataQuest();
				data.SetStageNo(uint.Parse(quest["stage_no"]));
				data.SetQuestNo(uint.Parse(quest["quest_no"]));
				data.SetPayment(uint.Parse(quest["payment"]));
				data.SetName(quest["name"]);
				// bool.Parse throws FormatException unless terminated reads true or false,
				// ignoring case and surrounding whitespace.
				data.SetTerminated(bool.Parse(quest["terminated"]));
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// ガチャリストデータを返す.
	/// </summary>
	/// <returns>ガチャリストデータ</returns>
	public List<Dictionary<string, string>> GetGachaList()
	{
		return this.gachas;
	}
	
	/// <summary>
	/// ガチャ情報取得
	/// </summary>
	/// <param name="sId">シリーズID</param>
	/// <returns>ガチャデータ</returns>
	public DataGacha GetGachaInfoBySeriesId(int sId)
	{
		// Collects every row of series sId and adds their rates into the total weight used for the
		// roll.
		List<DataGacha> gachaList = new List<DataGacha>();
		int nSumRate = 0;
		
		foreach(Dictionary<string, string> gacha in gachas)
		{
			if(sId.ToString() == gacha["series_id"])
			{
				int rate = int.Parse(gacha["rate"]);
				int geatType = int.Parse(gacha["gacha_kind"]);
				int gId = int.Parse(gacha["gacha_id"]);
				DataGacha data = new DataGacha(sId, rate, geatType, gId);
				gachaList.Add(data);
				nSumRate += rate;
			}
		}
		
		// Each row's rate is subtracted from the roll in file order until it reaches zero or
		// below. With rates 10, 30 and 60 (total 100) and a roll of 25: 25 - 10 = 15, then 15 - 30
		// = -15, so the second row is picked; a roll of 0 picks the first row.
		int nGachaValue = Common.getRandomValue(0, nSumRate);
		for(int nCnt= 0; nCnt < gachaList.Count; nCnt++)
		{
			nGachaValue -= gachaList[nCnt].GetRate();
			if( 0 >= nGachaValue )
			{
				// Returns a new DataGacha built from the chosen row's values rather than the list
				// entry itself.
				DataGacha returnData = new DataGacha(gachaList[nCnt].GetSeriesId(), gachaList[nCnt].GetRate(), gachaList[nCnt].GetItemKind(), gachaList[nCnt].GetItemId());
				return returnData;
			}
		}
		
		// Reached when the series has no rows, since the loop never runs, or when the roll stays
		// above zero after every rate has been subtracted.
		return null;
	}
	
	/// <summary>
	/// ガチャXMLデータを取得.
	/// </summary>
	public void GetGachasFromXml()
	{
		// Parses GachaList, tag gacha: series, weight, kind and id per row, read only through
		// GetGachaInfoBySeriesId.
		this.textXml = (TextAsset)Resources.Load("Xml/GachaList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("gacha");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("series_id" == subnode.Name)
				{
					this.obj.Add("series_id", subnode.InnerText);
				} 
				else if("rate" == subnode.Name)
				{
					this.obj.Add("rate", subnode.InnerText);
				}
				else if("gacha_kind" == subnode.Name)
				{
					this.obj.Add("gacha_kind", subnode.InnerText);
				}
				else if("gacha_id" == subnode.Name)
				{
					this.obj.Add("gacha_id", subnode.InnerText);
				}
            }
			this.gachas.Add(this.obj);
		}
	}
	
	/// <summary>
	/// パズル一覧リストデータを返す.
	/// </summary>
	/// <returns>パズル一覧リストデータ</returns>
	public List<Dictionary<string, string>> getPuzzleList()
	{
		return this.puzzles;
	}
	
	/// <summary>
	/// パズル一覧XMLデータを取得.
	/// </summary>
	public void GetPuzzle()
	{
		// Clearing first means repeated calls replace the list instead of appending duplicates,
		// unlike the loaders that Start runs.
		this.puzzles.Clear();
		
		this.textXml = (TextAsset)Resources.Load("Xml/puzzleQuestionList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		// Parses puzzleQuestionList, tag puzzle: number, image name and answer index per puzzle.
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("puzzle");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if(subnode.Name == "p_no")
				{
					this.obj.Add("p_no", subnode.InnerText);
				} 
				else if("p_image" == subnode.Name)
				{
					this.obj.Add("p_image", subnode.InnerText);
				}
				else if("answer_idx" == subnode.Name)
				{
					this.obj.Add("answer_idx", subnode.InnerText);
				}
            }
			this.puzzles.Add(this.obj);
		}
	}
	
	public uint GetPuzzleCount()
	{
		// Counts records loaded by GetPuzzle; it is 0 until that loader has run.
		return (uint)this.puzzles.Count;
	}
	
	/// <summary>
	/// クエスト演出リストデータを返す.
	/// </summary>
	/// <returns>クエスト演出リストデータ</returns>
	public List<Dictionary<string, string>> GetQuestAnimationList()
	{
		// Returns the live list of animation records rather than a copy.
		return this.qAnimations;
	}
	
	/// <summary>
	/// クエスト演出XMLデータを取得.
	/// </summary>
	public void GetQuestAnimationsFromXml()
	{
		// Parses QuestAnimationList, tag animation: quest number, play type text and animation
		// count.
		this.textXml = (TextAsset)Resources.Load("Xml/QuestAnimationList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("animation");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("quest_no" == subnode.Name)
				{
					this.obj.Add("quest_no", subnode.InnerText);
				} 
				else if("play_type" == subnode.Name)
				{
					this.obj.Add("play_type", subnode.InnerText);
				}
				else if("animation_cnt" == subnode.Name)
				{
					this.obj.Add("animation_cnt", subnode.InnerText);
				}
			}
			this.qAnimations.Add(this.obj);
		}
	}
	
	/// <summary>
	/// クエスト演出情報取得
	/// </summary>
	/// <param name="qNo">クエストNo</param>
	/// <returns>クエスト演出データ</returns>
	public DataQuestAnimation GetQuestAnimationByNo(int qNo)
	{
		// First record whose quest_no equals qNo's text; play_type is passed on as text, while
		// quest_no and animation_cnt are parsed.
		foreach(Dictionary<string, string> qAnimation in this.qAnimations)
		{
			if(qNo.ToString() == qAnimation["quest_no"])
			{			
				DataQuestAnimation data = new DataQuestAnimation();
				data.SetQuestId(int.Parse(qAnimation["quest_no"]));
				data.SetPlayType(qAnimation["play_type"]);
				data.SetAnimationCnt(int.Parse(qAnimation["animation_cnt"]));
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// 全クエスト演出クエストNoデータを返す.
	/// </summary>
	/// <returns>全クエスト演出クエストNoデータ</returns>
	public List<int> GetQuestAnimationAllQuestNo()
	{
		// One entry per animation record in file order, repeats included; a record without
		// quest_no makes this throw.
		List<int> questNo = new List<int>();
		
		foreach(Dictionary<string, string> qAnimation in this.qAnimations)
		{			
			DataQuestAnimation data = new DataQuestAnimation();
			questNo.Add(int.Parse(qAnimation["quest_no"]));
		}
		
		return questNo;
	}
	
	/// <summary>
	/// クエストメッセージリストデータを返す.
	/// </summary>
	/// <returns>クエストメッセージリストデータ</returns>
	public List<Dictionary<string, string>> GetQuestMessageList()
	{
		return this.qMessages;
	}
	
	/// <summary>
	/// クエストメッセージXMLデータを取得.
	/// </summary>
	public void GetQuestMessagesFromXml()
	{
		// Parses QuestMessageList, tag message: quest, animation and message numbers with
		// direction and text.
		this.textXml = (TextAsset)Resources.Load("Xml/QuestMessageList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("message");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("quest_no" == subnode.Name)
				{
					this.obj.Add("quest_no", subnode.InnerText);
				} 
				else if("animation_no" == subnode.Name)
				{
					this.obj.Add("animation_no", subnode.InnerText);
				}
				else if("mes_no" == subnode.Name)
				{
					this.obj.Add("mes_no", subnode.InnerText);
				}
				else if("direction" == subnode.Name)
				{
					this.obj.Add("direction", subnode.InnerText);
				}
				else if("text" == subnode.Name)
				{
					this.obj.Add("text", subnode.InnerText);
				}
			}
			this.qMessages.Add(this.obj);
		}
	}
	
	/// <summary>
	/// クエストメッセージリスト情報取得
	/// </summary>
	/// <param name="qNo">クエストNo</param>
	/// <param name="animNo">演出No</param>
	/// <returns>クエストメッセージリストデータ</returns>
	public List<DataQuestMessage> GetQuestMessagesMultiInfoByAnimNo(int qNo, int animNo)
	{
		// Every message whose quest and animation numbers both match is returned in file order,
		// not sorted by mes_no; the list is empty when nothing matches.
		List<DataQuestMessage> messageData = new List<DataQuestMessage>();
		
		foreach(Dictionary<string, string> messageMulti in this.qMessages)
		{
			if(qNo.ToString() == messageMulti["quest_no"]
			&& animNo.ToString() == messageMulti["animation_no"])
			{			
				DataQuestMessage data = new DataQuestMessage();
				data.SetQuestId(int.Parse(messageMulti["quest_no"]));
				data.SetAnimNo(int.Parse(messageMulti["animation_no"]));
				data.SetMesNo(int.Parse(messageMulti["mes_no"]));
				data.SetDirection(messageMulti["direction"]);
				data.SetText(messageMulti["text"]);
				
				messageData.Add(data);
			}
		}
		
		return messageData;
	}
	
	/// <summary>
	/// TIPSリストデータを返す.
	/// </summary>
	/// <returns>TIPSリストデータ</returns>
	public List<Dictionary<string, string>> GetTipsList()
	{
		return this.tips;
	}
	
	/// <summary>
	/// TIPS情報XMLデータを取得.
	/// </summary>
	public void GetTipsFromXml()
	{
		// Parses TipsList, tag tip; one help id or tips id can span several records, one per page.
		this.textXml = (TextAsset)Resources.Load("Xml/TipsList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("tip");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("tips_id" == subnode.Name)
				{
					this.obj.Add("tips_id", subnode.InnerText);
				} 
				else if("help_id" == subnode.Name)
				{
					this.obj.Add("help_id", subnode.InnerText);
				}
				else if("page" == subnode.Name)
				{
					this.obj.Add("page", subnode.InnerText);
				}
				else if("title" == subnode.Name)
				{
					this.obj.Add("title", subnode.InnerText);
				}
				else if("detail" == subnode.Name)
				{
					this.obj.Add("detail", subnode.InnerText);
				}
			}
			this.tips.Add(this.obj);
		}
	}
	
	/// <summary>
	/// TIPS情報取得
	/// </summary>
	/// <param name="hId">ヘルプID</param>
	/// <returns>TIPSデータ</returns>
	public List<DataTips> GetTipsInfoByHelpId(int hId)
	{
		// Collects every page for help id hId in file order; each result gets help id, page, title
		// and detail, but not tips id.
		List<DataTips> data = new List<DataTips>();
		
		foreach(Dictionary<string, string> tip in tips)
		{
			if(hId.ToString() == tip["help_id"])
			{			
				DataTips tipsData = new DataTips();
				tipsData.SetHelpId(int.Parse(tip["help_id"]));
				tipsData.SetPage(int.Parse(tip["page"]));
				tipsData.SetTitle(tip["title"]);
				tipsData.SetDetail(tip["detail"]);
				
				data.Add(tipsData);
			}
		}
		
		return data;
	}
	
	/// <summary>
	/// TIPS情報取得
	/// </summary>
	/// <param name="tId">TIPS ID</param>
	/// <returns>TIPSデータ</returns>
	public List<DataTips> GetTipsInfoByNo(int tId)
	{
		// Collects every page for tips id tId in file order; each result gets tips id, page, title
		// and detail, but not help id.
		List<DataTips> data = new List<DataTips>();
		data.Clear();
		foreach(Dictionary<string, string> tip in tips)
		{
			if(tId.ToString() == tip["tips_id"])
			{
				DataTips tipsData = new DataTips();
				tipsData.SetTipsId(int.Parse(tip["tips_id"]));
				tipsData.SetPage(int.Parse(tip["page"]));
				tipsData.SetTitle(tip["title"]);
				tipsData.SetDetail(tip["detail"]);
				
				data.Add(tipsData);
			}
		}
		return data;
	}
	
	/// <summary>
	/// Both the tips id and the page must match; null when no record has that pair.
	/// </summary>
	public DataTips GetTipsInfoByNoAndPage(int tId,int pa)
	{
		foreach(Dictionary<string, string> tip in tips)
		{
			if(tId.ToString() == tip["tips_id"] && pa.ToString() == tip["page"])
			{			
				DataTips tipsData = new DataTips();
				tipsData.SetTipsId(int.Parse(tip["tips_id"]));
				tipsData.SetPage(int.Parse(tip["page"]));
				tipsData.SetTitle(tip["title"]);
				tipsData.SetDetail(tip["detail"]);
				return tipsData;
			}
		}
		return null;
	}
	
	/// <summary>
	/// チュートリアルリストデータを返す.
	/// </summary>
	/// <returns>チュートリアルリストデータ</returns>
	public List<Dictionary<string, string>> GetTutorialList()
	{
		return this.tutorials;
	}
	
	/// <summary>
	/// チュートリアルXMLデータを取得.
	/// </summary>
	public void GetTutorialsFromXml()
	{
		// Parses TutorialMessageList, tag tu_message: tutorial number, message number, arrow event
		// and text.
		this.textXml = (TextAsset)Resources.Load("Xml/TutorialMessageList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("tu_message");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("tutorial_no" == subnode.Name)
				{
					this.obj.Add("tutorial_no", subnode.InnerText);
				} 
				else if("mes_no" == subnode.Name)
				{
					this.obj.Add("mes_no", subnode.InnerText);
				}
				else if("arrow_event" == subnode.Name)
				{
					this.obj.Add("arrow_event", subnode.InnerText);
				}
				else if("text" == subnode.Name)
				{
					this.obj.Add("text", subnode.InnerText);
				}
			}
			this.tutorials.Add(this.obj);
		}
	}

	/// <summary>
	/// チュートリアルリスト情報取得
	/// </summary>
	/// <param name="tutoNo">チュートリアルNo</param>
	/// <returns>チュートリアルメッセージリストデータ</returns>
	public List<DataTutorialMessage> GetTutorialMessagesMultiInfoByTutoNo(int tutoNo)
	{
		// All messages of the tutorial in file order; arrow_event is parsed as an int, so an empty
		// entry throws FormatException.
		List<DataTutorialMessage> Data = new List<DataTutorialMessage>();
		
		foreach(Dictionary<string, string> messageMulti in this.tutorials)
		{
			if(tutoNo.ToString() == messageMulti["tutorial_no"])
			{			
				DataTutorialMessage data = new DataTutorialMessage();
				data.SetTutorialNo(int.Parse(messageMulti["tutorial_no"]));
				data.SetMesNo(int.Parse(messageMulti["mes_no"]));
				data.SetArrowEvent(int.Parse(messageMulti["arrow_event"]));
				data.SetText(messageMulti["text"]);
				
				Data.Add(data);
			}
		}
		
		return Data;
	}
	
	/// <summary>
	/// NPCリストデータを返す.
	/// </summary>
	/// <returns>NPCリストデータ</returns>
	public List<Dictionary<string, string>> GetNpcList()
	{
		return this.npcs;
	}
	
	/// <summary>
	/// NPCXMLデータを取得.
	/// </summary>
	public void GetNpcsFromXml()
	{
		// Parses NpcList, tag npc; e_quest_id links each NPC to a quest number.
		this.textXml = (TextAsset)Resources.Load("Xml/NpcList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("npc");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("n_no" == subnode.Name)
				{
					this.obj.Add("n_no", subnode.InnerText);
				} 
				else if("n_name" == subnode.Name)
				{
					this.obj.Add("n_name", subnode.InnerText);
				}
				else if("at_name" == subnode.Name)
				{
					this.obj.Add("at_name", subnode.InnerText);
				}
				else if("e_quest_id" == subnode.Name)
				{
					this.obj.Add("e_quest_id", subnode.InnerText);
				}
				else if("explanation" == subnode.Name)
				{
					this.obj.Add("explanation", subnode.InnerText);
				}
			}
			this.npcs.Add(this.obj);
		}
	}
	
	/// <summary>
	/// NPC特定データ取得
	/// </summary>
	/// <param name="nNo">NPCID</param>
	/// <returns>NPCデータ</returns>
	public DataNpc GetNpcData(int nNo)
	{
		// First NPC whose n_no equals nNo's text; e_quest_id is parsed into the encounter id.
		foreach(Dictionary<string, string> npc in npcs)
		{
			if(nNo.ToString() == npc["n_no"])
			{			
				DataNpc data = new DataNpc();
				data.SetNpcId(int.Parse(npc["n_no"]));
				data.SetNpcName(npc["n_name"]);
				data.SetAtlasName(npc["at_name"]);
				data.SetEncountId(int.Parse(npc["e_quest_id"]));
				data.SetExplanation(npc["explanation"]);
				
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// クエスト別出現NPC取得
	/// </summary>
	/// <param name="qNo">クエストNo</param>
	/// <returns>NPCデータ</returns>
	public DataNpc GetNpcDataByQuestNo(int qNo)
	{
		// Searches by quest number instead of NPC number and returns the first NPC whose
		// e_quest_id matches, so only one NPC per quest can be reached this way.
		foreach(Dictionary<string, string> npc in npcs)
		{
			if(qNo.ToString() == npc["e_quest_id"])
			{			
				DataNpc data = new DataNpc();
				data.SetNpcId(int.Parse(npc["n_no"]));
				data.SetNpcName(npc["n_name"]);
				data.SetAtlasName(npc["at_name"]);
				data.SetEncountId(int.Parse(npc["e_quest_id"]));
				data.SetExplanation(npc["explanation"]);
				
				return data;
			}
		}
		return null;
	}
	
	/// <summary>
	/// シナジーリストデータを返す.
	/// </summary>
	/// <returns>シナジーリストデータ</returns>
	public List<Dictionary<string, string>> GetSynList()
	{
		// Returns the live next experience list filled by GetSynsFromXml.
		return this.nextexps;
	}
	
	/// <summary>
	/// シナジーXMLデータを取得.
	/// </summary>
	public void GetSynsFromXml()
	{
		// Parses EquipNextExpList, tag nextexp: one row per grade and level holding the experience
		// needed.
		this.textXml = (TextAsset)Resources.Load("Xml/EquipNextExpList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("nextexp");
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("grade_no" == subnode.Name)
				{
					this.obj.Add("grade_no", subnode.InnerText);
				}
				else if("lv" == subnode.Name)
				{
					this.obj.Add("lv", subnode.InnerText);
				}
				else if("next_exp" == subnode.Name)
				{
					this.obj.Add("next_exp", subnode.InnerText);
				}
			}
			this.nextexps.Add(this.obj);
		}
	}
	
	/// <summary>
	/// 次Lvに必要な経験値情報取得
	/// </summary>
	/// <param name="gr">グレード</param>
	/// <param name="l">次のレベル</param>
	/// <returns>経験値</returns>
	public int GetSynNextExp(int gr, int l)
	{
		// GetSynNextExp(3, 5) returns the next_exp of the row with grade_no "3" and lv "5". It
		// returns 0 when no row matches, which a caller cannot tell apart from a stored 0.
		foreach(Dictionary<string, string> nextExp in nextexps)
		{
			if(gr.ToString() == nextExp["grade_no"] && l.ToString() == nextExp["lv"])
			{
				return int.Parse(nextExp["next_exp"]);
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Returns the live list of tile records rather than a copy.
	/// </summary>
	public List<Dictionary<string, string>> GetBaseTileList()
	{
		return this.base_tiles;
	}
	
	public void GetBaseTileFromXml()
	{
		// Parses LogicPuzzlePositionList, tag tile: tile number, position and grid column and row
		// for each tile.
		this.textXml = (TextAsset)Resources.Load("Xml/LogicPuzzlePositionList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("tile");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("tile_no" == subnode.Name)
				{
					this.obj.Add("tile_no", subnode.InnerText);
				} 
				else if("pos_x" == subnode.Name)
				{
					this.obj.Add("pos_x", subnode.InnerText);
				}
				else if("pos_y" == subnode.Name)
				{
					this.obj.Add("pos_y", subnode.InnerText);
				}
				else if("col" == subnode.Name)
				{
					this.obj.Add("col", subnode.InnerText);
				}
				else if("row" == subnode.Name)
				{
					this.obj.Add("row", subnode.InnerText);
				}
			}
			this.base_tiles.Add(this.obj);
		}
	}
	
	public Vector3 GetBaseTilePosition(int tNo)
	{
		// Stays at the zero vector when no tile matches; float.Parse reads the coordinates using
		// the current culture's number format.
		Vector3 pos = new Vector3(0,0,0);
		
		foreach(Dictionary<string, string> temp in base_tiles)
		{
			if(tNo.ToString() == temp["tile_no"])
			{
				float x = float.Parse(temp["pos_x"].ToString());
				float y = float.Parse(temp["pos_y"].ToString());
				pos = new Vector3(x, y, 0.0f);
				return pos;
			}
		}
		
		return pos;
	}
	
	public int[] GetBaseTileColRow(int tNo)
	{
		// Stays {0, 0} when no tile matches, which is indistinguishable from a tile stored at
		// column 0, row 0.
		int[] retDatas = new int[2]; // { col, row }
		
		foreach(Dictionary<string, string> temp in base_tiles)
		{
			if(tNo.ToString() == temp["tile_no"])
			{
				int col = int.Parse(temp["col"].ToString());
				int row = int.Parse(temp["row"].ToString());
				retDatas[0] = col;
				retDatas[1] = row;
				return retDatas;
			}
		}
		return retDatas;
	}
	
	public List<int> GetBaseTileIdFromCol(int co)
	{
		// Tile numbers of every tile in column co, in file order; empty when none.
		List<int> retDatas = new List<int>();
		foreach(Dictionary<string, string> temp in base_tiles)
		{
			if(co.ToString() == temp["col"])
			{
				retDatas.Add( int.Parse(temp["tile_no"].ToString()) );
			}
		}
		return retDatas;
	}
	
	public List<int> GetBaseTileIdFromRow(int ro)
	{
		// Tile numbers of every tile in row ro, in file order; empty when none.
		List<int> retDatas = new List<int>();
		foreach(Dictionary<string, string> temp in base_tiles)
		{
			if(ro.ToString() == temp["row"])
			{
				retDatas.Add( int.Parse(temp["tile_no"].ToString()) );
			}
		}
		return retDatas;
	}
	
	/// <summary>
	/// Returns the live list of logic puzzle records rather than a copy.
	/// </summary>
	public List<Dictionary<string, string>> GetLogicPuzzleList()
	{
		return this.logic_puzzles;
	}
	
	public void GetLogicPuzzleFromXml()
	{
		// Parses LogicPuzzleQuestionList, tag logic; ans_tile holds comma-separated tile numbers.
		this.textXml = (TextAsset)Resources.Load("Xml/LogicPuzzleQuestionList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("logic");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("logic_no" == subnode.Name)
				{
					this.obj.Add("logic_no", subnode.InnerText);
				} 
				else if("logic_name" == subnode.Name)
				{
					this.obj.Add("logic_name", subnode.InnerText);
				}
				else if("ans_tile" == subnode.Name)
				{
					this.obj.Add("ans_tile", subnode.InnerText);
				}
				else if("atlas_name" == subnode.Name)
				{
					this.obj.Add("atlas_name", subnode.InnerText);
				}
				else if("correct_image" == subnode.Name)
				{
					this.obj.Add("correct_image", subnode.InnerText);
				}
				
				
			}
			this.logic_puzzles.Add(this.obj);
		}
	}
	
	/// <summary>
	/// ロジックパズル問題の正解視点の取得
	/// </summary>
	/// <param name="l">ロジックパズルID</param>
	/// <returns>int配列</returns>
	public List<int> GetLogicPuzzleAnswer(int l)
	{
		List<int> retData = new List<int>();
		
		foreach(Dictionary<string, string> temp in logic_puzzles)
		{
			if(l.ToString() == temp["logic_no"])
			{
				// For "3,7, 12" the result is 3, 7 and 12, since TryParse accepts surrounding
				// whitespace; an empty or bad piece, as after a trailing comma, adds 0 because
				// TryParse sets num to 0 on failure. The loop does not stop at the first match, so
				// records sharing one logic_no have their answers joined.
				string[] rDatas = temp["ans_tile"].Split(',');
				
				foreach(string t in rDatas)
				{
					int num;
					int.TryParse(t, out num);
					retData.Add( num );
				}
			}
		}
		
		return retData;
	}
	
	/// <summary>
	/// ロジックパズル問題のタイトル任意取得
	/// </summary>
	/// <param name="l">ロジックパズルID</param>
	/// <returns>ロジックパズル問題のタイトル</returns>
	public string GetLogicPuzzleTitle(int l)
	{
		// Stays empty when no record has logic_no l.
		string temp2 = string.Empty;
		
		foreach(Dictionary<string, string> temp in logic_puzzles)
		{
			if(l.ToString() == temp["logic_no"])
			{
				temp2 = temp["logic_name"].ToString();
				break;
			}
		}
		
		return temp2;
	}
	
	/// <summary>
	/// 大ロジックパズル問題のスプライト情報取得
	/// </summary>
	/// <param name="l">ロジックパズルID</param>
	/// <returns>アトラス名と正解画像名</returns>
	public string[] GetLogicPuzzleSpriteInfo(int l)
	{
		// Element 0 is the atlas name and element 1 the correct image; both stay empty when no
		// record matches.
		string[] temp2 = new string[2]{string.Empty, string.Empty};
		
		foreach(Dictionary<string, string> temp in logic_puzzles)
		{
			if(l.ToString() == temp["logic_no"])
			{
				temp2[0] = temp["atlas_name"].ToString();
				temp2[1] = temp["correct_image"].ToString();
				break;
			}
		}
		
		return temp2;
	}
	
	/// <summary>
	/// ロジックパズル問題の正解報酬リストデータを返す
	/// </summary>
	/// <returns>ロジックパズル問題の正解報酬リストデータ</returns>
	public List<Dictionary<string, string>> GetLogicReward()
	{
		// Parameterless overload returning the live reward list; the int overload below instead
		// rolls for a single reward.
		return this.logic_rewards;
	}
	
	public void GetLogicRewardFromXml()
	{
		// Parses LogicRewardList, tag reward: rank, weight, reward kind and reward id per row.
		this.textXml = (TextAsset)Resources.Load("Xml/LogicRewardList");
		this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.textXml.text);
		XmlNodeList nodes = this.xmlDoc.GetElementsByTagName("reward");
		
		foreach (XmlNode node in nodes) {
			
            XmlNodeList nodeList = node.ChildNodes;
            this.obj = new Dictionary<string, string>();
			
            foreach (XmlNode subnode in nodeList)
            {
				if("rank_id" == subnode.Name)
				{
					this.obj.Add("rank_id", subnode.InnerText);
				} 
				else if("rate" == subnode.Name)
				{
					this.obj.Add("rate", subnode.InnerText);
				}
				else if("r_kind" == subnode.Name)
				{
					this.obj.Add("r_kind", subnode.InnerText);
				}
				else if("r_id" == subnode.Name)
				{
					this.obj.Add("r_id", subnode.InnerText);
				}
			}
			this.logic_rewards.Add(this.obj);
		}
	}
	
	public Dictionary<string, int> GetLogicReward(int rankId)
	{
		Dictionary<string, int> rDatas = new Dictionary<string,int>();
		// Rolls once and subtracts each matching row's rate in file order; the first row that
		// brings the roll to zero or below wins. With rates 50, 30 and 20 and a roll of 60: 60 -
		// 50 = 10, then 10 - 30 = -20, so the second row is chosen.
		int roll = Common.getRandomValue(0, 100);
		Debug.Log("rank:" + rankId);
		foreach(Dictionary<string, string> temp in logic_rewards)
		{
			if(rankId.ToString() == temp["rank_id"])
			{
				roll -= int.Parse( temp["rate"].ToString() );
				if( 0 >= roll )
				{
					// A new dictionary per call, holding exactly the keys r_kind and r_id as
					// parsed ints.
					rDatas.Add("r_kind", int.Parse( temp["r_kind"].ToString() ));
					rDatas.Add("r_id", int.Parse( temp["r_id"].ToString() ));
					return rDatas;
				}
			}
		}
		// Null when rankId has no rows or when the roll is still above zero after all its rates.
		return null;
	}
}
