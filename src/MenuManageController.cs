/*
 * Drives the menu scene. It keeps the current and previous page numbers, switches page objects
 * under Panel-Menu behind a black fade, and at startup posts a request whose reply brings notices
 * and feature flags. A page change starts in ReceiveChangeMenuRequest. When the fade-out tween
 * finishes, its callback hides the old page and shows the new one, and CreateFadeInLayer then
 * reloads the new page's content and clears invalidFlg half a second later. While invalidFlg is
 * set, further change requests are dropped. GetMenuObjectFromPage looks up a page object, offers a
 * tips popup for the current page and strips leftover sub-screens from the page being left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuManageController : MonoBehaviour {

	//メニュー関係
	public GameObject gdmc;
	/// <summary>
	/// Set in the Inspector. InitPageObject sends each of these a reload message when its page
	/// becomes current: smc for page 0, ecmc for 11, snmc for 12, slmc for 13, fsmc for 14, iumc
	/// for 15 and ismc for 16.
	/// </summary>
	public GameObject smc;
	public GameObject fsmc;
	public GameObject ecmc;
	public GameObject slmc;
	public GameObject ismc;
	public GameObject iumc;
	public GameObject snmc;

	/// <summary>
	/// symc receives page 5's reload message, spmc page 4's and frmc page 3's.
	/// </summary>
	public GameObject symc;
	public GameObject spmc;
	public GameObject frmc;
	
	/// <summary>
	/// Set by ReceiveChangeMenuRequest and cleared by InvokeInvalidFlgDelay 0.5 seconds after the
	/// fade-in starts. While it is true, change requests return before touching referrerPage or
	/// nowPage.
	/// </summary>
	public bool invalidFlg;

	//private変数
	private GameObject fadeLayerObj;
	/// <summary>
	/// Root of the menu UI, found in Start. Pages, the footer and tips popups are looked up or
	/// created under it.
	/// </summary>
	private GameObject panelObj;
	/// <summary>
	/// Scratch result of GetMenuObjectFromPage, reset to null on each call.
	/// </summary>
	private GameObject menuPageObj;
	private MenuFooter mfoot;

	/// <summary>
	/// referrerPage is the page being left and nowPage the page being shown. Both start at 0, move
	/// together in ReceiveChangeMenuRequest, and nowPage can also be set alone through SetNowPage.
	/// </summary>
	private int referrerPage;
	private int nowPage;
	
	/// <summary>
	/// Held for other components; within this class it is written only by SetNowTime.
	/// </summary>
	private System.DateTime srvTime;

	private DataCharacterStatus charaData;
	private DataCharacterCommon dccmn;
	
	private LoadXmlData loadXmlObj;

	//ゲーム開始前処理
	void Awake () {

		// Each lookup takes .gameObject from the Find result, so a missing scene object of that
		// name throws here.
		loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData> ();

		charaData = GameObject.Find ("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
		dccmn = GameObject.Find ("CharacterDataCommon").gameObject.GetComponent<DataCharacterCommon> ();
	}

	void Start () {
		panelObj = GameObject.Find ("Panel-Menu").gameObject;
		// The footer sits at CommonParts/Sprite-Footer under the panel. It is redrawn on every
		// page change and receives the server notices.
		mfoot = panelObj.transform.FindChild ("CommonParts").transform.FindChild ("Sprite-Footer").gameObject.GetComponent<MenuFooter> ();

		// Replaces any Inspector value with the scene object of that name.
		gdmc = GameObject.Find ("GameDataManageController").gameObject;
		
		referrerPage = 0;
		nowPage = 0;
		// Because nowPage equals the target here, this lookup also offers page 0's tips popup
		// before the page is shown.
		GetMenuObjectFromPage(nowPage).SetActive(true);

		WwwManageController wmc = GameObject.Find ("WwwManageController").GetComponent<WwwManageController>();

		// The reply is parsed in ReceiveGetNotice, and a timeout goes to ReceiveFailedGetNotice.
		// Both names are registered below together with this GameObject as the receiver.
		Dictionary<string, string> postParam = new Dictionary<string, string>();
		postParam.Add ("type", (1020).ToString ());
		postParam.Add ("act_type", "sel");
		postParam.Add ("user_id", charaData.GetUniqueId().ToString());
		
		wmc.RegisterReceiveObject(gameObject);
		wmc.SetIsLoadDisp(true);
		wmc.RegisterReceiveFunc("ReceiveGetNotice");
		wmc.RegisterTimeOutFunc("ReceiveFailedGetNotice");
		wmc.PostParam("http://203.0.113.10/app", postParam);
		
		
		SoundManager.Instance.PlayBGM(3);

	}

	public int GetNowPage () {
		return this.nowPage;
	}

	public void SetNowPage (int p) {
		this.nowPage = p;
	}

	public System.DateTime GetNowTime () {
		return srvTime;
	}

	public void SetNowTime (System.DateTime stm) {
		this.srvTime = stm;
	}

	//フェードアウト用画面カバーオブジェクト生成
	public void CreateFadeOutLayer () {
		// The prefab is created at an arbitrary world point, then reparented under Panel-FadeBlack
		// and reset to the panel's local origin at unit scale.
		fadeLayerObj = Instantiate (Resources.Load ("Prefabs/CommonFadeOutBlack",typeof(GameObject)), new Vector3 (1, 1, 1), Quaternion.identity) as GameObject;
		fadeLayerObj.transform.parent = GameObject.Find ("Panel-FadeBlack").transform;
		fadeLayerObj.transform.localPosition = new Vector3 (0, 0, 0);
		fadeLayerObj.transform.localScale = new Vector3 (1, 1, 1);

		fadeLayerObj.name = "Sprite-BlackOut";
		
		
		// EventDelegate.Set replaces any earlier onFinished handlers, so the end of the fade-out
		// runs CallbackFadeOutTweenAlphaFinish, which swaps the pages and starts the fade-in.
		TweenAlpha TA = fadeLayerObj.GetComponent("TweenAlpha") as TweenAlpha;
		EventDelegate.Set (TA.onFinished, CallbackFadeOutTweenAlphaFinish);
	}
	
	//フェードイン用画面カバーオブジェクト生成
	public void CreateFadeInLayer () {

		// Built the same way as the fade-out layer. fadeLayerObj now refers to this layer, because
		// the callback that calls this method has already destroyed the fade-out one.
		fadeLayerObj = Instantiate (Resources.Load ("Prefabs/CommonFadeInBlack",typeof(GameObject)), new Vector3 (1, 1, 1), Quaternion.identity) as GameObject;
		fadeLayerObj.transform.parent = GameObject.Find ("Panel-FadeBlack").transform;
		fadeLayerObj.transform.localPosition = new Vector3 (0, 0, 0);
		fadeLayerObj.transform.localScale = new Vector3 (1, 1, 1);

		fadeLayerObj.name = "Sprite-BlackIn";
		
		
		TweenAlpha TA = fadeLayerObj.GetComponent("TweenAlpha") as TweenAlpha;
		EventDelegate.Set (TA.onFinished, CallbackFadeInTweenAlphaFinish);
		// The new page is reloaded while the fade-in plays, not after it ends.
		InitPageObject();

		// The lock lifts 0.5 seconds after the fade-in begins, whatever the tween's length.
		// CallbackFadeInTweenAlphaFinish only removes the layer.
		Invoke ("InvokeInvalidFlgDelay", 0.5f);
	}
	
	/// <summary>
	/// Called by name through Invoke in CreateFadeInLayer, ending the lock taken in
	/// ReceiveChangeMenuRequest.
	/// </summary>
	public void InvokeInvalidFlgDelay() {
		invalidFlg = false;
	}
	
	//別ページから戻ってきたときにロードを行う
	private void InitPageObject () {
		// A LoadingLittle object under the panel is removed before the page reloads.
		if (null != panelObj.transform.FindChild ("LoadingLittle")) {
			Destroy (panelObj.transform.FindChild ("LoadingLittle").gameObject);
		}
		// Each case tells that page's controller to refresh and logs a screen name. Page 2 and any
		// other number fall to default and do neither.
		switch (nowPage) {
			case 0: smc.SendMessage ("ReceiveReloadCharaData");GoogleAnalytics.LogScreen("Status");break;
			case 1: GoogleAnalytics.LogScreen("Quest");break;
			case 3: frmc.SendMessage ("ReceiveReloadTopPage");GoogleAnalytics.LogScreen("Friend");break;
			case 5: symc.SendMessage ("ReceiveReloadTopPage");GoogleAnalytics.LogScreen("System");break;
			case 4: spmc.SendMessage ("ReceiveReloadTopPage");GoogleAnalytics.LogScreen("Special");break;
			case 15: iumc.SendMessage ("ReceiveInitDispItemList");GoogleAnalytics.LogScreen("UseItem");break;
			case 16: ismc.SendMessage ("ReceiveInitDispItemList");GoogleAnalytics.LogScreen("SetItem");break;
			case 13: slmc.SendMessage ("ReceiveInitDispSealList");GoogleAnalytics.LogScreen("ChangeSeal");break;
			case 14: fsmc.SendMessage ("ReceiveReloadCharaData");GoogleAnalytics.LogScreen("ChangeFashion");break;
			case 11: ecmc.SendMessage ("ReceiveReloadCharaData");GoogleAnalytics.LogScreen("ChangeEquip");break;
			case 12: snmc.SendMessage ("ReceiveFinishSynthesis");GoogleAnalytics.LogScreen("SynthesisEquip");break;
			default: break;
		}
	}

	public void DispTipsPopup (int tarPage) {
		// Tip data is looked up by page number, with the second index fixed at 0; the same 0 is
		// written into the TipsPage label below.
		DataTips dt = loadXmlObj.GetTipsInfoByNoAndPage (tarPage, 0);

		// An older TipsLayer is removed first, even when no new popup follows.
		foreach (Transform child in panelObj.transform) {
			if ("TipsLayer" == child.gameObject.name) {
				Destroy (child.gameObject);
			}
		}
		if (null == dt) {
			return;
		}

		// A page's tip appears once. GetTipsStatus returning true means it was already shown, and
		// SetTipsStatus below records the showing, so later visits skip it.
		if (dccmn.GetTipsStatus (tarPage)) {
			return;
		}
		//新着表示
		GameObject newPopObj = Instantiate (Resources.Load ("Prefabs/TipsPopup",typeof(GameObject)), new Vector3 (1, 1, 1), Quaternion.identity) as GameObject;
		newPopObj.transform.parent = GameObject.Find ("Panel-Menu").transform;
		newPopObj.transform.localPosition = new Vector3 (0, 0, 0);
		newPopObj.transform.localScale = new Vector3 (1, 1, 1);
		newPopObj.name = "TipsLayer";
		newPopObj.transform.FindChild ("Sprite-TipsPopup/Label-Title").gameObject.GetComponent<UILabel> ().text = dt.GetTitle ();
		newPopObj.transform.FindChild ("Sprite-TipsPopup/Label-Detail").gameObject.GetComponent<UILabel> ().text = dt.GetDetail ();
		newPopObj.transform.FindChild ("TipsId").gameObject.GetComponent<UILabel> ().text = tarPage.ToString ();
		newPopObj.transform.FindChild ("TipsPage").gameObject.GetComponent<UILabel> ().text = ((int)0).ToString ();
		dccmn.SetTipsStatus (tarPage, true);
	}

	//ページ名からオブジェクトを返す
	private GameObject GetMenuObjectFromPage (int tarPage) {
		// Besides returning the page's root object, this has side effects. It offers the tips
		// popup when tarPage is nowPage, and it clears sub-screens when tarPage is referrerPage.
		// For a number with no case, such as 6, it returns null.
		menuPageObj = null;
		
		if (tarPage == nowPage) {
			DispTipsPopup (tarPage);
		}
		
		switch (tarPage) {
			//ステータス
			case 0:
				menuPageObj = panelObj.transform.FindChild ("Status").gameObject;
				break;
			//クエスト
			case 1:
				menuPageObj = panelObj.transform.FindChild ("Quest").gameObject;
				// The quest page always reopens on stage selection.
				menuPageObj.transform.FindChild ("SelectStage").gameObject.SetActive (true);
				menuPageObj.transform.FindChild ("SelectQuest").gameObject.SetActive (false);
				// Cleanup runs only for the page being left, so its sub-screens are gone the next
				// time it opens.
				if (tarPage == referrerPage) {
					if (null != menuPageObj.transform.FindChild ("SupportList")) {
						Destroy (menuPageObj.transform.FindChild ("SupportList").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("SupportDetail")) {
						Destroy (menuPageObj.transform.FindChild ("SupportDetail").gameObject);
					}
				}
				break;
			//ショップ
			case 2:
				menuPageObj = panelObj.transform.FindChild ("Shop").gameObject;
				// Only the first popup found in this else-if chain is removed per call. The clover
				// gacha popup also takes CloverGachaList with it.
				if (tarPage == referrerPage) {
					if (null != menuPageObj.transform.FindChild ("PopupCasualGacha")) {
						Destroy (menuPageObj.transform.FindChild ("PopupCasualGacha").gameObject);
					}
					else if (null != menuPageObj.transform.FindChild ("PopupCloverShop")) {
						Destroy (menuPageObj.transform.FindChild ("PopupCloverShop").gameObject);
					}
					else if (null != menuPageObj.transform.FindChild ("PopupCloverGacha")) {
						Destroy (menuPageObj.transform.FindChild ("PopupCloverGacha").gameObject);
						Destroy (menuPageObj.transform.FindChild ("CloverGachaList").gameObject);
					}
					else if (null != menuPageObj.transform.FindChild ("CloverGachaList")) {
						Destroy (menuPageObj.transform.FindChild ("CloverGachaList").gameObject);
					}
					
					// Whichever branch ran, the shop returns to its background view with the back
					// button hidden.
					menuPageObj.transform.FindChild ("Sprite-Background").gameObject.SetActive (true);
					menuPageObj.transform.FindChild ("Button-back").gameObject.SetActive (false);
				}
				break;

			//特設ページ
			case 4:
				menuPageObj = panelObj.transform.FindChild ("Special").gameObject;
				// Unlike the shop, each special sub-screen is checked on its own, so all that
				// exist are removed.
				if (tarPage == referrerPage) {
					if (null != menuPageObj.transform.FindChild ("SpecialTopObj")) {
						Destroy (menuPageObj.transform.FindChild ("SpecialTopObj").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("SpecialSerialObj")) {
						Destroy (menuPageObj.transform.FindChild ("SpecialSerialObj").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("SpecialPresentObj")) {
						Destroy (menuPageObj.transform.FindChild ("SpecialPresentObj").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("SpecialFriendGiftList")) {
						Destroy (menuPageObj.transform.FindChild ("SpecialFriendGiftList").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("SpecialBediaObj")) {
						Destroy (menuPageObj.transform.FindChild ("SpecialBediaObj").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("SpecialNewsObj")) {
						Destroy (menuPageObj.transform.FindChild ("SpecialNewsObj").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("Sprite-NewsDetail")) {
						Destroy (menuPageObj.transform.FindChild ("Sprite-NewsDetail").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("PediaList")) {
						Destroy (menuPageObj.transform.FindChild ("PediaList").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("SpecialLogicPuzzleObj")) {
						Destroy (menuPageObj.transform.FindChild ("SpecialLogicPuzzleObj").gameObject);
					}
					
				}
				break;
						
			//システムページ
			case 5:
				menuPageObj = panelObj.transform.FindChild ("System").gameObject;
				if (tarPage == referrerPage) {
					if (null != menuPageObj.transform.FindChild ("SystemOptionObj")) {
						Destroy (menuPageObj.transform.FindChild ("SystemOptionObj").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("SystemCreditObj")) {
						Destroy (menuPageObj.transform.FindChild ("SystemCreditObj").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("SystemHelpObj")) {
						Destroy (menuPageObj.transform.FindChild ("SystemHelpObj").gameObject);
					}
				}
				break;
			//フレンドページ
			case 3:
				menuPageObj = panelObj.transform.FindChild ("Friend").gameObject;
				if (tarPage == referrerPage) {
					if (null != menuPageObj.transform.FindChild ("FriendTopObj")) {
						Destroy (menuPageObj.transform.FindChild ("FriendTopObj").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("TargetFriend")) {
						Destroy (menuPageObj.transform.FindChild ("TargetFriend").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("FriendList")) {
						Destroy (menuPageObj.transform.FindChild ("FriendList").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("FriendReqList")) {
						Destroy (menuPageObj.transform.FindChild ("FriendReqList").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("PopupFriendSuccess")) {
						Destroy (menuPageObj.transform.FindChild ("PopupFriendSuccess").gameObject);
					}
					if (null != menuPageObj.transform.FindChild ("PopupFriendError")) {
						Destroy (menuPageObj.transform.FindChild ("PopupFriendError").gameObject);
					}
				}
				break;
			
			//アイテム使用
			case 15:
				menuPageObj = panelObj.transform.FindChild ("ItemUse").gameObject;
				if (tarPage == referrerPage) {
					// An existing block layer marks an open popup. The popup and the block layer
					// are then removed and the scroll list is shown again. Seals, fashion and
					// equipment repeat this pattern.
					if (null != menuPageObj.transform.FindChild ("DispItemIcon").gameObject.transform.FindChild ("Sprite-blockLayer")) {
						Destroy (menuPageObj.transform.FindChild ("DispItemIcon").gameObject.transform.FindChild ("Sprite-blockLayer").gameObject);
						Destroy (menuPageObj.transform.FindChild ("DispItemIcon").gameObject.transform.FindChild ("Sprite-PopupItem").gameObject);
						menuPageObj.transform.FindChild ("DispItemIcon").gameObject.transform.FindChild ("Scroll View").gameObject.SetActive (true);
					}

				}
				break;
			//アイテム設定
			case 16:
				menuPageObj = panelObj.transform.FindChild ("ItemSet").gameObject;
				if (tarPage == referrerPage) {
					if (null != menuPageObj.transform.FindChild ("DispItemIcon").gameObject.transform.FindChild ("Sprite-blockLayer")) {
						Destroy (menuPageObj.transform.FindChild ("DispItemIcon").gameObject.transform.FindChild ("Sprite-blockLayer").gameObject);
						Destroy (menuPageObj.transform.FindChild ("DispItemIcon").gameObject.transform.FindChild ("Sprite-PopupItem").gameObject);
						menuPageObj.transform.FindChild ("DispItemIcon").gameObject.transform.FindChild ("Scroll View").gameObject.SetActive (true);
					}

				}
				break;
			//称号
			case 13:
				menuPageObj = panelObj.transform.FindChild ("Seal").gameObject;
				if (tarPage == referrerPage) {
					if (null != menuPageObj.transform.FindChild ("DispSealIcon").gameObject.transform.FindChild ("Sprite-blockLayer")) {
						Destroy (menuPageObj.transform.FindChild ("DispSealIcon").gameObject.transform.FindChild ("Sprite-blockLayer").gameObject);
						Destroy (menuPageObj.transform.FindChild ("DispSealIcon").gameObject.transform.FindChild ("Sprite-PopupSeal").gameObject);
						menuPageObj.transform.FindChild ("DispSealIcon").gameObject.transform.FindChild ("Scroll View").gameObject.SetActive (true);
					}

				}
				break;
			//着せ替え
			case 14:
				menuPageObj = panelObj.transform.FindChild ("Fashion").gameObject;
				if (tarPage == referrerPage) {
					if (null != menuPageObj.transform.FindChild ("DispFashionIcon").gameObject.transform.FindChild ("Sprite-blockLayer")) {
						Destroy (menuPageObj.transform.FindChild ("DispFashionIcon").gameObject.transform.FindChild ("Sprite-blockLayer").gameObject);
						Destroy (menuPageObj.transform.FindChild ("DispFashionIcon").gameObject.transform.FindChild ("Sprite-PopupFashion").gameObject);
						menuPageObj.transform.FindChild ("DispFashionIcon").gameObject.transform.FindChild ("Scroll View").gameObject.SetActive (true);
					}
				}
				break;
			//装備
			case 11:
				menuPageObj = panelObj.transform.FindChild ("Equip").gameObject;
				if (tarPage == referrerPage) {
					if (null != menuPageObj.transform.FindChild ("DispEquipIcon").gameObject.transform.FindChild ("Sprite-blockLayer")) {
						Destroy (menuPageObj.transform.FindChild ("DispEquipIcon").gameObject.transform.FindChild ("Sprite-blockLayer").gameObject);
						// The equipment list may hold either a weapon or an armor popup, so each
						// is checked separately.
						if (null != menuPageObj.transform.FindChild ("DispEquipIcon").gameObject.transform.FindChild ("Sprite-PopupWeapon")) {
							Destroy (menuPageObj.transform.FindChild ("DispEquipIcon").gameObject.transform.FindChild ("Sprite-PopupWeapon").gameObject);
						}
						if (null != menuPageObj.transform.FindChild ("DispEquipIcon").gameObject.transform.FindChild ("Sprite-PopupArmor")) {
							Destroy (menuPageObj.transform.FindChild ("DispEquipIcon").gameObject.transform.FindChild ("Sprite-PopupArmor").gameObject);
						}
						menuPageObj.transform.FindChild ("DispEquipIcon").gameObject.transform.FindChild ("Scroll View").gameObject.SetActive (true);
					}
					// Removed every time the equip page is left, after the popup check above.
					Destroy (menuPageObj.transform.FindChild ("Sprite-ParamLabel").gameObject);
				}
				break;
			//合成
			case 12:
				menuPageObj = panelObj.transform.FindChild ("Synthesis").gameObject;
				if (tarPage == referrerPage) {
					// The synthesis list itself is checked first, before its confirm popups are
					// looked up.
					if (null != menuPageObj.transform.FindChild ("DispSynEquipIcon")) {
						if (null != menuPageObj.transform.FindChild ("DispSynEquipIcon").gameObject.transform.FindChild ("Sprite-PopupConfirmWeapon")) {
							Destroy (menuPageObj.transform.FindChild ("DispSynEquipIcon").gameObject.transform.FindChild ("Sprite-PopupConfirmWeapon").gameObject);
						}
						if (null != menuPageObj.transform.FindChild ("DispSynEquipIcon").gameObject.transform.FindChild ("Sprite-PopupConfirmArmor")) {
							Destroy (menuPageObj.transform.FindChild ("DispSynEquipIcon").gameObject.transform.FindChild ("Sprite-PopupConfirmArmor").gameObject);
						}
						menuPageObj.transform.FindChild ("DispSynEquipIcon").gameObject.transform.FindChild ("Scroll View").gameObject.SetActive (true);
					}
					
				}
				break;
			default: break;
		}
		
		return menuPageObj;
	}
	
	//フェードアウト終了後コールバック
	public void CallbackFadeOutTweenAlphaFinish () {
		// Moving from page 0 to 3 calls this first with 0, the page being left, so page 0 is
		// cleaned and hidden. The call with 3 matches nowPage, so its tip may pop up before it is
		// shown. If both numbers are equal, one object is cleaned, hidden and shown again.
		GetMenuObjectFromPage (referrerPage).SetActive (false);
		GetMenuObjectFromPage (nowPage).SetActive (true);
		// The finished fade-out layer is destroyed before the fade-in is created, so fadeLayerObj
		// tracks one layer at a time.
		Destroy (fadeLayerObj);
		
		CreateFadeInLayer ();
	}
	
	//フェードイン終了後コールバック
	public void CallbackFadeInTweenAlphaFinish () {
		Destroy (fadeLayerObj);
	}
	
	public void ReceiveChangeMenuRequest (int menuKind) {

		if (invalidFlg) {
			return;
		}
		
		// The lock is taken before any state changes, so taps during the fade are dropped until
		// InvokeInvalidFlgDelay runs.
		invalidFlg = true;
		// Keeping the old page number lets the fade-out callback hide and clean that page.
		referrerPage = nowPage;
		nowPage = menuKind;
		//フッタ再描画
		mfoot.ReloadFooterMessage (nowPage);
		CreateFadeOutLayer();
	}
	/// <summary>
	/// The reply is decoded as a list of JSON objects. A null decode returns early and leaves the
	/// common flags untouched.
	/// </summary>
	public void ReceiveGetNotice (string retStr) {
		JsonManage jmc = GameObject.Find ("JsonManageController").GetComponent<JsonManage>();
		System.Collections.IList jsonList = jmc.GetJsonDecode(retStr);
		if (null == jsonList) {
			return;
		}

		string stStatus = string.Empty;
		// If several entries carry status, the last one wins. With none, stStatus stays empty and
		// no notices are shown.
		foreach (System.Collections.IDictionary jdic in jsonList) {
			if (jdic.Contains ("status")) {
				stStatus = jdic["status"].ToString();
			}
		}
		if ("OK" == stStatus) {
			// On OK, every entry in the list, including the one holding status, is read for
			// notice_id and passed to the footer.
			foreach (System.Collections.IDictionary jdic in jsonList) {
				int nN_id = int.Parse (jdic["notice_id"].ToString ());
				mfoot.DispUserNotice (nN_id);
			}
		}

		// A missing key keeps its default: gacha and mini_game default to true, news to false. The
		// last entry holding a key decides, and bool.Parse accepts True or false in any letter
		// case.
		bool boGachaFlg = true;
		foreach (System.Collections.IDictionary jdic in jsonList) {
			if (jdic.Contains ("gacha")) {
				boGachaFlg = bool.Parse (jdic["gacha"].ToString ());
			}
		}
		dccmn.SetGachaFlg (boGachaFlg);

		bool boNewsFlg = false;
		foreach (System.Collections.IDictionary jdic in jsonList) {
			if (jdic.Contains ("news")) {
				boNewsFlg = bool.Parse (jdic["news"].ToString ()); //ニュース新着
			}
		}
		dccmn.SetNewsFlg (boNewsFlg);

		bool boMinigameFlg = true;
		foreach (System.Collections.IDictionary jdic in jsonList) {
			if (jdic.Contains ("mini_game")) {
				boMinigameFlg = bool.Parse (jdic["mini_game"].ToString ());
			}
		}
		dccmn.SetMiniGameFlg (boMinigameFlg);
		
	}
	public void ReceiveFailedGetNotice () {

	}

	/// <summary>
	/// Once started, this clears invalidFlg every t seconds without end, until it is stopped or the
	/// object is destroyed or deactivated.
	/// </summary>
	IEnumerator CoroutineUnlockMoveFlg(float t) {
		for (;;) {
			yield return new WaitForSeconds(t);
			invalidFlg = false;
		}
	}

}
