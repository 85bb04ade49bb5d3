/*
 * Runs the shop screen. It registers clover products with the Android billing plugin, shows
 * coin-priced and clover-priced gacha popups, charges the price before starting a gacha animation,
 * and records store purchases with the game server. Popups are named children of the "Shop" root,
 * and BackShopPage and ReceiveGachaSkip decide what to restore by checking which of those names
 * exist. gachaKind and gachaSelectCount are set by the select methods and read later by
 * CostGachaMoney, ReceiveGachaComp and ReceiveGachaSkip, so a popup must be opened before a pull.
 * The static actPurchase flag stops a second store purchase from starting until a later callback
 * clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The public GameObjects come from the scene. Every other object is looked up by name, either in
/// Start or when a method runs.
/// </summary>
public class ShopManageController : MonoBehaviour {

    /// <summary>
    /// Holds the "Sprite-Header" and "Sprite-Footer" children. A pull hides them, and
    /// ReceiveGachaSkip shows them again.
    /// </summary>
    public GameObject menuObj;
	/// <summary>
	/// Its tag ("01" or "02") records which banner frame is showing. CoroutineDispBanner flips the
	/// tag each time it swaps the sprite.
	/// </summary>
	public GameObject shopBanner;
	public GameObject gdmc;

	/// <summary>
	/// The "Shop" object. Every popup, list and block layer is parented here and found again by
	/// name.
	/// </summary>
	private GameObject rootObj;
	private DataCharacterStatus charaStatus;
	private DataCharacterCommon dccom;
	private MenuHeader mhd;
	/// <summary>
	/// Fixed at 1 in Start. It is used only to build banner sprite names such as "gacha_main_1_2".
	/// </summary>
	private int seriesId;

	/// <summary>
	/// SelectGachaCasual sets this to 1, and SelectGachaClover and ReceiveSelectCloverBar set it to
	/// 2. Kind 1 costs 3000 coins per pull and kind 2 costs 300 clovers, as charged in
	/// CostGachaMoney.
	/// </summary>
	private int gachaKind;	//1:フルクロGacha 2:クローバーGacha
	/// <summary>
	/// Must be set before CostGachaMoney runs, because it multiplies the per-pull price.
	/// </summary>
	private int gachaSelectCount;	//ガチャ回数 1or10

	/// <summary>
	/// Captured in SelectCloverShop and sent as user_id by both purchase handlers. It is static so
	/// that the static onProductBought can read it.
	/// </summary>
	private static uint postUniqueId;	//純アプリ
	/// <summary>
	/// Set to true when a store purchase is requested. It is cleared by the purchase result, the
	/// server reply, an error, a timeout, a store failure, or a new clover shop list. It is static
	/// so that static store callbacks such as onTransactionFailed can clear it.
	/// </summary>
	private static bool actPurchase = false;
	private string				base64EncodedPublicKey;


	/// <summary>
	/// Order matters here. Products and listeners are registered before loadStore, so the
	/// setup-finished event reaches OnBillingConnected. Because actPurchase is static, it keeps its
	/// value across scene loads, so it is reset to false at the end.
	/// </summary>
	void Awake ()
	{
		// 1. 商品追加
		AndroidInAppPurchaseManager.instance.addProduct( "clover_100" );
		AndroidInAppPurchaseManager.instance.addProduct( "clover_350" );
		AndroidInAppPurchaseManager.instance.addProduct( "clover_600" );
		AndroidInAppPurchaseManager.instance.addProduct( "clover_1200" );
		AndroidInAppPurchaseManager.instance.addProduct( "clover_3600" );
		AndroidInAppPurchaseManager.instance.addProduct( "clover_5800" );

		// 2. ブロードキャストレシーバーの登録
		AndroidInAppPurchaseManager.instance.addEventListener( "on_product_purchased", onProductBoughtAndroid );
		AndroidInAppPurchaseManager.instance.addEventListener( "on_product_consumed", OnProductConsumed );
		AndroidInAppPurchaseManager.instance.addEventListener( "on_billing_setup_finished",	OnBillingConnected );

		// 3.Googleライセンスキーの設定
		base64EncodedPublicKey = AndroidNativeSettings.Instance.base64EncodedPublicKey;
		Debug.Log( "key:" + AndroidNativeSettings.Instance.base64EncodedPublicKey );
		// 4. ストア情報のロード
		AndroidInAppPurchaseManager.instance.loadStore( base64EncodedPublicKey );
		
		actPurchase = false;
	}

    /// <summary>
    /// Caches the data components and the header by object name. Every select and purchase method
    /// uses charaStatus, dccom, mhd and rootObj, so this lookup must succeed first. The back button
    /// starts hidden.
    /// </summary>
    void Start()
    {
        SpriteStudioSetting.InitSpriteStudioSetting();
		charaStatus = GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
		dccom = GameObject.Find("CharacterDataCommon").gameObject.GetComponent<DataCharacterCommon>();
		mhd = menuObj.transform.FindChild("Sprite-Header").gameObject.GetComponent<MenuHeader>();

		rootObj = GameObject.Find("Shop").gameObject;
		rootObj.transform.FindChild("Button-back").gameObject.SetActive(false);

		seriesId = 1;

		// The coroutine is started by name with a 1.5 second interval. It runs for the life of
		// this component and swaps the banner frame on each tick.
		StartCoroutine("CoroutineDispBanner", 1.5f);
    }

	/// <summary>
	/// Hides the shop background and posts a type 1 request. The reply is routed by method name to
	/// ReceiveCompletePostResult, which builds the "PopupCloverShop" list of purchasable clover
	/// packs.
	/// </summary>
	public void SelectCloverShop()
	{
		rootObj.transform.FindChild("Sprite-Background").gameObject.SetActive(false);

		WwwManageController wwwdm = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
		Dictionary<string, string> keyNameList = new Dictionary<string, string>();
		keyNameList.Add("type", 1.ToString());

		wwwdm.RegisterReceiveObject(this.gameObject);
		wwwdm.RegisterReceiveFunc("ReceiveCompletePostResult");
		wwwdm.PostParam("http://203.0.113.10/app", keyNameList);

		// The player id is stored at this point, so any purchase started from the popup reports
		// the id read when the shop was opened.
		postUniqueId = charaStatus.GetUniqueId();
	}
	

	/// <summary>
	/// Opens the coin gacha popup. It wires up the pull buttons the player can afford, greys out
	/// the rest, and shows the back button.
	/// </summary>
	public void SelectGachaCasual()
	{
		gachaKind = 1;

		rootObj.transform.FindChild("Sprite-Background").gameObject.SetActive(false);

		// Setting transform.parent keeps the world transform. The local scale and position are
		// therefore reset afterwards to centre the popup under the root at unit scale. The name
		// "PopupCasualGacha" is what BackShopPage and the pull methods look up.
		GameObject popup = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupCasualGacha"),
		                                                                 new Vector3(1, 1, 1), Quaternion.identity);
		popup.transform.parent = rootObj.transform;
		popup.transform.localScale = new Vector3(1, 1, 1);
		popup.transform.localPosition = new Vector3(0, 0, 0);
		popup.name = "PopupCasualGacha";

		popup.transform.FindChild("Label-Money").gameObject.GetComponent<UILabel>().text = "１回" + 3000 + "マネー";

		int possibleCount = 0;
		int possibleCount10 = 0;
		// Worked example: with 7500 coins, 7500/3000 floors to 2 single pulls and 7500/30000
		// floors to 0 ten-pulls, so the ten-pull button is greyed out.
		possibleCount = (int)Mathf.Floor((float)charaStatus.GetCoin() / 3000f);
		possibleCount10 = (int)Mathf.Floor((float)charaStatus.GetCoin() / 30000f);
		popup.transform.FindChild("Label-PossibleCount").gameObject.GetComponent<UILabel>().text = possibleCount.ToString();

		GameObject goPullOnce = popup.transform.FindChild("Button-PullOnce").gameObject; 
		GameObject goPullTen = popup.transform.FindChild("Button-PullTen").gameObject; 

		// A true flag means the free first pull has already been used. In that case the single
		// pull needs at least 3000 coins.
		if(true == dccom.GetGachaFlg()){
			if(0 < possibleCount){
	        	UIButton btnPullOnce =  (UIButton)goPullOnce.GetComponent("UIButton");       
		        EventDelegate.Set(btnPullOnce.onClick, SelectPullOnce);
			}else{
				goPullOnce.transform.FindChild("Background").GetComponent<UISprite>().color = Color.gray;
				goPullOnce.transform.FindChild("Label").GetComponent<UILabel>().color = Color.gray;
			}
		}else{
			popup.transform.FindChild("Label-FreeText").gameObject.SetActive(true);

			UIButton btnPullOnce =  (UIButton)goPullOnce.GetComponent("UIButton");       
			EventDelegate.Set(btnPullOnce.onClick, SelectPullOnce);
		}
			
		// A ten-pull needs 30000 coins, whether or not the free pull has been used.
		if(0 < possibleCount10){
        	UIButton btnPullTen =  (UIButton)goPullTen.GetComponent("UIButton");       
		    EventDelegate.Set(btnPullTen.onClick, SelectPullTen);
		}else{
			goPullTen.transform.FindChild("Background").GetComponent<UISprite>().color = Color.gray;
			goPullTen.transform.FindChild("Label").GetComponent<UILabel>().color = Color.gray;
		}

		rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);
	}

	/// <summary>
	/// Opens the clover gacha list. It first removes the clover shop popup if one is open (the
	/// popup's banner button calls this method), then fills the list's grid with gacha bars.
	/// </summary>
	public void SelectGachaClover()
	{
		gachaKind = 2;

		if(null != rootObj.transform.FindChild("PopupCloverShop")){
			Destroy(rootObj.transform.FindChild("PopupCloverShop").gameObject);
		}

		rootObj.transform.FindChild("Sprite-Background").gameObject.SetActive(false);

		GameObject cloverGachaArea = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ShopGachaCloverSelect"),
		                                                                 new Vector3(1, 1, 1), Quaternion.identity);
		cloverGachaArea.transform.parent = rootObj.transform;
		cloverGachaArea.transform.localScale = new Vector3(1, 1, 1);
		cloverGachaArea.transform.localPosition = new Vector3(0, 0, 0);
		cloverGachaArea.name = "CloverGachaList";

		GameObject gridObj = cloverGachaArea.transform.FindChild("Scroll View").gameObject.transform.FindChild("Grid-DispGachaBanner").gameObject;

		// The loop runs once, creating a single bar named "Button-GachaBar_01". The {0:D2} format
		// pads i+1 to two digits.
		for(int i=0; i<1; i++){
			GameObject barArea = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ShopGachaCloverBar"),
			                                                                 new Vector3(1, 1, 1), Quaternion.identity);
			barArea.transform.parent = gridObj.transform;
			barArea.transform.localScale = new Vector3(1, 1, 1);
			barArea.transform.localPosition = new Vector3(0, 0, 0);
			barArea.name = "Button-GachaBar_" + string.Format("{0:D2}", i+1);
		}

		// NGUI lays out the grid's new children on its next update when repositionNow is set.
		gridObj.transform.GetComponent<UIGrid>().repositionNow = true;

		rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);
	}

	/// <summary>
	/// Closes the topmost shop layer, and only the first matching branch runs. "PopupCloverGacha"
	/// is checked before "CloverGachaList" because both exist while a clover gacha popup is open
	/// (the list is only deactivated). Reversing the order would destroy the list underneath the
	/// popup.
	/// </summary>
	public void BackShopPage()
	{
		// The back button is hidden first. Only the PopupCloverGacha branch turns it back on,
		// because the player returns to the clover list, which still has a back step.
		rootObj.transform.FindChild("Button-back").gameObject.SetActive(false);

		if(null != rootObj.transform.FindChild("PopupCasualGacha")){
			Destroy(rootObj.transform.FindChild("PopupCasualGacha").gameObject);
			rootObj.transform.FindChild("Sprite-Background").gameObject.SetActive(true);
		}else if(null != rootObj.transform.FindChild("PopupCloverShop")){
			Destroy(rootObj.transform.FindChild("PopupCloverShop").gameObject);
			rootObj.transform.FindChild("Sprite-Background").gameObject.SetActive(true);
		}else if(null != rootObj.transform.FindChild("PopupCloverGacha")){
			Destroy(rootObj.transform.FindChild("PopupCloverGacha").gameObject);
			rootObj.transform.FindChild("CloverGachaList").gameObject.SetActive(true);
			rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);
		}else if(null != rootObj.transform.FindChild("CloverGachaList")){
			Destroy(rootObj.transform.FindChild("CloverGachaList").gameObject);
			rootObj.transform.FindChild("Sprite-Background").gameObject.SetActive(true);
		}

	}

	/// <summary>
	/// Runs a single pull. It charges the price, covers the screen with a block layer, removes the
	/// gacha popup, hides the menu bars and starts the gacha animation file for the current kind.
	/// </summary>
	public void SelectPullOnce()
	{
		// Must be set before CostGachaMoney, which reads it to compute the price.
		gachaSelectCount = 1;

		// If the player cannot pay, the method returns with nothing changed and the popup stays
		// open.
		if(false == CostGachaMoney()){
			return;
		}

		// The layer is named "Sprite-blockLayer" so that ReceiveGachaSkip can find and destroy it.
		// Its 642x1140 size and panel depth 2 cover the shop while the animation plays.
		GameObject blockLayerObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/CommonBlockLayer"),
		                                                                 new Vector3(1, 1, 1), Quaternion.identity);
		blockLayerObj.name = "Sprite-blockLayer";
		blockLayerObj.transform.parent = rootObj.transform;
		blockLayerObj.transform.localScale = new Vector3(1, 1, 1);
		blockLayerObj.transform.localPosition = new Vector3(0, 0, 0);
		blockLayerObj.GetComponent<UISprite>().width = 642;
		blockLayerObj.GetComponent<UISprite>().height = 1140;
		blockLayerObj.GetComponent<UIPanel>().depth = 2;

		GameObject atlasPrefab = Resources.Load("Atlas/ShopAtlas", typeof(GameObject)) as GameObject;
		blockLayerObj.GetComponent<UISprite>().atlas = atlasPrefab.GetComponent<UIAtlas>();

		string filePath = string.Empty;
		// If gachaKind is neither 1 nor 2, filePath stays empty and no popup is destroyed.
		if(1 == gachaKind){
			blockLayerObj.GetComponent<UISprite>().spriteName = "gachabg_blue";
			Destroy(rootObj.transform.FindChild("PopupCasualGacha").gameObject);
			filePath = "Gacha_No_Kakin/gacha_no_kakin";

			// A false flag here means this pull was the free one, which CostGachaMoney did not
			// charge. The flag is set locally before the post, so the next single pull is charged
			// whatever the server answers.
			if(false == dccom.GetGachaFlg()){
				//初回ガチャ無料使用回数表示
				dccom.SetGachaFlg(true);
				WwwManageController wwwdm = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
				Dictionary<string, string> keyNameList = new Dictionary<string, string>();
				keyNameList.Add("type", 1213.ToString());
				keyNameList.Add("act_type", "ins");
				keyNameList.Add("user_id", charaStatus.GetUniqueId().ToString());
				wwwdm.RegisterReceiveObject(this.gameObject);
				// Loading display is turned off and all result handlers are set to null, so this
				// type 1213 post runs in the background and its reply is not read.
				wwwdm.SetIsLoadDisp(false);
				wwwdm.RegisterReceiveFunc(null);
				wwwdm.RegisterErrorFunc(null);
				wwwdm.RegisterTimeOutFunc(null);
				wwwdm.PostParam("http://203.0.113.10/app", keyNameList);
			}
		}else if(2 == gachaKind){
			blockLayerObj.GetComponent<UISprite>().spriteName = "gachabg_red";
			Destroy(rootObj.transform.FindChild("PopupCloverGacha").gameObject);
			filePath = "Gacha_Kakin/gacha_kakin";
		}
		menuObj.transform.FindChild("Sprite-Footer").gameObject.SetActive(false);
		menuObj.transform.FindChild("Sprite-Header").gameObject.SetActive(false);

		SpriteStudioSetting.StartSS(filePath, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f), true);
	}

	/// <summary>
	/// Same flow as SelectPullOnce with a count of 10, but with no free-pull branch. Since the
	/// count is not 1, CostGachaMoney always charges for kind 1.
	/// </summary>
	public void SelectPullTen()
	{
		gachaSelectCount = 10;

		if(false == CostGachaMoney()){
			return;
		}

		GameObject blockLayerObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/CommonBlockLayer"),
		                                                                 new Vector3(1, 1, 1), Quaternion.identity);
		blockLayerObj.name = "Sprite-blockLayer";
		blockLayerObj.transform.parent = rootObj.transform;
		blockLayerObj.transform.localScale = new Vector3(1, 1, 1);
		blockLayerObj.transform.localPosition = new Vector3(0, 0, 0);
		blockLayerObj.GetComponent<UISprite>().width = 642;
		blockLayerObj.GetComponent<UISprite>().height = 1140;
		blockLayerObj.GetComponent<UIPanel>().depth = 2;

		GameObject atlasPrefab = Resources.Load("Atlas/ShopAtlas", typeof(GameObject)) as GameObject;
		blockLayerObj.GetComponent<UISprite>().atlas = atlasPrefab.GetComponent<UIAtlas>();

		string filePath = string.Empty;
		if(1 == gachaKind){
			blockLayerObj.GetComponent<UISprite>().spriteName = "gachabg_blue";
			Destroy(rootObj.transform.FindChild("PopupCasualGacha").gameObject);
			filePath = "Gacha_No_Kakin/gacha_no_kakin";
		}else if(2 == gachaKind){
			blockLayerObj.GetComponent<UISprite>().spriteName = "gachabg_red";
			Destroy(rootObj.transform.FindChild("PopupCloverGacha").gameObject);
			filePath = "Gacha_Kakin/gacha_kakin";
		}
		menuObj.transform.FindChild("Sprite-Footer").gameObject.SetActive(false);
		menuObj.transform.FindChild("Sprite-Header").gameObject.SetActive(false);

		SpriteStudioSetting.StartSS(filePath, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f), true);
	}

	public int GetGachaKind()
	{
		return gachaKind;
	}

	public int GetGachaSelectCount()
	{
		return gachaSelectCount;
	}

	/// <summary>
	/// Charges for the pending pull and refreshes the header total. It returns false, with no
	/// change, when the balance is too low. Examples: kind 1 with the flag true and a count of 10
	/// needs 30000 coins, so 29999 coins returns false. Kind 1 with the flag false and a count of 1
	/// charges nothing and returns true. Kind 2 with a count of 10 needs 3000 clovers. Any other
	/// kind returns true without charging.
	/// </summary>
	private bool CostGachaMoney()
	{
		uint haveHaveCost = 0;
		uint needCost = 0;

		if(1 == gachaKind){

			if(true == dccom.GetGachaFlg() || 1 != gachaSelectCount){
				haveHaveCost = charaStatus.GetCoin();
				needCost = (uint)(3000 * gachaSelectCount);

				if(haveHaveCost < needCost){
					return false;
				}else{
					charaStatus.ReduceCoin(needCost);
					mhd.UpdateCoin();
				}
			}
		}else if(2 == gachaKind){
			haveHaveCost = charaStatus.GetClover();
			needCost = (uint)(300 * gachaSelectCount);

			if(haveHaveCost < needCost){
				return false;
			}else{
				charaStatus.ReduceClover(needCost);
				mhd.UpdateClover();
			}
		}

		return true;
	}
	
	/// <summary>
	/// The flag is set before the purchase call, so further taps are ignored until a callback
	/// clears it.
	/// </summary>
	public void PurchaseCloverAndroid(string prodId)
    {
		if(true == actPurchase){
			return;
		}

		Debug.Log("purchase:" + prodId);

		actPurchase = true;
		AndroidInAppPurchaseManager.instance.purchase( prodId );
	}

	/// <summary>
	/// Handles the Android purchase result. The flag is cleared immediately, so a failed purchase
	/// can be retried. On success, the method consumes the SKU so the same pack can be bought
	/// again, then posts the order details as type 1222 under postUniqueId. While that registration
	/// is in flight, the flag is already clear.
	/// </summary>
	public void onProductBoughtAndroid( CEvent e )
    {
		actPurchase = false;
		BillingResult result = e.data as BillingResult;
		if( result.isSuccess ) {
			GooglePurchaseTemplate InAppData = result.purchase;

			// Consumption is requested before the server registration. Its completion goes to
			// OnProductConsumed.
			AndroidInAppPurchaseManager.instance.consume( result.purchase.SKU );

			WwwManageController wwwdm = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
			Dictionary<string, string> keyNameList = new Dictionary<string, string>();
			keyNameList.Add("act_type", "ins");
			keyNameList.Add("user_id", postUniqueId.ToString());
			keyNameList.Add("type", 1222.ToString());
			keyNameList.Add("order_id", InAppData.orderId);
			keyNameList.Add("package_name", InAppData.packageName);
			keyNameList.Add("sku", InAppData.SKU);
			keyNameList.Add("developer_payload", InAppData.developerPayload);
			keyNameList.Add("signature", InAppData.signature);
			keyNameList.Add("token", InAppData.token);
			keyNameList.Add("time", InAppData.time.ToString());
			keyNameList.Add("uuid", SystemInfo.deviceUniqueIdentifier);

			// The receiver is found by the object name "ShopManageController" rather than
			// this.gameObject. The named reply methods must exist on that object.
			wwwdm.RegisterReceiveObject(GameObject.Find("ShopManageController").gameObject);
			wwwdm.RegisterReceiveFunc("ReceiveCompletePurchaseRegistAndroid");
			wwwdm.RegisterErrorFunc("ReceiveErrorPurchaseRegist");
			wwwdm.RegisterTimeOutFunc("ReceiveTimeoutPurchaseRegist");
			wwwdm.PostParam("http://203.0.113.10/app", keyNameList);
		}
	}

	/// <summary>
	/// Registered in Awake for the consume event. It takes no action.
	/// </summary>
	private static void OnProductConsumed( CEvent e )
    {
	}
			
	/// <summary>
	/// Removes itself so it handles only one setup event. On success, it registers for the
	/// product-details event and requests the details. The event name strings must match the
	/// plugin's own strings exactly.
	/// </summary>
	private static void OnBillingConnected( CEvent e )
    {
		BillingResult result = e.data as BillingResult;
		AndroidInAppPurchaseManager.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected );
		if( result.isSuccess ) {
			AndroidInAppPurchaseManager.instance.addEventListener( "on_retrieve_produc_finished", OnRetriveProductsFinised );
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();
		}
	}

	/// <summary>
	/// Only unregisters itself. The retrieved product details are not used.
	/// </summary>
	private static void OnRetriveProductsFinised( CEvent e )
    {
		BillingResult result = e.data as BillingResult;
		AndroidInAppPurchaseManager.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised );
	}

	/// <summary>
	/// Parses the server reply to a purchase registration. When the list has several entries, the
	/// last entry's status wins. An empty list leaves "NG", which falls to the error branch with
	/// error 1. "DUPLI" returns with no popup and no clovers added.
	/// </summary>
	public void ReceiveCompletePurchaseRegistAndroid(string retStr)	//純アプリ
	{
		actPurchase = false;

		Debug.Log("ReceiveCompletePurchaseRegistAndroid");

		JsonManage jsonmng = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
		IList plobjs = jsonmng.GetJsonDecode(retStr);

		string ret = "NG";
		foreach(IDictionary result in plobjs){
			ret = result["status"].ToString();
		}

		//二重ペイメント
		if("DUPLI" == ret){
			return;
		}
		
		if("OK" == ret){
			GameObject exitSerialCode = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupSpecialSerialSuccess"),new Vector3(1, 1, 1), Quaternion.identity);
			exitSerialCode.transform.parent = rootObj.transform;
			// The success popup is scaled to 5, while the error popup uses 1.
			exitSerialCode.transform.localScale = new Vector3(5, 5, 5);
			exitSerialCode.transform.localPosition = new Vector3(0, 0, 0);
			exitSerialCode.name = "PopupPurchaseSuccess";

			exitSerialCode.transform.FindChild("Label-Title").gameObject.GetComponent<UILabel>().text = "クローバー購入！";

			string clover = "0";
			string yen = "0";
			foreach(IDictionary result in plobjs){
				clover = result["clover"].ToString();
				yen = result["yen"].ToString();
			}

			// The clover amount comes from the server reply, not from the SKU. It must be an
			// integer string, or int.Parse throws before any clovers are added.
			int num = int.Parse(clover);

			GameObject atlasPrefab = Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject;
			exitSerialCode.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().atlas = atlasPrefab.GetComponent<UIAtlas>();
			exitSerialCode.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().spriteName = "clover";

			string confirmText = yen + "円支払い\n" + num.ToString() + "クローバーを獲得した！";
			exitSerialCode.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = confirmText;

			// The balance and the header are updated only after the popup is built. A throw
			// anywhere above leaves the balance unchanged.
			charaStatus.SumClover((uint)num);
			mhd.UpdateClover();
		}else{
			// Error 1 is the default. It also covers an empty reply list, because the loop never
			// runs.
			int error = 1;
			foreach(IDictionary result in plobjs){
				error = int.Parse(result["error"].ToString());
			}

			GameObject exitSerialCode = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupSpecialSerial"),new Vector3(1, 1, 1), Quaternion.identity);
			exitSerialCode.transform.parent = rootObj.transform;
			exitSerialCode.transform.localScale = new Vector3(1, 1, 1);
			exitSerialCode.transform.localPosition = new Vector3(0, 0, 0);
			exitSerialCode.name = "PopupPurchaseResp";

			if(1 == error){
				exitSerialCode.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "不正な購入情報です\n運営事務局まで\nお問い合わせ下さい";
			}else if(2 == error){
				exitSerialCode.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "データが不正または欠落しています\n運営事務局まで\nお問い合わせ下さい";
			}else{
				exitSerialCode.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "不明なエラーが発生しました";
			}
		}
	}

	/// <summary>
	/// iOS counterpart of PurchaseCloverAndroid. The product id is logged before the guard, so
	/// ignored taps are logged too.
	/// </summary>
	public void PurchaseCloverIOS(string prodId)
	{
		Debug.Log("purchase:" + prodId);

		if(true == actPurchase){
			return;
		}

		actPurchase = true;
		IOSInAppPurchaseManager.instance.buyProduct(prodId);
	}

	/// <summary>
	/// Static, so it can use only static state (postUniqueId) and looks up the controllers by
	/// object name. It posts the StoreKit receipt as type 1221, and the reply goes to
	/// ReceiveCompletePurchaseRegist.
	/// </summary>
	private static void onProductBought(CEvent e)
    {
		IOSStoreKitResponse response = e.data as IOSStoreKitResponse;
		Debug.Log("onProductBought productID:" + response.productIdentifier);
		Debug.Log("onProductBought receipt:" + response.receipt);

		WwwManageController wwwdm = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
		Dictionary<string, string> keyNameList = new Dictionary<string, string>();
		keyNameList.Add("act_type", "ins");
		keyNameList.Add("user_id", postUniqueId.ToString());
		keyNameList.Add("type", 1221.ToString());
		keyNameList.Add("uuid", SystemInfo.deviceUniqueIdentifier);
		keyNameList.Add("receipt", response.receipt);

		wwwdm.RegisterReceiveObject(GameObject.Find("ShopManageController").gameObject);
		wwwdm.RegisterReceiveFunc("ReceiveCompletePurchaseRegist");
		wwwdm.RegisterErrorFunc("ReceiveErrorPurchaseRegist");
		wwwdm.RegisterTimeOutFunc("ReceiveTimeoutPurchaseRegist");
		wwwdm.PostParam("http://203.0.113.10/app", keyNameList);
	}

	/// <summary>
	/// Same reply handling as ReceiveCompletePurchaseRegistAndroid: last status wins, "DUPLI" is
	/// silent, "OK" adds the server's clover count, and anything else shows the message for error
	/// 1, 2 or other.
	/// </summary>
	public void ReceiveCompletePurchaseRegist(string retStr)	//純アプリ
	{
		Debug.Log("ReceiveCompletePurchaseRegist");

		actPurchase = false;

		JsonManage jsonmng = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
		IList plobjs = jsonmng.GetJsonDecode(retStr);

		string ret = "NG";
		foreach(IDictionary result in plobjs){
			ret = result["status"].ToString();
		}

		//二重ペイメント
		if("DUPLI" == ret){
			return;
		}
		
		if("OK" == ret){
			GameObject exitSerialCode = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupSpecialSerialSuccess"),new Vector3(1, 1, 1), Quaternion.identity);
			exitSerialCode.transform.parent = rootObj.transform;
			exitSerialCode.transform.localScale = new Vector3(5, 5, 5);
			exitSerialCode.transform.localPosition = new Vector3(0, 0, 0);
			exitSerialCode.name = "PopupPurchaseSuccess";

			exitSerialCode.transform.FindChild("Label-Title").gameObject.GetComponent<UILabel>().text = "クローバー購入！";

			string clover = "0";
			string yen = "0";
			foreach(IDictionary result in plobjs){
				clover = result["clover"].ToString();
				yen = result["yen"].ToString();
			}

			int num = int.Parse(clover);

			GameObject atlasPrefab = Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject;
			exitSerialCode.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().atlas = atlasPrefab.GetComponent<UIAtlas>();
			exitSerialCode.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().spriteName = "clover";

			string confirmText = yen + "円支払い\n" + num.ToString() + "クローバーを獲得した！";
			exitSerialCode.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = confirmText;

			charaStatus.SumClover((uint)num);
			mhd.UpdateClover();
		}else{
			int error = 1;
			foreach(IDictionary result in plobjs){
				error = int.Parse(result["error"].ToString());
			}

			GameObject exitSerialCode = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupSpecialSerial"),new Vector3(1, 1, 1), Quaternion.identity);
			exitSerialCode.transform.parent = rootObj.transform;
			exitSerialCode.transform.localScale = new Vector3(1, 1, 1);
			exitSerialCode.transform.localPosition = new Vector3(0, 0, 0);
			exitSerialCode.name = "PopupPurchaseResp";

			if(1 == error){
				exitSerialCode.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "不正な購入情報です\n運営事務局まで\nお問い合わせ下さい";
			}else if(2 == error){
				exitSerialCode.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "データが不正または欠落しています\n運営事務局まで\nお問い合わせ下さい";
			}else{
				exitSerialCode.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "不明なエラーが発生しました";
			}
		}
	}

	/// <summary>
	/// Clears the purchase flag so the player can try again. The reply text is ignored.
	/// </summary>
	public void ReceiveErrorPurchaseRegist(string retStr)	//純アプリ
	{
		actPurchase = false;
	}

	/// <summary>
	/// Clears the flag on a timeout for the same reason.
	/// </summary>
	public void ReceiveTimeoutPurchaseRegist(string retStr)	//純アプリ
	{
		actPurchase = false;
	}

	/// <summary>
	/// Shows a native alert that includes the response's string form, then clears the flag so
	/// another purchase can start.
	/// </summary>
	private static void onTransactionFailed(CEvent e)
    {
		Debug.Log("onTransationFailed");

		IOSStoreKitResponse response = e.data as IOSStoreKitResponse;
		IOSNative.showMessage("通信できません", "iTunesStoreに接続できません\nfail:" + response);
		actPurchase = false;
	}

	private static void onVerificationResponce(CEvent e)
    {
		Debug.Log("onVerificationResponce");
	}

	/// <summary>
	/// Both branches create the same ShopGachaGetScreen under the shop root, so the result screen
	/// does not depend on gachaKind.
	/// </summary>
	public void ReceiveGachaComp()
	{
		Debug.Log("comple gacha animation");

		if(1 == gachaKind){
			GameObject getScreenBgObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ShopGachaGetScreen"),
		       																 new Vector3(1, 1, 1), Quaternion.identity);
			getScreenBgObj.name = "ShopGachaGetScreen";
			getScreenBgObj.transform.parent = rootObj.transform;
			getScreenBgObj.transform.localScale = new Vector3(1, 1, 1);
			getScreenBgObj.transform.localPosition = new Vector3(0, 0, 0);
		}else{
			GameObject getScreenBgObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ShopGachaGetScreen"),
		       																 new Vector3(1, 1, 1), Quaternion.identity);
			getScreenBgObj.name = "ShopGachaGetScreen";
			getScreenBgObj.transform.parent = rootObj.transform;
			getScreenBgObj.transform.localScale = new Vector3(1, 1, 1);
			getScreenBgObj.transform.localPosition = new Vector3(0, 0, 0);
		}
	}

	/// <summary>
	/// Restores the shop after a pull. For kind 1 it shows the background and hides back. For kind
	/// 2 it reactivates the clover list with back shown. It then removes the block layer and shows
	/// the menu bars. A pull must have created "Sprite-blockLayer" first, otherwise the Destroy
	/// line throws.
	/// </summary>
	public void ReceiveGachaSkip()
	{
		if(1 == GetGachaKind()){
			// GameObject.Find("Shop") resolves to the same object that Start cached in rootObj.
			GameObject.Find("Shop").gameObject.transform.FindChild("Sprite-Background").gameObject.SetActive(true);
			GameObject.Find("Shop").gameObject.transform.FindChild("Button-back").gameObject.SetActive(false);
		}else if(2 == GetGachaKind()){
			GameObject.Find("Shop").gameObject.transform.FindChild("CloverGachaList").gameObject.SetActive(true);
			GameObject.Find("Shop").gameObject.transform.FindChild("Button-back").gameObject.SetActive(true);
			
		}
		Destroy(rootObj.transform.FindChild("Sprite-blockLayer").gameObject);
		menuObj.transform.FindChild("Sprite-Footer").gameObject.SetActive(true);
		menuObj.transform.FindChild("Sprite-Header").gameObject.SetActive(true);
		// Deactivating the header stops coroutines running on it, so its recovery-time display has
		// to be restarted after it is shown again.
		menuObj.transform.FindChild("Sprite-Header").gameObject.GetComponent<MenuHeader>().RestartCoroutineDispVitRecovTime();
	}

	/// <summary>
	/// Opens the clover gacha popup over the list. The list is hidden rather than destroyed, so
	/// BackShopPage and ReceiveGachaSkip can reactivate it. There is no free-pull branch here.
	/// </summary>
	public void ReceiveSelectCloverBar(int seriNo)
	{
		gachaKind = 2;

		rootObj.transform.FindChild("CloverGachaList").gameObject.SetActive(false);

		GameObject popup = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupCloverGacha"),
		                                                                 new Vector3(1, 1, 1), Quaternion.identity);
		popup.transform.parent = rootObj.transform;
		popup.transform.localScale = new Vector3(1, 1, 1);
		popup.transform.localPosition = new Vector3(0, 0, 0);
		popup.name = "PopupCloverGacha";

		popup.transform.FindChild("Label-Money").gameObject.GetComponent<UILabel>().text = "１回" + 300 + "クローバー";

		int possibleCount = 0;
		int possibleCount10 = 0;
		// Worked example: with 650 clovers, 650/300 floors to 2 single pulls and 650/3000 floors
		// to 0 ten-pulls.
		possibleCount = (int)Mathf.Floor((float)charaStatus.GetClover() / 300f);
		possibleCount10 = (int)Mathf.Floor((float)charaStatus.GetClover() / 3000f);
		popup.transform.FindChild("Label-PossibleCount").gameObject.GetComponent<UILabel>().text = possibleCount.ToString();

		GameObject goPullOnce = popup.transform.FindChild("Button-PullOnce").gameObject; 
		GameObject goPullTen = popup.transform.FindChild("Button-PullTen").gameObject; 

		if(0 < possibleCount){
        	UIButton btnPullOnce =  (UIButton)goPullOnce.GetComponent("UIButton");       
		    EventDelegate.Set(btnPullOnce.onClick, SelectPullOnce);
		}else{
			// Only the background is greyed here, not the label, and no click handler is set.
			goPullOnce.transform.FindChild("Background").GetComponent<UISprite>().color = Color.gray;
		}
			
		if(0 < possibleCount10){
        	UIButton btnPullTen =  (UIButton)goPullTen.GetComponent("UIButton");       
		    EventDelegate.Set(btnPullTen.onClick, SelectPullTen);
		}else{
			goPullTen.transform.FindChild("Background").GetComponent<UISprite>().color = Color.gray;
		}

		rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);
	}

	/// <summary>
	/// Handles the reply to SelectCloverShop. It builds PopupCloverShop, links its banner to
	/// SelectGachaClover, and adds one icon per entry from GetJsonCloverShop. Each icon shows the
	/// yen price, the clover count and the product id.
	/// </summary>
	public void ReceiveCompletePostResult(string retStr)
	{
        GameObject popupObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupCloverShop"),new Vector3(1, 1, 1), Quaternion.identity);
		popupObj.transform.parent = rootObj.transform;
		popupObj.transform.localScale = new Vector3(1, 1, 1);
		popupObj.transform.localPosition = new Vector3(0, 0, 0);
		popupObj.name = "PopupCloverShop";

		rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);
		UIButton onClickFlg =  (UIButton)popupObj.transform.FindChild("Button-GachaBanner").gameObject.GetComponent("UIButton");       
        EventDelegate.Set(onClickFlg.onClick, SelectGachaClover);

		JsonManage jsonmng = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
		IList plobjs = jsonmng.GetJsonCloverShop(retStr);

		int barNo = 0;
		foreach(IDictionary result in plobjs){
			GameObject cloverIconObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ShopCloverIcon"),
			                                                                 new Vector3(1, 1, 1), Quaternion.identity);
			cloverIconObj.transform.parent = popupObj.transform.FindChild("Grid-CloverList").transform;
			cloverIconObj.transform.localScale = new Vector3(1, 1, 1);
			cloverIconObj.transform.localPosition = new Vector3(0, 0, 0);
			// Icons are numbered from 0 with three digits, so the third entry becomes
			// "Button-CloverIcon_002".
			cloverIconObj.name = "Button-CloverIcon_" + string.Format("{0:D3}", barNo);

			// Both values must be integer strings, or int.Parse throws and the remaining icons are
			// not created.
			int yen = int.Parse(result["yen"].ToString());
			int clover = int.Parse(result["clover"].ToString());

			cloverIconObj.transform.FindChild("Label-DispYen").gameObject.GetComponent<UILabel>().text = "¥" + yen.ToString();
			cloverIconObj.transform.FindChild("Label-PurchaseCnt").gameObject.GetComponent<UILabel>().text = "×" + clover.ToString();
			cloverIconObj.transform.FindChild("Label-ProductId").gameObject.GetComponent<UILabel>().text = result["product_id"].ToString();

			barNo++;
		}

		popupObj.transform.FindChild("Grid-CloverList").transform.GetComponent<UIGrid>().repositionNow = true;

		// Opening the shop list clears any pending purchase flag.
		actPurchase = false;
	}

	/// <summary>
	/// Every t seconds, swaps the banner between frames _1 and _2 and flips the tag. For example,
	/// with seriesId 1 and tag "01", the sprite becomes "gacha_main_1_2" and the tag becomes "02".
	/// Any other tag leaves the banner unchanged on every tick.
	/// </summary>
	private IEnumerator CoroutineDispBanner(float t) {
		while(true){
			yield return new WaitForSeconds(t);

            if("01" == shopBanner.tag) {
				shopBanner.GetComponent<UISprite> ().spriteName = "gacha_main_" + seriesId.ToString() + "_2";
				shopBanner.tag = "02";
            } else if("02" == shopBanner.tag) {
				shopBanner.GetComponent<UISprite> ().spriteName = "gacha_main_" + seriesId.ToString() + "_1";
                shopBanner.tag = "01";
            }
		}
	}

	/// <summary>
	/// Posts the same fields as the iOS purchase path with a fixed receipt string. It uses the
	/// current unique id instead of postUniqueId, and it registers only the receive handler,
	/// ReceiveCompletePurchaseRegist.
	/// </summary>
	public void TestPurchaseRegist()	//購入機能テスト用
	{
		WwwManageController wwwdm = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
		Dictionary<string, string> keyNameList = new Dictionary<string, string>();

		keyNameList.Add("act_type", "ins");
		keyNameList.Add("user_id", charaStatus.GetUniqueId().ToString());
		keyNameList.Add("type", 1221.ToString());
		keyNameList.Add("uuid", SystemInfo.deviceUniqueIdentifier);
		keyNameList.Add("receipt", "ewoJInNpZ25hdHVyZSIgPSAiQW5PL3M4TmlXNGN6N2Y3akwvZERNc1J3YUFZTHRy\nSlNqVHBuRlJweXMxTWZEOTQyQjNFSWhuVVNFTTN4R2pLM0piRnpNUlFOd0xVYU1G\nV2VlN1RVZ1hIRUk5dlBwN0VoRVp2Y0hGb0tmeGNRZzdqUnNDVlF3c3MxWWpTcHZs\nRUNCeVBUeGUzcVRvdVpERUs1SFpPT2I5bFdPV0hicUhvT3VoZXd5V1dGZnNGQkFB\nQURWekNDQTFNd2dnSTdvQU1DQVFJQ0NCdXA0K1BBaG0vTE1BMEdDU3FHU0liM0RR\nRUJCUVVBTUg4eEN6QUpCZ05WQkFZVEFsVlRNUk13RVFZRFZRUUtEQXBCY0hCc1pT\nQkpibU11TVNZd0pBWURWUVFMREIxQmNIQnNaU0JEWlhKMGFXWnBZMkYwYVc5dUlF\nRjFkR2h2Y21sMGVURXpNREVHQTFVRUF3d3FRWEJ3YkdVZ2FWUjFibVZ6SUZOMGIz\nSmxJRU5sY25ScFptbGpZWFJwYjI0Z1FYVjBhRzl5YVhSNU1CNFhEVEUwTURZd056\nQXdNREl5TVZvWERURTJNRFV4T0RFNE16RXpNRm93WkRFak1DRUdBMVVFQXd3YVVI\nVnlZMmhoYzJWU1pXTmxhWEIwUTJWeWRHbG1hV05oZEdVeEd6QVpCZ05WQkFzTUVr\nRndjR3hsSUdsVWRXNWxjeUJUZEc5eVpURVRNQkVHQTFVRUNnd0tRWEJ3YkdVZ1NX\nNWpMakVMTUFrR0ExVUVCaE1DVlZNd2daOHdEUVlKS29aSWh2Y05BUUVCQlFBRGdZ\nMEFNSUdKQW9HQkFNbVRFdUxnamltTHdSSnh5MW9FZjBlc1VORFZFSWU2d0Rzbm5h\nbDE0aE5CdDF2MTk1WDZuOTNZTzdnaTNvclBTdXg5RDU1NFNrTXArU2F5Zzg0bFRj\nMzYyVXRtWUxwV25iMzRucXlHeDlLQlZUeTVPR1Y0bGpFMU93QytvVG5STStRTFJD\nbWVOeE1iUFpoUzQ3VCtlWnRERWhWQjl1c2szK0pNMkNvZ2Z3bzdBZ01CQUFHamNq\nQndNQjBHQTFVZERnUVdCQlNKYUVlTnVxOURmNlpmTjY4RmUrSTJ1MjJzc0RBTUJn\nTlZIUk1CQWY4RUFqQUFNQjhHQTFVZEl3UVlNQmFBRkRZZDZPS2RndElCR0xVeWF3\nN1hRd3VSV0VNNk1BNEdBMVVkRHdFQi93UUVBd0lIZ0RBUUJnb3Foa2lHOTJOa0Jn\nVUJCQUlGQURBTkJna3Foa2lHOXcwQkFRVUZBQU9DQVFFQWVhSlYyVTUxcnhmY3FB\nQWU1QzIvZkVXOEtVbDRpTzRsTXV0YTdONlh6UDFwWkl6MU5ra0N0SUl3ZXlOajVV\nUllISytIalJLU1U5UkxndU5sMG5rZnhxT2JpTWNrd1J1ZEtTcTY5Tkluclp5Q0Q2\nNlI0Szc3bmI5bE1UQUJTU1lsc0t0OG9OdGxoZ1IvMWtqU1NSUWNIa3RzRGNTaVFH\nS01ka1NscDRBeVhmN3ZuSFBCZTR5Q3dZVjJQcFNOMDRrYm9pSjNwQmx4c0d3Vi9a\nbEwyNk0ydWVZSEtZQ3VYaGRxRnd4VmdtNTJoM29lSk9PdC92WTRFY1FxN2VxSG02\nbTAzWjliN1BSellNMktHWEhEbU9Nazd2RHBlTVZsTERQU0dZejErVTNzRHhKemVi\nU3BiYUptVDdpbXpVS2ZnZ0VZN3h4ZjRjemZIMHlqNXdOelNHVE92UT09IjsKCSJw\ndXJjaGFzZS1pbmZvIiA9ICJld29KSW05eWFXZHBibUZzTFhCMWNtTm9ZWE5sTFdS\naGRHVXRjSE4wSWlBOUlDSXlNREUwTFRBNExUSTFJREF4T2pReE9qQTNJRUZ0WlhK\ncFkyRXZURzl6WDBGdVoyVnNaWE1pT3dvSkluVnVhWEYxWlMxcFpHVnVkR2xtYVdW\neUlpQTlJQ0psT1dObVltUTBNMlk0T0dNMFltSXdOMlZsT1RZM05qQTNOVFEwT1dV\neE1qTmlORGt5TXpKaklqc0tDU0p2Y21sbmFXNWhiQzEwY21GdWMyRmpkR2x2Ymkx\ncFpDSWdQU0FpTVRBd01EQXdNREV5TVRFNE5EVTBNeUk3Q2draVluWnljeUlnUFNB\naU1TNHdNQ0k3Q2draWRISmhibk5oWTNScGIyNHRhV1FpSUQwZ0lqRXdNREF3TURB\neE1qRXhPRFExTkRNaU93b0pJbkYxWVc1MGFYUjVJaUE5SUNJeElqc0tDU0p2Y21s\nbmFXNWhiQzF3ZFhKamFHRnpaUzFrWVhSbExXMXpJaUE5SUNJeE5EQTRPVFUyTURZ\nM05Ea3pJanNLQ1NKMWJtbHhkV1V0ZG1WdVpHOXlMV2xrWlc1MGFXWnBaWElpSUQw\nZ0lrWkdOa1UyTkRJNExVRXhSVVl0TkRoQk55MUJRa1JCTFRGQk9VRTNSa05DTWtF\nMlJTSTdDZ2tpY0hKdlpIVmpkQzFwWkNJZ1BTQWlZMnh2ZG1WeVh6TTFNQ0k3Q2dr\naWFYUmxiUzFwWkNJZ1BTQWlPVEV3TURRMU1UQTVJanNLQ1NKaWFXUWlJRDBnSW5w\nNmVYcDRMbUZ3Y0M1TFlYUmhiRzluYVNJN0Nna2ljSFZ5WTJoaGMyVXRaR0YwWlMx\ndGN5SWdQU0FpTVRRd09EazFOakEyTnpRNU15STdDZ2tpY0hWeVkyaGhjMlV0WkdG\nMFpTSWdQU0FpTWpBeE5DMHdPQzB5TlNBd09EbzBNVG93TnlCRmRHTXZSMDFVSWpz\nS0NTSndkWEpqYUdGelpTMWtZWFJsTFhCemRDSWdQU0FpTWpBeE5DMHdPQzB5TlNB\nd01UbzBNVG93TnlCQmJXVnlhV05oTDB4dmMxOUJibWRsYkdWeklqc0tDU0p2Y21s\nbmFXNWhiQzF3ZFhKamFHRnpaUzFrWVhSbElpQTlJQ0l5TURFMExUQTRMVEkxSURB\nNE9qUXhPakEzSUVWMFl5OUhUVlFpT3dwOSI7CgkiZW52aXJvbm1lbnQiID0gIlNh\nbmRib3giOwoJInBvZCIgPSAiMTAwIjsKCSJzaWduaW5nLXN0YXR1cyIgPSAiMCI7\nCn0=");

		wwwdm.RegisterReceiveObject(GameObject.Find("ShopManageController").gameObject);
		wwwdm.RegisterReceiveFunc("ReceiveCompletePurchaseRegist");
		wwwdm.PostParam("http://203.0.113.10/app", keyNameList);
	}
}
