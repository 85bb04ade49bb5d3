/*
 * Runs the fashion screen: it reads the character's equipped head, face, accessory, top and bottom
 * IDs from DataCharacterSetting, looks each up through LoadXmlData, and draws them as avatar
 * sprites and as name labels. Five tabs, tracked by activeTab (1 to 5), filter the owned fashions
 * from DataCharacterAllInventry into icons in a scroll-view grid, with the worn one marked. Awake
 * resolves the data components; Start then builds lights, avatar, labels, tabs and the list in
 * that order. Other objects drive updates through SendMessage to the Receive methods, which
 * destroy and rebuild the affected parts.
 */
using UnityEngine;
using System.Collections.Generic;

public class FashionSetManageController : MonoBehaviour {
	public GameObject cimc;
	public GameObject mmc;
	DataCharacterStatus charaStatus;
	DataCharacterAllInventry dcai;
	DataCharacterSetting charaSetData;
	LoadXmlData loadXmlObj;
	
	GameObject fashionListObj;	// ファッション一覧オブジェ本体（セクションごとに）
	GameObject fashionBgObj;	// 背景オブジェ
	GameObject dispEquipFashion;// 着用ファッションオブジェ

	GameObject rootObj;
	GameObject charaAvatarObj;	// キャラアバターオブジェ
	GameObject fashionTab;

	// 着用ファッションデータ
	DataFashion headInfo;
	DataFashion faceInfo;
	DataFashion accessaryInfo;
	DataFashion topInfo;
	DataFashion bottomInfo;

	// キャラクターアバターパーツ
	GameObject avaHeadObj;
	GameObject avaFaceObj;
	GameObject avaAccObj;
	GameObject avaTopObj;
	GameObject avaBottomObj;
	GameObject avaWeaponObj;

	// アクティブファッションのタブを管理
	int activeTab;

