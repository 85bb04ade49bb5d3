/*
 * Runs one puzzle battle scene. It builds the layout, gauges, item slots, skill button and player
 * stats, then fights three enemies taken in turn from the stage's encounter data. The battle ends
 * in either a clear sequence with a reward popup or a failure sequence. Time-driven gauges run as
 * coroutines that are started and stopped by name: the enemy action meter counts down to an enemy
 * attack, the affection score meter decays and feeds the player's damage, and the two HP bars
 * drain or fill toward the stored HP ratios. Skills and items come in through the public Wrapper
 * methods, which set skillUseStatus, buff values and timers that the gauge coroutines read on
 * every tick. Animation ends and network replies come back through numbered SpriteStudioSetting
 * finish callbacks and through method names registered with WwwManageController, so many steps
 * here only start a sequence whose next step is triggered from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

/// <summary>
/// Every reference is looked up by GameObject name in Awake or Start, so the scene must contain
/// objects with exactly these names, such as "AllDataList", "Panel-basePanel" and
/// "Particle-Camera". Otherwise GameObject.Find returns null and the chained .gameObject or
/// GetComponent call throws.
/// </summary>
public class BattleManageController : MonoBehaviour
{
	// 通信先URL
	private const string REQUEST_URL = "http://203.0.113.10/app";

	// コントローラー系
	private LoadXmlData loadXmlObj;
	/// <summary>
	/// Used only by WrapperQuestLoseInitComp, to save all data just before the Menu scene is
	/// loaded.
	/// </summary>
	private GameSaveLoadManage slmng;

	// データ系
	private DataCharacterStatus charaData;
	private DataCharacterSetting charaSetData;
	private DataCharacterQuestProgress charaProg;
	/// <summary>
	/// Inventory store. attackDamage looks up the equipped weapon here by its unique id, and
	/// WrapperRewardPopupInit inserts the dropped rewards into it.
	/// </summary>
	private DataCharacterAllInventry dcai;
	/// <summary>
	/// Record store written by AddEnemyRecord when an enemy appears, by AddNpcRecord when a quest
	/// start animation plays, and by the Add...Record calls for rewarded drops.
	/// </summary>
	private DataCharacterKataribedia dck;
	/// <summary>
	/// The current enemy. InitEnemyData replaces it with the entry for the next undefeated enemy,
	/// and WrapperRewardPopupInit later reassigns it to each encounter enemy in turn.
	/// </summary>
	private DataEnemyStatus enemyData;
	/// <summary>
	/// Set by InitEnemyData from stageId and questId. Its enemy ids are indexed by the defeat count
	/// from GetCrushingNorma, and the reward popup reads all three again for drops.
	/// </summary>
	private DataEncount encountData;

	// ゲームオブジェクト系
	private GameObject rootObj;
	/// <summary>
	/// The puzzle controller. It is messaged by method name to reload the panels (ReloadPanel) or
	/// to reinitialise them after an enemy HP drop (CoroutineEnemyLifeManage).
	/// </summary>
	private GameObject pmc;
	/// <summary>
	/// Public and never assigned in this class, so it must be wired up from outside before
	/// WrapperRewardPopupInit reads its BattleRewardController.
	/// </summary>
	public GameObject battleRewardController;
	private GameObject dcs;
	/// <summary>
	/// Its GameSaveLoadManage saves quest progress after a first clear and in TestTap4.
	/// </summary>
	private GameObject gdmc;


	// ポーズフラグ
	public bool pauseFlg;

	// ゲージ系パネル
	public GameObject enemyActionMeter;
	/// <summary>
	/// These public meter roots, like enemyActionMeter, are overwritten in Start by InitMeter's
	/// GameObject.Find results, so values assigned from outside before Start do not survive.
	/// </summary>
	public GameObject charaScoreMeter;
	public GameObject charaHpMeter;
	public GameObject enemyHpMeter;
	public GameObject pauseBtn;
	/// <summary>
	/// skillBtn is replaced by a new instance in InitLayout and again in SetSkillUseStatus.
	/// PlusSkillPoint adds its tweens to whichever instance is current at that moment.
	/// </summary>
	public GameObject skillBtn;
	/// <summary>
	/// Fill sprites that InitMeter finds by child name. Each fillAmount (0 to 1) is the state the
	/// gauge coroutines read and compare, not just what the player sees.
	/// </summary>
	private UISprite fillEnemyActionMeter;
	private UISprite fillCharaScoreMeter;
	private UISprite fillCharaHpMeter;
	private UISprite fillEnemyHpMeter;
	/// <summary>
	/// Label holding the current affection score. attackDamage parses its text back into an int, so
	/// anything written here must stay a plain integer.
	/// </summary>
	private GameObject charaScoreValue;

	// エネミー情報系
	private GameObject damageLabelObj;
	/// <summary>
	/// The latest attack's damage labels. CoroutineDamageDisp and CoroutineDamageSupportDisp write
	/// to whatever object these fields hold when they tick.
	/// </summary>
	private GameObject damageLabelSupportObj;
	/// <summary>
	/// The current enemy's sprite. Its entrance tweens are removed by the Callback methods, it is
	/// faded by CoroutineEnemyVanish, and it is destroyed in CompleteClushEnemy.
	/// </summary>
	private GameObject enemySpriteObj;
	private GameObject enemyNameLabel;
	private GameObject enemyNameBg;

	// エネミー撃破ノルマ
	private bool[] enemyNorma = new bool[3];
	// エネミー消滅フラグ
	private bool vanishFlg;
	// 再取得フラグ
	private bool reloadFlg;

	// 愛情スコアによる攻撃力
	private int damage;
	// サポート愛情スコアによる攻撃力
	private int damageSup;
	// 愛情スコアによる総攻撃力
	private int damageTotal;
	// スキル使用回数（ゲージ管理）
	private int skillRemainCount;
	// クエストアニメーション種類
	string questAnimKind;
	// 現在のステージ
	int stageId;
	// 現在のクエストID
	private int questId;

	// スキル使用状態（倍加、敵ストップタイム等）
	private int skillUseStatus;
	// スキル効果時間（倍加）
	private float skillEnemySlowSec;
	// スキル効果時間（ストップタイム）
	private float skillEnemyStopSec;
	// スキル効果時間（愛情スコア消耗減少）
	private float skillScoreSlowSec;
	// スキル効果回数（ダメージ防御）
	private int skillEnemyGuardCount;
	// スキル効果時間（愛情スコア消耗停止）
	private float skillScoreMaxSec;


	/// <summary>
	/// Unity runs every scene object's Awake before any Start, so these data components are
	/// resolved before Start below, or any other component's Start, uses them.
	/// </summary>
	void Awake()
	{
		loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
		charaData = GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
		charaSetData = GameObject.Find("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting>();
		enemyData = GameObject.Find("DataEnemyStatus").gameObject.GetComponent<DataEnemyStatus>();
		charaProg = GameObject.Find("CharacterDataQuestProgress").gameObject.GetComponent<DataCharacterQuestProgress>();
		dcai = GameObject.Find("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry>();
		dck = GameObject.Find("CharacterDataKataribedia").gameObject.GetComponent<DataCharacterKataribedia>();
	}

	/// <summary>
	/// The order matters. InitLayout reads the stage and quest ids and creates skillBtn. InitMeter
	/// must find the fill sprites and charaHpMeter before InitScoreMeter and InitCharaData use
	/// them. No enemy is created here: WrapperBattleStart or WrapperFinishedQuestAnimation calls
	/// InitEnemyData later.
	/// </summary>
	void Start()
	{
		pmc = GameObject.Find("PuzzleManageController");
		gdmc = GameObject.Find("GameDataManageController");
		rootObj = GameObject.Find("Panel-basePanel").gameObject;

		slmng = GameObject.Find("GameDataManageController").gameObject.GetComponent<GameSaveLoadManage>();

		// Both effect helpers are initialised before any effect or animation is started by the
		// steps below.
		ParticleSetting.InitParticleSetting();
		SpriteStudioSetting.InitSpriteStudioSetting();

		InitLayout();
		InitMeter();
		InitScoreMeter();
		InitItemStock();
		InitCharaData();
		InitEnemyNorma();
		InitSkill();

		// スタートアニメーション
		BattleStartAnimation();
	}

	// バトル開始時のクエストアニメーション
	private void BattleQuestAnimation(int qId)
	{
		// BGM変更（この時だけ固定）
		SoundManager.Instance.PlayBGM(5);

		// For qId 12 the path is "quest_animation_12/quest_animation_12", with the folder and the
		// asset sharing one name.
		string qName = "quest_animation_" + qId + "/quest_animation_" + qId;
		SpriteStudioSetting.StartSS(qName, new Vector3(1, 1, 1), new Vector3(0, 0, 0), false);
	}

	// バトルスタート演出
	private void BattleStartAnimation()
	{
		// The blocker covers the base panel at depth 50 during the intro. It is named
		// "Sprite-blockLayer" because WrapperBattleStart and WrapperFinishedQuestAnimation find
		// and destroy it by that name.
		GameObject blocker = (GameObject)Instantiate(Resources.Load("Prefabs/BattleBlockLayer"), new Vector3(1, 1, 1), Quaternion.identity);
		blocker.name = "Sprite-blockLayer";
		blocker.transform.parent = GameObject.Find("Panel-basePanel").transform;
		blocker.transform.localScale = new Vector3(1, 1, 1);
		blocker.transform.localPosition = new Vector3(0, 0, 0);
		blocker.GetComponent<UISprite>().depth = 50;

		SpriteStudioSetting.StartSS("gotobattle2/gotobattle2", new Vector3(1, 1, 1), new Vector3(0, 0, 0), false);
		// The finish callback number 4 is registered right after the animation starts. The battle
		// only moves on when that callback arrives from SpriteStudioSetting.
		SpriteStudioSetting.SetFinishCallBack(4);
	}

	// XMLデータを読み込む処理
	private void InitXmlData()
	{

	}

	// スキル使用ボタンを初期化する処理
	private void InitSkill()
	{
		// GetSkillsInfo returning null means no skill is set. DispUseSkillPopup and PlusSkillPoint
		// make the same null check and then do nothing.
		DataSkill skillObj = loadXmlObj.GetSkillsInfo(charaSetData.GetSetSkill());

		// スキル設定している場合
		if (skillObj != null)
		{
			// The skill cost is the number of attacks needed before the skill can be used. For
			// example, with cost 5, five calls of attackDamage bring the count to 0 and
			// PlusSkillPoint lights the button.
			skillRemainCount = (int)skillObj.GetCost();
		}
		else
		{
			// Without a skill, a "none" button is placed at the same local position (269, -20) as
			// the skill button InitLayout created.
			GameObject pob_skillNone = (GameObject)Instantiate(Resources.Load("Prefabs/BattleSkillBtnNone"), new Vector3(1, 1, 1), Quaternion.identity);
			pob_skillNone.transform.parent = GameObject.Find("Panel-basePanel").transform;
			pob_skillNone.transform.localPosition = new Vector3(269, -20, 0);
			pob_skillNone.transform.localScale = new Vector3(1, 1, 1);
			pob_skillNone.name = "Button-SkillBtnNone";
		}

		// Status 0 means no skill effect, so the gauge coroutines use their normal intervals until
		// a Wrapper skill method sets another value.
		skillUseStatus = 0;
		skillEnemySlowSec = 0.0f;
		skillEnemyStopSec = 0.0f;
		skillScoreSlowSec = 0.0f;
		skillEnemyGuardCount = 0;
		skillScoreMaxSec = 0.0f;
	}

	// アイテムを初期化する処理
	private void InitItem()
	{

	}

	// キャラクターデータを初期化する処理
	private void InitCharaData()
	{
		// Needs charaHpMeter, which InitMeter has already found, to show the current HP as text.
		charaHpMeter.transform.FindChild("Label-CharaHp").GetComponent<UILabel>().text = "" + charaData.GetHpNow();

		// バフ・デバフ系を初期化
		charaData.InitBuffDebuff();

	}

	// エネミーデータを初期化する処理
	private void InitEnemyData()
	{
		// Runs once per enemy. The encounter is fetched again on each call, using the stageId and
		// questId that InitLayout stored.
		encountData = loadXmlObj.GetEncountData(stageId, questId);
		// key is the number of enemies defeated so far. The first call uses index 0, after one
		// defeat index 1, and after two defeats index 2.
		int key = GetCrushingNorma();
		enemyData = loadXmlObj.GetEnemyStatusData(encountData.GetEnemyId(key));

		// カタリベディアに登録
		dck.AddEnemyRecord(enemyData.GetEnemyId(), true);

		// 戦闘BGM再生
		int BGMId = 0;
		// The enemy type picks the battle BGM: type 1 plays 0, type 2 plays 1 and type 3 plays 2.
		// Any other type keeps the initial 0.
		if (1 == enemyData.GetEnemyType()) {
			BGMId = 0;
		} else if (2 == enemyData.GetEnemyType()) {
			BGMId = 1;
		} else if (3 == enemyData.GetEnemyType()) {
			BGMId = 2;
		}
		SoundManager.Instance.PlayBGM(BGMId);

		// デバフ系スキルを初期化
		InitEnemyDebuffSkill();
		// エネミーのバフ・デバフ時間を初期化
		enemyData.SetAtkBuffSec(0);
		// The new enemy starts with all four buff and debuff timers at zero.
		enemyData.SetDefBuffSec(0);
		enemyData.SetAtkDebuffSec(0);
		enemyData.SetDefDebuffSec(0);

		// 敵画像を表示
		enemySpriteObj = (GameObject)Instantiate(Resources.Load("Prefabs/BattleEnemySprite"), new Vector3(1, 1, 1), Quaternion.identity);
		// The sprite sits at local y 350, the same height where attackDamage plays its hit
		// effects.
		enemySpriteObj.transform.parent = GameObject.Find("Panel-basePanel").transform;
		enemySpriteObj.transform.localPosition = new Vector3(0, 350, 0);
		enemySpriteObj.transform.localScale = new Vector3(1, 1, 1);
		// The atlas prefab is loaded from Resources/Atlas by the enemy's atlas name. Its UIAtlas
		// is assigned before spriteName because NGUI looks up the sprite name inside the current
		// atlas.
		GameObject atlasObj = Resources.Load("Atlas/" + enemyData.GetAtlasName(), typeof(GameObject)) as GameObject;
		enemySpriteObj.GetComponent<UISprite>().atlas = atlasObj.GetComponent<UIAtlas>();
		enemySpriteObj.GetComponent<UISprite>().spriteName = enemyData.GetImgName();
		enemySpriteObj.name = "Sprite-Enemy";

		// 出現のSE
		SoundManager.Instance.PlaySE(19);

		// 敵出現の有効化
		// 敵出現エフェクトの終了デリゲートを登録
		TweenAlpha ta = enemySpriteObj.GetComponent ("TweenAlpha") as TweenAlpha;
		// EventDelegate.Set replaces any existing listeners with a single one. Each callback
		// removes its entrance tween component once that tween finishes.
		EventDelegate.Set(ta.onFinished, CallbackEnemyTweenAlphaFinish);

		TweenPosition tp = enemySpriteObj.GetComponent ("TweenPosition") as TweenPosition;
		EventDelegate.Set(tp.onFinished, CallbackEnemyTweenPositionFinish);

		// 敵名表示
		enemyNameLabel = (GameObject)Instantiate(Resources.Load("Prefabs/BattleEnemyName"), new Vector3(1, 1, 1), Quaternion.identity);
		enemyNameLabel.transform.parent = GameObject.Find("Panel-basePanel").transform;
		enemyNameLabel.transform.localPosition = new Vector3(0, 150, 0);
		enemyNameLabel.transform.localScale = new Vector3(1, 1, 1);
		enemyNameLabel.name = "Label-EnemyName";
		enemyNameLabel.GetComponent<UILabel>().text = enemyData.GetName();

		// 敵名バックグランド表示
		enemyNameBg = (GameObject)Instantiate(Resources.Load("Prefabs/BattleEnemyNameBg"), new Vector3(1, 1, 1), Quaternion.identity);
		enemyNameBg.transform.parent = GameObject.Find("Panel-basePanel").transform;
		enemyNameBg.transform.localPosition = new Vector3(0, 160, 0);
		enemyNameBg.transform.localScale = new Vector3(1, 1, 1);
		enemyNameBg.name = "Sprite-EnemyNameBg";

		// エネミーアクションゲージ初期化（タイムリミットゲージ）
		InitEnemyActionMeter();
		// エネミーヒットポイント初期化
		InitEnemyHpMeter();

		// 敵名の削除登録
		Destroy(enemyNameLabel, 2.0f);
		// The name label and its background stay for two seconds after the enemy appears.
		Destroy(enemyNameBg, 2.0f);

		// ボスアラートの表示
		if (1 != enemyData.GetEnemyType()) {
			// Every enemy type other than 1 gets an alert sound and the boss alert animation, with
			// finish callback number 10.
			SoundManager.Instance.PlaySE(0);
			SpriteStudioSetting.StartSS("BattleBossBattleAlert/battle_bossbattle_alert", new Vector3(1, 1, 1),
			                            new Vector3(0, 0, 0), false);
			SpriteStudioSetting.SetFinishCallBack(10);
		}

	}

	// レイアウトを初期化する処理
	private void InitLayout()
	{
		// Read once here. InitEnemyData reuses these ids for every enemy, and
		// UpdateCharaQuestProgress reuses questId.
		stageId = charaSetData.GetCharacterStageId();
		questId = charaSetData.GetCharacterQuestId();

		// One screen name per quest: quest 7 logs "Battle_quest_id_7".
		GoogleAnalytics.LogScreen ("Battle_quest_id_" + questId);

		pauseFlg = false;
		// SetSkillUseStatus re-creates this button with the same prefab, name and position, so the
		// two places must stay in step.
		skillBtn = (GameObject)Instantiate(Resources.Load("Prefabs/BattleSkillBtn"), new Vector3(1, 1, 1), Quaternion.identity);
		skillBtn.transform.parent = GameObject.Find("Panel-basePanel").transform;
		skillBtn.transform.localPosition = new Vector3(269, -20, 0);
		skillBtn.transform.localScale = new Vector3(1, 1, 1);
		skillBtn.name = "Button-SkillBtn";
		UIButton uiBtnSkill = skillBtn.GetComponent ("UIButton") as UIButton;
		// A click calls DispUseSkillPopup, which shows either the remaining charge count or the
		// full skill popup.
		EventDelegate.Set(uiBtnSkill.onClick, DispUseSkillPopup);
			
		// ステージ背景を変更
		GameObject bgObj = rootObj.transform.FindChild("Sprite-StageBackGround").gameObject;
		// The stage number is cast to uint for the lookup. The background's atlas and sprite name
		// both come from that one stage entry.
		DataStage stageObj = loadXmlObj.GetStageInfoByNo((uint)stageId);
		GameObject atlasObj = Resources.Load("Atlas/" + stageObj.GetAtlasName(), typeof(GameObject)) as GameObject;
		bgObj.GetComponent<UISprite>().atlas = atlasObj.GetComponent<UIAtlas>();
		string tmpBgName = stageObj.GetBgName();
		bgObj.GetComponent<UISprite>().spriteName = tmpBgName;
		
	}

	// ゲージメーター関係を初期化する処理
	private void InitMeter()
	{
		// Each loop below keeps the child whose name matches. If no child matches, that fill field
		// stays null and the first gauge update on it throws.
		enemyActionMeter = GameObject.Find("EnemyActionMeter");
		charaScoreMeter = GameObject.Find("CharaScoreMeter");
		charaHpMeter = GameObject.Find("CharaHpMeter");
		enemyHpMeter = GameObject.Find("EnemyHpMeter");
		
		foreach(Transform child in enemyActionMeter.transform) {
			if("Sprite-full" == child.gameObject.name) {
				fillEnemyActionMeter = child.gameObject.GetComponent<UISprite>();
			}
		}
		// The score meter also holds the numeric label, which is kept as charaScoreValue.
		foreach(Transform child in charaScoreMeter.transform) {
			if("Sprite-CharaScoreFull" == child.gameObject.name) {
				fillCharaScoreMeter = child.gameObject.GetComponent<UISprite>();
			} else if("Label-ScorePercent" == child.gameObject.name) {
				charaScoreValue = child.gameObject;
			}
		}
		foreach(Transform child in charaHpMeter.transform) {
			if("Sprite-CharaHpFull" == child.gameObject.name) {
				fillCharaHpMeter = child.gameObject.GetComponent<UISprite>();
			}
		}
		foreach(Transform child in enemyHpMeter.transform) {
			if("Sprite-HpMeterFull" == child.gameObject.name) {
				fillEnemyHpMeter = child.gameObject.GetComponent<UISprite>();
			}
		}
	}
	
	// 愛情スコアメーターを初期化する処理
	private void InitScoreMeter()
	{
		// A full bar shows 130, the top of the 80–130 range that CoroutineScoreManage derives from
		// the fill.
		fillCharaScoreMeter.fillAmount = 1.0f;
		charaScoreValue.GetComponent<UILabel>().text = 130.ToString();
	}

	// エネミーアクションメーターを初期化する処理
	private void InitEnemyActionMeter()
	{
		// A full meter means a full wait before the next enemy attack. It is reset for each new
		// enemy, after each enemy attack cycle and at quest completion.
		fillEnemyActionMeter.fillAmount = 1.0f;
	}

	// エネミーヒットポイントを初期化する処理
	private void InitEnemyHpMeter()
	{
		// Reset to full for each new enemy. CoroutineEnemyLifeManage then drains it down toward
		// the enemy's HP ratio.
		fillEnemyHpMeter.fillAmount = 1.0f;
	}
	
	// 使用アイテムの初期化処理
	private void InitItemStock()
	{
		// InitItem has no body, so the two slots are built entirely here.
		InitItem();

		// Both slots use the same prefab. Their names and the tags "bt_item_1" and "bt_item_2"
		// tell them apart, and Unity throws if those tags are not defined in the project.
		GameObject itemObj = (GameObject)Instantiate(Resources.Load("Prefabs/BattleItem"), new Vector3(1, 1, 1), Quaternion.identity);
		GameObject itemObj2 = (GameObject)Instantiate(Resources.Load("Prefabs/BattleItem"), new Vector3(1, 1, 1), Quaternion.identity);
		
		itemObj.name = "BattleItem1";
		itemObj2.name = "BattleItem2";
		itemObj.tag = "bt_item_1";
		itemObj2.tag = "bt_item_2";

		// 親をItemStockに設定
		itemObj.transform.parent = GameObject.Find("ItemStock").transform;
		itemObj2.transform.parent = GameObject.Find("ItemStock").transform;
		// 位置を設定
		itemObj.transform.localPosition = new Vector3(-270, 95, 0);
		itemObj.transform.localScale = new Vector3(1, 1, 1);
		itemObj2.transform.localPosition = new Vector3(270, 95, 0);
		itemObj2.transform.localScale = new Vector3(1, 1, 1);

		// 所持アイテム取得
		DataItem itemObj1 = loadXmlObj.GetItemsInfo((uint)charaSetData.GetItemSlotItemId(0));
		// Slot index 0 fills the left item at x -270 and slot index 1 fills the right item at x
		// 270.
		DataItem itemObj2_ = loadXmlObj.GetItemsInfo((uint)charaSetData.GetItemSlotItemId(1));

		// With no item in the slot, the icon keeps the prefab default and the count label is
		// hidden.
		if (itemObj1 != null) {
			itemObj.transform.FindChild("Background").GetComponent<UISprite>().spriteName = itemObj1.GetIconName();
			// A count below 1 also hides the label instead of showing "00".
			if (1 > charaSetData.GetItemSlotItemCount(0))
			{
				itemObj.transform.FindChild("Label-ItemStock").gameObject.SetActive(false);
			}
			else
			{
				// "{0:D2}" pads to two digits, so 3 shows as "03" and 12 as "12".
				itemObj.transform.FindChild("Label-ItemStock").GetComponent<UILabel>().text = string.Format("{0:D2}",charaSetData.GetItemSlotItemCount(0));
			}
		} else {
			itemObj.transform.FindChild("Label-ItemStock").gameObject.SetActive(false);
		}
		
		if (itemObj2_ != null) {
			itemObj2.transform.FindChild("Background").GetComponent<UISprite>().spriteName = itemObj2_.GetIconName();
			if (1 > charaSetData.GetItemSlotItemCount(1))
			{
				itemObj2.transform.FindChild("Label-ItemStock").gameObject.SetActive(false);
			}
			else
			{
				itemObj2.transform.FindChild("Label-ItemStock").GetComponent<UILabel>().text = string.Format("{0:D2}",charaSetData.GetItemSlotItemCount(1));
			}
		} else {
			itemObj2.transform.FindChild("Label-ItemStock").gameObject.SetActive(false);
		}
	}

	// 敵の撃破ノルマを初期化
	private void InitEnemyNorma()
	{
		// true means the enemy at that position is not yet defeated. GetCrushingNorma counts the
		// false entries, and UpdateNormaInfo flips them one at a time from index 0.
		for (int i = 0; i < enemyNorma.Length; i++) {
			enemyNorma[i] = true;
		}

		// Clearing vanishFlg allows the first defeat to start its fade in CoroutineEnemyVanish.
		vanishFlg = false;
	}

	/* ***************************
	 * パブリック系メソッド
	 * ***************************/

	// スキル使用状況を更新する処理
	public void SetSkillUseStatus(int st, uint sCost)
	{
		// Status values read elsewhere: 3 slows the enemy meter, 4 stops it, 5 slows score decay,
		// 6 holds the score full, and 0 means none. sCost becomes the number of attacks needed
		// before the next use.
		skillUseStatus = st;
		skillRemainCount = (int)sCost;

		// スキルボタンを再生成
		Object.Destroy(skillBtn);
		// The button is destroyed and re-created rather than reset, so the bright sprite and the
		// tweens PlusSkillPoint added disappear with the old instance.
		skillBtn = (GameObject)Instantiate(Resources.Load("Prefabs/BattleSkillBtn"), new Vector3(1, 1, 1), Quaternion.identity);
		skillBtn.transform.parent = rootObj.transform;
		skillBtn.transform.localPosition = new Vector3(269, -20, 0);
		skillBtn.transform.localScale = new Vector3(1, 1, 1);
		skillBtn.name = "Button-SkillBtn";
		UIButton uiBtnSkill = skillBtn.GetComponent ("UIButton") as UIButton;
		EventDelegate.Set(uiBtnSkill.onClick, DispUseSkillPopup);
	}

	// 全ゲージを静止させる処理
	public void PauseAllMeter()
	{
		// ゲージを停止
		StopCoroutine("CoroutineDecreaseEnemyActionMeter");
		// Stopping by string only works because the gauges were started with StartCoroutine and
		// the same string. Clearing reloadFlg makes ReloadPanel do nothing while the meters are
		// stopped.
		StopCoroutine("CoroutineScoreManage");
		reloadFlg = false;
	}

	// 全ゲージを再開させる処理
	public void ResumeAllMeter()
	{
		// Particle children hidden by the pause or skill popup are made active again, even when
		// pauseFlg keeps the gauges stopped.
		foreach(Transform child in GameObject.Find("Particle-Camera").gameObject.transform) {
			child.gameObject.SetActive(true);
		}

		// ポーズがかかっていない場合のみ再開
		if(!pauseFlg)
		{
			// エネミーアクションメーター
			StartCoroutine("CoroutineDecreaseEnemyActionMeter", 1.0f);
			// 愛情スコアアクションメーター
			StartCoroutine("CoroutineScoreManage", 0.01f);
		}
		// reloadFlg is set even when pauseFlg kept the meters stopped, so ReloadPanel works again
		// after any ResumeAllMeter call.
		reloadFlg = true;
	}

	// パネルをリロードさせる処理
	public void ReloadPanel()
	{
		// リロードキャンセル
		if(!reloadFlg) {
			return;
		}
		// The reload runs by message name on the puzzle controller.
		pmc.SendMessage("PuzzleReloadWrapper");
	}

	// ポーズポップアップを表示する
	public void DispPausePopup()
	{
		// pauseFlg is public and stays true until something outside sets it false. Until then,
		// ResumeAllMeter does not restart either gauge.
		pauseFlg = true;

		// メーターストップ
		PauseAllMeter();

		//ポップアップ全体の親を生成
		GameObject popupDefaultParent = new GameObject();
		//ポップアップを親の子に設定
		popupDefaultParent.transform.parent = GameObject.Find("Panel-basePanel").transform;
		//ポップアップの大きさを1に設定
		popupDefaultParent.transform.localScale = new Vector3(1, 1, 1);
		//ポップアップの名前を"PopupParent"に設定
		popupDefaultParent.name = "PopupParent";
		
		//ポップアップのグレー背景を表示
		GameObject popupGrayLayer = (GameObject)Instantiate(Resources.Load("Prefabs/PopupGrayLayer"), new Vector3(1, 1, 1), Quaternion.identity);
		//PopupParentの子に設定
		popupGrayLayer.transform.parent = popupDefaultParent.transform;
		//ポップアップ背景の大きさを1に設定
		popupGrayLayer.transform.localScale = new Vector3(1, 1, 1);
		//ポップアップ背景の表示位置を(0,0,0)に設定
		popupGrayLayer.transform.localPosition = new Vector3(0, 0, 0);
		//ポップアップ背景の名前を"GrayLayer"に設定
		popupGrayLayer.name = "GrayLayer";

		//ポップアップBattleを表示し変数に格納
		GameObject popupBattle = (GameObject)Instantiate(Resources.Load("Prefabs/PopupBattle"), new Vector3(1, 1, 1), Quaternion.identity);
		//ポップアップをPopupParentの子に設定
		popupBattle.transform.parent = popupDefaultParent.transform;
		//ポップアップの大きさを1に設定
		popupBattle.transform.localScale = new Vector3(1, 1, 1);
		//ポップアップの表示位置を(0,0,0)に設定
		popupBattle.transform.localPosition = new Vector3(0, 0, 0);
		//ポップアップの名前を"PopupBattle"に設定
		popupBattle.name = "PopupBattle";
		
		// パーティクルエフェクトを停止
		foreach(Transform child in GameObject.Find("Particle-Camera").gameObject.transform) {
			// ResumeAllMeter reactivates these effects.
			child.gameObject.SetActive(false);
		}

	}

	// スキル使用ポップアップを表示する
	public void DispUseSkillPopup()
	{
		// スキル取得
		DataSkill skillObj = loadXmlObj.GetSkillsInfo(charaSetData.GetSetSkill());

		// With no skill set, a click on the skill button does nothing.
		if (skillObj == null) {
			return;
		}

		// While charges remain, a click toggles a small popup showing the count: a second click
		// while it is visible destroys it, and otherwise it removes itself after 3 seconds. At
		// zero, the full skill popup opens instead.
		if (skillRemainCount != 0) {

			GameObject obj_skillcount = GameObject.Find ("PopupBattleSkillMini");
			if (null == obj_skillcount) {
				GameObject skillMiniPopup = (GameObject)Instantiate(Resources.Load("Prefabs/PopupBattleSkillMini"), new Vector3(1, 1, 1), Quaternion.identity);
				skillMiniPopup.name = "PopupBattleSkillMini";
				skillMiniPopup.transform.parent = GameObject.Find("Panel-basePanel").transform;
				skillMiniPopup.transform.localScale = new Vector3(1, 1, 1);
				skillMiniPopup.transform.localPosition = new Vector3(277, 120, 0);
				// Shows the remaining number of attacks, for example "3".
				skillMiniPopup.gameObject.GetComponentInChildren<UILabel>().text = "" + skillRemainCount;
				
				//表示後3秒たつと消える
				Object.Destroy(skillMiniPopup.gameObject, 3.0f);
			} else {
				Object.Destroy(obj_skillcount.gameObject);
			}
		}
		else
		{
			// スキルポップアップを表示する
			//ポップアップ全体の親を生成
			GameObject popupDefaultParent = new GameObject();
			//ポップアップを親の子に設定
			popupDefaultParent.transform.parent = GameObject.Find("Panel-basePanel").transform;
			//ポップアップの大きさを1に設定
			popupDefaultParent.transform.localScale = new Vector3(1, 1, 1);
			//ポップアップの表示位置を(0,0,0)に設定
			popupDefaultParent.transform.localPosition = new Vector3(0, 0, 0);
			//ポップアップの名前を"PopupParent"に設定
			popupDefaultParent.name = "PopupParent";
			
			//ポップアップのグレー背景を表示
			GameObject popupGrayLayer = (GameObject)Instantiate(Resources.Load("Prefabs/PopupGrayLayer"), new Vector3(1, 1, 1), Quaternion.identity);
			//PopupParentの子に設定
			popupGrayLayer.transform.parent = popupDefaultParent.transform;
			//ポップアップ背景の大きさを1に設定
			popupGrayLayer.transform.localScale = new Vector3(1, 1, 1);
			//ポップアップ背景の表示位置を(0,0,0)に設定
			popupGrayLayer.transform.localPosition = new Vector3(0, 0, 0);
			//ポップアップ背景の名前を"GrayLayer"に設定
			popupGrayLayer.name = "GrayLayer";
			
			//ポップアップBattleを表示し変数に格納
			GameObject popupBattle = (GameObject)Instantiate(Resources.Load("Prefabs/PopupBattle"), new Vector3(1, 1, 1), Quaternion.identity);
			//ポップアップをPopupParentの子に設定
			popupBattle.transform.parent = popupDefaultParent.transform;
			//ポップアップの大きさを1に設定
			popupBattle.transform.localScale = new Vector3(1, 1, 1);
			//ポップアップの表示位置を(0,0,0)に設定
			popupBattle.transform.localPosition = new Vector3(0, 0, 0);
			//ポップアップの名前を"PopupBattle"に設定
			popupBattle.name = "PopupBattle";
			// The tag "pu_3" marks this as the skill version of PopupBattle. The pause popup
			// builds the same prefab without a tag.
			popupBattle.tag = "pu_3";

			//スキル名表示
			GameObject normalLabel = popupBattle.transform.FindChild("Label-explanation").gameObject;
			// The explanation label is cloned to get a second label with the same style. The clone
			// is moved to y 220 to hold the skill name.
			GameObject labelObj = (GameObject)Instantiate(normalLabel, new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
			labelObj.transform.parent = popupBattle.transform;
			labelObj.name = "Label-SkillName";
			labelObj.transform.localPosition = new Vector3(0, 220, 0);
			labelObj.transform.localScale = new Vector3(1, 1, 1);
			
			labelObj.GetComponent<UILabel>().text = skillObj.GetName();
			
			//スキル説明表示
			popupBattle.transform.FindChild("Label-explanation").GetComponent<UILabel>().text = skillObj.GetExplanation();

			// タイトルを変更
			popupBattle.transform.FindChild("Label-Title").GetComponent<UILabel>().text = "SKILL";

			// パーティクルエフェクトを停止
			foreach(Transform child in GameObject.Find("Particle-Camera").gameObject.transform) {
				child.gameObject.SetActive(false);
			}

		}

	}

	// ゲージ初期化を呼ぶ処理（パネル消去バトル用）
	public void WrapperInitScoreMeter()
	{
		// 愛情スコアアクションメーターを通常パターンで初期化
		InitScoreMeter();
		// 全ゲージを再開させる
		ResumeAllMeter();
	}


	/* ***************************
	 * プライベート系メソッド
	 * ***************************/

	// 敵のノルマ情報を取得
	private int GetCrushingNorma()
	{
		// Counts the defeated enemies: for [false, false, true] it returns 2. The result is both
		// the defeat count and the encounter index of the current enemy.
		int cnt = 0;

		foreach (bool norm in enemyNorma) {
			if (!norm) {
				cnt++;
			}
		}

		return cnt;
	}
	
	// 敵を倒したノルマの表示を更新する
	private void UpdateNormaInfo()
	{
		// Called before the flag is updated, so cnt counts the earlier defeats. On the first kill
		// cnt is 0: "Sprite-norma1" turns gray and enemyNorma[0] becomes false, so the next
		// GetCrushingNorma returns 1.
		int cnt = GetCrushingNorma();

		UISprite sprite = GameObject.Find("Sprite-norma" + (cnt + 1)).GetComponent<UISprite>();
		sprite.spriteName = "enemy_norma_count_gray";

		// ノルマフラグを更新
		enemyNorma[cnt] = false;
	}

	// ノルマ情報が全て完了しているか判定する処理
	private bool CheckAllEnemyDestroyed()
	{
		int num = GetCrushingNorma();

		// True only once all three flags are false.
		if(3 == num) {
			return true;
		}
		return false;
	}

	// 敵を撃破したことを完了する処理
	private void CompleteClushEnemy()
	{
		// Cleared so the next enemy's defeat can start its own fade.
		vanishFlg = false;
		Object.Destroy(enemySpriteObj);

		// エネミー情報を初期化する
		enemyData.InitEnemyData();
		// ノルマの表示を更新する
		UpdateNormaInfo();

		// UpdateNormaInfo has already counted this defeat. At three the quest completes; otherwise
		// InitEnemyData loads the next enemy at the new count.
		if (CheckAllEnemyDestroyed()) {
			CompleteQuest();
		} else {
			// 次のエネミー初期化する
			InitEnemyData();
		}
	}

	// クエストを完了する処理
	private void CompleteQuest()
	{
		// ゲージをストップする
		PauseAllMeter();
		// 敵の行動ゲージを初期化する
		InitEnemyActionMeter();

		// BGM再生停止
		SoundManager.Instance.StopBGM();

		// クリアSE再生
		SoundManager.Instance.PlaySE(3);

		// エフェクト削除
		foreach(Transform child in GameObject.Find("Particle-Camera").transform)
		{
			// Effects under both cameras are destroyed so that only the clear animation below
			// remains.
			Object.Destroy(child.gameObject);
		}

		foreach(Transform child in GameObject.Find("SpriteStudio-Camera").transform)
		{
			Object.Destroy(child.gameObject);
		}

		// クリアエフェクト表示
		SpriteStudioSetting.StartSS("BattleStageClear/battle_stageclear", new Vector3(1, 1, 1), new Vector3(0, 0, 0), false);
		ParticleSetting.StartParticle("BattleStageClear/battle_stageclear", new Vector3(1, 1, 1), new Vector3(0, 0, 0), false);
		// Finish callback number 1 is registered for the stage clear animation.
		SpriteStudioSetting.SetFinishCallBack(1);

		// ポップアップが表示されていたら削除する
		if(null != rootObj.transform.FindChild("PopupParent"))
		{
			// Any pause or skill popup under PopupParent is removed so it does not stay over the
			// clear sequence.
			Object.Destroy(rootObj.transform.FindChild("PopupParent").gameObject);
		}

		// 操作禁止レイヤー追加
		GameObject go_blockLayer = (GameObject)Instantiate(Resources.Load("Prefabs/CommonBlockLayer"), new Vector3(1, 1, 1), Quaternion.identity);
		// "CommonBlockLayer" blocks input until WrapperRewardPopupInit finds and destroys it by
		// this name.
		go_blockLayer.name = "CommonBlockLayer";
		go_blockLayer.transform.parent = rootObj.transform;
		go_blockLayer.transform.localScale = new Vector3(1, 1, 1);
		go_blockLayer.transform.localPosition = new Vector3(0, 0, 0);
	}

	// スキルゲージをマイナスさせる処理	
	private void PlusSkillPoint()
	{
		// Same null-skill check as DispUseSkillPopup: without a skill the charge count is left
		// unchanged.
		DataSkill skillObj = loadXmlObj.GetSkillsInfo(charaSetData.GetSetSkill());
		if (skillObj == null) {
			return;
		}

		// attackDamage only calls this while the count is above 0, so the count reaches 0 on one
		// attack per charge and then stays there.
		skillRemainCount--;
		
		// At zero the button becomes usable: its background switches to the bright sprite and two
		// tweens are added. SetSkillUseStatus later re-creates the button, which removes them.
		if (0 >= skillRemainCount)
		{
			SoundManager.Instance.PlaySE(16);

			// UIをスキル使用可能にする
			GameObject go_bg = skillBtn.transform.FindChild("Background").gameObject;
			go_bg.GetComponent<UISprite>().spriteName = "skill_button_bright";

			// スキルボタンアクションを付与
			TweenScale ts = skillBtn.AddComponent("TweenScale") as TweenScale;
			// Scales from double size down to normal once. The color tween then ping-pongs after a
			// 1-second delay, 0.3 seconds per leg.
			ts.from = new Vector3(2.0f, 2.0f, 1.0f);
			ts.to = new Vector3(1.0f, 1.0f, 1.0f);
			ts.style = UITweener.Style.Once;
			
			// 点灯をローテーションで付与
			TweenColor tc = skillBtn.AddComponent("TweenColor") as TweenColor;
			// 終了色
			tc.to = new Color (0.0f, 0.0f, 255.0f);
			tc.duration = 0.3f;
			tc.delay = 1.0f;
			tc.style = UITweener.Style.PingPong;
		}
	}

	// デバフ系のスキルを初期化する処理
	private void InitEnemyDebuffSkill() {

		// Enemy-side statuses 3, 4, 8 and 9 end when a new enemy appears; all other status values
		// are left unchanged here.
		switch(skillUseStatus) {
		case 3:
		case 4:
		case 8:
		case 9:
			skillUseStatus = 0;
			skillEnemySlowSec = 0.0f;
			skillEnemyStopSec = 0.0f;
			// The particles the Wrapper methods named "ParticleSkill" and "ParticleSkillItem" are
			// destroyed along with the effect.
			if(null != GameObject.Find("ParticleSkill")) {
				Object.Destroy(GameObject.Find("ParticleSkill").gameObject);
			}
			if(null != GameObject.Find("ParticleSkillItem")) {
				Object.Destroy(GameObject.Find("ParticleSkillItem").gameObject);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The support attack fires when the drawn value is 20 or less.
	/// </summary>
	private bool JudgeSupportCharaAtk()
	{
		int probability = Common.getRandomValue(0, 100);

		// 20%
		if (20 < probability) {
			return false;
		}
		return true;
	}

	// エネミーへの攻撃
	private void attackDamage()
	{
		// 使用したらスキルを減算させる
		if (0 < skillRemainCount) {
			// While charges remain, every attack takes one off through PlusSkillPoint.
			PlusSkillPoint();
		}

		// 装備武器のグレードに応じてヒットエフェクトを再生
		DataCharacterWeapon equipWeapon = dcai.SearchCharaWeaponByUniqueId((int)charaSetData.GetSetWeapon());
		// A weapon grade above 4 plays sound effect 2 and the rare hit effect; otherwise it plays
		// sound effect 1 and the normal hit effect. Both effects play at (0, 350), where the enemy
		// sprite sits.
		if (4 < equipWeapon.GetGrade()) {
			SoundManager.Instance.PlaySE(2);
			ParticleSetting.StartParticle("HitEffectRare/HitEffectRare", new Vector3(1, 1, 1), new Vector3(0, 350, 0), true);
		} else {
			SoundManager.Instance.PlaySE(1);
			ParticleSetting.StartParticle("HitEffect/HitEffect", new Vector3(1, 1, 1), new Vector3(0, 350, 0), true);
		}

		// 愛情スコアによるダメージ計算
		int score = int.Parse(charaScoreValue.GetComponent< UILabel >().text);
		// The displayed score (80 to 130 while CoroutineScoreManage runs, 130 right after
		// InitScoreMeter) is the third argument here. The support attack and the enemy attack pass
		// a fixed 100 instead.
		int charaAtk = charaData.GetTotalAtk();
		int enemyDef = enemyData.GetTotalDef();
		damage = BattleModel.CalculateBattleDamage(charaAtk, enemyDef, score);

		// 確率によってサポートキャラの攻撃をする
		if (JudgeSupportCharaAtk()) {
			// Support damage uses the support's attack against the same enemy defense, and the two
			// parts are summed. For example, damage 120 plus damageSup 40 takes 160 HP.
			damageSup = BattleModel.CalculateBattleDamage(charaSetData.GetSupportAtk(), enemyDef, 100);
			damageTotal = damageSup + damage;
			damageLabelSupportObj = (GameObject)Instantiate(Resources.Load("Prefabs/BattleDamageSupportDisp"), new Vector3(1, 1, 1), Quaternion.identity);
			damageLabelSupportObj.transform.parent = GameObject.Find("Panel-basePanel").transform;
			damageLabelSupportObj.transform.localScale = new Vector3(1, 1, 1);
			damageLabelSupportObj.transform.localPosition = new Vector3(50, 100, 0);
			damageLabelSupportObj.name = "Label-EnemySupportDamage";
			// ダメージアクション
			damageLabelSupportObj.GetComponent<TweenPosition>().from.x = 100;
			damageLabelSupportObj.GetComponent<TweenPosition>().to.x = 100;
			damageLabelSupportObj.GetComponent<TweenPosition>().from.y = 260;
			damageLabelSupportObj.GetComponent<TweenPosition>().to.y = 355;
			damageLabelSupportObj.GetComponent<TweenPosition>().delay = 0.3f;
			// サポートダメージコルーチンを実行
			StartCoroutine("CoroutineDamageSupportDisp", 1.0f * 0.001f);
		} else {
			// Either way the total is subtracted from the enemy's HP without clamping, so the
			// ratio CoroutineEnemyLifeManage reads can reach zero or go below it.
			damageTotal = damage;
		}

		// エネミーの体力を算出
		int enemyHpTmp = enemyData.GetHpNow() - damageTotal;

		// エネミーの体力を更新
		enemyData.SetHpNow(enemyHpTmp);
		
		// ダメージ数値画像を表示
		damageLabelObj = (GameObject)Instantiate(Resources.Load ("Prefabs/BattleDamageDisp"), new Vector3(1, 1, 1), Quaternion.identity);
		// This label shows only damage, the main part; the support label shows its own part. The
		// enemy HP bar starts moving only after CoroutineDamageDisp finishes its shuffle.
		damageLabelObj.transform.parent = GameObject.Find("Panel-basePanel").transform;
		damageLabelObj.transform.localScale = new Vector3(1, 1, 1);
		damageLabelObj.transform.localPosition = new Vector3(0, 0, 0);
		damageLabelObj.name = "Label-EnemyDamage";
		
		// ダメージで数値のゲージ減少処理を実行
		StartCoroutine("CoroutineDamageDisp", 1.0f * 0.001f);
	}
	
	// 敵の攻撃
	private void receiveDamage()
	{
		// 防御スキルが発動している場合
		if (0 < skillEnemyGuardCount) {
			// A guard charge absorbs the whole attack: HP does not change and one guard icon is
			// removed.
			skillEnemyGuardCount--;
			// WrapperDamageGuard numbers the icons 0 to n-1. Decrementing first removes the
			// highest index, so a count of 3 destroys "GuardIcon_2".
			Destroy (rootObj.transform.FindChild ("GuardIcon_" + skillEnemyGuardCount).gameObject);
			SoundManager.Instance.PlaySE (15);

			// Even with HP unchanged, the meters are paused and the HP bar coroutine runs. It
			// stops once the bar is at or below the HP ratio, which happens almost at once here,
			// and then refills the action meter and resumes the gauges.
			PauseAllMeter ();
			StartCoroutine ("CoroutineDecreaseCharaLife", 1.0f * 0.005f);
			return;
		}

		// Sound effect 14 plays and the base panel's CameraScript2 shakes the screen.
		SoundManager.Instance.PlaySE(14);
		// 画面をシェイクさせる処理
		GameObject rootPanelObj = GameObject.Find("Panel-basePanel");
		rootPanelObj.GetComponent<CameraScript2>().StartShake();

		// 敵の攻撃ゲージを停止
		PauseAllMeter();

		// The enemy's total attack against the character's total defense, with a fixed 100 as the
		// third argument.
		int enemyAtk = enemyData.GetTotalAtk();
		int charaDef = charaData.GetTotalDef();

		// 敵の攻撃によるダメージを算出する
		int recvDamage = BattleModel.CalculateBattleDamage(enemyAtk, charaDef, 100);
		
		// キャラクターの体力を更新
		int charaHitPointTmp = charaData.GetHpNow() - recvDamage;
		// HP is clamped at 0. A ratio of 0 makes CoroutineDecreaseCharaLife drain the bar to empty
		// and call FailedQuest.
		if (0 >= charaHitPointTmp) {
			charaHitPointTmp = 0;
		}
		charaData.SetHpNow(charaHitPointTmp);
		charaHpMeter.transform.FindChild("Label-CharaHp").GetComponent<UILabel>().text = "" + charaData.GetHpNow();
		
		// 敵の攻撃エフェクト再生
		SpriteStudioSetting.StartSS("RecvEnemyDamage/RecvEnemyDamage", new Vector3(1, 1, 1),
		                            new Vector3(0, 0, 0), false);
		
		// キャラクターのメーターゲージ減少を実行
		StartCoroutine("CoroutineDecreaseCharaLife", 1.0f * 0.005f);
		
		// ダメージ画像を表示
		GameObject recvDamageObj = (GameObject)Instantiate(Resources.Load ("Prefabs/BattleReceiveDamageDisp"), new Vector3(1, 1, 1), Quaternion.identity);
		recvDamageObj.transform.parent = rootObj.transform;
		recvDamageObj.transform.localScale = new Vector3(1, 1, 1);
		recvDamageObj.transform.localPosition = new Vector3(210, 100, 0);
		recvDamageObj.name = "Label-RecvDamageLabel";
		recvDamageObj.GetComponent<UILabel>().text = "" + recvDamage;
		// The received damage number shows at (210, 100) for two seconds.
		Destroy(recvDamageObj, 2.0f);
	}
	
	// クエストが失敗した時の処理
	private void FailedQuest()
	{
		// ゲージストップ
		PauseAllMeter();
		
		// BGM再生停止
		SoundManager.Instance.StopBGM();

		// 失敗SE再生
		SoundManager.Instance.PlaySE(6);

		// ブロック用画像を表示
		GameObject pob_blocker = (GameObject)Instantiate(Resources.Load ("Prefabs/PopupGrayLayer"), new Vector3(1, 1, 1), Quaternion.identity);
		// The gray layer gets the same name as the intro blocker. Its PopupLayerAction component
		// is removed, keeping only the gray sprite as a blocker.
		pob_blocker.name = "Sprite-blockLayer";
		pob_blocker.transform.parent = GameObject.Find("Panel-basePanel").transform;
		pob_blocker.transform.localScale = new Vector3(1, 1, 1);
		pob_blocker.transform.localPosition = new Vector3(0, 0, 0);
		Destroy (pob_blocker.GetComponent("PopupLayerAction"));

		// Finish callback number 2 is registered for the failure animation.
		SpriteStudioSetting.StartSS("BattleStageFailed/Battle_stagefailed", new Vector3(1, 1, 1), new Vector3(0, 0, 0), false);
		SpriteStudioSetting.SetFinishCallBack(2);

		
		// エフェクト削除
		foreach(Transform child in GameObject.Find("Particle-Camera").transform)
		{
			// Only Particle-Camera effects are cleared here, unlike CompleteQuest, which also
			// clears SpriteStudio-Camera, so the failure animation just started is kept.
			Object.Destroy(child.gameObject);
		}

	}

	// 敵の攻撃を可愛く表現する処理
	private void AddEnemyAttackAnimation()
	{
	}

	// キャラクターのクエストプログレスを更新する処理
	private void UpdateCharaQuestProgress()
	{
		// そのクエストの進行状況が未クリアかを判定する
		if(charaProg.GetQuestProgress(questId)) {
			// A quest that is already cleared is left as is and nothing is saved. A first clear
			// marks it and saves only the quest progress.
			return;
		}

		// クエストをクリアしたことを登録する
		charaProg.SetQuestProgress(questId, true);
		
		// 進行状況をセーブ
		GameSaveLoadManage tmpScr = gdmc.GetComponent<GameSaveLoadManage>();
		tmpScr.SaveCharacterDataQuestProgress();
	}

	// フレンドコール数を増やす処理
	private void UpdateFriendCallPoint()
	{
		// Reports one friend call for the support user with request type 1301 and "upd". No reply
		// handler is registered, and an error or timeout runs WrapperQuestLoseInit.
		WwwManageController wmc = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
		Dictionary<string, string> dataDic = new Dictionary<string, string>();
		dataDic.Add("type", (1301).ToString());
		dataDic.Add("act_type", "upd");
		dataDic.Add("user_id", charaData.GetUniqueId().ToString());
		dataDic.Add("friend_user_id", charaSetData.GetSupportUserId().ToString());
		dataDic.Add("call_count", "1");
		
		wmc.RegisterReceiveObject(gameObject);
		wmc.RegisterReceiveFunc(null);
		wmc.RegisterErrorFunc("WrapperQuestLoseInit");
		wmc.RegisterTimeOutFunc("WrapperQuestLoseInit");
		// All three requests in this class post to the same REQUEST_URL and differ only in their
		// "type" and "act_type" fields.
		wmc.PostParam(REQUEST_URL, dataDic);
	}


	// 敵の攻撃ゲージを時間を掛けて減少することを定義する処理
	private IEnumerator CoroutineDecreaseEnemyActionMeter(float t)
	{
		// Each tick waits, then takes 0.1 off the meter, so ten ticks empty it. With t = 1.0 that
		// is about 10 seconds; status 3 doubles each wait to about 20 seconds. Status 4 ends the
		// loop, and CoroutineMonitoringEnemyStop restarts it.
		while (true)
		{
			float tmptime = t;
			// The status is read before each wait, so a skill used during a wait takes effect from
			// the next tick.
			if (3 == skillUseStatus) {
				tmptime = t * 2;
			} else if(4 == skillUseStatus) {
				StopCoroutine("CoroutineDecreaseEnemyActionMeter");
				yield break;
			}
			yield return new WaitForSeconds(tmptime);
			// WrapperNoticePanelFailed also subtracts 0.2 from this fill. The check below is what
			// turns that loss into an attack once the fill reaches 0.
			fillEnemyActionMeter.fillAmount = fillEnemyActionMeter.fillAmount - 0.1f;

			// 攻撃来る処理
			if(0.0f >= fillEnemyActionMeter.fillAmount)
			{
				// receiveDamage calls PauseAllMeter, which stops this coroutine by name. The meter
				// restarts through ResumeAllMeter after the HP bar catches up.
				receiveDamage();
			}

		}
	}

	// 愛情スコア割合と数値の増減を管理する処理
	private IEnumerator CoroutineScoreManage(float t)
	{
		// Takes 0.001 off the fill per tick, so a full bar empties in 1000 ticks. Status 5 makes
		// each wait ten times longer; status 6 fills the bar and leaves the loop.
		while (true)
		{
			float tmptime = t;
			if (5 == skillUseStatus) {
				tmptime = t * 10;
			} else if(6 == skillUseStatus) {
				// Status 6 sets the full bar and 130, then exits. CoroutineMonitoringScoreMax
				// restarts this coroutine when the effect time runs out.
				fillCharaScoreMeter.fillAmount = 1.0f;
				charaScoreValue.GetComponent< UILabel >().text = 130.ToString();
				StopCoroutine("CoroutineScoreManage");
				yield break;
			}
			yield return new WaitForSeconds(tmptime);
			fillCharaScoreMeter.fillAmount = fillCharaScoreMeter.fillAmount - 0.001f;
			// A fill of 0.755 gives a percent of 75, then 75/2 = 37 by integer division, so the
			// score is 117. A full bar gives 130 and an empty bar gives 80.
			int scorePercent = Mathf.FloorToInt(fillCharaScoreMeter.fillAmount * 100);
			int scoreValue = 80 + Mathf.FloorToInt(scorePercent / 2);
			charaScoreValue.GetComponent< UILabel >().text = "" + scoreValue;

			// 愛情スコアメーターが0になったらリターン
			if(0.0f >= fillCharaScoreMeter.fillAmount)
			{
				// At empty the score stays at 80 and decay stops until the coroutine is started
				// again, for example by ResumeAllMeter.
				StopCoroutine("CoroutineScoreManage");
			}
				
		}
	}

	// キャラクターの愛情スコアを時間減少する
	private IEnumerator CoroutineDecreaseCharaLife(float t)
	{
		// Drains the HP bar by 0.005 per tick toward the HP ratio after damage. From full to empty
		// takes 200 ticks.
		while (true)
		{
			yield return new WaitForSeconds(t);
			fillCharaHpMeter.fillAmount = fillCharaHpMeter.fillAmount - 0.005f;

			// HP 300 of 500 gives 0.6, so the loop stops once the fill is at or below 0.6.
			float charaParcent = charaData.GetHpNow() / (float)charaData.GetHp();

			// 体力割合になったら愛情スコアゲージを再生する
			if(charaParcent >= fillCharaHpMeter.fillAmount)
			{
				// Reaching the ratio ends the enemy attack cycle. The action meter is refilled and
				// the gauges that receiveDamage paused are restarted.
				StopCoroutine("CoroutineDecreaseCharaLife");

				// エネミーのアクションゲージを初期化させる
				InitEnemyActionMeter();

				// 全ゲージを再開させる
				ResumeAllMeter();
			}

			// At 0 HP the ratio is 0, so the branch above also fires on this tick and restarts the
			// gauges. FailedQuest then stops them again through PauseAllMeter.
			if(0.0f >= fillCharaHpMeter.fillAmount)
			{
				StopCoroutine("CoroutineDecreaseCharaLife");

				// クエスト失敗を実行する
				FailedQuest();
			}
				
		}
	}

	// キャラクターの愛情スコアを時間回復する
	private IEnumerator CoroutineIncreaseCharaLife(float t)
	{
		// Used after healing. The bar rises 0.005 per tick until it reaches the new ratio, without
		// pausing or resuming any other gauge.
		while (true)
		{
			yield return new WaitForSeconds(t);
			fillCharaHpMeter.fillAmount = fillCharaHpMeter.fillAmount + 0.005f;
			
			float charaParcent = charaData.GetHpNow() / (float)charaData.GetHp();
			
			// 体力割合になったら
			if(charaParcent <= fillCharaHpMeter.fillAmount)
			{
				StopCoroutine("CoroutineIncreaseCharaLife");
			}
		}
	}

	// 敵の残りの体力を時間減少する
	private IEnumerator CoroutineEnemyLifeManage(float t)
	{
		// Started after the damage shuffle. The bar falls 0.04 per tick, so a full bar empties in
		// 25 ticks.
		while (true)
		{
			yield return new WaitForSeconds(t);
			fillEnemyHpMeter.fillAmount = fillEnemyHpMeter.fillAmount - 0.04f;

			// エネミー体力割合
			float eneParcent = enemyData.GetHpNow() / (float)enemyData.GetHp();

			// 体力割合になったら
			if(eneParcent >= fillEnemyHpMeter.fillAmount) {
				// The bar has reached the new ratio. Whether the score refill and panel reinit
				// happen depends on how many enemies are already defeated.
				StopCoroutine("CoroutineEnemyLifeManage");

				int norma = GetCrushingNorma();
				// For the first and second enemy (0 or 1 defeated), the score meter is reset and
				// the panels reinitialised every time, even on a kill. For the third enemy this
				// happens only while it still has HP, so the final kill reinitialises nothing.
				if (2 > norma)
				{
					// 愛情スコアゲージを通常パターンで初期化する
					InitScoreMeter();
					// パズルリロード
					pmc.SendMessage("InitPuzzlePanelWrapper");
				}
				else
				{
					if (0.0f < eneParcent)
					{
						// 愛情スコアゲージを通常パターンで初期化する
						InitScoreMeter();
						// パズルリロード
						pmc.SendMessage("InitPuzzlePanelWrapper");
					}
				}
			}
			// An empty bar means the enemy is defeated. CoroutineEnemyVanish fades the sprite, and
			// CompleteClushEnemy runs when the fade finishes.
			if(0.0f >= fillEnemyHpMeter.fillAmount)
			{
				StopCoroutine("CoroutineEnemyLifeManage");
				
				// 倒される演出
				StartCoroutine("CoroutineEnemyVanish");
			}
				
		}
	}


	// バフ状態を監視する処理
	private IEnumerator CoroutineMonitoringAttackBuff(float t)
	{
		// アタックバフの時間を保持
		float leftOverSec = charaData.GetAtkBuffSec();

		// Every t seconds (1.0 from WrapperIncreaseAttack), one is taken off the remaining time
		// and written back. At zero the buff value is cleared, so a 10-second buff ends after
		// about ten ticks.
		while(true) {
			yield return new WaitForSeconds(t);

			// バフ効果時間を減らす
			leftOverSec--;

			// バフ時間を再登録
			charaData.SetAtkBuffSec(leftOverSec);

			// バフ効果時間が0になったらコルーチンを終了する
			if(0.0f >= leftOverSec) {
				// バフ効果を戻す
				charaData.SetAtkBuff(0);

				charaData.SetAtkBuffSec(0.0f);
				StopCoroutine("CoroutineMonitoringAttackBuff");
			}
		}
	}
	
	// ディフェンスバフ状態を監視する処理
	private IEnumerator CoroutineMonitoringDeffenceBuff(float t)
	{
		// ディフェンスバフの時間を保持
		float leftOverSec = charaData.GetDefBuffSec();
		
		// Same countdown as the attack buff, applied to the character's defense buff.
		while(true) {
			yield return new WaitForSeconds(t);
			
			// バフ効果時間を減らす
			leftOverSec--;
			
			// バフ時間を再登録
			charaData.SetDefBuffSec(leftOverSec);
			
			// バフ効果時間が0になったらコルーチンを終了する
			if(0.0f >= leftOverSec) {
				// バフ効果を戻す
				charaData.SetDefBuff(0);
				
				charaData.SetDefBuffSec(0.0f);
				StopCoroutine("CoroutineMonitoringDeffenceBuff");
			}
		}
	}
	
	// アタックデバフ状態を監視する処理
	private IEnumerator CoroutineMonitoringAttackDebuff(float t)
	{
		// アタックデバフの時間を保持
		float leftOverSec = enemyData.GetAtkBuffSec();
		
		// Works on the enemy's AtkBuffSec and AtkBuff, the fields WrapperDecreaseAttack fills with
		// a negative value. InitEnemyData also zeroes the timer for each new enemy.
		while(true) {
			yield return new WaitForSeconds(t);
			
			// バフ効果時間を減らす
			leftOverSec--;
			
			// バフ時間を再登録
			enemyData.SetAtkBuffSec(leftOverSec);
			
			// バフ効果時間が0になったらコルーチンを終了する
			if(0.0f >= leftOverSec) {
				// バフ効果を戻す
				enemyData.SetAtkBuff(0);
				
				enemyData.SetAtkBuffSec(0.0f);
				StopCoroutine("CoroutineMonitoringAttackDebuff");
			}
		}
	}
	
	// ディフェンスデバフ状態を監視する処理
	private IEnumerator CoroutineMonitoringDeffenceDebuff(float t)
	{
		// ディフェンスデバフの時間を保持
		float leftOverSec = enemyData.GetDefBuffSec();
		
		// Same countdown, applied to the enemy's defense debuff set by WrapperDecreaseDeffence.
		while(true) {
			yield return new WaitForSeconds(t);
			
			// バフ効果時間を減らす
			leftOverSec--;
			
			// バフ時間を再登録
			enemyData.SetDefBuffSec(leftOverSec);
			
			// バフ効果時間が0になったらコルーチンを終了する
			if(0.0f >= leftOverSec) {
				// バフ効果を戻す
				enemyData.SetDefBuff(0);

				enemyData.SetDefBuffSec(0.0f);
				StopCoroutine("CoroutineMonitoringDeffenceDebuff");
			}
		}
	}

	// エネミー攻撃減速状態を監視する処理
	private IEnumerator CoroutineMonitoringEnemySlow(float t)
	{
		// Counts skillEnemySlowSec down once per tick. At the end, status 0 returns
		// CoroutineDecreaseEnemyActionMeter to its normal interval.
		while(true) {
			yield return new WaitForSeconds(t);
			
			// バフ効果時間を減らす
			skillEnemySlowSec--;
			
			// バフ効果時間が0になったらコルーチンを終了する
			if(0.0f >= skillEnemySlowSec) {
				skillEnemySlowSec = 0.0f;
				skillUseStatus = 0;
				
				StopCoroutine("CoroutineMonitoringEnemySlow");
			}
		}
	}
	
	// エネミー攻撃中断状態を監視する処理
	private IEnumerator CoroutineMonitoringEnemyStop(float t)
	{
		// At the end the status returns to 0, and the action meter coroutine is started again at
		// 1.0 because status 4 had made it exit.
		while(true) {
			yield return new WaitForSeconds(t);
			
			// バフ効果時間を減らす
			skillEnemyStopSec--;
			
			// バフ効果時間が0になったらコルーチンを終了する
			if(0.0f >= skillEnemyStopSec) {
				skillEnemyStopSec = 0.0f;
				skillUseStatus = 0;
				
				StopCoroutine("CoroutineMonitoringEnemyStop");

				// ゲージを進める
				StartCoroutine("CoroutineDecreaseEnemyActionMeter", 1.0f);
			}
		}
	}

	// キャラスコア減少抑制状態を監視する処理
	private IEnumerator CoroutineMonitoringScoreSlow(float t)
	{
		// At the end the status returns to 0, and CoroutineScoreManage goes back to its normal
		// interval on its next tick.
		while(true) {
			yield return new WaitForSeconds(t);
			
			// バフ効果時間を減らす
			skillScoreSlowSec--;
			
			// バフ効果時間が0になったらコルーチンを終了する
			if(0.0f >= skillScoreSlowSec) {
				skillScoreSlowSec = 0.0f;
				skillUseStatus = 0;
				
				StopCoroutine("CoroutineMonitoringScoreSlow");
			}
		}
	}
	
	// 愛情スコア減少停止状態を監視する処理
	private IEnumerator CoroutineMonitoringScoreMax(float t)
	{
		// At the end CoroutineScoreManage restarts, because status 6 had made it exit. The score
		// resumes from the full bar status 6 left.
		while(true) {
			yield return new WaitForSeconds(t);
			
			// バフ効果時間を減らす
			skillScoreMaxSec--;
			
			// バフ効果時間が0になったらコルーチンを終了する
			if(0.0f >= skillScoreMaxSec) {
				skillScoreMaxSec = 0.0f;
				skillUseStatus = 0;
				
				StopCoroutine("CoroutineMonitoringScoreMax");

				// ゲージを進める
				StartCoroutine("CoroutineScoreManage", 0.01f);
			}
		}
	}


	// ダメージ表示のコルーチン処理
	private IEnumerator CoroutineDamageDisp(float t)
	{
		// The digit count picks the lower bound of the shuffle: 345 has 3 digits, giving 100. One
		// digit, or six or more, gives 0.
		int digit = damage.ToString().Length;
		int timerCnt = 0;
		int range = 0;
		if (2 == digit) {
			range = 10;
		} else if (3 == digit) {
			range = 100;
		} else if (4 == digit) {
			range = 1000;
		} else if (5 == digit) {
			range = 10000;
		} else {
			range = 0;
		}

		// The loop shows 16 random numbers, since it stops once timerCnt reaches 16.
		while(true)
		{
			yield return new WaitForSeconds(t);
			
			timerCnt++;

			// For a damage of 345, each tick shows a random value between 100 and 345.
			int damageShuffle = Common.getRandomValue(range, damage);
			damageLabelObj.GetComponent<UILabel>().text = damageShuffle.ToString();
			
			if(15 < timerCnt) {
				damageLabelObj.GetComponent<UILabel>().text = damage.ToString();
				Object.Destroy(damageLabelObj, 1.0f);
				StopCoroutine("CoroutineDamageDisp");
				// Only after the shuffle does the enemy HP bar begin to drain, waiting 0.001
				// seconds per tick.
				StartCoroutine("CoroutineEnemyLifeManage", 0.001f);
			}
		}
	}
	/// <summary>
	/// Same shuffle for the support number. It does not start the HP drain: the main display does
	/// that, and the support share is already in damageTotal.
	/// </summary>
	private IEnumerator CoroutineDamageSupportDisp(float t)
	{
		int digit = damageSup.ToString().Length;
		int timerCnt = 0;
		int range = 0;
		if (2 == digit) {
			range = 10;
		} else if (3 == digit) {
			range = 100;
		} else if (4 == digit) {
			range = 1000;
		} else if (5 == digit) {
			range = 10000;
		} else {
			range = 0;
		}
		
		while(true)
		{
			yield return new WaitForSeconds(t);
			
			timerCnt++;
			
			int damageShuffle = Common.getRandomValue(range, damageSup);
			damageLabelSupportObj.GetComponent<UILabel>().text = damageShuffle.ToString();
			
			if(15 < timerCnt) {
				damageLabelSupportObj.GetComponent<UILabel>().text = damageSup.ToString();
				Object.Destroy(damageLabelSupportObj, 1.0f);
				StopCoroutine("CoroutineDamageSupportDisp");
			}
		}
	}
	
	// エネミー消滅処理を実行するコルーチン
	private IEnumerator CoroutineEnemyVanish()
	{
		// vanishFlg allows one fade and one CompleteClushEnemy per defeat, even if this coroutine
		// is started again before the fade ends.
		if (!vanishFlg) {
			vanishFlg = true;
			// Fades the sprite to alpha 0 over 0.5 seconds, then calls CompleteClushEnemy by name.
			TweenAlpha.Begin (enemySpriteObj, 0.5f, 0).onFinished.Add (new EventDelegate (this, "CompleteClushEnemy"));
		}
		StopCoroutine("CoroutineEnemyVanish");
		yield return 0;
	}

	// 通信エラー時の処理
	public void WrapperNone()
	{

	}

	// バトル開始時にクエストアニメーションを生成するラッパー処理
	public void WrapperBattleStart()
	{
		// isStart is true only for a quest animation of play type "start" on a quest not yet
		// cleared. Otherwise the first enemy is created, the gauges start and the intro blocker is
		// removed at once.
		bool isStart = false;

		// 情報取得
		DataQuestAnimation questAnim = loadXmlObj.GetQuestAnimationByNo(charaSetData.GetCharacterQuestId());
		// questAnimKind is stored so WrapperFinishedQuestAnimation knows what follows the
		// animation.
		if (questAnim != null) {
			questAnimKind = questAnim.GetPlayType();
			// 初クリアかの判定
			if ("start" == questAnim.GetPlayType()) {
				if(!charaProg.GetQuestProgress(questAnim.GetQuestId())) {
					isStart = true;
				}
			}
		}

		// 条件に合致していたらスタートアニメーション
		if (isStart) {
			// On a first run the quest animation plays, and the enemy waits until
			// WrapperFinishedQuestAnimation. The quest's NPC, when found, is registered.
			BattleQuestAnimation(questAnim.GetQuestId());

			// カタリベディアに登録
			DataNpc nInfo = loadXmlObj.GetNpcDataByQuestNo (charaSetData.GetCharacterQuestId ());
			if (nInfo != null) {
				dck.AddNpcRecord (nInfo.GetNpcId (), true);
			}
		}
		else
		{
			// エネミーデータを初期化する
			InitEnemyData();
			
			// 全ゲージを再開させる
			ResumeAllMeter();
			
			// バトル開始演出消去
			Object.Destroy(GameObject.Find("Sprite-blockLayer").gameObject);
			
		}
	}

	// パネル消去失敗時にエネミーアクションメーターを減少させる処理
	public void WrapperNoticePanelFailed()
	{
		// Takes 0.2 off the action meter, the worth of two ticks. The attack itself only follows
		// when the coroutine's next check finds the fill at 0 or below.
		fillEnemyActionMeter.fillAmount = fillEnemyActionMeter.fillAmount - 0.2f;
	}

	// アイテム（回復アイテム）が使用された時の処理
	public void WrapperRecoveryLife(uint effect)
	{
		// ライフを回復する
		int charaHitPointTmp = charaData.GetHpNow() + (int)effect;
		
		// キャラクターの体力を更新
		charaData.SetHpNow(charaHitPointTmp);

		// ライフメーターを更新
		charaHpMeter.transform.FindChild("Label-CharaHp").GetComponent<UILabel>().text = "" + charaData.GetHpNow();

		// キャラクターメーターを増加させる
		StartCoroutine("CoroutineIncreaseCharaLife", 1.0f * 0.005f);
	}

	// スキル（最大HPに対してパーセンテージ回復）が使用された時の処理
	public void WrapperPercentRecoveryLife(uint effect)
	{
		// The effect is a percent of max HP: with HP 500 and effect 30, 150 is added to current
		// HP, and the bar then rises to the new ratio.
		int cHp = (int)charaData.GetHp ();
		int cEffect = (int)((float)cHp * ((float)effect * 0.01f));
		// ライフを回復する
		int charaHitPointTmp = charaData.GetHpNow() + cEffect;

		// キャラクターの体力を更新
		charaData.SetHpNow(charaHitPointTmp);
		
		// ライフメーターを更新
		charaHpMeter.transform.FindChild("Label-CharaHp").GetComponent<UILabel>().text = "" + charaData.GetHpNow();
		
		// キャラクターメーターを増加させる
		StartCoroutine("CoroutineIncreaseCharaLife", 1.0f * 0.005f);
	}

	// アイテム（攻撃アップアイテム）が使用された時の処理
	public void WrapperIncreaseAttack(uint effect, float se)
	{
		// The effect is the new attack as a percent of base: effect 120 with attack 200 gives 240
		// − 200 = 40 as the buff, and effect 100 gives 0.
		float countEffect = effect * 0.01f;

		int atkBuf = (int)((float)charaData.GetAtk() * countEffect) - (int)charaData.GetAtk();
		charaData.SetAtkBuff(atkBuf);
		charaData.SetAtkBuffSec(se);

		ParticleSetting.StartParticle("OffenseUp/OffenseUp", new Vector3(1.1f, 1.1f, 1), new Vector3(0, 40, 0), true);

		// バフ効果時間を減らすコルーチン開始
		StartCoroutine("CoroutineMonitoringAttackBuff", 1.0f);
	}

	// アイテム（防御アップアイテム）が使用された時の処理
	public void WrapperIncreaseDeffence(uint effect, float se)
	{
		// Same percent rule for defense: effect 150 with defense 100 gives a buff of 50.
		float countEffect = effect * 0.01f;
		
		int defBuf = (int)((float)charaData.GetDef() * countEffect) - (int)charaData.GetDef();
		charaData.SetDefBuff(defBuf);
		charaData.SetDefBuffSec(se);

		ParticleSetting.StartParticle("DeffenceUp/DeffenceUp", new Vector3(1.1f, 1.1f, 1), new Vector3(0, 40, 0), true);

		// バフ効果時間を減らすコルーチン開始
		StartCoroutine("CoroutineMonitoringDeffenceBuff", 1.0f);
	}

	// アイテム（攻撃ダウンアイテム）が使用された時の処理
	public void WrapperDecreaseAttack(uint effect, float se)
	{
		// The effect is the percent of attack the enemy keeps: effect 80 with attack 200 gives 200
		// − 160 = 40, which is stored as −40.
		float countEffect = effect * 0.01f;

		int atkBuf = (int)enemyData.GetAtk() - (int)((float)enemyData.GetAtk() * countEffect);
		atkBuf = -atkBuf;
		enemyData.SetAtkBuff(atkBuf);
		enemyData.SetAtkBuffSec(se);
		
		GameObject pp = ParticleSetting.StartParticle("OffenceDownEnemy/DebuffLayEnemyATK", new Vector3(1.1f, 1.1f, 1), new Vector3(0, 430, 0), true);
		// Named so that InitEnemyDebuffSkill can find and destroy it by this name.
		pp.name = "ParticleSkillItem";

		// バフ効果時間を減らすコルーチン開始
		StartCoroutine("CoroutineMonitoringAttackDebuff", 1.0f);
	}

	// アイテム（防御ダウンアイテム）が使用された時の処理
	public void WrapperDecreaseDeffence(uint effect, float se)
	{
		float countEffect = effect * 0.01f;
		
		int defBuf = (int)enemyData.GetDef() - (int)((float)enemyData.GetDef() * countEffect);
		defBuf = -defBuf;
		enemyData.SetDefBuff(defBuf);
		enemyData.SetDefBuffSec(se);

		GameObject pp = ParticleSetting.StartParticle("DeffenceDownEnemy/DebuffLayEnemy", new Vector3(1.1f, 1.1f, 1), new Vector3(0, 430, 0), true);
		pp.name = "ParticleSkillItem";

		// バフ効果時間を減らすコルーチン開始
		StartCoroutine("CoroutineMonitoringDeffenceDebuff", 1.0f);
	}

	// スキル（エネミー攻撃減速）が使用された時の処理
	public void WrapperEnemyAttackSlow(uint effect, float se)
	{
		// Status 3 doubles the action meter's tick interval for se seconds.
		// CoroutineMonitoringEnemySlow sets it back.
		skillUseStatus = 3;
		skillEnemySlowSec = se;

		GameObject go_part = ParticleSetting.StartParticle("EnemySpeedDown/EnemySpeedDown", new Vector3(1.1f, 1.1f, 1), new Vector3(0, 0, 0), true);
		go_part.name = "ParticleSkill";
		// The particle's maxSec gets the same duration as the effect.
		go_part.GetComponent<BattleSkillParticleAction>().maxSec = se;

		// バフ効果時間を減らすコルーチン開始
		StartCoroutine("CoroutineMonitoringEnemySlow", 1.0f);
	}

	// スキル（エネミー攻撃中断）が使用された時の処理
	public void WrapperEnemyAttackStop(uint effect, float se)
	{
		// Status 4 makes the action meter coroutine exit at its next loop start.
		// CoroutineMonitoringEnemyStop restarts it after se seconds.
		skillUseStatus = 4;
		skillEnemyStopSec = se;

		GameObject go_part = ParticleSetting.StartParticle("EnemyStopTime/EnemyStopTime", new Vector3(1.1f, 1.1f, 1), new Vector3(0, 0, 0), true);
		go_part.name = "ParticleSkill";
		go_part.GetComponent<BattleSkillParticleAction>().maxSec = se;

		// バフ効果時間を減らすコルーチン開始
		StartCoroutine("CoroutineMonitoringEnemyStop", 1.0f);
	}

	// スキル（愛情スコア減少抑制）が使用された時の処理
	public void WrapperCharaScoreSlow(uint effect, float se)
	{
		// Status 5 makes each score decay tick ten times longer.
		skillUseStatus = 5;
		skillScoreSlowSec = se;

		GameObject go_part = ParticleSetting.StartParticle("ScoreGaugeBoost/ScoregaugeBoost", new Vector3(1.1f, 1.1f, 1), new Vector3(278, -311, 0), true);
		go_part.GetComponent<BattleSkillParticleAction>().maxSec = se;

		// バフ効果時間を減らすコルーチン開始
		StartCoroutine("CoroutineMonitoringScoreSlow", 1.0f);
	}

	// スキル（愛情スコア減少停止）が使用された時の処理
	public void WrapperCharaScoreMax(uint effect, float se)
	{
		// Status 6 makes CoroutineScoreManage fill the score and stop at its next loop start.
		skillUseStatus = 6;
		skillScoreMaxSec = se;

		GameObject go_part = ParticleSetting.StartParticle("ScoreGaugeMAX/ScoreGaugeMAX", new Vector3(1.1f, 1.1f, 1), new Vector3(276, -311, 0), true);
		go_part.GetComponent<BattleSkillParticleAction>().maxSec = se;

		// バフ効果時間を減らすコルーチン開始
		StartCoroutine("CoroutineMonitoringScoreMax", 1.0f);
	}

	// スキル（ダメージ防御）が使用された時の処理
	public void WrapperDamageGuard(uint effect)
	{
		// Status 7 is the guard's own; no gauge changes under it. The guard count itself does not
		// depend on the status.
		skillUseStatus = 7;
		// effect is the number of enemy attacks absorbed. receiveDamage uses up one per attack.
		skillEnemyGuardCount = (int)effect;

		// Icons start at x −320 and step by 60, so 3 charges sit at −320, −260 and −200, at y 540.
		float add = -320;
		for (int i = 0; i < skillEnemyGuardCount; i++) {
			GameObject go_guard = (GameObject)Instantiate(Resources.Load ("Prefabs/BattleGuardIcon"), new Vector3(1, 1, 1), Quaternion.identity);
			// These names match the ones receiveDamage destroys, highest index first.
			go_guard.name = "GuardIcon_" + i;
			go_guard.transform.parent = rootObj.transform;
			go_guard.transform.localScale = new Vector3(1, 1, 1);
			go_guard.transform.localPosition = new Vector3(add, 540, 0);
			add += 60;
		}
	}


	// クエストクリア後にクエストアニメーションを生成するラッパー処理
	public void WrapperFinishClearAnimation()
	{
		// isFinish is worked out before UpdateCharaQuestProgress marks the quest cleared. After
		// that call, the first-clear check would always be false.
		bool isFinish = false;

		// 情報取得
		DataQuestAnimation questAnim = loadXmlObj.GetQuestAnimationByNo(charaSetData.GetCharacterQuestId());
		if (questAnim != null) {
			questAnimKind = questAnim.GetPlayType();
			// 初クリアかの判定
			if ("end" == questAnim.GetPlayType()) {
				if(!charaProg.GetQuestProgress(questAnim.GetQuestId())) {
					isFinish = true;
				}
			}
		}

		// クエストのクリアを実行
		UpdateCharaQuestProgress();

		// ゲージをストップする
		if(CheckAllEnemyDestroyed()) {
			// The gauges are stopped here only when all three enemies are defeated.
			PauseAllMeter();
		}

		// A first clear with an "end" animation plays that animation, and the reward popup follows
		// through WrapperFinishedQuestAnimation. Otherwise the popup opens now.
		if (isFinish) {
			BattleQuestAnimation(questAnim.GetQuestId());
		} else {
			WrapperRewardPopupInit();
		}

	}

	// クエストクリア後のポップアップ表示時に呼び出すラッパー処理
	public void WrapperRewardPopupInit()
	{
		// ポップアップが表示されていたら削除する
		if(null != rootObj.transform.FindChild("PopupParent")) {
			// Removes any popup left open and the CommonBlockLayer that CompleteQuest added.
			Object.Destroy(rootObj.transform.FindChild("PopupParent").gameObject);
		}
		if (null != rootObj.transform.FindChild ("CommonBlockLayer")) {
			Object.Destroy(rootObj.transform.FindChild("CommonBlockLayer").gameObject);
		}

		// BGM再生
		SoundManager.Instance.PlayBGM(6);

		// ポップアップの生成
		BattleRewardController brc = battleRewardController.GetComponent< BattleRewardController >();
		// The popup receives the character's current stats before any rewards are applied.
		int lv = (int)charaData.GetLv();
		int hp = (int)charaData.GetHp();
		int ec = (int)charaData.GetEcMax();
		int vp = (int)charaData.GetVitMax();
		int itemMax = charaData.GetItemSlotMax();

		brc.CreateRewardPopup(lv, hp, ec, vp, itemMax);

		// リザルトポップアップ報酬項目を配列に確保する
		int[] exp = new int[3];
		// content holds two values and is reassigned on each pass from GetDropItemInfo.
		int[] money = new int[3];
		int[] content = new int[2];

		// Always reads all three encounter enemies, each of which had to be defeated for the quest
		// to clear.
		for(int i = 0 ;i < 3 ;i++) {

			// エンカウント情報からエネミー情報を取得する
			enemyData = loadXmlObj.GetEnemyStatusData(encountData.GetEnemyId(i));
			// The enemyData field is replaced by each encounter entry and reset after use, so
			// after the loop it no longer refers to the battle's enemy.
			exp[i] = enemyData.GetExp();
			money[i] = enemyData.GetMoney();

			// エネミの出現率に沿わせてドロップ情報を取得する
			DataDrop dropInfo = loadXmlObj.GetDropData(encountData.GetEnemyId(i));
			// content[0] is the drop kind matched by the cases below, and content[1] is the id in
			// that kind's table. The argument passed is charaData.GetRiseValue(103).
			content = dropInfo.GetDropItemInfo((int)charaData.GetRiseValue(103));

			string tmpAtlasName = string.Empty;
			// Each kind looks up the entry, takes its icon name and inserts it into the inventory.
			// Any other kind gives no item and an empty atlas name.
			switch(content[0])
			{
			case 1: // 回復アイテム 
				DataItem tmpObj1_ = loadXmlObj.GetItemsInfo((uint)content[1]);
				tmpAtlasName = tmpObj1_.GetIconName();
				dcai.InsertItem(loadXmlObj.GetItemsInfo(tmpObj1_.GetItemNo()), 1);
				dck.AddItemRecord ((int)tmpObj1_.GetItemNo(), true);
				break;
			case 2: // 武器
				DataWeapon tmpObj2_ = loadXmlObj.GetWeaponsInfo((uint)content[1]);
				tmpAtlasName = tmpObj2_.GetIconName();
				dcai.InsertWeapon(loadXmlObj.GetWeaponsInfo(tmpObj2_.GetWeaponId()));
				dck.AddWeaponRecord ((int)tmpObj2_.GetWeaponId(), true);
				break;
			case 3: // 防具
				DataArmor tmpObj3_ = loadXmlObj.GetArmorsInfo((uint)content[1]);
				tmpAtlasName = tmpObj3_.GetIconName();
				dcai.InsertArmor(loadXmlObj.GetArmorsInfo(tmpObj3_.GetArmorId()));
				dck.AddArmorRecord ((int)tmpObj3_.GetArmorId(), true);
				break;
			case 4: // 護符
				DataSeal tmpObj4_ = loadXmlObj.GetSealsInfo((uint)content[1]);
				tmpAtlasName = tmpObj4_.GetIconName();
				dcai.InsertSeal(loadXmlObj.GetSealsInfo(tmpObj4_.GetSealNo()));
				break;
			case 5: // 着せ替え
				DataFashion tmpObj5_ = loadXmlObj.GetFashionsInfo((uint)content[1]);
				tmpAtlasName = tmpObj5_.GetIconName();
				dcai.InsertFashion(loadXmlObj.GetFashionsInfo(tmpObj5_.GetFashionId()));
				dck.AddFashionRecord ((int)tmpObj5_.GetFashionId(), true);
				break;
			default:
				break;
			}

			// アイテム報酬アイコン更新処理
			brc.SetRewardIconImage(i, content[0], content[1], tmpAtlasName);

			// エネミー情報の破棄
			enemyData.InitEnemyData();

		}

		// 初期の経験値ゲージを表示
		brc.SetRewardExpMeter(charaData.GetExp(), charaData.GetExpNext());

		// 報酬経験値を算出する
		int gettingExp = brc.GetRewardExp(exp);
		// 報酬経験値を設定する
		charaData.SumExp(gettingExp);
		// レベルアップ量を取得する
		int expBforeLvup = charaData.GetExp();
		// Exp and next exp are captured after SumExp but before CharaLevelUp, so
		// ActionRewardExpMeter gets the values from before the level-up.
		int expNextBfLvup = charaData.GetExpNext();

		// レベルアップした処理を実施
		charaData.CharaLevelUp();
		
		// ポップアップ経験値ゲージを加算数だけ回転させながら増加させる処理を呼ぶ
		brc.ActionRewardExpMeter(expBforeLvup, expNextBfLvup);

		// 報酬金額
		int gettingMoney = brc.GetRewardMoney(money);
		// The money from the three enemies, summed by the reward controller, is added as coins.
		charaData.SumCoin((uint)gettingMoney);
	}

	// フレンド申請済みかを判定してサポートをするかを選択する処理
	public void WrapperCheckMadeFriendInSupport()
	{
		// サポートキャラクターがフレンドだったら
		if (charaSetData.GetFriendFlg()) {

			// フレンドコール数を増加させる
			UpdateFriendCallPoint();
			// ブロック画像をできるだけ早く処理を挟む
			WrapperQuestLoseInit();

		} else {

			// フレンド申請をしているかの通信
			WwwManageController wmc = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
			// A friend support skips this: the call count is posted and WrapperQuestLoseInit runs
			// without waiting. Otherwise the server is asked (type 1004, "sel") whether a request
			// exists; the reply goes to WrapperFriendRequestPopup, and an error or timeout goes to
			// WrapperQuestLoseInit.
			Dictionary<string, string> dataDic = new Dictionary<string, string>();
			dataDic.Add("type", (1004).ToString());
			dataDic.Add("act_type", "sel");
			dataDic.Add("user_id", charaSetData.GetSupportUserId().ToString());
			dataDic.Add("own_id", charaData.GetUniqueId().ToString());

			wmc.RegisterReceiveObject(gameObject);
			wmc.SetIsLoadDisp(true);
			wmc.RegisterReceiveFunc("WrapperFriendRequestPopup");
			wmc.RegisterErrorFunc("WrapperQuestLoseInit");
			wmc.RegisterTimeOutFunc("WrapperQuestLoseInit");
			wmc.PostParam(REQUEST_URL, dataDic);

		}
	}

	// クエスト撃破時の処理
	public void WrapperQuestLoseInit()
	{
		// A blocker with the intro's name and depth covers the panel for two seconds.
		GameObject pob_blocker = (GameObject)Instantiate(Resources.Load ("Prefabs/BattleBlockLayer"), new Vector3(1, 1, 1), Quaternion.identity);
		pob_blocker.name = "Sprite-blockLayer";
		pob_blocker.transform.parent = GameObject.Find("Panel-basePanel").transform;
		pob_blocker.transform.localScale = new Vector3(1, 1, 1);
		pob_blocker.transform.localPosition = new Vector3(0, 0, 0);
		pob_blocker.GetComponent<UISprite>().depth = 50;
		Object.Destroy(pob_blocker, 2.0f);
		
		// Clears the effects under both cameras and any level-up popup before the exit animation.
		foreach(Transform child in GameObject.Find("Particle-Camera").transform) {
			Object.Destroy(child.gameObject);
		}
		foreach(Transform child in GameObject.Find("SpriteStudio-Camera").transform) {
			Object.Destroy(child.gameObject);
		}
		
		if(null != rootObj.transform.FindChild("Sprite-LevelUpPopup")) {
			Object.Destroy(rootObj.transform.FindChild("Sprite-LevelUpPopup").gameObject);
		}
		
		// Plays the exit animation with finish callback number 6, plus sound effect 23.
		SpriteStudioSetting.StartSS("gotobattle/gotobattle", new Vector3(1, 1, 1), new Vector3(0, 0, 0), true);
		SpriteStudioSetting.SetFinishCallBack(6);

		SoundManager.Instance.PlaySE(23);
	}
	
	// クエスト撃破時の処理終了時処理
	public void WrapperQuestLoseInitComp()
	{
		// Rise values are reset before SaveAllData, so the saved data holds the reset values.
		charaData.InitRiseValue();

		Resources.UnloadUnusedAssets();

		slmng.SaveAllData ();
		// Loads the scene named "Menu", which ends this battle scene.
		Application.LoadLevel("Menu");
	}

	// クエストアニメーション終了後の処理
	public void WrapperFinishedQuestAnimation()
	{
		// "start": the first enemy is created, the gauges resume, and the intro blocker is swapped
		// for a new one destroyed after 0.5 seconds. "end": the reward popup opens.
		if ("start" == questAnimKind) {
			// エネミーデータを初期化する
			InitEnemyData();

			// 全ゲージを再開させる
			ResumeAllMeter();

			// バトル開始演出消去
			Object.Destroy(GameObject.Find("Sprite-blockLayer").gameObject);
			
			// フェードブロック
			GameObject blocker = (GameObject)Instantiate(Resources.Load("Prefabs/BattleBlockLayer"), new Vector3(1, 1, 1), Quaternion.identity);
			blocker.name = "Sprite-blockLayer";
			blocker.transform.parent = GameObject.Find("Panel-basePanel").transform;
			blocker.transform.localScale = new Vector3(1, 1, 1);
			blocker.transform.localPosition = new Vector3(0, 0, 0);
			
			blocker.GetComponent<UISprite>().depth = 50;
			
			blocker.AddComponent<DestroyThis>();
			Object.Destroy(blocker, 0.5f);

		} else if ("end" == questAnimKind) {
			// 報酬ポップアップ表示
			WrapperRewardPopupInit();
		}
	}

	// フレンド申請ポップアップを表示するコールバック
	public void WrapperFriendRequestPopup(string retStr)
	{
		
		JsonManage jm = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
		IList jarray = jm.GetJsonDecode(retStr);
		// レコードが取れなかった場合、フレンド未登録ユーザ
		if(null == jarray) {
			// With no record the battle ends with no friend popup.
			WrapperQuestLoseInit();
			return;
		}

		// req_flgが取れたら既に申請済み
		bool reqFlg = false;
		// Each record containing req_flg overwrites reqFlg, so the last such record decides.
		foreach(IDictionary sp in jarray) {
			if(sp.Contains("req_flg")) {
				reqFlg = bool.Parse(sp["req_flg"].ToString());
			}
		}

		// 申請済みだったら
		if(reqFlg) {
			WrapperQuestLoseInit();
			return;
		}

		// プレハブを読み込み処理を記述する
		GameObject go_ffp = (GameObject)Instantiate(Resources.Load("Prefabs/BattleFriendRequest"), new Vector3(1, 1, 1), Quaternion.identity);
		// The friend request popup sits on the base panel at (0, 100).
		go_ffp.transform.parent = GameObject.Find("Panel-basePanel").transform;;
		go_ffp.transform.localScale = new Vector3(1, 1, 1);
		go_ffp.transform.localPosition = new Vector3(0, 100, 0);
		go_ffp.name = "BattleFriendReq";
		
		// jarrayをループして処理を追加する
		foreach(IDictionary sp in jarray) {
			// パネル表示に必要な情報を記述
			go_ffp.transform.FindChild("Label-Name").gameObject.GetComponent<UILabel>().text = sp["name"].ToString();
			// With several records, each pass overwrites the same labels and sprites, so the last
			// record is what is shown.
			go_ffp.transform.FindChild("Label-Atk").gameObject.GetComponent<UILabel>().text = sp["atk"].ToString();
			go_ffp.transform.FindChild("Label-Level").gameObject.GetComponent<UILabel>().text = sp["level"].ToString();
			go_ffp.transform.FindChild("Label-UniqueId").gameObject.GetComponent<UILabel>().text = sp["user_id"].ToString();
			
			// The first argument is 5 for the five fashion parts and 2 for the weapon. Each id is
			// parsed from the record as uint.
			string atlasName1 = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(sp["head_id"].ToString()));
			string atlasName2 = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(sp["accessary_id"].ToString()));
			string atlasName3 = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(sp["face_id"].ToString()));
			string atlasName5 = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(sp["top_id"].ToString()));
			string atlasName6 = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(sp["bottom_id"].ToString()));
			string atlasName7 = loadXmlObj.GetAvatarAtlasName(2, uint.Parse(sp["weapon_id"].ToString()));
			
			GameObject oob_chara = go_ffp.transform.FindChild("TrimView").transform.FindChild("FriendCharaIcon").gameObject;
			GameObject atlasObj1 = Resources.Load("Atlas/" + atlasName1, typeof(GameObject)) as GameObject;
			oob_chara.transform.FindChild("Sprite-Hair").gameObject.GetComponent<UISprite>().atlas = atlasObj1.GetComponent<UIAtlas>();
			// "{0:D4}" pads to four digits, so a head_id of 7 gives "fashion_0007". The weapon
			// uses the "weapon_" prefix the same way.
			oob_chara.transform.FindChild("Sprite-Hair").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(sp["head_id"].ToString()));
			
			GameObject atlasObj2 = Resources.Load("Atlas/" + atlasName2, typeof(GameObject)) as GameObject;
			oob_chara.transform.FindChild("Sprite-Accessary").gameObject.GetComponent<UISprite>().atlas = atlasObj2.GetComponent<UIAtlas>();
			oob_chara.transform.FindChild("Sprite-Accessary").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(sp["accessary_id"].ToString()));
			
			GameObject atlasObj3 = Resources.Load("Atlas/" + atlasName3 , typeof(GameObject)) as GameObject;
			oob_chara.transform.FindChild("Sprite-Face").gameObject.GetComponent<UISprite>().atlas = atlasObj3.GetComponent<UIAtlas>();
			oob_chara.transform.FindChild("Sprite-Face").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(sp["face_id"].ToString()));
			
			GameObject atlasObj5 = Resources.Load("Atlas/" + atlasName5 , typeof(GameObject)) as GameObject;
			oob_chara.transform.FindChild("Sprite-Top").gameObject.GetComponent<UISprite>().atlas = atlasObj5.GetComponent<UIAtlas>();
			oob_chara.transform.FindChild("Sprite-Top").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(sp["top_id"].ToString()));
			
			GameObject atlasObj6 = Resources.Load("Atlas/" + atlasName6 , typeof(GameObject)) as GameObject;
			oob_chara.transform.FindChild("Sprite-Bottom").gameObject.GetComponent<UISprite>().atlas = atlasObj6.GetComponent<UIAtlas>();
			oob_chara.transform.FindChild("Sprite-Bottom").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(sp["bottom_id"].ToString()));
			
			GameObject atlasObj7 = Resources.Load("Atlas/" + atlasName7 , typeof(GameObject)) as GameObject;
			oob_chara.transform.FindChild("Sprite-Weapon").gameObject.GetComponent<UISprite>().atlas = atlasObj7.GetComponent<UIAtlas>();
			oob_chara.transform.FindChild("Sprite-Weapon").gameObject.GetComponent<UISprite>().spriteName = "weapon_" + string.Format("{0:D4}", int.Parse(sp["weapon_id"].ToString()));
		}
	}

	// フレンド申請ポップアップを依頼する処理
	public void WrapperFriendRequestAction(string objName)
	{
		// 申請を依頼する処理
		if("Button-Ok" == objName)
		{
			// Only "Button-Ok" sends the friend request (type 1202, "ins"), with no handlers.
			// Every button then ends the battle through WrapperQuestLoseInit without waiting for
			// the reply.
			WwwManageController wmc = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
			Dictionary<string, string> dataDic = new Dictionary<string, string>();
			dataDic.Add("type", (1202).ToString());
			dataDic.Add("act_type", "ins");
			dataDic.Add("send_user_id", charaData.GetUniqueId().ToString());
			dataDic.Add("recv_user_id", charaSetData.GetSupportUserId().ToString());

			wmc.RegisterReceiveObject(gameObject);
			wmc.SetIsLoadDisp(true);
			wmc.RegisterReceiveFunc(null);
			wmc.RegisterErrorFunc(null);
			wmc.RegisterTimeOutFunc(null);
			wmc.PostParam(REQUEST_URL, dataDic);

		}

		// クエスト生存失敗処理
		WrapperQuestLoseInit();
		
	}

	// ボスバトルアラート表示終了後に呼ばれるコールバック関数
	public void WrapperFinishedBossAlert()
	{

	}

	/* **************************************
	 * イベントハンドリング
	 * **************************************/

	// 敵出現エフェクトの終了デリゲート
	public void CallbackEnemyTweenAlphaFinish()
	{
		// Removes the entrance TweenAlpha once it has finished, leaving the sprite at its final
		// alpha.
		Destroy(enemySpriteObj.GetComponent("TweenAlpha"));
	}

	// 敵出現エフェクトの終了デリゲート
	public void CallbackEnemyTweenPositionFinish()
	{
		Destroy(enemySpriteObj.GetComponent("TweenPosition"));
	}

	// 被ダメージエフェクトの終了デリゲート
	public void CallbackEnemyTweenColorFinish()
	{
		Destroy(enemySpriteObj.GetComponent("TweenColor"));
	}

	/* ***********************************
	 * 疎通テスト用ボタン
	 * ***********************************/
	// テストボタン１
	public void TestTap1()
	{
		// These test hooks run the same paths as a real attack, an enemy attack or a quest clear,
		// without any puzzle input.
		attackDamage();
	}

	// テストボタン２
	public void TestTap2()
	{
		receiveDamage();
	}

	// テストボタン３
	public void TestTap3()
	{
		CompleteQuest();
	}

	// テストボタン４
	public void TestTap4()
	{
		// クエストプログレスをすべて達成状態にする
		for(int i = 1; i <= 50; i++) {
			// そのクエストの進行状況が未クリアかを判定する
			if(charaProg.GetQuestProgress(i)) {
				// Quests 1 to 50 are marked cleared, skipping any already cleared, and saved once
				// at the end.
				continue;
			}
			
			// クエストをクリアしたことを登録する
			charaProg.SetQuestProgress(i, true);
		}
		GameSaveLoadManage tmpScr = gdmc.GetComponent<GameSaveLoadManage>();
		tmpScr.SaveCharacterDataQuestProgress();
	}
}
