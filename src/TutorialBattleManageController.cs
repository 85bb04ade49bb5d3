/*
 * Runs a scripted battle tutorial. Start builds the meters, the item slot and the skill button.
 * After that, the step counter nowTuto moves forward through FinishTutorialAnimation: each call
 * sets up the current step and then increments the counter. Timed behaviour lives in coroutines
 * that are started and stopped by their string names. The enemy action meter drains and triggers
 * receiveDamage, the score meter drains and sets the score label that attackDamage reads, and the
 * HP bars animate toward the current/max ratios held in the character and enemy data objects.
 * Skill effects share skillUseStatus, which the meter coroutines read on each tick and the
 * monitoring coroutines reset to 0 when their timers expire.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialBattleManageController : MonoBehaviour
{
	public GameObject battleRewardController;

	/// <summary>
	/// Character stats found in Awake. Damage, healing and buff code all read and write this
	/// object.
	/// </summary>
	private DataCharacterStatus charaData;
	private GameSaveLoadManage slmng;
	/// <summary>
	/// Starts as the component on the DataEnemyStatus object. InitEnemyData then replaces it with
	/// the record loaded through loadXmlObj, so later damage and buff code works on that loaded
	/// record.
	/// </summary>
	private DataEnemyStatus enemyData;
	private DataEncount encountData;
	private LoadXmlData loadXmlObj;
	/// <summary>
	/// Puzzle controller, reached only through SendMessage. The receiving method names must exist
	/// on one of its components.
	/// </summary>
	private GameObject pmc;
	private GameObject dcs;

	/// <summary>
	/// These public meter references are overwritten in InitMeter by scene lookups, so values
	/// assigned in the Inspector do not survive Start.
	/// </summary>
	public GameObject enemyActionMeter;
	public GameObject charaScoreMeter;
	public GameObject charaHpMeter;
	public GameObject enemyHpMeter;
	public GameObject pauseBtn;
	public GameObject skillBtn;

	/// <summary>
	/// Fill sprites found inside the meters by child name. The coroutines drive them as 0..1
	/// progress values, and the HP bars are compared against current/max HP ratios.
	/// </summary>
	private UISprite fillEnemyActionMeter;
	private UISprite fillCharaScoreMeter;
	private UISprite fillCharaHpMeter;
	private UISprite fillEnemyHpMeter;

	/// <summary>
	/// Label whose text is the score value. attackDamage parses it back with int.Parse, so it must
	/// hold digits only.
	/// </summary>
	private GameObject charaScoreValue;

	/// <summary>
	/// Damage popup shared by attackDamage, which creates it, and CoroutineDamageDisp, which
	/// animates and destroys it.
	/// </summary>
	private GameObject damageLabelObj;
	
	private GameObject enemySpriteObj;
	private GameObject enemyNameLabel;
	private GameObject enemyNameBg;

	private GameObject rootObj;

	/// <summary>
	/// One flag per enemy quota. GetCrushingNorma counts the false entries. The array starts all
	/// false, and InitEnemyNorma sets every entry to true.
	/// </summary>
	private bool[] enemyNorma = new bool[3];

	/// <summary>
	/// Set once the enemy fade has begun, so CoroutineEnemyVanish starts the fade only once.
	/// CompleteClushEnemy clears it.
	/// </summary>
	private bool vanishFlg;

	/// <summary>
	/// Damage from the last attack. CoroutineDamageDisp reads it after attackDamage has set it.
	/// </summary>
	private int damage;
	private int damageSup;
	private int damageTotal;

	/// <summary>
	/// Charge left before the skill button lights up. InitSkill seeds it from the skill cost,
	/// PlusSkillPoint counts it down on each attack, and SetSkillUseStatus resets it.
	/// </summary>
	private int skillRemainCount;

	private string questAnimKind;
	
	/// <summary>
	/// Tutorial step. FinishTutorialAnimation acts on the current value and then increments it, and
	/// several callbacks branch on it.
	/// </summary>
	private int nowTuto;

	/// <summary>
	/// Code for the single active skill effect. 3 slows the enemy meter, 4 stops it, 5 slows the
	/// score meter and 6 fills it; 0 means no effect. A newer skill overwrites an older one.
	/// </summary>
	private int skillUseStatus;
	/// <summary>
	/// Seconds left for each timed effect. The matching monitoring coroutine counts each one down
	/// once per second.
	/// </summary>
	private float skillEnemySlowSec;
	private float skillEnemyStopSec;
	private float skillScoreSlowSec;
	private float skillScoreMaxSec;

	/// <summary>
	/// Caches the data components in Awake so they exist before any Start runs. Each lookup throws
	/// if the named object is missing from the scene.
	/// </summary>
	void Awake()
	{
		loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData> ();
		charaData = GameObject.Find ("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus> ();
		enemyData = GameObject.Find ("DataEnemyStatus").gameObject.GetComponent<DataEnemyStatus> ();
		slmng = GameObject.Find ("GameDataManageController").gameObject.GetComponent<GameSaveLoadManage> ();
	}

	/// <summary>
	/// The call order matters. rootObj must be set before InitLayout parents the skill button to
	/// it, and InitMeter must run before InitScoreMeter and InitCharaData, which use the sprites
	/// and meters it finds.
	/// </summary>
	void Start()
	{
		pmc = GameObject.Find ("PuzzleManageController");
		rootObj = GameObject.Find ("Panel-basePanel").gameObject;

		ParticleSetting.InitParticleSetting();
		SpriteStudioSetting.InitSpriteStudioSetting();
		GoogleAnalytics.LogScreen("Tutorial");

		InitLayout();
		InitMeter();
		InitScoreMeter();
		InitItemStock();
		InitCharaData();
		InitSkill();

		// Step 1 is the first branch that FinishTutorialAnimation handles.
		nowTuto = 1;
		BattleStartAnimation();
	}
	
	/// <summary>
	/// Passes 5 to PlayBGM and builds the animation path from qId: for example, qId 3 gives
	/// "quest_animation_3/quest_animation_3".
	/// </summary>
	private void BattleQuestAnimation(int qId)
	{
		SoundManager.Instance.PlayBGM(5);
		
		string str = "quest_animation_"+qId+"/quest_animation_"+qId;
		SpriteStudioSetting.StartSS(str, new Vector3(1f,1f,1f), new Vector3(0f, 0f, 0f), false);
	}

	/// <summary>
	/// Covers the screen with a block layer at depth 50 while the intro animation plays.
	/// WrapperBattleStart later finds it by the name Sprite-blockLayer and destroys it, so that
	/// name must stay as it is.
	/// </summary>
	private void BattleStartAnimation()
	{
		GameObject ss = (GameObject)Instantiate(Resources.Load("Prefabs/BattleBlockLayer"),
		                                                new Vector3(1f ,1f ,1f),
		                                                Quaternion.identity);
		
		ss.name = "Sprite-blockLayer";
		ss.transform.parent = GameObject.Find ("Panel-basePanel").transform;
		ss.transform.localScale = new Vector3(1f, 1f, 1f);
		ss.transform.localPosition = new Vector3(0f, 0f, 0f);
		ss.GetComponent<UISprite> ().depth = 50;
		
		SpriteStudioSetting.StartSS("gotobattle2/gotobattle2", new Vector3(1f,1f,1f), new Vector3(0f, 0f, 0f), false);
		SpriteStudioSetting.SetFinishCallBack(7);
	}

	private void InitSkill()
	{
		// If the lookup returns null, the count keeps its current value, which is 0 on a fresh
		// object.
		DataSkill skillData = loadXmlObj.GetSkillsInfo(1u);
		if (skillData != null) {
			skillRemainCount = (int)skillData.GetCost();
		}

		skillUseStatus = 0;
		skillEnemySlowSec = 0f;
		skillEnemyStopSec = 0f;
		skillScoreSlowSec = 0f;
		skillScoreMaxSec = 0f;
	}

	private void InitCharaData()
	{
		GameObject hpLabel = charaHpMeter.transform.FindChild ("Label-CharaHp").GetComponent<UILabel> ().gameObject;
		hpLabel.GetComponent<UILabel> ().text = "" + charaData.GetHpNow ();
		
		// Clears any buffs and debuffs the character carried in, before the first hit or skill.
		charaData.InitBuffDebuff();
	}

	private void InitEnemyData()
	{
		// Loads enemy record 1012 and clears its four buff timers, so no earlier effect carries
		// over into the battle.
		enemyData = loadXmlObj.GetEnemyStatusData (1012);
		SoundManager.Instance.PlayBGM(0);

		enemyData.SetAtkBuffSec (0f);
		enemyData.SetDefBuffSec (0f);
		enemyData.SetAtkDebuffSec (0f);
		enemyData.SetDefDebuffSec (0f);

		enemySpriteObj = (GameObject)Instantiate(Resources.Load("Prefabs/BattleEnemySprite"),
		                                    new Vector3(1f ,1f ,1f),
		                                    Quaternion.identity);
		// The enemy sprite sits 350 units up. The hit particle in attackDamage uses the same
		// height.
		enemySpriteObj.transform.parent = rootObj.transform;
		enemySpriteObj.transform.localPosition = new Vector3 (0f, 350f, 0f);
		enemySpriteObj.transform.localScale = new Vector3 (1f, 1f, 1f);

		// The atlas prefab is found by the record's atlas name under Resources/Atlas. If the
		// prefab is missing, atlasObj is null and the next line throws.
		GameObject atlasObj = Resources.Load ("Atlas/"+enemyData.GetAtlasName(), typeof(GameObject)) as GameObject;
		enemySpriteObj.GetComponent<UISprite> ().atlas = atlasObj.GetComponent<UIAtlas>();
		enemySpriteObj.GetComponent<UISprite> ().spriteName = enemyData.GetImgName();
		enemySpriteObj.name = "Sprite-Enemy";
		SoundManager.Instance.PlaySE(19);

		// The finish listeners remove the entrance tweens from the enemy sprite once those tweens
		// have played.
		TweenAlpha ta = enemySpriteObj.GetComponent("TweenAlpha") as TweenAlpha;
		EventDelegate.Set(ta.onFinished,CallbackEnemyTweenAlphaFinish);

		TweenPosition tp = enemySpriteObj.GetComponent("TweenPosition") as TweenPosition;
		EventDelegate.Set(tp.onFinished,CallbackEnemyTweenPositionFinish);


		// The name label and its backing sprite are temporary. Both are destroyed two seconds
		// after creation.
		enemyNameLabel = (GameObject)Instantiate(Resources.Load("Prefabs/BattleEnemyName"),
		                                         new Vector3(1f ,1f ,1f),
		                                         Quaternion.identity);
		
		enemyNameLabel.transform.parent = GameObject.Find ("Panel-basePanel").transform;
		enemyNameLabel.transform.localPosition = new Vector3 (0f, 150f, 0f);
		enemyNameLabel.transform.localScale = new Vector3 (1f, 1f, 1f);
		enemyNameLabel.name = "Label-EnemyName";

		enemyNameLabel.GetComponent<UILabel> ().text = enemyData.GetName ();

		
		enemyNameBg = (GameObject)Instantiate(Resources.Load("Prefabs/BattleEnemyNameBg"),
		                                      new Vector3(1f ,1f ,1f),
		                                      Quaternion.identity);
		
		enemyNameBg.transform.parent = GameObject.Find ("Panel-basePanel").transform;
		enemyNameBg.transform.localPosition = new Vector3 (0f, 160f, 0f);
		enemyNameBg.transform.localScale = new Vector3 (1f, 1f, 1f);
		enemyNameBg.name = "Sprite-EnemyNameBg";

		// Both enemy meters start full for the new enemy.
		InitEnemyActionMeter();
		InitEnemyHpMeter();

		Destroy (enemyNameLabel, 2);
		Destroy (enemyNameBg, 2);
	}

	private void InitLayout()
	{
		// The skill button is built from a prefab here. SetSkillUseStatus rebuilds it at the same
		// position and scale.
		skillBtn = (GameObject)Instantiate(Resources.Load("Prefabs/BattleSkillBtn"),
		                                                       new Vector3(1f ,1f ,1f),
		                                                       Quaternion.identity);

		skillBtn.transform.parent = rootObj.transform;
		skillBtn.transform.localPosition = new Vector3 (269f, -20f, 0f);
		skillBtn.transform.localScale = new Vector3 (1f, 1f, 1f);
		skillBtn.name = "Button-SkillBtn";

		GameObject stageBg = rootObj.transform.FindChild ("Sprite-StageBackGround").gameObject;
		GameObject atlasStageBg = Resources.Load ("Atlas/StageAtlas_01", typeof(GameObject)) as GameObject;
		stageBg.GetComponent<UISprite> ().atlas = atlasStageBg.GetComponent<UIAtlas>();
		stageBg.GetComponent<UISprite> ().spriteName = "stage_bg_001";
	}
	
	private void InitMeter()
	{
		enemyActionMeter = GameObject.Find ("EnemyActionMeter");
		charaScoreMeter = GameObject.Find ("CharaScoreMeter");
		charaHpMeter = GameObject.Find ("CharaHpMeter");
		enemyHpMeter = GameObject.Find ("EnemyHpMeter");
		
		// Only the child with this exact name is taken. If no child matches, the field stays null
		// and the first use throws.
		foreach(Transform obj in enemyActionMeter.transform)
		{
			if ("Sprite-full" == obj.gameObject.name) {
				fillEnemyActionMeter = obj.gameObject.GetComponent<UISprite> ();
			}
		}
		
		foreach(Transform obj in charaScoreMeter.transform)
		{
			if ("Sprite-CharaScoreFull" == obj.gameObject.name) {
				fillCharaScoreMeter = obj.gameObject.GetComponent<UISprite> ();
			}
			else if ("Label-ScorePercent" == obj.gameObject.name) {
				charaScoreValue = obj.gameObject;
			}
		}
		
		foreach(Transform obj in charaHpMeter.transform)
		{
			if ("Sprite-CharaHpFull" == obj.gameObject.name) {
				fillCharaHpMeter = obj.gameObject.GetComponent<UISprite> ();
			}
		}
		
		foreach(Transform obj in enemyHpMeter.transform)
		{
			if ("Sprite-HpMeterFull" == obj.gameObject.name) {
				fillEnemyHpMeter = obj.gameObject.GetComponent<UISprite> ();
			}
		}
	}

	private void InitScoreMeter()
	{
		// A full bar shows 130, which matches CoroutineScoreManage's formula at full fill: 80 +
		// floor(100 / 2).
		fillCharaScoreMeter.fillAmount = 1f;
		charaScoreValue.GetComponent<UILabel> ().text = "" + 130;
	}

	private void InitEnemyActionMeter()
	{
		fillEnemyActionMeter.fillAmount = 1f;
	}

	private void InitEnemyHpMeter()
	{
		fillEnemyHpMeter.fillAmount = 1f;
	}

	/// <summary>
	/// Creates the single item slot. The name and tag let other code find it.
	/// </summary>
	private void InitItemStock()
	{
		GameObject slots = (GameObject)Instantiate(Resources.Load("Prefabs/TutorialBattleItem"),
		                                               new Vector3(1f ,1f ,1f),
		                                               Quaternion.identity);
		slots.name = "BattleItem1";
		slots.tag = "bt_item_1";
		slots.transform.parent = GameObject.Find ("ItemStock").transform;
		slots.transform.localPosition = new Vector3(-270f, 95f, 0f);
		slots.transform.localScale = new Vector3(1f, 1f, 1f);

		DataItem itemData = loadXmlObj.GetItemsInfo(22u);
		// Only when item 22 loads does the slot get its icon and the count text 01, and slot 0,
		// item 22 and count 1 get passed to the character settings.
		if (itemData != null) {
			slots.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = itemData.GetIconName();
			slots.transform.FindChild ("Label-ItemStock").GetComponent<UILabel> ().text = "01";
			GameObject.Find ("CharacterDataSetting").GetComponent<DataCharacterSetting> ().SetItemSlotInfo (0, 22, 1);
		}
	}

	private void InitEnemyNorma()
	{
		// Marks every quota as remaining (true) and clears the vanish guard.
		for (int i = 0; i < enemyNorma.Length; i++) {
			enemyNorma [i] = true;
		}
		vanishFlg = false;
	}

	public int GetNowTutorial()
	{
		return nowTuto;
	}

	public void SetNowTutorial(int n)
	{
		nowTuto = n;
	}

	/*
	 * チュートリアル完了画面
	 */
	public void FinishTutorialAnimation()
	{
		// Each branch sets up the step named by nowTuto. The counter is incremented at the end
		// whatever branch ran. Step 8 has no branch, so a call at 8 only moves the counter to 9.
		if (nowTuto == 1) {
			GameObject tutoLabelObj = (GameObject)Instantiate(Resources.Load("Prefabs/TutorialTitleLabel"),
			                                               new Vector3(1f ,1f ,1f),
			                                               Quaternion.identity);
			tutoLabelObj.transform.parent = rootObj.transform;
			tutoLabelObj.transform.localPosition = new Vector3 (0f, 500f, 0f);
			tutoLabelObj.transform.localScale = new Vector3(1f, 1f, 1f);
			tutoLabelObj.name = "TutorialTitleLabel";
			tutoLabelObj.GetComponent<UILabel> ().text = "５×５のパズルを揃えろ！";

			GameObject ss = (GameObject)Instantiate(Resources.Load("Prefabs/BattleBlockLayer"),
			                                        new Vector3(1f ,1f ,1f),
			                                        Quaternion.identity);
			
			ss.name = "Sprite-blockLayer";
			ss.transform.parent = GameObject.Find ("Panel-basePanel").transform;
			ss.transform.localScale = new Vector3(1f, 1f, 1f);
			ss.transform.localPosition = new Vector3(0f, 0f, 0f);
			ss.GetComponent<UISprite> ().depth = 50;
			ss.AddComponent<DestroyThis> ();
			// In steps 1 and 3 the block layer lives for half a second, covering the screen only
			// during the step change.
			Destroy(ss, 0.5f);
			// Starts the score meter draining at 0.01 s per tick.
			StartCoroutine("CoroutineScoreManage", 0.01f);
		}
		else if(nowTuto == 2)
		{
			GameObject blockLayer = (GameObject)Instantiate(Resources.Load("Prefabs/CommonBlockLayer"),
			                                                new Vector3(1f ,1f ,1f),
			                                                Quaternion.identity);
			blockLayer.transform.parent = rootObj.transform;
			blockLayer.transform.localPosition = new Vector3 (0f, 0f, 0f);
			blockLayer.transform.localScale = new Vector3(1f, 1f, 1f);
			// TutorialBlock stays in place until CoroutineDecreaseCharaLife destroys it after the
			// first hit, which happens while nowTuto is 3.
			blockLayer.name = "TutorialBlock";
			// The enemy meter ticks every 0.2 s and loses a tenth per tick, so it empties in about
			// two seconds and forces the first receiveDamage.
			StartCoroutine("CoroutineDecreaseEnemyActionMeter", 0.2f);    
		}
		else if(nowTuto == 3)
		{
			GameObject tutoLabelObj = (GameObject)Instantiate(Resources.Load("Prefabs/TutorialTitleLabel"),
			                                                  new Vector3(1f ,1f ,1f),
			                                                  Quaternion.identity);
			tutoLabelObj.transform.parent = rootObj.transform;
			tutoLabelObj.transform.localPosition = new Vector3 (0f, 500f, 0f);
			tutoLabelObj.transform.localScale = new Vector3(1f, 1f, 1f);
			tutoLabelObj.name = "TutorialTitleLabel";
			tutoLabelObj.GetComponent<UILabel> ().text = "数回パズルを揃えろ！";

			InitScoreMeter();
			// The score meter resets to 130 and both meters restart for the free-matching step.
			ResumeAllMeter();
			
			GameObject ss = (GameObject)Instantiate(Resources.Load("Prefabs/BattleBlockLayer"),
			                                        new Vector3(1f ,1f ,1f),
			                                        Quaternion.identity);
			
			ss.name = "Sprite-blockLayer";
			ss.transform.parent = GameObject.Find ("Panel-basePanel").transform;
			ss.transform.localScale = new Vector3(1f, 1f, 1f);
			ss.transform.localPosition = new Vector3(0f, 0f, 0f);
			ss.GetComponent<UISprite> ().depth = 50;
			ss.AddComponent<DestroyThis> ();
			Destroy(ss, 0.5f);
		}
		else if(nowTuto == 4)
		{
			GameObject tutoLabelObj = (GameObject)Instantiate(Resources.Load("Prefabs/TutorialTitleLabel"),
			                                                  new Vector3(1f ,1f ,1f),
			                                                  Quaternion.identity);
			tutoLabelObj.transform.parent = rootObj.transform;
			tutoLabelObj.transform.localPosition = new Vector3 (0f, 500f, 0f);
			tutoLabelObj.transform.localScale = new Vector3(1f, 1f, 1f);
			tutoLabelObj.name = "TutorialTitleLabel";
			tutoLabelObj.GetComponent<UILabel> ().text = "スキルを使用せよ！";

			// The meters freeze while the player is told to use the skill. PlusSkillPoint has
			// already wired the button during step 4.
			PauseAllMeter();
		}
		else if(nowTuto == 5)
		{
			DispAnimLayer ();
		}
		else if(nowTuto == 6)
		{
			DispAnimLayer ();
		}
		else if(nowTuto == 7)
		{
			GameObject tutoLabelObj = (GameObject)Instantiate(Resources.Load("Prefabs/TutorialTitleLabel"),
			                                                  new Vector3(1f ,1f ,1f),
			                                                  Quaternion.identity);
			tutoLabelObj.transform.parent = rootObj.transform;
			tutoLabelObj.transform.localPosition = new Vector3 (0f, 500f, 0f);
			tutoLabelObj.transform.localScale = new Vector3(1f, 1f, 1f);
			tutoLabelObj.name = "TutorialTitleLabel";
			tutoLabelObj.GetComponent<UILabel> ().text = "交換スイッチを押せ！";

			// Binds the pass button to ReloadPanel. After this branch nowTuto is 8, so pressing
			// the button also shows the animation layer.
			UIButton btn = rootObj.transform.FindChild("Button-Pass").gameObject.GetComponent("UIButton") as UIButton;
			EventDelegate.Set(btn.onClick,ReloadPanel);
			
			InitScoreMeter();
			ResumeAllMeter();
		}
		else if(nowTuto == 9)
		{
			// Records tutorial state 99 and saves, then clears both effect cameras and plays the
			// exit animation.
			charaData.SetTutorial (99u);
			slmng.SaveAllData ();
			foreach (Transform child in GameObject.Find("Particle-Camera").transform) {
				Destroy(child.gameObject);
			}
			foreach (Transform child in GameObject.Find("SpriteStudio-Camera").transform) {
				Destroy(child.gameObject);
			}
			SpriteStudioSetting.StartSS("gotobattle/gotobattle", new Vector3(1f,1f,1f), new Vector3(0f, 0f, 0f), true);
			SpriteStudioSetting.SetFinishCallBack(9);
			SoundManager.Instance.PlaySE(23);
		}
		nowTuto++;
	}

	/// <summary>
	/// Stores the chosen effect code and restarts the charge at sCost. The button is destroyed and
	/// rebuilt from the prefab, which drops the brightened sprite, the tweens and any click binding
	/// that PlusSkillPoint added.
	/// </summary>
	public void SetSkillUseStatus(int st, uint sCost)
	{
		skillUseStatus = st;
		skillRemainCount = (int)sCost;

		Destroy (skillBtn);
		skillBtn = (GameObject)Instantiate(Resources.Load("Prefabs/BattleSkillBtn"),
		                                   new Vector3(1f ,1f ,1f),
		                                   Quaternion.identity);
		
		skillBtn.transform.parent = rootObj.transform;
		skillBtn.transform.localPosition = new Vector3 (269f, -20f, 0f);
		skillBtn.transform.localScale = new Vector3 (1f, 1f, 1f);
		skillBtn.name = "Button-SkillBtn";
	}

	/// <summary>
	/// Stops both meter coroutines by name. The fill amounts are kept, so ResumeAllMeter carries on
	/// from where the meters stopped.
	/// </summary>
	public void PauseAllMeter()
	{
		StopCoroutine ("CoroutineDecreaseEnemyActionMeter");
		StopCoroutine ("CoroutineScoreManage");
	}

	public void ResumeAllMeter()
	{
		// Shows again the particle effects that the popups hid.
		foreach (Transform child in GameObject.Find("Particle-Camera").gameObject.transform)
		{
			child.gameObject.SetActive(true);
		}

		// The enemy meter restarts at one second per tick and the score meter at 0.01 s per tick.
		StartCoroutine ("CoroutineDecreaseEnemyActionMeter", 1f);
		StartCoroutine ("CoroutineScoreManage", 0.01f);
	}

	public void ReloadPanel()
	{
		// Asks the puzzle controller to reload its panel. In step 8 the next animation layer is
		// shown as well.
		pmc.SendMessage ("PuzzleReloadWrapper");

		if (nowTuto == 8) {
			DispAnimLayer();
		}
	}

	public void DispAnimLayer()
	{
		// Adds the TutorialAnimation prefab over the base panel. Many step transitions show it.
		GameObject animLayerObj = (GameObject)Instantiate(Resources.Load("Prefabs/TutorialAnimation"),
		                                                  new Vector3(1f ,1f ,1f),
		                                                  Quaternion.identity);
		
		animLayerObj.transform.parent = rootObj.transform;
		animLayerObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		animLayerObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		animLayerObj.name = "TutorialAnimation";
	}

	/*
	 *  PauseBtn が　押されたら実行
	 */
	public void DispPausePopup()
	{
		// Meters stop first, so no hit or score drain happens while the popup is open.
		PauseAllMeter ();

		GameObject popupParent = new GameObject();
		popupParent.transform.parent = GameObject.Find ("Panel-basePanel").transform;
		popupParent.transform.localScale = new Vector3(1f, 1f, 1f);
		popupParent.name = "PopupParent";
		
		GameObject grayLayer = (GameObject)Instantiate(Resources.Load("Prefabs/PopupGrayLayer"),
		                                               new Vector3(1f ,1f ,1f),
		                                               Quaternion.identity);
		grayLayer.transform.parent = popupParent.transform; 
		grayLayer.transform.localScale = new Vector3(1f, 1f, 1f);
		grayLayer.transform.localPosition = new Vector3 (0f, 0f, 0f);
		grayLayer.name = "GrayLayer";

		GameObject popupBattle = (GameObject)Instantiate(Resources.Load("Prefabs/PopupBattle"),
		                                                   new Vector3(1f ,1f ,1f),
		                                                   Quaternion.identity);
		popupBattle.transform.parent = popupParent.transform;
		popupBattle.transform.localScale = new Vector3(1f, 1f, 1f);
		popupBattle.transform.localPosition = new Vector3 (0f, 0f, 0f);
		popupBattle.name = "PopupBattle";

		// Hides the particle children so they do not draw over the popup. ResumeAllMeter
		// reactivates them.
		foreach (Transform child in GameObject.Find("Particle-Camera").gameObject.transform)
		{
			child.gameObject.SetActive(false);
		}
	}

	public void DispUseSkillPopup()
	{
		// The popup opens only once the charge is used up. Otherwise a press does nothing.
		if (0 >= skillRemainCount) {

			// skillData is used below without a null check, so skill 1 must load.
			DataSkill skillData = loadXmlObj.GetSkillsInfo(1u);
			
			GameObject popupParent = new GameObject();
			popupParent.transform.parent = rootObj.transform;
			popupParent.transform.localScale = new Vector3(1f, 1f, 1f);
			popupParent.transform.localPosition = new Vector3 (0f, 0f, 0f);
			popupParent.name = "PopupParent";
			
			GameObject grayLayer = (GameObject)Instantiate(Resources.Load("Prefabs/PopupGrayLayer"),
			                                               new Vector3(1f ,1f ,1f),
			                                               Quaternion.identity);
			grayLayer.transform.parent = popupParent.transform; 
			grayLayer.transform.localScale = new Vector3(1f, 1f, 1f);
			grayLayer.transform.localPosition = new Vector3 (0f, 0f, 0f);
			grayLayer.name = "GrayLayer";
			
			GameObject popupBattle = (GameObject)Instantiate(Resources.Load("Prefabs/PopupBattle"),
			                                                 new Vector3(1f ,1f ,1f),
			                                                 Quaternion.identity);
			popupBattle.transform.parent = popupParent.transform;
			popupBattle.transform.localScale = new Vector3(1f, 1f, 1f);
			popupBattle.transform.localPosition = new Vector3 (0f, 0f, 0f);
			popupBattle.name = "PopupBattle";
			popupBattle.tag = "pu_3";

			// Clones the explanation label to reuse its style for the skill name, which is placed
			// 220 units up in the popup.
			GameObject workLabel = popupBattle.transform.FindChild("Label-explanation").gameObject;
			GameObject tutoWorkLabel = Instantiate(workLabel, new Vector3(1f ,1f ,1f), Quaternion.identity) as GameObject;
			tutoWorkLabel.transform.parent = popupBattle.transform;
			tutoWorkLabel.name = "Label-SkillName";
			tutoWorkLabel.transform.localPosition = new Vector3 (0f, 220f, 0f);
			tutoWorkLabel.transform.localScale = new Vector3(1f, 1f, 1f);
			tutoWorkLabel.GetComponent<UILabel>().text = skillData.GetName();
			
			popupBattle.transform.FindChild("Label-explanation").GetComponent<UILabel>().text = skillData.GetExplanation();
			popupBattle.transform.FindChild("Label-Title").GetComponent<UILabel>().text = "SKILL";
			
			foreach (Transform child in GameObject.Find("Particle-Camera").gameObject.transform)
			{
				child.gameObject.SetActive(false);
			}
		}
	}

	private int GetCrushingNorma()
	{
		// Counts the false flags. For example, {false, true, false} gives 2.
		int count = 0;
		foreach(bool n in enemyNorma)
		{
			if (!n) {
				count++;
			}
		}
		return count;
	}

	private void UpdateNormaInfo()
	{
		UISprite normaSprite1 = GameObject.Find ("Sprite-norma1").GetComponent<UISprite> ();
		// Only the first quota sprite is switched to its gray image.
		normaSprite1.spriteName = "enemy_norma_count_gray";
	}

	private bool CheckAllEnemyDestroyed()
	{
		int count = GetCrushingNorma();
		// True only when all three flags are false.
		if ( 3 == count) {
			return true;
		}
		return false;
	}

	private void CompleteClushEnemy()
	{
		// Runs when the fade ends. CoroutineEnemyVanish binds it by its method name, so renaming
		// this method breaks that binding without a compile error.
		vanishFlg = false;
		Destroy (enemySpriteObj);
		enemyData.InitEnemyData();
		UpdateNormaInfo();
		DispAnimLayer();
			// Removes every child of both effect cameras so no hit or skill effects remain after
			// the enemy is gone.
			foreach (Transform child in GameObject.Find("Particle-Camera").transform) {
				Destroy(child.gameObject);
			}
			foreach (Transform child in GameObject.Find("SpriteStudio-Camera").transform) {
				Destroy(child.gameObject);
			}
	}

	private void CompleteQuest()
	{
		// Stops the meters and music before the clear animation and particle start.
		PauseAllMeter();
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.PlaySE(3);
		
		SpriteStudioSetting.StartSS("BattleStageClear/battle_stageclear", new Vector3(1f,1f,1f), new Vector3(0f, 0f, 0f), false);
		ParticleSetting.StartParticle ("BattleStageClear/battle_stageclear", new Vector3 (1f, 1f, 1f), new Vector3 (0f, 0f, 0f), false);
		SpriteStudioSetting.SetFinishCallBack(1);

		// Closes any open popup so it does not stay over the clear animation.
		if (null != rootObj.transform.FindChild ("PopupParent")) {
			Destroy(rootObj.transform.FindChild ("PopupParent").gameObject);
		}
	}

	private void PlusSkillPoint()
	{
		// Counts the charge down by one on each attack. With a cost of 3, the third attack lights
		// the button. The light-up block runs when the count reaches zero, because attackDamage
		// calls this only while the count is above zero.
		skillRemainCount--;
		if (0 >= skillRemainCount) {
			SoundManager.Instance.PlaySE(16);
			GameObject skillBg = skillBtn.transform.FindChild("Background").gameObject;
			skillBg.GetComponent<UISprite>().spriteName = "skill_button_bright";
			
			TweenScale ts = skillBtn.AddComponent ("TweenScale") as TweenScale;
			ts.from = new Vector3(2f,2f,1f);
			ts.to = new Vector3(1f, 1f, 1f);
			ts.style = UITweener.Style.Once;
			
			TweenColor tc = skillBtn.AddComponent ("TweenColor") as TweenColor;
			tc.to = new Color (0f, 0f, 255f);
			tc.duration = 0.3f;
			tc.delay = 1f;
			tc.style = UITweener.Style.PingPong;

			// In step 4, a charged button is wired to open the skill popup, and the next animation
			// layer appears.
			if (4 == nowTuto) {
				UIButton btn = skillBtn.GetComponent("UIButton") as UIButton;
				EventDelegate.Set(btn.onClick,DispUseSkillPopup);
				DispAnimLayer ();
			}
		}
	}

	private bool JudgeSupportCharaAtk()
	{
		int atk = 0;
		// Returns true when the drawn value is at most 20.
		atk = Common.getRandomValue (0, 100);
		if (20 < atk) {
			return false;
		}
		return true;
	}

	/*
	 * 攻撃したら実行 
	 */
	private void attackDamage()
	{
		// The charge counts down before the damage is computed.
		if (0 < skillRemainCount) {
			PlusSkillPoint();
		}

		SoundManager.Instance.PlaySE (1);
		ParticleSetting.StartParticle ("HitEffect/HitEffect", new Vector3(1f, 1f, 1f), new Vector3 (0f, 350f, 0f), true);

		// The score value (80 to 130 from CoroutineScoreManage) goes in as the third argument of
		// CalculateBattleDamage. receiveDamage passes a fixed 100 there.
		int scoreValue = int.Parse (charaScoreValue.GetComponent<UILabel> ().text);
		int totalAtk = charaData.GetTotalAtk ();
		int totalDef = enemyData.GetTotalDef ();
		damage = BattleModel.CalculateBattleDamage (totalAtk, totalDef , scoreValue);
		damageTotal = damage;
		
		// Enemy HP is not clamped here and can go below zero. CoroutineEnemyLifeManage starts the
		// fade once the bar reaches zero.
		int nowHp = enemyData.GetHpNow () - damageTotal;
		enemyData.SetHpNow (nowHp);

		damageLabelObj = (GameObject)Instantiate(Resources.Load("Prefabs/BattleDamageDisp"),
		                                                  new Vector3(1f ,1f ,1f),
		                                                  Quaternion.identity);

		damageLabelObj.transform.parent = GameObject.Find("Panel-basePanel").transform;
		damageLabelObj.transform.localScale = new Vector3(1f, 1f, 1f); 
		damageLabelObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		damageLabelObj.name = "Label-EnemyDamage";

		// The display coroutine later chains into the enemy HP bar animation.
		StartCoroutine ("CoroutineDamageDisp", 0.001f);
	}
	
	private void receiveDamage()
	{
		SoundManager.Instance.PlaySE(14);
		
		GameObject panelObj = GameObject.Find ("Panel-basePanel");
		panelObj.GetComponent<CameraScript2> ().StartShake ();
		// The meters pause for the hit. CoroutineDecreaseCharaLife later restarts them, or at step
		// 3 moves on to the next animation.
		PauseAllMeter ();

		int totalAtk = enemyData.GetTotalAtk ();
		int totalDef = charaData.GetTotalDef ();
		// This local damage hides the field of the same name, so the attack display's value is
		// left alone.
		int damage = BattleModel.CalculateBattleDamage (totalAtk, totalDef, 100);
		int nowHp = charaData.GetHpNow () - damage;
		// HP is floored at zero before it is stored and shown.
		if (0 >= nowHp) {
			nowHp = 0;
		}
		charaData.SetHpNow (nowHp);
		
		GameObject hpLabel = charaHpMeter.transform.FindChild ("Label-CharaHp").GetComponent<UILabel> ().gameObject;
		hpLabel.GetComponent<UILabel> ().text = "" + charaData.GetHpNow ();
		
		SpriteStudioSetting.StartSS("RecvEnemyDamage/RecvEnemyDamage", new Vector3(1f,1f,1f), new Vector3(0f, 0f, 0f), false);

		StartCoroutine("CoroutineDecreaseCharaLife", 0.005f);

		GameObject damageLabelObj = (GameObject)Instantiate(Resources.Load("Prefabs/BattleReceiveDamageDisp"),
		                                                    new Vector3(1f ,1f ,1f),
		                                                    Quaternion.identity);
		
		damageLabelObj.transform.parent = rootObj.transform; 
		damageLabelObj.transform.localScale = new Vector3(1f, 1f, 1f);
		damageLabelObj.transform.localPosition = new Vector3 (210f, 100f, 0f);
		damageLabelObj.name = "Label-RecvDamageLabel";
		damageLabelObj.GetComponent<UILabel> ().text = damage.ToString ();
		// The received-damage label is destroyed after one second.
		Destroy (damageLabelObj, 1f);
	}
	
	private IEnumerator CoroutineDecreaseEnemyActionMeter(float t)
	{
		while(true){

			float tmptime;

			// The skill code is re-read on every tick, so a skill takes effect at the next wait.
			if (skillUseStatus == 3) {

				tmptime = t * 2f;

			}else if (skillUseStatus == 4) {
				
				// Stop ends this loop. CoroutineMonitoringEnemyStop restarts the meter at one
				// second per tick when the effect expires.
				StopCoroutine ("CoroutineDecreaseEnemyActionMeter");
				yield break;

			}else{
				
				tmptime = t;

			}

			yield return new WaitForSeconds(tmptime);
			
			// Each tick removes a tenth of the bar. With t = 1 the bar empties in about ten
			// seconds, and in about twenty while slowed.
			fillEnemyActionMeter.fillAmount = fillEnemyActionMeter.fillAmount - 0.1f;
			
			if (0f >= fillEnemyActionMeter.fillAmount) {
				// The hit fires once the bar is at or below zero. receiveDamage then stops this
				// coroutine through PauseAllMeter.
				receiveDamage();
			}
		}
	}
	
	private IEnumerator CoroutineScoreManage(float t)
	{
		while(true){

			float tmptime;

			if (skillUseStatus == 5) {
				
				// Slowed ticks wait ten times as long: 0.1 s instead of 0.01 s.
				tmptime = t * 10f;

			}else if (skillUseStatus == 6) {

				// Max holds the bar full at 130 and ends the loop. CoroutineMonitoringScoreMax
				// restarts it when the effect expires.
				fillCharaScoreMeter.fillAmount = 1f;
				charaScoreValue.GetComponent<UILabel> ().text = "" + 130;
				
				StopCoroutine ("CoroutineScoreManage");
				yield break;
				
			}else{
				
				tmptime = t;
			}

			yield return new WaitForSeconds(tmptime); 
			
			// The bar loses 0.001 per tick, so it empties after about 1000 ticks. The label shows
			// 80 + floor(percent / 2): at fill 0.5, floor(50 / 2) = 25 gives 105, and at zero it
			// shows 80.
			fillCharaScoreMeter.fillAmount = fillCharaScoreMeter.fillAmount - 0.001f;
			int scorePercent = Mathf.FloorToInt(fillCharaScoreMeter.fillAmount * 100f);

			charaScoreValue.GetComponent<UILabel> ().text = "" + (80 + Mathf.FloorToInt(scorePercent/2f));
			if (0f >= fillCharaScoreMeter.fillAmount) {
				StopCoroutine("CoroutineScoreManage");
			}
		}
	}
	
	private IEnumerator CoroutineDecreaseCharaLife(float t)
	{
		while(true){
			yield return new WaitForSeconds(t); 
			// The bar drops 0.005 per tick until it reaches the current/max HP ratio. For example,
			// with 60 of 100 HP left, the bar needs 80 ticks from full.
			fillCharaHpMeter.fillAmount = fillCharaHpMeter.fillAmount - 0.005f;
			
			float charaParcent = charaData.GetHpNow () / (float)charaData.GetHp ();
			if (charaParcent >= fillCharaHpMeter.fillAmount) {
				StopCoroutine("CoroutineDecreaseCharaLife");
				// At step 3 the first hit removes TutorialBlock and shows the next animation
				// layer. At other steps the enemy meter refills and both meters resume.
				if (3 == nowTuto) {
					DispAnimLayer ();
					Destroy(rootObj.transform.FindChild ("TutorialBlock").gameObject);
				}else{
					InitEnemyActionMeter();
					ResumeAllMeter();
				}
			}
		}
	}

	private IEnumerator CoroutineIncreaseCharaLife(float t)
	{
		while (true){
			yield return new WaitForSeconds(t); 
			
			// The bar rises 0.005 per tick until it reaches the healed ratio, then shows the next
			// animation layer.
			fillCharaHpMeter.fillAmount = fillCharaHpMeter.fillAmount + 0.005f;
			
			float charaParcent = charaData.GetHpNow () / (float)charaData.GetHp ();
			if (charaParcent <= fillCharaHpMeter.fillAmount) {

				DispAnimLayer ();
				StopCoroutine("CoroutineIncreaseCharaLife");
			}
		}
	}
	
	private IEnumerator CoroutineEnemyLifeManage(float t)
	{
		while(true){
			yield return new WaitForSeconds(t); 
			// The bar drops 0.04 per tick until it reaches the enemy's remaining HP ratio.
			fillEnemyHpMeter.fillAmount = fillEnemyHpMeter.fillAmount - 0.04f;
			
			float enemyParcent = enemyData.GetHpNow () / (float)enemyData.GetHp ();
			if (enemyParcent >= fillEnemyHpMeter.fillAmount) {
				StopCoroutine("CoroutineEnemyLifeManage");
				// While the enemy is still alive, the score meter resets and the puzzle panel is
				// rebuilt through SendMessage.
				if (0f < enemyParcent) {
					InitScoreMeter();
					pmc.SendMessage ("InitPuzzlePanelWrapper");
				}
			}
			
			// An empty bar starts the fade-out instead.
			if (0f >= fillEnemyHpMeter.fillAmount) {
				StopCoroutine("CoroutineEnemyLifeManage");
				StartCoroutine("CoroutineEnemyVanish");
			}
		}
	}
	
	private IEnumerator CoroutineMonitoringAttackBuff(float t)
	{
		// Copies the remaining seconds. Each one-second tick subtracts 1 and writes the value
		// back, and at zero or below the buff amount and its timer are cleared.
		float leftOverSec = charaData.GetAtkBuffSec();
		while(true){
			yield return new WaitForSeconds(t); 
			leftOverSec--;
			charaData.SetAtkBuffSec(leftOverSec);
			if (0f >= leftOverSec) {
				charaData.SetAtkBuff(0);
				charaData.SetAtkBuffSec(0f);
				StopCoroutine("CoroutineMonitoringAttackBuff");
			}
		}
	}

	private IEnumerator CoroutineMonitoringDeffenceBuff(float t)
	{
		float leftOverSec = charaData.GetDefBuffSec();
		while(true){
			yield return new WaitForSeconds(t); 
			leftOverSec--;
			charaData.SetDefBuffSec(leftOverSec);
			if (0f >= leftOverSec) {
				charaData.SetDefBuff(0);
				charaData.SetDefBuffSec(0f);
				StopCoroutine("CoroutineMonitoringDeffenceBuff");
			}
		}
	}

	private IEnumerator CoroutineMonitoringAttackDebuff(float t)
	{
		// The attack-debuff timer lives in the enemy's attack-buff seconds, which are the fields
		// that WrapperDecreaseAttack writes.
		float leftOverSec = enemyData.GetAtkBuffSec();
		while(true){
			yield return new WaitForSeconds(t); 
			leftOverSec--;
			enemyData.SetAtkBuffSec(leftOverSec);
			if (0f >= leftOverSec) {
				enemyData.SetAtkBuff(0);
				enemyData.SetAtkBuffSec(0f);
				StopCoroutine("CoroutineMonitoringAttackDebuff");
			}
		}
	}
	
	private IEnumerator CoroutineMonitoringDeffenceDebuff(float t)
	{
		float leftOverSec = enemyData.GetDefBuffSec();
		while(true){
			yield return new WaitForSeconds(t); 
			leftOverSec--;
			enemyData.SetDefBuffSec(leftOverSec);
			if (0f >= leftOverSec) {
				enemyData.SetDefBuff(0);
				enemyData.SetDefBuffSec(0f);
				StopCoroutine("CoroutineMonitoringDeffenceDebuff");
			}
		}
	}

	private IEnumerator CoroutineMonitoringEnemySlow(float t)
	{
		while(true){
			yield return new WaitForSeconds(t);
			skillEnemySlowSec--;
			if (0f >= skillEnemySlowSec) {
				skillEnemySlowSec = 0f;
				// On expiry this clears skillUseStatus, whatever effect the field holds at that
				// moment.
				skillUseStatus = 0;
				StopCoroutine("CoroutineMonitoringEnemySlow");
			}
		}
	}
	private IEnumerator CoroutineMonitoringEnemyStop(float t)
	{
		while(true){
			yield return new WaitForSeconds(t);
			skillEnemyStopSec--;
			if (0f >= skillEnemyStopSec) {
				skillEnemyStopSec = 0f;
				skillUseStatus = 0;
				StopCoroutine("CoroutineMonitoringEnemyStop");
				// After a stop expires, the enemy meter restarts at one second per tick.
				StartCoroutine ("CoroutineDecreaseEnemyActionMeter", 1f);
			}
		}
	}
	private IEnumerator CoroutineMonitoringScoreSlow(float t)
	{
		while(true){
			yield return new WaitForSeconds(t);
			skillScoreSlowSec--;
			if (0f >= skillScoreSlowSec) {
				skillScoreSlowSec = 0f;
				skillUseStatus = 0;
				StopCoroutine("CoroutineMonitoringScoreSlow");
			}
		}
	}
	
	private IEnumerator CoroutineMonitoringScoreMax(float t)
	{
		while(true){
			yield return new WaitForSeconds(t);
			skillScoreMaxSec--;
			if (0f >= skillScoreMaxSec) {
				skillScoreMaxSec = 0f;
				skillUseStatus = 0;
				StopCoroutine("CoroutineMonitoringScoreMax");
				// After max expires, the score meter restarts draining from full.
				StartCoroutine ("CoroutineScoreManage", 0.01f);
			}
		}
	}
	
	private IEnumerator CoroutineDamageDisp(float t)
	{
		// Picks the smallest number with the same digit count as the damage. For example, 345 has
		// 3 digits, so range is 100 and the shuffle shows values drawn between 100 and 345. A
		// one-digit damage, or one with more than five digits, uses 0.
		int digit = damage.ToString ().Length;
		int timerCnt = 0;
		int range = 0; 
		if (2 == digit) {
			range = 10;
		}
		else if(3 == digit) {
			range = 100;
		}
		else if(4 == digit) {
			range = 1000;
		}
		else if(5 == digit) {
			range = 10000;
		}
		else
		{
			range = 0;
		}
		
		while(true){
			yield return new WaitForSeconds(t);
			timerCnt++;
			int damageShuffle = Common.getRandomValue (range, damage);
			damageLabelObj.GetComponent<UILabel> ().text = damageShuffle.ToString ();
			// On the 16th tick the real damage replaces the shuffled value, the label is set to go
			// after one second, and the enemy HP bar starts.
			if (15 < timerCnt) {
				damageLabelObj.GetComponent<UILabel> ().text = damage.ToString ();
				Destroy (damageLabelObj, 1f);
				StopCoroutine ("CoroutineDamageDisp");
				StartCoroutine ("CoroutineEnemyLifeManage", 0.001f);
			}
		}
	}
	
	private IEnumerator CoroutineDamageSupportDisp(float t)
	{
		yield return new WaitForSeconds(t);
	}
	
	private IEnumerator CoroutineEnemyVanish()
	{
		// The guard means a second start during a running fade does nothing.
		if (!vanishFlg) {
			vanishFlg = true;
			// Fades the enemy to transparent over 0.5 s, then calls CompleteClushEnemy by name.
			TweenAlpha.Begin(enemySpriteObj, 0.5f, 0f)
				.onFinished.Add(new EventDelegate(this, "CompleteClushEnemy"));
		}
		StopCoroutine ("CoroutineEnemyVanish");
		yield return 0;
	}

	public void WrapperBattleStart()
	{
		// Spawns the enemy, removes the intro block layer and shows the first animation layer.
		InitEnemyData();
		Destroy(GameObject.Find ("Sprite-blockLayer").gameObject);
		DispAnimLayer ();
	}

	public void WrapperInitScoreMeter()
	{
		// Step 2 only shows the animation layer, step 5 keeps the meters paused, and any other
		// step resets the score bar and resumes both meters.
		if(nowTuto == 2) {
			DispAnimLayer ();
		}
		else if (nowTuto == 5) {
			PauseAllMeter();
		}
		else {
			InitScoreMeter();
			ResumeAllMeter();
		}
	}

	public void WrapperNoticePanelFailed()
	{
	}

	public void WrapperRecoveryLife(uint effect)
	{
		int nowHp = (int)charaData.GetHpNow ();
		int recovValue = (int)effect;
		// Flat heal; SetHpNow caps the sum at max HP.
		int resultHp = nowHp + recovValue;
		charaData.SetHpNow (resultHp);
		GameObject hpLabel = charaHpMeter.transform.FindChild ("Label-CharaHp").GetComponent<UILabel> ().gameObject;
		hpLabel.GetComponent<UILabel> ().text = "" + charaData.GetHpNow ();
		// The HP bar climbs toward the healed ratio, then shows the next animation layer.
		StartCoroutine ("CoroutineIncreaseCharaLife", 0.005f);
	}

	public void WrapperPercentRecoveryLife(uint effect)
	{
		int hpMax = (int)charaData.GetHp ();
		// effect is a percentage of max HP. With max 500 and effect 30, 150 HP is added.
		int recovValue = (int)((float)hpMax * ((float)effect * 0.01f));
		int nowHp = (int)charaData.GetHpNow ();
		int resultHp = nowHp + recovValue;

		charaData.SetHpNow (resultHp);
		GameObject hpLabel = charaHpMeter.transform.FindChild ("Label-CharaHp").GetComponent<UILabel> ().gameObject;
		hpLabel.GetComponent<UILabel> ().text = "" + charaData.GetHpNow ();
		StartCoroutine ("CoroutineIncreaseCharaLife", 0.005f);
	}

	public void WrapperIncreaseAttack(uint effect, float se)
	{
		float buffValue = (float)effect * 0.01f;

		// effect is the new attack as a percentage of the base. With attack 200 and effect 120,
		// the buff is 240 - 200 = 40.
		int plusAtk = (int)(((float)charaData.GetAtk () * buffValue)) - (int)charaData.GetAtk ();
		charaData.SetAtkBuff (plusAtk);
		charaData.SetAtkBuffSec (se);
		ParticleSetting.StartParticle ("OffenseUp/OffenseUp", new Vector3(1.1f, 1.1f, 1f), 
		                               new Vector3 (0f, 40f, 0f), true);
		StartCoroutine ("CoroutineMonitoringAttackBuff", 1f);
	}
	
	public void WrapperIncreaseDeffence(uint effect, float se)
	{
		float buffValue = (float)effect * 0.01f;
		int plusDef = (int)(((float)charaData.GetDef () * buffValue)) - (int)charaData.GetDef ();
		charaData.SetDefBuff (plusDef);
		charaData.SetDefBuffSec (se);
		ParticleSetting.StartParticle ("DeffenceUp/DeffenceUp", new Vector3(1.1f, 1.1f, 1f), 
		                               new Vector3 (0f, 40f, 0f), true);
		StartCoroutine ("CoroutineMonitoringDeffenceBuff", 1f);
	}
	
	public void WrapperDecreaseAttack(uint effect, float se)
	{
		float buffValue = (float)effect * 0.01f;

		// effect is the attack that remains, as a percentage. With attack 200 and effect 80, 200 -
		// 160 = 40 is stored as a buff of -40.
		int plusAtk = (int)enemyData.GetAtk () - (int)((float)enemyData.GetAtk () * buffValue);
		plusAtk = -plusAtk;
		enemyData.SetAtkBuff (plusAtk);
		enemyData.SetAtkBuffSec (se);

		ParticleSetting.StartParticle ("OffenceDownEnemy/DebuffLayEnemyATK", 
		                               new Vector3(1.1f, 1.1f, 1f), new Vector3 (0f, 430f, 0f), true);
		StartCoroutine ("CoroutineMonitoringAttackDebuff", 1f);
	}
	
	public void WrapperDecreaseDeffence(uint effect, float se)
	{
		float buffValue = (float)effect * 0.01f;
		
		int plusDef = (int)enemyData.GetDef () - (int)((float)enemyData.GetDef () * buffValue);
		plusDef = -plusDef;
		enemyData.SetDefBuff (plusDef);
		enemyData.SetDefBuffSec (se);

		ParticleSetting.StartParticle ("DeffenceDownEnemy/DebuffLayEnemy", new Vector3(1.1f, 1.1f, 1f), 
		                               new Vector3 (0f, 430f, 0f), true);
		StartCoroutine ("CoroutineMonitoringDeffenceDebuff", 1f);
	}
	
	public void WrapperEnemyAttackSlow(uint effect, float se)
	{
		// Slows the enemy meter for se seconds by doubling its tick time. The particle is given
		// the same duration.
		skillUseStatus = 3;
		skillEnemySlowSec = se;
		
		GameObject p = ParticleSetting.StartParticle ("EnemySpeedDown/EnemySpeedDown", 
		                               new Vector3(1.1f, 1.1f, 1f), new Vector3 (0f, 0f, 0f), true);
		BattleSkillParticleAction bspa = p.GetComponent<BattleSkillParticleAction> ();
		bspa.maxSec = se;

		StartCoroutine ("CoroutineMonitoringEnemySlow", 1f);
	}

	public void WrapperEnemyAttackStop(uint effect, float se)
	{
		// Stops the enemy meter for se seconds. The monitor restarts it when the effect expires.
		skillUseStatus = 4;
		skillEnemyStopSec = se;

		GameObject p = ParticleSetting.StartParticle ("EnemyStopTime/EnemyStopTime", 
		                                               new Vector3(1.1f, 1.1f, 1f), new Vector3 (0f, 0f, 0f), true);
		BattleSkillParticleAction bspa = p.GetComponent<BattleSkillParticleAction> ();
		bspa.maxSec = se;
		
		StartCoroutine ("CoroutineMonitoringEnemyStop", 1f);
	}
	
	public void WrapperCharaScoreSlow(uint effect, float se)
	{
		// Slows the score drain tenfold for se seconds.
		skillUseStatus = 5;
		skillScoreSlowSec = se;

		GameObject p = ParticleSetting.StartParticle ("ScoreGaugeBoost/ScoregaugeBoost", 
		                               new Vector3(1.1f, 1.1f, 1f), new Vector3 (278f, -311f, 0f), true);
		BattleSkillParticleAction bspa = p.GetComponent<BattleSkillParticleAction> ();
		bspa.maxSec = se;
		
		StartCoroutine ("CoroutineMonitoringScoreSlow", 1f);
	}
	
	public void WrapperCharaScoreMax(uint effect, float se)
	{
		// Holds the score at full for se seconds. The score coroutine sees the code on its next
		// tick.
		skillUseStatus = 6;
		skillScoreMaxSec = se;
		
		GameObject p = ParticleSetting.StartParticle ("ScoreGaugeMAX/ScoreGaugeMAX", 
		                               new Vector3(1.1f, 1.1f, 1f), new Vector3 (276f, -311f, 0f), true);
		BattleSkillParticleAction bspa = p.GetComponent<BattleSkillParticleAction> ();
		bspa.maxSec = se;
		
		StartCoroutine ("CoroutineMonitoringScoreMax", 1f);
	}

	public void MoveSceneMenu()
	{
		// Resets the character's raised values before loading the Menu scene.
		charaData.InitRiseValue ();
		Application.LoadLevel("Menu");
	}

	//Tweenアルファリスナー
	public void CallbackEnemyTweenAlphaFinish()
	{
		// Removes the finished tween so the sprite can be tweened again later, as
		// CoroutineEnemyVanish does.
		Destroy(enemySpriteObj.GetComponent("TweenAlpha"));
	}
	
	//Tweenリスナー
	public void CallbackEnemyTweenPositionFinish()
	{
		Destroy(enemySpriteObj.GetComponent("TweenPosition"));
	}

	//Tweenリスナー
	public void CallbackEnemyTweenColorFinish()
	{
		Destroy(enemySpriteObj.GetComponent("TweenColor"));
	}
	
	public void TestTap1()
	{
		Debug.Log ("AtkTap");
		// Taps route straight to the battle actions: TestTap1 attacks, TestTap2 takes a hit and
		// TestTap3 clears the quest.
		attackDamage ();
	}
	
	public void TestTap2()
	{
		Debug.Log ("RecvTap");
		receiveDamage ();
	}
	
	public void TestTap3()
	{
		CompleteQuest ();
	}
}
