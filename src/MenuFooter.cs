/*
 * Shows a scrolling footer message and turns taps on the footer strip into menu change requests.
 * Awake fetches the XML loader and the menu controller, and looks up the character status object.
 * Start clears the menu lock, loads the footer messages from XML and builds the first label, which
 * depends on movePage and the tutorial state. When the label's tween finishes, the callback
 * destroys it and builds a new one, so the message repeats. It also adds and removes notice marks,
 * named by id, as children of the footer.
 */
using UnityEngine;
using PaymentUtil;

public class MenuFooter : MonoBehaviour {

	//外部リンク用変数
	public GameObject	adl;					//AssetDataLoader
	public GameObject	mmc;					//MenuManageController
	/// <summary>
	/// This inspector value is replaced in Awake by a scene lookup of "CharacterDataStatus".
	/// </summary>
	public GameObject	cdst;					//'キャラクタステータス'用オブジェクト

	//内部用変数
	private DataCharacterStatus		charaData;		//'キャラクタステータス'用オブジェクト
	private MenuManageController	mmcScript;
	private LoadXmlData				loadXmlObj;		//Xmlデータ管理用クラス
	private GameObject				footerMessageObj;
	private GameObject				footText;

	/// <summary>
	/// Stays at the int default of 0 until ReloadFooterMessage sets it.
	/// </summary>
	private int						movePage;		//移動先ページ

	
	//=========================================

	/// <summary>
	/// attachObject
	/// 起動時に一回
	/// 変数初期化
	/// </summary>
	void Awake () {
		//マスタデータ読込
		loadXmlObj		= adl.GetComponent<LoadXmlData>();

		//メニュー管理Cをアタッチ
		mmcScript = mmc.GetComponent<MenuManageController>();

		//キャラクタステータスをアタッチ
		cdst = GameObject.Find( "CharacterDataStatus" ).gameObject;
	}
	
	/// <summary>
	/// 起動時に一回
	/// データ読込、表示準備
	/// </summary>
	void Start () {
		//メニューの移動ロック解除
		mmcScript.invalidFlg = false;
		
		//キャラクタステータスデータ初期化
		charaData = cdst.GetComponent<DataCharacterStatus>();
		
		//フッターメッセージ取得
		loadXmlObj.GetFooterMessageFromXml();
		// Needs charaData, set just above, and the messages loaded by the previous call.
		CreateFooterMessage();
	}
	
	/// <summary>
	/// UpdateFrame
	/// 毎フレーム呼出
	/// タッチ管理用
	/// </summary>
	void Update () {
		CheckFooterTouch ();
	}

	//=========================================
	//メニュー管理CにRequestされた時呼ばれるメソッド
	
	public void RestartUnlockMoveFlg() {

	}

	/// <summary>
	/// 移動保存
	/// </summary>
	public void ReloadFooterMessage(int p) {
		// Stored before the rebuild so that the new label reads the message for the new page.
		movePage = p;
		CreateFooterMessage();
	}

