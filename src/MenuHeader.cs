/*
 * Keeps the menu header's level, name, coin, clover, experience and vitality displays in line with
 * DataCharacterStatus, and shows icons for active rise values. A coroutine started in Start ticks
 * once per second and counts down a five-minute vitality recovery period, adding one point when it
 * runs out. Pausing the app saves all data through GameSaveLoadManage, and resuming recalculates
 * recovery and refreshes vitality. Other code calls UpdateCoin, UpdateClover and UpdateVit after
 * changing values, and RestartCoroutineDispVitRecovTime to reset the ticking. GetNowTimeServer
 * posts a request through WwwManageController and parses the JSON reply in
 * ReceiveGetNowTimeServer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PaymentUtil;

public class MenuHeader : MonoBehaviour {
	//内部用変数
	private DataCharacterStatus 	charaData;			//'キャラクタステータス'用オブジェクト
	private GameSaveLoadManage		slmng;

	//残り時間
	public UILabel remainLabel;

	/// <summary>
	/// OnCreateObject
	/// 起動時に一回
	/// 変数初期化
	/// </summary>
	void Awake () {
		//キャラクタステータスをアタッチ
		charaData = GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
		// Both are looked up by scene name in Awake, so Start and the pause handler can use them.
		slmng = GameObject.Find("GameDataManageController").gameObject.GetComponent<GameSaveLoadManage>();
	}
	
	/// <summary>
	/// 起動時に一回
	/// データ読込、表示準備
	/// </summary>
	void Start () {

		//エフェクトデータ初期化
		ParticleSetting.InitParticleSetting();
		// Recovery is applied and the timer recalculated before the display, so the first values
		// shown already include elapsed time.
		charaData.RecoveryHp();			//見てる時に回復
		charaData.CalculateRocoveryTime();
		UpdateVit();

		//ヘッダーをキャラクタステータスで初期化
		InitHeaderData();

		//上昇値アイコンの表示
		InitHeaderRisingIcon();

		//▼忘れないで！
		StartCoroutine("CoroutineDispVitRecovTime", 1.0f);
	}
	
	/// <summary>
	/// Unity passes true when the app pauses and false when it resumes.
	/// </summary>
	void OnApplicationPause(bool pauseSt) {
		// 一時停止時はデータを保存する
		if( pauseSt ) {
			Debug.Log("save ");
			slmng.SaveAllData();
		} 
		// アプリ復帰用の処理
		else {
			//充填時間の計算再設定する(猶予時間も含める)
			charaData.CalculateRocoveryTime();
			UpdateVit();
		}
	}

	/// <summary>
	/// ヘッダーデータ初期化
	/// </summary>
	private void InitHeaderData() {
		//データを取得
		uint		lv			= charaData.GetLv();			//レベル
		int			exp			= charaData.GetExp();			//経験値
		int			expNext		= charaData.GetExpNext();		//次のレベルに必要な経験値
		uint		coin		= charaData.GetCoin();			//コイン
		uint		clover		= charaData.GetClover();		//四つ葉
		uint		vit			= charaData.GetVit();			//バイタリティ
		uint		vitMax		= charaData.GetVitMax();		//バイタリティ最大
		string		userName	= charaData.GetName();				//ユーザ名
		
		//残り時間
		remainLabel = this.gameObject.transform.FindChild("Label-RemainTime").GetComponent<UILabel>();
		
		//データをセット
		string dataText;
		UILabel levelLabel = (this.gameObject.transform.FindChild("Label-Lv")).GetComponent<UILabel>();
		dataText = lv.ToString();
		// PadLeft sets a minimum width and never truncates. Level 5 gives "05" and 123 gives
		// "123".
		levelLabel.text = dataText.PadLeft(2,'0');

		UILabel userNameLabel = (this.gameObject.transform.FindChild("Label-Name")).GetComponent<UILabel>();
		userNameLabel.text = userName;
		
		UILabel coinLabel = (this.gameObject.transform.FindChild("Label-Coin")).GetComponent<UILabel>();
		dataText = coin.ToString();
		// Coin 1234 gives "0001234".
		coinLabel.text = dataText.PadLeft(7,'0');
		
		UILabel cloverLabel = (this.gameObject.transform.FindChild("Label-Clover")).GetComponent<UILabel>();
		dataText = clover.ToString();
		cloverLabel.text = dataText.PadLeft(6,'0');
		
		UILabel expLabel = (this.gameObject.transform.FindChild("Label-ExpPercent")).GetComponent<UILabel>();
		// Integer arithmetic runs before the float conversion. exp 45 and expNext 200 give
		// 4500/200 = 22.
		float tmpExpRate = (exp * 100 / expNext);
		int expRate = Mathf.FloorToInt(tmpExpRate);
		expLabel.text = expRate.ToString().PadLeft(2,'0');
		
		UISlider expSlider = (this.gameObject.transform.FindChild("Slider-Exp")).GetComponent<UISlider>();
		// A rate of 22 becomes a slider value of 0.22.
		expSlider.value = (float)((float)expRate * 0.01);
		
		string tmpVit = vit.ToString().PadLeft(2, '0');
		string tmpVitMax =vitMax.ToString().PadLeft(2, '0');
		UILabel vitLabel = (this.gameObject.transform.FindChild("Label-Vit")).GetComponent<UILabel>();
		vitLabel.text = tmpVit + "/" + tmpVitMax;

		// Float division: vit 1 of 3 gives 33.33, then 33, then a slider value of 0.33.
		float tmpVitRate = (((float)vit / (float)vitMax) * 100.0f);
		int vitRate = Mathf.FloorToInt(tmpVitRate);
		UISlider vitSlider = (this.gameObject.transform.FindChild("Slider-Vit")).GetComponent<UISlider>();
		vitSlider.value = (float)((float)vitRate * 0.01);

		// Fills the countdown at once instead of waiting for the first coroutine tick.
		DispVitRemainTime();
	}

	/// <summary>
	/// 上昇値アイコンの表示
	/// </summary>
	private void InitHeaderRisingIcon() {
		// An icon is made only for a value above 0. The three icons sit at x -30, 10 and 50 under
		// "Sprite-Header".
		float evolutionRiseValue	= charaData.GetRiseValue(101);
		float clearRiseValue		= charaData.GetRiseValue(102);
		float comboRiseValue		= charaData.GetRiseValue(103);


		if(0.0f < evolutionRiseValue) {
			GameObject item = (GameObject)Instantiate(Resources.Load("Prefabs/ItemKeep"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
			item.name = "Sprite-ItemKeepIcon_01";
			UISprite ico = item.GetComponent<UISprite>();
			ico.spriteName = "keep_effect_icon_1";
			ico.transform.parent = GameObject.Find("Sprite-Header").gameObject.transform;
			ico.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			ico.transform.localPosition = new Vector3(-30.0f,-20.0f, 1);
		}
		if(0.0f < clearRiseValue) {
			GameObject item = (GameObject)Instantiate(Resources.Load("Prefabs/ItemKeep"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
			item.name = "Sprite-ItemKeepIcon_02";
			UISprite ico = item.GetComponent<UISprite>();
			ico.spriteName = "keep_effect_icon_2";
			ico.transform.parent = GameObject.Find("Sprite-Header").gameObject.transform;
			ico.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			ico.transform.localPosition = new Vector3(10.0f,-20.0f, 1);
		}
		if(0.0f < comboRiseValue) {
			GameObject item = (GameObject)Instantiate(Resources.Load("Prefabs/ItemKeep"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
			item.name = "Sprite-ItemKeepIcon_03";
			UISprite ico = item.GetComponent<UISprite>();
			ico.spriteName = "keep_effect_icon_3";
			ico.transform.parent = GameObject.Find("Sprite-Header").gameObject.transform;
			ico.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			ico.transform.localPosition = new Vector3(50.0f,-20.0f, 1);
		}
	}



	//=========================================
	//ゲームからRequestされた時呼ばれるメソッド
	
	/// <summary>
	/// コインデータ更新
	/// </summary>
	public void UpdateCoin() {
		//ラベルオブジェクトを変更
		uint		coin		= charaData.GetCoin();			//コイン
		UILabel coinLabel = (this.gameObject.transform.FindChild("Label-Coin")).GetComponent<UILabel>();
		coinLabel.text = coin.ToString().PadLeft(7,'0');
	}

	/// <summary>
	/// 四つ葉データ更新
	/// </summary>
	public void UpdateClover() {
		//ラベルオブジェクトを変更
		uint		clover		= charaData.GetClover();		//四つ葉
		UILabel cloverLabel = (this.gameObject.transform.FindChild("Label-Clover")).GetComponent<UILabel>();
		cloverLabel.text = clover.ToString().PadLeft(6,'0');
	}
	
	/// <summary>
	/// ライフポイントデータ更新
	/// </summary>
	public void UpdateVit() {
		//ラベルオブジェクトを変更
		uint		vit			= charaData.GetVit();			//バイタリティ
		uint		vitMax		= charaData.GetVitMax();		//バイタリティ最大
		string tmpVit = vit.ToString().PadLeft(2, '0');
		string tmpVitMax =vitMax.ToString().PadLeft(2, '0');

		UILabel vitLabel = (this.gameObject.transform.FindChild("Label-Vit")).GetComponent<UILabel>();
		vitLabel.text = tmpVit + "/" + tmpVitMax;
		
		float tmpVitRate = (((float)vit / (float)vitMax) * 100.0f);
		int vitRate = Mathf.FloorToInt(tmpVitRate);
		
		UISlider vitSlider = (this.gameObject.transform.FindChild("Slider-Vit")).GetComponent<UISlider>();
		vitSlider.value = (float)((float)vitRate * 0.01);

		//充填中で最大になったらクリアする
		if(vit >= vitMax) {
			// A full gauge shows no countdown.
			remainLabel.text = "00:00";
		}
	}

	/// <summary>
	/// 残り時間取得コルーチン再起動
	/// </summary>
	public void RestartCoroutineDispVitRecovTime() {
		// Stopping by name matches the string-started coroutine. The restart resets the one-second
		// phase.
		StopCoroutine("CoroutineDispVitRecovTime");
		StartCoroutine("CoroutineDispVitRecovTime", 1.0f);
	}

	/// <summary>
	/// 時間問合せ開始
	/// </summary>
	public void GetNowTimeServer() {
		WwwManageController wmng	= GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
		Dictionary<string, string> data	= new Dictionary<string, string>();
		data.Add("type", 4.ToString());
		
		// The reply goes to the method registered by name on this object. Errors and timeouts have
		// no handler, and the loading display is off.
		wmng.RegisterReceiveObject(this.gameObject);
		wmng.SetIsLoadDisp(false);
		wmng.RegisterReceiveFunc("ReceiveGetNowTimeServer");
		wmng.RegisterErrorFunc(null);
		wmng.RegisterTimeOutFunc(null);
		wmng.PostParam("http://203.0.113.10/app", data);
	}
	
	private void ReceiveGetNowTimeServer(string retStr) {
		JsonManage jmng = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
		IList list;
		list = jmng.GetJsonDecode(retStr);
		
		string status = "NG";
		// status keeps the last entry's value. An empty list leaves "NG".
		foreach (IDictionary dic in list) {
			status 		= dic["status"].ToString();
		}
		
		if("NG" == status) {
			return;
		}
	}
	//--------------
	//メニューのヘッダーに表示する残り時間を計算・表示する

	private void DispVitRemainTime() {		
		//現在時間を取得
		System.DateTime nowDate		= System.DateTime.Now;	
		//charaData のバイタリティ充填開始時間から再読込
		System.DateTime chargeDate	= charaData.GetVitRocoveryTime();

		// The recovery period is five minutes from the stored start time.
		System.TimeSpan skew = new System.TimeSpan(0,5,0);//300秒

		//充填時間を加算
		chargeDate = chargeDate + skew;
		
		//基本的に次時間が入る
		System.TimeSpan subDate = chargeDate.Subtract(nowDate);
		
		//テキストに表示
		remainLabel.text = subDate.Minutes.ToString().PadLeft(2, '0') + ':' + subDate.Seconds.ToString().PadLeft(2,'0');
		
		//▼充填完了
		if ((0 >= subDate.Minutes) && (0 >= subDate.Seconds)) {
			charaData.SumVit (1u);
			UpdateVit ();
			charaData.SetVitRocoveryTime (System.DateTime.Now);
		}
	}
	
	//--------------
	//バイタリティの残り時間を取得するコルーチン
	
	IEnumerator CoroutineDispVitRecovTime(float t) {
		// Ticks forever, every t seconds, until the coroutine is stopped.
		while(true) {
			yield return new WaitForSeconds(t);

			uint vit		= charaData.GetVit();			//バイタリティ
			uint vitMax		= charaData.GetVitMax();		//バイタリティ最大

			// At or above max the countdown is skipped, so this path adds no vitality.
			if(vit >= vitMax) {
				remainLabel.text = "00:00";
			} else {
				DispVitRemainTime();
			}
		}
	}
}
