/*
 * Runs the account registration screen. It reads the account, password and character name from
 * input labels, and the avatar choice arrives through ChangeSelectAvatar. DispConfirmRegistPopup
 * checks that input and either shows an error or offers an OK that calls ExecCreateAccount.
 * ExecCreateAccount posts to the server through WwwManageController, and the server's reply comes
 * back to ResponseCreateAccount. On success that method seeds the character's status, starter
 * inventory, equipment setting and encyclopedia records, shows a completion popup and saves
 * everything. Closing that popup fades the screen to black and loads the Tutorial scene. Popups
 * are created under rootObj and later found there by name, so each name set at creation must match
 * the name its close method looks up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RegistManageController : MonoBehaviour {

	/// <summary>
	/// Parent of every popup and of the "Scroll View" that is hidden and restored. Start always
	/// reassigns it to the "Sprite-RegistBg" object, whatever was set in the inspector.
	/// </summary>
	public GameObject rootObj;

    /// <summary>
    /// Each of these input objects must have an "Input/Label" child carrying a UILabel, because the
    /// text is read from that child.
    /// </summary>
    public GameObject avatarObj;
    public GameObject accountObj;
    public GameObject pwObj;
    public GameObject nameObj;

	/// <summary>
	/// 0 means no avatar chosen, 1 lights the boy sprite and 2 the girl sprite. The same number is
	/// sent to the server as "se" and passed to InitCharaData and InitCharaSetting.
	/// </summary>
	int selectAva;
    string accountStr;
    string pwStr;
    string nameStr;

	// アバターパラメータ
	DataCharacterStatus charaData;

	// 装備パラメータ
	DataCharacterSetting charaSetData;    

	// 所持インベントリ管理
	DataCharacterAllInventry dcai;

	// データベース
	DataCharacterKataribedia dck;

	// 基礎データ
    LoadXmlData loadXmlObj;

	// セーブ管理
	GameSaveLoadManage slmng;

	/// <summary>
	/// Caches components by scene object name in Awake, so they are ready before any Start or
	/// click. If one of the named objects is missing, GameObject.Find returns null and the
	/// ".gameObject" access throws.
	/// </summary>
	void Awake () {
		// 基礎データベース
		loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData> ();	

		// 所持アイテム管理
		dcai = GameObject.Find ("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry> ();
    
		// アバター装備設定
		charaSetData = GameObject.Find ("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting> ();
    
		// アバターパラメータ
		charaData = GameObject.Find ("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus> ();

		// データロード管理
		slmng = GameObject.Find ("GameDataManageController").gameObject.GetComponent<GameSaveLoadManage> ();

		// データベース
		dck = GameObject.Find ("CharacterDataKataribedia").gameObject.GetComponent<DataCharacterKataribedia> ();
	}

	void Start () {

		this.rootObj = GameObject.Find ("Sprite-RegistBg").gameObject;
		// Starts with no avatar chosen and empty fields, so a confirm attempt before any input
		// fails on the first check.
		selectAva = 0;

		// 入力初期化
		accountStr = string.Empty;
		pwStr = string.Empty;
		nameStr = string.Empty;

		// Google 解析
		GoogleAnalytics.LogScreen("Register");	
	}

	/// <summary>
	/// Grays both sprites, then whitens the chosen one. Any value other than 1 or 2 leaves both
	/// gray but is still stored as is.
	/// </summary>
	public void ChangeSelectAvatar (int selAva) {

		this.avatarObj.transform.FindChild("Sprite-Boy").gameObject.GetComponent<UISprite>().color = Color.gray;
		this.avatarObj.transform.FindChild("Sprite-Girl").gameObject.GetComponent<UISprite>().color = Color.gray;

		this.selectAva = selAva;

		if (this.selectAva == 1) {
			this.avatarObj.transform.FindChild("Sprite-Boy").gameObject.GetComponent<UISprite>().color = Color.white;		
			this.avatarObj.transform.FindChild("Sprite-Girl").gameObject.GetComponent<UISprite>().color = Color.gray;
		}else if (this.selectAva == 2) {
			this.avatarObj.transform.FindChild("Sprite-Boy").gameObject.GetComponent<UISprite>().color = Color.gray;		
			this.avatarObj.transform.FindChild("Sprite-Girl").gameObject.GetComponent<UISprite>().color = Color.white;
		}
	}

    /// <summary>
    /// Each Submit method copies its label text into the matching field. DispConfirmRegistPopup
    /// reads all three labels again, so the values checked and sent are the labels' text at confirm
    /// time.
    /// </summary>
    public void SubmitInputAccount () {
		this.accountStr = this.accountObj.transform.FindChild ("Input/Label").gameObject.GetComponent<UILabel> ().text;
        Debug.Log("acc:" + this.accountStr);
    }

    public void SubmitInputPass () {
		this.pwStr = this.pwObj.transform.FindChild ("Input/Label").gameObject.GetComponent<UILabel> ().text;
        // The password value is kept out of the log line.
        Debug.Log("pw:****");
    }

    public void SubmitInputName () {
		this.nameStr = this.nameObj.transform.FindChild ("Input/Label").gameObject.GetComponent<UILabel> ().text;
        Debug.Log("name:" + this.nameStr);
    }


	public void DispConfirmRegistPopup () {

		// Re-reading here means validation sees the current text even if no Submit event fired.
		this.accountStr = this.accountObj.transform.FindChild ("Input/Label").gameObject.GetComponent<UILabel> ().text;
		this.pwStr = this.pwObj.transform.FindChild ("Input/Label").gameObject.GetComponent<UILabel> ().text;
		this.nameStr = this.nameObj.transform.FindChild ("Input/Label").gameObject.GetComponent<UILabel> ().text;


		// Parenting keeps the world transform, so the popup's local scale and position are reset
		// afterwards to put it at the root's origin at unit scale.
		GameObject originRegistConfPopup = (GameObject)Instantiate(Resources.Load("Prefabs/PopupRegistConfirm")
			, new Vector3(1.0f, 1.0f, 1.0f)
			, Quaternion.identity
			);

		originRegistConfPopup.transform.parent = this.rootObj.transform;
		originRegistConfPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);			
		originRegistConfPopup.transform.localPosition = new Vector3 (0f, 0f, 0f);
		// CloseConfirmPopup and ResponseCreateAccount find this popup by the name
		// "PopupRegistConf".
		originRegistConfPopup.name = "PopupRegistConf";


		// With selectAva 0 the prefab's avatar sprite is left untouched.
		if (this.selectAva == 1) {
			originRegistConfPopup.transform.FindChild("Sprite-Avatar")
				.gameObject.GetComponent<UISprite>().spriteName = "start_boy";
		} else if (this.selectAva == 2) {
			originRegistConfPopup.transform.FindChild("Sprite-Avatar")
				.gameObject.GetComponent<UISprite>().spriteName = "start_girl";
		} 

		originRegistConfPopup.transform.FindChild ("Label-Account").gameObject.GetComponent<UILabel> ().text 
			= "アカウント\n" + this.accountStr;

		originRegistConfPopup.transform.FindChild ("Label-Pw").gameObject.GetComponent<UILabel> ().text 
			= "パスワード\n" + this.pwStr;

		originRegistConfPopup.transform.FindChild ("Label-CharaName").gameObject.GetComponent<UILabel> ().text 
			= "キャラクター\n" + this.nameStr;

		// NGボタン
		UIButton buttonNg = originRegistConfPopup.transform.FindChild("Button-Ng").gameObject.GetComponent( "UIButton" ) as UIButton;
		// EventDelegate.Set replaces any handlers already on the button, so NG only closes the
		// popup.
		EventDelegate.Set( buttonNg.onClick, new EventDelegate.Callback( this.CloseConfirmPopup));


		// エラーチェック追加
		int errorSt = 0;
		if (string.IsNullOrEmpty (this.accountStr)) {
			errorSt = 1;
			originRegistConfPopup.transform.FindChild ("Label-ConfirmText").gameObject.GetComponent<UILabel> ().text 
				= "アカウントが未入力です";
		} else if (string.IsNullOrEmpty (this.pwStr)) {
			errorSt = 2;
			originRegistConfPopup.transform.FindChild ("Label-ConfirmText").gameObject.GetComponent<UILabel> ().text 
				= "パスワードが未入力です";
		} else if (string.IsNullOrEmpty (this.nameStr)) {
			errorSt = 3;
			originRegistConfPopup.transform.FindChild ("Label-ConfirmText").gameObject.GetComponent<UILabel> ().text 
				= "キャラクター名が未入力です";
		} else if (this.selectAva == 0) {
			errorSt = 4;
			originRegistConfPopup.transform.FindChild ("Label-ConfirmText").gameObject.GetComponent<UILabel> ().text 
				= "性別が未選択です";
		} else if (6 > this.accountStr.Length) {
			errorSt = 5;
			originRegistConfPopup.transform.FindChild ("Label-ConfirmText").gameObject.GetComponent<UILabel> ().text 
				= "アカウントの文字数が不足しています";
		}else if (6 > this.pwStr.Length) {
			errorSt = 6;
			originRegistConfPopup.transform.FindChild ("Label-ConfirmText").gameObject.GetComponent<UILabel> ().text 
				= "パスワードの文字数が不足しています";
		}
		// On an error the popup becomes a message box: NG is hidden and the lone OK, moved to y
		// -220, just closes it.
		if (0 < errorSt) {
			// The avatar sprite is activated only when an avatar has been chosen.
			if (this.selectAva != 0) {
				originRegistConfPopup.transform.FindChild("Sprite-Avatar")
					.gameObject.SetActive(true);					
			}
			originRegistConfPopup.transform.FindChild("Button-Ng")
				.gameObject.SetActive(false);
			
			// OKボタン
			UIButton buttonOkOnly = originRegistConfPopup.transform.FindChild("Button-Ok").gameObject.GetComponent( "UIButton" ) as UIButton;
			EventDelegate.Set( buttonOkOnly.onClick, new EventDelegate.Callback( this.CloseConfirmPopup));

			originRegistConfPopup.transform.FindChild("Button-Ok")
				.gameObject.transform.localPosition = new Vector3 (0f, -220f, 0f);
		} else {
			// Valid input shows the avatar, and OK goes on to ExecCreateAccount while NG still
			// cancels.
			originRegistConfPopup.transform.FindChild("Sprite-Avatar")
				.gameObject.SetActive(true);	

			// OKボタン
			UIButton buttonOk = originRegistConfPopup.transform.FindChild("Button-Ok").gameObject.GetComponent( "UIButton" ) as UIButton;
			EventDelegate.Set( buttonOk.onClick, new EventDelegate.Callback( this.ExecCreateAccount));
		}
		// The input list stays hidden while a popup is open. CloseConfirmPopup and CloseErrorPopup
		// turn it back on, but the success path does not, since it moves on to the completion
		// popup and a scene change.
		this.rootObj.transform.FindChild ("Scroll View").gameObject.SetActive (false);
	}

	/// <summary>
	/// Builds the completion popup from the same fields as the confirm popup. Its OK leads to
	/// CloseCompletePopup.
	/// </summary>
	public void DispCompleteRegistPopup () {
		GameObject originRegistCompPopup = (GameObject)Instantiate(Resources.Load("Prefabs/PopupRegistComplete")
			, new Vector3(1.0f, 1.0f, 1.0f)
			, Quaternion.identity
			);

		originRegistCompPopup.transform.parent = this.rootObj.transform;
		originRegistCompPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);			
		originRegistCompPopup.transform.localPosition = new Vector3 (0f, 0f, 0f);
		// CloseCompletePopup looks this popup up by the name "PopupRegistComplete".
		originRegistCompPopup.name = "PopupRegistComplete";


		if (this.selectAva == 1) {
			originRegistCompPopup.transform.FindChild("Sprite-Avatar")
				.gameObject.GetComponent<UISprite>().spriteName = "start_boy";
		} else if (this.selectAva == 2) {
			originRegistCompPopup.transform.FindChild("Sprite-Avatar")
				.gameObject.GetComponent<UISprite>().spriteName = "start_girl";
		} 

		originRegistCompPopup.transform.FindChild ("Label-Account").gameObject.GetComponent<UILabel> ().text 
			= "アカウント\n" + this.accountStr;

		originRegistCompPopup.transform.FindChild ("Label-Pw").gameObject.GetComponent<UILabel> ().text 
			= "パスワード\n" + this.pwStr;

		originRegistCompPopup.transform.FindChild ("Label-CharaName").gameObject.GetComponent<UILabel> ().text 
			= "キャラクター\n" + this.nameStr;

		// OKボタン
		UIButton buttonOk = originRegistCompPopup.transform.FindChild("Button-Ok").gameObject.GetComponent( "UIButton" ) as UIButton;
		EventDelegate.Set( buttonOk.onClick, new EventDelegate.Callback( this.CloseCompletePopup));
	}

	/// <summary>
	/// Destroys the completion popup, then starts the fade-out and the Tutorial load.
	/// </summary>
	public void CloseCompletePopup () {
		GameObject.Destroy (this.rootObj.transform.FindChild ("PopupRegistComplete").gameObject);
		this.CreateFadeOutLayer ();
	}

	public void CloseConfirmPopup () {
		GameObject.Destroy (this.rootObj.transform.FindChild ("PopupRegistConf").gameObject);
		this.rootObj.transform.FindChild ("Scroll View").gameObject.SetActive (true);
	}

    public void CloseErrorPopup () {
        GameObject.Destroy(this.rootObj.transform.FindChild("PopupRegistError").gameObject);
		this.rootObj.transform.FindChild ("Scroll View").gameObject.SetActive (true);
    }

	/// <summary>
	/// Sends an insert request built from the fields checked by the confirm popup. The receiver
	/// object and the handler name are registered before PostParam; the string names
	/// ResponseCreateAccount, so renaming that method means changing the string too.
	/// </summary>
	public void ExecCreateAccount () {

		WwwManageController wmc 
		= GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        
		// The keys are distinct, so none of the Dictionary.Add calls hits a duplicate key.
		Dictionary<string, string> dewParam = new Dictionary<string, string>();
		dewParam.Add("type", ((int)WwwApiType.TYPE_USER_EDIT).ToString());
		dewParam.Add("act_type", "ins");
		dewParam.Add("acc", this.accountStr);
		dewParam.Add("pw", this.pwStr);
		dewParam.Add("nm", this.nameStr);
		dewParam.Add("se", this.selectAva.ToString());

		wmc.RegisterReceiveObject(this.gameObject);
		wmc.RegisterReceiveFunc("ResponseCreateAccount");
		wmc.PostParam("https://203.0.113.10/app", dewParam);
    }

	/// <summary>
	/// Decodes the reply into a list of dictionaries and picks out the entries that hold "status"
	/// and "err". The confirm popup is then removed in every case, and the method branches on
	/// whether the status is "OK".
	/// </summary>
	public void ResponseCreateAccount (string retStr) {

		JsonManage jsonObj = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        IList resObj = jsonObj.GetJsonDecode(retStr);

        IDictionary statusObj = null;
		IDictionary errObj = null;

		// When several entries hold the same key, the later one replaces the earlier.
		foreach (IDictionary one in resObj) {
            
            if (one.Contains("status")) {
                statusObj = one;
            }

			if (one.Contains("err")) {
				errObj = one;
			}
		}

		// The confirm popup goes in both outcomes. On failure a separate error popup takes its
		// place, and that popup's OK restores the list.
		GameObject.Destroy (this.rootObj.transform.FindChild ("PopupRegistConf").gameObject);

		// The comparison is exact and case-sensitive, so any status other than "OK" takes the
		// failure branch.
		if ("OK" == statusObj["status"].ToString()) {
			// 成功の場合の処理
			
			IDictionary userData = null;
			
			foreach (IDictionary one in resObj) {
				if (one.Contains("user_id")) {
					userData = one;
				}
			}
			
			// The user id from the reply becomes the new character's id, along with the avatar
			// number and the name.
			uint userid = uint.Parse(userData["user_id"].ToString());
			
			this.charaData.InitCharaData (userid, (uint)this.selectAva, this.nameStr);
			
			
			// Weapon and armor 1 are given to both avatars. The fashion set depends on selectAva,
			// and each granted entry is also added to the encyclopedia flagged true.
			this.dcai.InsertWeapon(this.loadXmlObj.GetWeaponsInfo(1));
			this.dcai.InsertArmor(this.loadXmlObj.GetArmorsInfo(1));
			
			if(1 == this.selectAva){
				this.dcai.InsertFashion(this.loadXmlObj.GetFashionsInfo(1));//Head
				this.dcai.InsertFashion(this.loadXmlObj.GetFashionsInfo(1001));//Face
				this.dcai.InsertFashion(this.loadXmlObj.GetFashionsInfo(2001));//Upper
				this.dcai.InsertFashion(this.loadXmlObj.GetFashionsInfo(3001));//Lower
				
				this.dck.AddFashionRecord(1, true);
				this.dck.AddFashionRecord(1001, true);
				this.dck.AddFashionRecord(2001, true);
				this.dck.AddFashionRecord(3001, true);
			}else if(2 == this.selectAva){
				this.dcai.InsertFashion(this.loadXmlObj.GetFashionsInfo(2));//Head
				this.dcai.InsertFashion(this.loadXmlObj.GetFashionsInfo(1002));//Face
				this.dcai.InsertFashion(this.loadXmlObj.GetFashionsInfo(2002));//Upper
				this.dcai.InsertFashion(this.loadXmlObj.GetFashionsInfo(3002));//Lower
				
				this.dck.AddFashionRecord(2, true);
				this.dck.AddFashionRecord(1002, true);
				this.dck.AddFashionRecord(2002, true);
				this.dck.AddFashionRecord(3002, true);
			}
			
			// Fashion 4001 is added for both avatars.
			this.dcai.InsertFashion(this.loadXmlObj.GetFashionsInfo(4001));//Acc
			
			this.dcai.InsertSeal(this.loadXmlObj.GetSealsInfo(1));
			// InsertItem takes 5 as its second argument for the first four items and 2 for item
			// 34.
			this.dcai.InsertItem(this.loadXmlObj.GetItemsInfo(1), 5);
			this.dcai.InsertItem(this.loadXmlObj.GetItemsInfo(16), 5);
			this.dcai.InsertItem(this.loadXmlObj.GetItemsInfo(22), 5);
			this.dcai.InsertItem(this.loadXmlObj.GetItemsInfo(25), 5);
			this.dcai.InsertItem(this.loadXmlObj.GetItemsInfo(34), 2);
			
			this.charaSetData.InitCharaSetting ((uint)this.selectAva);
			
			this.dck.AddWeaponRecord(1, true);
			this.dck.AddArmorRecord(1, true);
			this.dck.AddFashionRecord(4001, true);
			this.dck.AddItemRecord(1, true);
			this.dck.AddItemRecord(16, true);
			this.dck.AddItemRecord(22, true);
			this.dck.AddItemRecord(25, true);
			this.dck.AddItemRecord(34, true);
			this.dck.AddEnemyRecord(1012, true);
			this.dck.AddNpcRecord(1, true);
			
			// The popup appears before the saves, but its OK cannot fire until this method
			// returns. So all the saves below finish before the fade-out and scene change.
			this.DispCompleteRegistPopup ();
			
			// Saves the status and setting, then each inventory kind filled above.
			this.slmng.SaveCharacterDataStatus ();
			this.slmng.SaveCharacterDataSetting ();
			
			this.slmng.SaveCharacterDataInventryItem ();
			this.slmng.SaveCharacterDataInventrySeal ();
			this.slmng.SaveCharacterDataInventryFashion ();
			this.slmng.SaveCharacterDataInventryWeapon ();
			this.slmng.SaveCharacterDataInventryArmor ();
			
			// One save per encyclopedia category. These six cover the enemy, item, NPC, armor,
			// weapon and fashion records added above.
			this.slmng.SaveCharacterDataKataripedia ((int)KataribediaCategory.CATE_EMEMY);
			this.slmng.SaveCharacterDataKataripedia ((int)KataribediaCategory.CATE_ITEM);
			this.slmng.SaveCharacterDataKataripedia ((int)KataribediaCategory.CATE_NPC);
			this.slmng.SaveCharacterDataKataripedia ((int)KataribediaCategory.CATE_ARMOR);
			this.slmng.SaveCharacterDataKataripedia ((int)KataribediaCategory.CATE_WEAPON);
			this.slmng.SaveCharacterDataKataripedia ((int)KataribediaCategory.CATE_FASHION);
		} else {

			// Failure branch: shows a separate error popup whose text depends on the server's
			// "err" value.
			Debug.Log("err:" + errObj["err"].ToString());

            GameObject originRegistConfPopup = (GameObject)Instantiate(Resources.Load("Prefabs/PopupRegistFailed")
				, new Vector3(1.0f, 1.0f, 1.0f)
				, Quaternion.identity
				);

            originRegistConfPopup.transform.parent = this.rootObj.transform;
			originRegistConfPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);			
			originRegistConfPopup.transform.localPosition = new Vector3 (0f, 0f, 0f);
            // CloseErrorPopup looks this popup up by the name "PopupRegistError".
            originRegistConfPopup.name = "PopupRegistError";

			// OKボタン
            UIButton button_ok = originRegistConfPopup.transform.FindChild("Button-Ok").gameObject.GetComponent( "UIButton" ) as UIButton;

            EventDelegate.Set( button_ok.onClick, new EventDelegate.Callback( this.CloseErrorPopup));

            // Codes "1", "2" and "4" get specific messages. Any other code, "3" included, falls
            // through to the generic retry message.
            if ("1" == errObj["err"].ToString())
            {
                originRegistConfPopup.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "既に同一のアカウント名が存在する為、" +
                    "アカウント作成に失敗しました";
            }
            else if ("2" == errObj["err"].ToString())
            {
                originRegistConfPopup.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "使用できない文字が存在する為、" +
                    "アカウント作成に失敗しました";
            }

            else if ("4" == errObj["err"].ToString())
            {
                originRegistConfPopup.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "このキャラクター名は使用されている為、" +
                    "アカウント作成に失敗しました";
            }
            else
            {
                originRegistConfPopup.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "予期せぬエラー発生しました`\nもう一度ご登録ください";
            }

		}
		
	}

	/// <summary>
	/// Overlays a black fade layer under rootObj with a one-second TweenAlpha and starts the
	/// Tutorial load. StartCoroutine is called by name, so the string must match the coroutine
	/// method's name.
	/// </summary>
	public void CreateFadeOutLayer () {
		GameObject fadeOut = (GameObject)Instantiate (Resources.Load ("Prefabs/CommonFadeOutBlack", typeof(GameObject))
			, new Vector3 (1.0f, 1.0f, 1.0f)
			, Quaternion.identity
		);
		fadeOut.transform.parent = this.rootObj.transform;
		fadeOut.transform.localPosition = new Vector3 (0f, 0f, 0f);
		fadeOut.transform.localScale = new Vector3 (1f, 1f, 1f);
		fadeOut.name = "Sprite-BlackOut";

		TweenAlpha animAlpha = (TweenAlpha)fadeOut.GetComponent ("TweenAlpha");
		animAlpha.duration = 1.0f;

		// The load starts in the same call as the fade, so it runs alongside the tween rather than
		// waiting for it to end.
		StartCoroutine ("CoroutineMoveTutorialScene");
	}
	
	/// <summary>
	/// Loads the Tutorial scene asynchronously with activation allowed, so the scene switches as
	/// soon as loading completes. It also asks Resources to drop unreferenced assets.
	/// </summary>
	private IEnumerator CoroutineMoveTutorialScene () {
		AsyncOperation async = Application.LoadLevelAsync ("Tutorial");	
		async.allowSceneActivation = true;
        Resources.UnloadUnusedAssets();	
		float slideValue = 0;
		
		while (!async.isDone) {
			slideValue = async.progress;
			if (1 <= slideValue) {
				slideValue = 1f;
			}
			// WaitForSeconds(0) resumes on the next frame, so the loop checks isDone once per
			// frame.
			yield return new WaitForSeconds (0);
		}
		yield return async;
	}

    /// <summary>
    /// Logs each weapon, armor and avatar slot from charaSetData, such as the values
    /// InitCharaSetting set up.
    /// </summary>
    private void TestDispInitParameter () {

        Debug.Log ("chara set wep :" + this.charaSetData.GetSetWeapon ());
        Debug.Log ("chara set amr:" + this.charaSetData.GetSetArmor ());
        Debug.Log ("chara set head:" + this.charaSetData.GetAvatarHead ());
        Debug.Log ("chara set face:" + this.charaSetData.GetAvatarFace ());
        Debug.Log ("chara set top:" + this.charaSetData.GetAvatarTop ());
        Debug.Log ("chara set btm:" + this.charaSetData.GetAvatarBottom ());
        Debug.Log ("chara set acc:" + this.charaSetData.GetAvatarAccessory ());
    }
}
