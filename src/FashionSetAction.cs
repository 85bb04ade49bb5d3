/*
 * Handles a tap on one fashion icon. If the icon carries the equipped marker, nothing happens;
 * otherwise the scroll view is hidden and a gray blocking layer plus an equip popup are placed
 * over DispFashionIcon, with the popup's buttons wired to this class. Choosing to equip stores the
 * fashion's type and ID in DataCharacterSetting, closes the popup and asks
 * FashionSetManageController to rebuild its screen. OnClick must run before the popup methods
 * because it sets rootObj, and CreatePopupFashionSet must run before SetFashionSet because it sets
 * df.
 */
using UnityEngine;

public class FashionSetAction : MonoBehaviour {
	private GameObject cimc;
	private GameObject rootObj;
	private GameObject fsmc;
	private DataCharacterSetting dcs;
	private DataCharacterAllInventry dcai;
	private LoadXmlData loadXmlObj;
	private DataFashion df;
	private DataCharacterFashion dcf;

	// Use this for initialization
	void Start () {
		fsmc = GameObject.Find ("FashionSetManageController");
		cimc = GameObject.Find ("CharacterInventryManageController");
		dcai = cimc.GetComponent<DataCharacterAllInventry> ();
		dcs = GameObject.Find("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting>();
		loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData> ();
	}
	
	// アイコンをタップ
	void OnClick () {
		bool setFlg = false;
		// いまつけている他ファッションか確認
		if(null != this.gameObject.transform.FindChild("Background/Sprite-equipIcon")){
			setFlg = true;
		}
		if(setFlg){
			return;
		}
		rootObj = GameObject.Find ("DispFashionIcon").gameObject;

		// スクロールビューを非活性状態へ移行
		GameObject scrollView = rootObj.transform.FindChild ("Scroll View").gameObject;
		scrollView.SetActive (false);

		// グレーレイヤーオブジェクト作成
		GameObject pgLayObje = (GameObject)Instantiate(Resources.Load("Prefabs/PopupGrayLayer"), new Vector3(1,1,1), Quaternion.identity);
		// The name lets ClosePopupFashionSet find this layer again; its PopupLayerAction component
		// is removed below so only the gray look remains.
		pgLayObje.name = "Sprite-blockLayer";
		pgLayObje.transform.parent = rootObj.transform;
		pgLayObje.transform.localScale = new Vector3(1,1,1);
		pgLayObje.transform.localPosition = new Vector3(0,0,0);
		// いらないポップアップスクリプトを削除
		Destroy(pgLayObje.GetComponent<PopupLayerAction>());

		// アイコンのfashionIdを取得
		int f_idx = int.Parse(this.gameObject.transform.FindChild ("FashionId").gameObject.GetComponent<UILabel> ().text);
		Debug.Log ("f_idx:" + f_idx);
		//設定済みかどうか
		CreatePopupFashionSet(f_idx, setFlg);
	}
	
	// ファッションセット用のポップアップを作成
	public void CreatePopupFashionSet(int tarIdx, bool setFlg){
		// The tapped ID is mapped to an index into charaFashionList, and the data shown is then
		// looked up from that entry's own fashion ID.
		int tar_f_idx = dcai.SearchCharaFashionByFashionId (tarIdx);
		dcf = dcai.charaFashionList [tar_f_idx];

		GameObject win = (GameObject)Instantiate(Resources.Load("Prefabs/PopupFashionSet"), new Vector3(1,1,1), Quaternion.identity);
		win.name = "Sprite-PopupFashion";
		
		win.transform.parent = rootObj.transform;
		win.transform.localScale = new Vector3(1,1,1);
		win.transform.localPosition = new Vector3(0,0,0);

		df = loadXmlObj.GetFashionsInfo((uint)dcf.GetFashionId ());

		// ポップアップ内にアイコン画像を設定
		win.transform.FindChild ("Sprite-FashionIcon").gameObject.GetComponent<UISprite> ().spriteName = df.GetIconName ();
		// ポップアップ内に名称を設定
		win.transform.FindChild ("Label-FashionName").gameObject.GetComponent<UILabel> ().text = df.GetName ();
		// ポップアップ内に説明文を設定
		win.transform.FindChild ("Label-FashionExplanation").gameObject.GetComponent<UILabel> ().text = df.GetExplanation ();

		// ポップアップ内にアクションボタンのラベルを設定
		win.transform.FindChild ("Button-ActionButton").gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "みにつける";
		UIButton wb = win.transform.FindChild ("Button-ActionButton").gameObject.GetComponent("UIButton") as UIButton;
		EventDelegate.Set (wb.onClick, SetFashionSet);

		// 閉じるボタン
		UIButton cb = win.transform.FindChild ("Button-Quit").gameObject.GetComponent("UIButton") as UIButton;
		EventDelegate.Set (cb.onClick, ClosePopupFashionSet);
	}

	// ファッションの設定
	public void SetFashionSet(){
		// 設定
		dcs.SetFashion ((int)df.GetFtype(), (int)df.GetFashionId());

		// ポップアップを閉じる
		ClosePopupFashionSet ();

		// 全データ再読み込み
		fsmc.SendMessage ("ReceiveInitDispFashionList");
	}

	// ポップアップを閉じる処理
	public void ClosePopupFashionSet(){
		// Popup and layer are found by the names given when they were created; Find returns one
		// active object with that name.
		Destroy (GameObject.Find ("Sprite-PopupFashion"));

		Destroy (GameObject.Find ("Sprite-blockLayer"));

		GameObject scrollView = rootObj.transform.FindChild ("Scroll View").gameObject;
		scrollView.SetActive (true);
	}
}