	/// <summary>
	/// Awake runs before any Start, so the data components found here are ready for Start and for
	/// other objects' first messages.
	/// </summary>
	void Awake(){
		loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData> ();
		charaSetData = GameObject.Find("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting>();
		charaStatus = GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
		dcai = GameObject.Find("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry>();
		// オブジェクト設定
		rootObj = GameObject.Find ("Fashion").gameObject;
	}

	// Use this for initialization
	void Start () {
		/**
		 * オブジェクト設定
		 */
		SettingAvatarGameObj ();
		fashionBgObj = GameObject.Find ("FashionBackGround").gameObject;
		dispEquipFashion = GameObject.Find ("DispEquipFashion").gameObject;

		/**
		 * 初期表示データ取得
		 */
		GetCharaAvatarData ();
		// スポットライトを追加
		CreateSpotLight ();
		// キャラクターアバターを表示
		DispCharaAvatar ();
		// 着用中ファッションを表示
		CreateEquipLabel ();

		// Tab 1 is the face tab (Button-TabFace below), so the screen opens on face items.
		activeTab = 1;
		DispFashionTab ();
		DispFashionList ();
		ParticleSetting.InitParticleSetting ();
	}

	/// <summary>
	/// Finds the six avatar sprite objects under Fashion/CharacterAvatar; all later avatar updates
	/// write into these objects.
	/// </summary>
	void SettingAvatarGameObj(){
		rootObj = GameObject.Find ("Fashion").gameObject;
		charaAvatarObj = rootObj.transform.FindChild ("CharacterAvatar").gameObject;
		avaHeadObj = charaAvatarObj.transform.FindChild ("Sprite-Hair").gameObject;
		avaFaceObj = charaAvatarObj.transform.FindChild ("Sprite-Face").gameObject;
		avaTopObj = charaAvatarObj.transform.FindChild ("Sprite-Top").gameObject;
		avaBottomObj = charaAvatarObj.transform.FindChild ("Sprite-Bottom").gameObject;
		avaAccObj = charaAvatarObj.transform.FindChild ("Sprite-Accessary").gameObject;
		avaWeaponObj = charaAvatarObj.transform.FindChild ("Sprite-Weapon").gameObject;
	}

	// タブボタンオブジェを表示
	void DispFashionTab(){
		// The tab prefab is created only when no FashionTab exists; later calls reuse the
		// fashionTab field set here.
		if (null == GameObject.Find ("FashionTab")) {
			fashionTab = (GameObject)Instantiate (Resources.Load ("Prefabs/FashionTab"), new Vector3 (1, 1, 1), Quaternion.identity);
	
			fashionTab.transform.parent = GameObject.Find("DispFashionIcon").gameObject.transform;
			fashionTab.transform.localScale = new Vector3 (1, 1, 1);
			fashionTab.transform.localPosition = new Vector3 (0, 25, 0);
			fashionTab.name = "FashionTab";
		}

		// 一旦タブをすべて白色に
		foreach(Transform child in fashionTab.transform){
			child.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.white;
		}
		// After every tab was reset to white, only the active one is darkened to half gray; an
		// activeTab outside 1 to 5 leaves all tabs white.
		switch(activeTab){
		case 1:
			fashionTab.transform.FindChild("Button-TabFace").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color (0.5f,0.5f,0.5f,1.0f);
			break;
		case 2:
			fashionTab.transform.FindChild("Button-TabHair").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color =new Color (0.5f,0.5f,0.5f,1.0f);
			break;
		case 3:
			fashionTab.transform.FindChild("Button-TabTop").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color =new Color (0.5f,0.5f,0.5f,1.0f);
			break;
		case 4:
			fashionTab.transform.FindChild("Button-TabBottom").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color =new Color (0.5f,0.5f,0.5f,1.0f);
			break;
		case 5:
			fashionTab.transform.FindChild("Button-TabAcc").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color =new Color (0.5f,0.5f,0.5f,1.0f);
			break;
		default:
			break;
		}
	}

	// 武器アイコン変更
	void ChgWeaponCharaAvatar(){
		// Only the weapon sprite name changes here; the atlas set earlier by DispCharaAvatar is
		// kept, so the new name is looked up in that atlas.
		DataCharacterWeapon dcw = dcai.SearchCharaWeaponByUniqueId ((int)charaSetData.GetSetWeapon());
		avaWeaponObj.GetComponent<UISprite>().spriteName = dcw.GetWeaponAvaterName();
	}

	// キャラクターアバターを表示
	void DispCharaAvatar(){
		// 髪パーツ
		avaHeadObj = charaAvatarObj.transform.FindChild ("Sprite-Hair").gameObject;
		// Each part's atlas is a prefab loaded from Resources under Atlas/ plus the atlas name in
		// the fashion data; the UIAtlas on that prefab is assigned to the sprite.
		GameObject hairAtlas = Resources.Load ("Atlas/"+ headInfo.GetAvatarAtlas(), typeof(GameObject)) as GameObject;
		avaHeadObj.GetComponent<UISprite> ().atlas = hairAtlas.GetComponent<UIAtlas> ();
		
		// 素からくる髪の場合
		if (headInfo.GetFashionId () == 0) {
			// ID 0 means no fashion is set for the part, so a default sprite is picked by sex: 1
			// gives fashion_1001, 2 gives fashion_1002, and any other value leaves the previous
			// sprite name.
			if (charaStatus.GetSex () == 1) {
				avaHeadObj.GetComponent<UISprite> ().spriteName = "fashion_1001";
			} else if (charaStatus.GetSex () == 2) {
				avaHeadObj.GetComponent<UISprite> ().spriteName = "fashion_1002";
			}
		} else {
			avaHeadObj.GetComponent<UISprite>().spriteName = headInfo.GetAvatarName();
		}
		
		// 顔パーツ
		avaFaceObj = charaAvatarObj.transform.FindChild ("Sprite-Face").gameObject;
		GameObject faceAtlas = Resources.Load ("Atlas/" + faceInfo.GetAvatarAtlas(), typeof(GameObject)) as GameObject;
		avaFaceObj.GetComponent<UISprite> ().atlas = faceAtlas.GetComponent<UIAtlas> ();
		// 素からくる顔の場合
		if (faceInfo.GetFashionId () == 0) {
			if (charaStatus.GetSex () == 1) {
				avaFaceObj.GetComponent<UISprite> ().spriteName = "fashion_0001";
			} else if (charaStatus.GetSex () == 2) {
				avaFaceObj.GetComponent<UISprite> ().spriteName = "fashion_0002";
			}
		} else {
			avaFaceObj.GetComponent<UISprite>().spriteName = faceInfo.GetAvatarName();
		}
		
		// 服パーツ
		avaTopObj = charaAvatarObj.transform.FindChild ("Sprite-Top").gameObject;
		GameObject topAtlas = Resources.Load ("Atlas/" + topInfo.GetAvatarAtlas(), typeof(GameObject)) as GameObject;
		avaTopObj.GetComponent<UISprite> ().atlas = topAtlas.GetComponent<UIAtlas> ();
		// 素からくる服の場合
		if (topInfo.GetFashionId () == 0) {
			if (charaStatus.GetSex () == 1) {
				avaTopObj.GetComponent<UISprite> ().spriteName = "fashion_2001";
			} else if (charaStatus.GetSex () == 2) {
				avaTopObj.GetComponent<UISprite> ().spriteName = "fashion_2002";
			}
		} else {
			avaTopObj.GetComponent<UISprite>().spriteName = topInfo.GetAvatarName();
		}
		
		// 下のパーツ
		avaBottomObj = charaAvatarObj.transform.FindChild ("Sprite-Bottom").gameObject;
		GameObject bottomAtlas = Resources.Load ("Atlas/" + bottomInfo.GetAvatarAtlas(), typeof(GameObject)) as GameObject;
		avaBottomObj.GetComponent<UISprite>().atlas = bottomAtlas.GetComponent<UIAtlas>();
		// 素からくる下の場合
		if(bottomInfo.GetFashionId () == 0){
			if (charaStatus.GetSex () == 1) {
				avaBottomObj.GetComponent<UISprite> ().spriteName = "fashion_3001";
			} else if (charaStatus.GetSex () == 2) {
				avaBottomObj.GetComponent<UISprite> ().spriteName = "fashion_3002";
			}
		}else{
			avaBottomObj.GetComponent<UISprite>().spriteName = bottomInfo.GetAvatarName();
		}
		
		// アクセサリパーツ
		avaAccObj = charaAvatarObj.transform.FindChild ("Sprite-Accessary").gameObject;
		GameObject accesAtlas = Resources.Load ("Atlas/" + accessaryInfo.GetAvatarAtlas(), typeof(GameObject)) as GameObject;
		avaAccObj.GetComponent<UISprite> ().atlas = accesAtlas.GetComponent<UIAtlas> ();
		// 素の場合は表示しない
		if(accessaryInfo.GetFashionId () == 0 || accessaryInfo.GetFashionId () == 4001){ 
			// The accessory sprite is hidden for ID 0 and also for ID 4001, and shown again for
			// any other ID.
			avaAccObj.SetActive(false);
		}else{
			avaAccObj.SetActive(true);
			avaAccObj.GetComponent<UISprite>().spriteName = accessaryInfo.GetAvatarName();
		}
		
		// 武器パーツ
		DataCharacterWeapon dcw = dcai.SearchCharaWeaponByUniqueId ((int)charaSetData.GetSetWeapon());
		avaWeaponObj = charaAvatarObj.transform.FindChild ("Sprite-Weapon").gameObject;
		GameObject weapAtlas = Resources.Load ("Atlas/" + dcw.GetWeaponAtlasName(), typeof(GameObject)) as GameObject;
		avaWeaponObj.GetComponent<UISprite> ().atlas = weapAtlas.GetComponent<UIAtlas> ();
		avaWeaponObj.GetComponent<UISprite>().spriteName = dcw.GetWeaponAvaterName();
	}

	// ファッションに関わるキャラクターアバターの取得
	void GetCharaAvatarData(){
		// 各パーツ数値を取得する前にchara.xmlから必要な情報を探す
		headInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarHead());
		faceInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarFace());
		accessaryInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarAccessory());
		topInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarTop());
		bottomInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarBottom());
	}

	// 着用パーツラベルを初期化
	void InitEquipLabel(){
		// Destroy is deferred to the end of the frame, so the old labels still exist briefly when
		// CreateEquipLabel adds the new ones.
		foreach (Transform child in dispEquipFashion.transform) {
			Destroy(child.gameObject);
		}
	}

	// 着用中ファッションラベル
	void CreateEquipLabel(){
		// 「着用ファッション」オブジェクトを追加
		GameObject fashionLabHair = (GameObject)Instantiate(Resources.Load("Prefabs/FashionEquipLeft"), new Vector3(1,1,1), Quaternion.identity);
		// Five labels are built: head, face and accessory from the left prefab at x -320, top and
		// bottom from the right prefab at x 320, each named after its avatar sprite.
		fashionLabHair.transform.parent = dispEquipFashion.transform;
		fashionLabHair.transform.localScale = new Vector3(1,1,1);
		fashionLabHair.transform.localPosition = new Vector3(-320,320,0);
		fashionLabHair.name = "Sprite-Head";

		// As in DispCharaAvatar, ID 0 shows a sex-specific default name, and a sex other than 1 or
		// 2 leaves the prefab's own text.
		if (headInfo.GetFashionId () == 0) {
			if (charaStatus.GetSex () == 1) {
				fashionLabHair.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "普通の髪（男）";
			} else if (charaStatus.GetSex () == 2) {
				fashionLabHair.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "普通の髪（女）";
			}
		} else {
			fashionLabHair.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = headInfo.GetName ();
		}

		// 「着用ファッション」オブジェクトを追加
		GameObject fashionLabFace = (GameObject)Instantiate(Resources.Load("Prefabs/FashionEquipLeft"), new Vector3(1,1,1), Quaternion.identity);
		fashionLabFace.transform.parent = dispEquipFashion.transform;
		fashionLabFace.transform.localScale = new Vector3(0.9f,1,1);
		fashionLabFace.transform.localPosition = new Vector3(-320,270,0);
		fashionLabFace.name = "Sprite-Face";

		if (faceInfo.GetFashionId () == 0) {
			if (charaStatus.GetSex () == 1) {
				fashionLabFace.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "顔セット（男）";
			} else if (charaStatus.GetSex () == 2) {
				fashionLabFace.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "顔セット（女）";
			}
		} else {
			fashionLabFace.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = faceInfo.GetName ();
		}

		// 「着用ファッション」オブジェクトを追加
		GameObject fashionLabAccessory = (GameObject)Instantiate(Resources.Load("Prefabs/FashionEquipLeft"), new Vector3(1,1,1), Quaternion.identity);
		fashionLabAccessory.transform.parent = dispEquipFashion.transform;
		fashionLabAccessory.transform.localScale = new Vector3(1,1,1);
		fashionLabAccessory.transform.localPosition = new Vector3(-320,120,0);
		fashionLabAccessory.name = "Sprite-Accessary";
		// Only ID 0 shows a dash here, so ID 4001, which is hidden on the avatar, still shows its
		// name.
		if (accessaryInfo.GetFashionId () == 0) {
			fashionLabAccessory.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "-";
		} else {
			fashionLabAccessory.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = accessaryInfo.GetName ();
		}

		// 「着用ファッション」オブジェクトを追加
		GameObject fashionLabTop = (GameObject)Instantiate(Resources.Load("Prefabs/FashionEquipRight"), new Vector3(1,1,1), Quaternion.identity);
		fashionLabTop.transform.parent = dispEquipFashion.transform;
		fashionLabTop.transform.localScale = new Vector3(1,1,1);
		fashionLabTop.transform.localPosition = new Vector3(320,240,0);
		fashionLabTop.name = "Sprite-Top";

		if (topInfo.GetFashionId () == 0) {
			if (charaStatus.GetSex () == 1) {
				fashionLabTop.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "デフォルトTシャツ";
			} else if (charaStatus.GetSex () == 2) {
				fashionLabTop.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "デフォルト白シャツ";
			}
		} else {
			fashionLabTop.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = topInfo.GetName ();
		}

		// 「着用ファッション」オブジェクトを追加
		GameObject fashionLabBottom = (GameObject)Instantiate(Resources.Load("Prefabs/FashionEquipRight"), new Vector3(1,1,1), Quaternion.identity);
		fashionLabBottom.transform.parent = dispEquipFashion.transform;
		fashionLabBottom.transform.localScale = new Vector3(0.9f,1,1);
		fashionLabBottom.transform.localPosition = new Vector3(320,180,0);
		fashionLabBottom.name = "Sprite-Bottom";
		if (bottomInfo.GetFashionId () == 0) {
			if (charaStatus.GetSex () == 1) {
				fashionLabBottom.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "デフォルトジーンズ";
			} else if (charaStatus.GetSex () == 2) {
				fashionLabBottom.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "デフォルトタイト";
			}
		} else {
			fashionLabBottom.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = bottomInfo.GetName ();
		}
	}

	// スポットライトを追加
	void CreateSpotLight(){
		// Three spotlights named Sprite-spotLight_000 to 002: index 0 at the center with the
		// prefab's tween timing, 1 to the right tilted 315 degrees starting after 0.4 s, 2 to the
		// left tilted 45 degrees starting after 0.8 s, so they come in one after another.
		for (int i = 0; i < 3; i++) {
			GameObject spotLightObj = (GameObject)Instantiate (Resources.Load ("Prefabs/FashionSpot"), new Vector3 (1, 1, 1), Quaternion.identity);
			
			spotLightObj.transform.parent = fashionBgObj.transform;
			spotLightObj.transform.localScale = new Vector3 (1, 1, 1);
			spotLightObj.name = "Sprite-spotLight_" + string.Format ("{0:D3}", i);
			// 明るいライトの方と暗いライトの方を組み合わせる
			if (i == 1) {
				spotLightObj.transform.localPosition = new Vector3 (120, 185, 0);
				spotLightObj.transform.localRotation = Quaternion.Euler(0, 0, 315);
				spotLightObj.GetComponent<TweenAlpha>().delay = 0.4f;
				spotLightObj.GetComponent<TweenRotation>().delay = 0.4f;
				spotLightObj.GetComponent<TweenRotation>().duration = 1.3f;
			} else if (i == 2) {
				spotLightObj.transform.localPosition = new Vector3 (-120, 185, 0);
				spotLightObj.transform.localRotation = Quaternion.Euler(0, 0, 45);
				spotLightObj.GetComponent<TweenAlpha>().delay = 0.8f;
				spotLightObj.GetComponent<TweenRotation>().delay = 0.8f;
				spotLightObj.GetComponent<TweenRotation>().duration = 1.8f;
			} else {
				spotLightObj.transform.localPosition = new Vector3 (0, 180, 0);
			}
		}
	}

	// ファッション一覧を破棄
	void InitFashionList(){
		// Clears every icon under the scroll view's grid before DispFashionList rebuilds it; the
		// objects are removed at the end of the frame.
		GameObject gridObj = rootObj.transform.FindChild ("DispFashionIcon/Scroll View/Grid-DispFashionIcon").gameObject;
		// 一覧をすべて削除
		foreach(Transform child in gridObj.transform){
			Destroy(child.gameObject);
		}
	}

	// ファッションオブジェクトを順番に追加する
	void DispFashionList(){
		// The scroll view is taken as the grid's parent, and its drag amount is reset so the list
		// shows from the top.
		GameObject scrollObj = (GameObject)GameObject.Find ("Grid-DispFashionIcon").gameObject.transform.parent.gameObject;
		// スクロールビューの位置を一番上まで戻す
		scrollObj.GetComponent<UIScrollView> ().SetDragAmount (0, 0, false);
	
		// ソート（ファッションIDの小さい順）
		List<DataCharacterFashion> sortSrcRef = new List<DataCharacterFashion>(dcai.charaFashionList);
		// Sorting a copy leaves the order of dcai.charaFashionList unchanged, which
		// FashionSetAction reads by index.
		sortSrcRef.Sort (
			delegate(DataCharacterFashion bfr, DataCharacterFashion aft){
				// Subtracting IDs sorts ascending: for 1001 against 2001 the result is -1000, so
				// 1001 comes first.
				return (bfr.GetFashionId()- aft.GetFashionId());
			}
			);

		int cnt = 0;
		foreach (DataCharacterFashion dcf in sortSrcRef) {
			// ファッションデータを取得
			DataFashion df = loadXmlObj.GetFashionsInfo ((uint)dcf.GetFashionId ());

			// 選択タブの情報以外はスキップ
			if (activeTab != df.GetFtype ()) {
				// Items of other types are skipped but still counted, so names keep the position
				// in the full sorted list: if the first two items belong to other tabs, the first
				// icon shown is Button-FashionIcon002.
				cnt++;
				continue;
			}
			// オブジェクト作成
			GameObject fashionObj = (GameObject)Instantiate(Resources.Load("Prefabs/FashionIcon"), new Vector3(1,1,1), Quaternion.identity);
			fashionObj.transform.parent = GameObject.Find("Grid-DispFashionIcon").transform;
			fashionObj.transform.localScale = new Vector3(1,1,1);
			fashionObj.transform.localPosition = new Vector3(0,0,0);
			fashionObj.name = "Button-FashionIcon" + string.Format("{0:D3}", cnt);
			// スプライト名をセット
			GameObject bg = fashionObj.transform.FindChild ("Background").gameObject;
			// The icon sprite name is the fashion ID padded to four digits, e.g. ID 12 gives
			// fashion_icon_0012.
			bg.GetComponent<UISprite> ().spriteName = "fashion_icon_" + string.Format ("{0:D4}", df.GetFashionId ());
			// fashionIdをセット
			fashionObj.transform.FindChild ("FashionId").gameObject.GetComponent<UILabel> ().text = df.GetFashionId().ToString();

			// いまつけている他ファッションか確認
			int setAvaId = charaSetData.GetAvatarIdByFashionType (activeTab);
			if (setAvaId == df.GetFashionId ()) {
				bg.GetComponent<UISprite> ().color = Color.gray;
				GameObject equipIconObj = (GameObject)Instantiate(Resources.Load("Prefabs/CommonEquipIcon"), new Vector3(1,1,1), Quaternion.identity);
				equipIconObj.transform.parent = bg.transform;
				equipIconObj.transform.localScale = new Vector3(1,1,1);
				equipIconObj.transform.localPosition = new Vector3(40,40,0);
				equipIconObj.name = "Sprite-equipIcon";
				// 通常のカウントバッジpackageより階層下にしないといけないので
				// depthを小さめ
				equipIconObj.GetComponent<UISprite>().depth = 2;
			}
			cnt++;
		}
		// Asks UIGrid to lay out the new icons on its next update rather than immediately.
		GameObject.Find ("Grid-DispFashionIcon").transform.GetComponent<UIGrid>().repositionNow = true;
	}

	// ファッション変更時の演出の場所を返す
	Vector3 GetChangeEffectPosition(){
		Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
		// Each tab has its own height for the change effect; an unknown tab leaves the origin.
		switch(activeTab){
		case 1:
			pos = new Vector3(0, 280, 0);
			break;
		case 2:
			pos = new Vector3(0, 330, 0);
			break;
		case 3:
			pos = new Vector3(0, 230, 0);
			break;
		case 4:
			pos = new Vector3(0, 140, 0);
			break;
		case 5:
			pos = new Vector3(0, 300, 0);
			break;
		default:
			break;
		}
		return pos;
	}

	/* 以下Sendメッセージ用関数を定義 */

	// ステータス画面に切り替える
	public void BackStatusPage(){
		// メインメニューコントローラーにメッセージを送る
		mmc.SendMessage ("ReceiveChangeMenuRequest", 0);
	}

	// データの再取得＆再描画
	public void ReceiveReloadCharaData(){
		// Refreshes only the weapon sprite and the icon list; the fashion parts and equip labels
		// are not reloaded here.
		SettingAvatarGameObj ();
		ChgWeaponCharaAvatar ();

		// ファッション一覧を初期化
		InitFashionList ();
		// ファッション一覧を順番に追加
		DispFashionList ();
	}

	// ファッションタブ切替処理
	public void ReceiveSelectTab(int fType){
		// Tapping the tab already active does nothing; otherwise the tab colors and then the list
		// are rebuilt for the new type.
		if (activeTab != fType) {
			activeTab = fType;
			DispFashionTab ();
		} else {
			return;
		}
		
		// ファッション一覧を初期化
		InitFashionList ();
		// ファッション一覧を順番に追加
		DispFashionList ();
	}

	// 着用変更で全ファッション再描画
	public void ReceiveInitDispFashionList(){

		// ファッションに関わるキャラクターアバターの取得
		GetCharaAvatarData ();
		
		// キャラクターアバターを表示
		DispCharaAvatar ();
		
		// 着用パーツラベルを初期化
		InitEquipLabel ();
		// 着用中ファッションラベル
		CreateEquipLabel ();

		// ファッション一覧を初期化
		InitFashionList ();
		// ファッション一覧を順番に追加
		DispFashionList ();

		//変更演出
		Vector3 pos = GetChangeEffectPosition();
		// After the full rebuild, which reloads the equip data before redrawing avatar and labels
		// because both read the info fields, the change effect plays at the active tab's height,
		// e.g. y 330 for tab 2, and a sound effect follows.
		ParticleSetting.StartParticle ("FashionChange/FashionChange", new Vector3(1.0f, 1.0f, 1.0f), new Vector3(pos.x, pos.y, 0), true);
		SoundManager.Instance.PlaySE (7);
	}
}