	/// <summary>
	/// 通知マーク表示
	/// </summary>
	public void DispUserNotice( int noticeId ) {
		float noticePosX = 0.0f;

		// Ids 1 and 2 share x 190 and id 3 uses x 80. Any other id keeps x 0 and still gets a
		// mark.
		switch(noticeId) {
		case 1:
			noticePosX = 190.0f;
			break;

		case 2:
			noticePosX = 190.0f;
			break;

		case 3:
			noticePosX = 80.0f;
			break;

		default:
			break;
		}

		GameObject noticeMark = (GameObject)Instantiate(Resources.Load("Prefabs/FooterNotice"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
		// Scale and position are set after parenting, so they are relative to the footer. y is
		// fixed at 80.
		noticeMark.transform.parent  = this.gameObject.transform;
		noticeMark.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		noticeMark.transform.localPosition = new Vector3(noticePosX, 80, 0);
		// DestroyNoticeMark finds the mark by this "NoticeMark_<id>" name.
		noticeMark.name = "NoticeMark_" + noticeId.ToString();
	}

	/// <summary>
	/// 通知マーク削除
	/// </summary>
	public void DestroyNoticeMark( int noticeId ) {

		// Id 4 clears marks 1 and 2, and id 3 clears mark 3. Passing 1 or 2 here removes nothing.
		switch(noticeId) {
		case 4:
			if(null != this.gameObject.transform.FindChild("NoticeMark_" + 1.ToString())) {
				Destroy(this.gameObject.transform.FindChild("NoticeMark_" + 1.ToString()).gameObject);
			}
			if(null != this.gameObject.transform.FindChild("NoticeMark_" + 2.ToString())) {
				Destroy(this.gameObject.transform.FindChild("NoticeMark_" + 2.ToString()).gameObject);
			}
			break;

		case 3:
			if(null != this.gameObject.transform.FindChild("NoticeMark_" + 3.ToString())) {
				Destroy(this.gameObject.transform.FindChild("NoticeMark_" + 3.ToString()).gameObject);
			}
			break;

		default:
			//残りのIDは関係ないので現状何もしない
			break;
		}
	}
	
	//=========================================
	
	/// <summary>
	/// フッターメッセージ作成
	/// </summary>
	private void CreateFooterMessage() {
		footerMessageObj = this.transform.FindChild("Scroll View/FooterMessage").gameObject;
		// Any label still present is removed first, so the footer holds one running message.
		if(null != footerMessageObj.transform.FindChild("FooterInfoText")) {
			Destroy(footerMessageObj.transform.FindChild("FooterInfoText").gameObject);
		}
		
		footText						= (GameObject)Instantiate(Resources.Load("Prefabs/FooterInfoText", typeof(GameObject)), new Vector3(1,1,1), Quaternion.identity);
		footText.name					= "FooterInfoText";
		footText.transform.parent		= footerMessageObj.transform;
		footText.transform.localScale	= new Vector3(1.0f, 1.0f, 1.0f);
		footText.transform.position		= new Vector3(0,0,0);
		
		//XMLからフッターメッセージ情報を受け取る
		DataFooterMessage footData = loadXmlObj.GetFooterMesInfoByNo(movePage, charaData.GetTutorial());
		footText.GetComponent<UILabel>().text = footData.GetComment();
		
		TweenPosition tp = footText.GetComponent("TweenPosition") as TweenPosition;
		// Set replaces the tween's onFinished delegates, so only this callback runs and none pile
		// up across rebuilds.
		EventDelegate.Set(tp.onFinished, new EventDelegate.Callback(CallbackFooterTextFinish));
	}
	
	/// <summary>
	/// フッタータッチ判定
	/// </summary>
	void CheckFooterTouch() {
		if(Input.GetMouseButtonDown(0)) {
			//メニュー起動等によるフラグチェック
			//メッセージ移動中はタッチ判定しない
			if(mmcScript.invalidFlg == true) {
				// While invalidFlg is set, presses are ignored. Start clears it.
				return;
			}
			
			RaycastHit hit;
			hit = new RaycastHit();
			
			GameObject obj = GameObject.Find("Camera");
			Camera camera = obj.camera;
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);

			// Only taps that hit a collider are handled.
			if(Physics.Raycast(ray, out hit)) {
				// World hit coordinates are scaled by 100. For example, x = -0.5 becomes -50.
				float tapWidPos			= hit.point.x * 100 ;
				float tapHeidPos		= hit.point.y * 100 ;
				
				// Only y strictly between -100 and -80 passes. -90 is handled, while -80 and -100
				// are rejected.
				if(-80 <= tapHeidPos || -100 >= tapHeidPos) {
					return;
				}

				// The sound plays for any tap in the band, even in the gaps between buttons.
				SoundManager.Instance.PlaySE(5);
				
				// Bands are [-55,-40]→0, (-35,-20]→1, (-15,0]→2, (0,17]→3, (20,35]→4 and
				// (40,55]→5. Example: -50 gives 0, and -37 falls in a gap and requests nothing.
				if(-55 <= tapWidPos && -40 >= tapWidPos) {			//ライバル
					mmcScript.ReceiveChangeMenuRequest(0);	//ライバルへ移動
				}
				else if(-35 < tapWidPos && -20 >= tapWidPos) {		//ガチャ
					mmcScript.ReceiveChangeMenuRequest(1);	//ガチャへ移動
				}
				else if(-15 < tapWidPos && 0 >= tapWidPos) {		//バトル
					mmcScript.ReceiveChangeMenuRequest(2);	//バトルへ移動
				}
				else if(0 < tapWidPos && 17 >= tapWidPos) {			//友達
					mmcScript.ReceiveChangeMenuRequest(3);	//友達へ移動
				}
				else if(20 < tapWidPos && 35 >= tapWidPos) {		//アイテム
					mmcScript.ReceiveChangeMenuRequest(4);	//アイテムへ移動
				}
				else if(40 < tapWidPos && 55 >= tapWidPos) {		//マイページ
					mmcScript.ReceiveChangeMenuRequest(5);	//マイページへ移動
				}
			}
		}
	}
	
	/// <summary>
	/// フッターメッセージ終了処理
	/// </summary>
	public void CallbackFooterTextFinish() {
		// Runs when the tween ends. The rebuild starts the next pass of the message loop.
		Destroy (footText);
		CreateFooterMessage ();
	}
	
}
