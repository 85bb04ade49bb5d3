/*
 * Drives the popup for one seal icon in the seal list. A click hides the list's scroll view and
 * lays a gray blocking layer and a seal popup over the DispSealIcon root. The popup is filled from
 * the owned seal and from its XML seal and skill data. Its action button is wired to unset the
 * seal, to set it, or to show a cost-failure popup, depending on whether the icon carries an equip
 * mark and whether the cost check passes. Setting or unsetting writes the character setting,
 * recomputes the equip cost, closes the popup and asks SealSetManageController to rebuild the
 * list; OnClick sets rootObj, which every later method relies on.
 */
using UnityEngine;

public class SealSetAction : MonoBehaviour
{

	private GameObject cimc;
	private GameObject rootObj;
	/// <summary>
	/// Receives ReceiveInitDispSealList after a seal is set or unset, so the list and the skill
	/// panel are redrawn.
	/// </summary>
	private GameObject ssmc;
	private DataCharacterStatus dcst;
	private DataCharacterSetting dcs;
	private DataCharacterAllInventry dcai;
	private LoadXmlData loadXmlObj;
	/// <summary>
	/// XML data of the seal shown in the open popup; SetSealSet reads its effect and number, so it
	/// must belong to the popup currently on screen.
	/// </summary>
	private DataSeal ds;
	private DataCharacterSeal dcsl;

	//初期設定
	void Start ()
	{
		ssmc = GameObject.Find ("SealSetManageController");
		cimc = GameObject.Find ("CharacterInventryManageController");
		dcai = cimc.GetComponent<DataCharacterAllInventry> ();
		dcs = GameObject.Find ("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting> ();
		dcst = GameObject.Find ("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus> ();
		loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData> ();
	}

	//スキル説明Popupを開く
	void OnClick ()
	{
		// Looked up on each click rather than in Start. The gray layer, the seal popup and the
		// failure popup all hang under it, and both close methods find the scroll view through it.
		rootObj = GameObject.Find ("DispSealIcon").gameObject;

		// ScrollViewを一旦Hideにする
		GameObject gridScrollView = rootObj.transform.FindChild ("Scroll View").gameObject;
		gridScrollView.SetActive (false);
		
		// 親オブジェクトにグレイレイヤーのImageを作成
		GameObject grayLayer = (GameObject)Instantiate (Resources.Load ("Prefabs/PopupGrayLayer"), new Vector3 (1, 1, 1), Quaternion.identity);   
		grayLayer.name = "Sprite-blockLayer";
		grayLayer.transform.parent = rootObj.transform;
		grayLayer.transform.localScale = new Vector3 (1, 1, 1);
		grayLayer.transform.localPosition = new Vector3 (0, 0, 0);
		
		//　ポップアップイメージのレイヤーを削除（次に表示するPopupのために。）
		Destroy (grayLayer.GetComponent<PopupLayerAction> ());

		//ポップアップイメージを作成
		int tarIdx = int.Parse (gameObject.transform.FindChild ("SealId").gameObject.GetComponent<UILabel> ().text);
		bool setFlg = false;
		
		// The list builder adds a Sprite-equipIcon child only to the icon of the seal that is
		// currently set, so its presence means this seal is already equipped.
		if (null != gameObject.transform.FindChild ("Background/Sprite-equipIcon")) {
			setFlg = true;
		}
		CreatePopupItemSet (tarIdx, setFlg);
	}
	
	public void CreatePopupItemSet (int tarIdx, bool setFlg)
	{
		// The number read from the icon selects the owned seal entry, and that entry's seal id
		// then drives the XML lookup below.
		dcsl = dcai.charaSealList [dcai.SearchCharaSealBySealId (tarIdx)];
		
		GameObject popupObj = (GameObject)Instantiate (Resources.Load ("Prefabs/PopupSealSet"), new Vector3 (1, 1, 1), Quaternion.identity);   
		popupObj.name = "Sprite-PopupSeal";
		popupObj.transform.parent = rootObj.transform;
		popupObj.transform.localScale = new Vector3 (1, 1, 1);
		popupObj.transform.localPosition = new Vector3 (0, 0, 0);
		
		// データ取得
		ds = loadXmlObj.GetSealsInfo ((uint)dcsl.GetSealId ());
		
		// データ設定
		popupObj.transform.FindChild ("Sprite-SealIcon").gameObject.GetComponent<UISprite> ().spriteName = ds.GetIconName ();
		popupObj.transform.FindChild ("Label-SealName").gameObject.GetComponent<UILabel> ().text = ds.GetName ();
		popupObj.transform.FindChild ("Label-SealSpec").gameObject.GetComponent<UILabel> ().text = ds.GetExplanation ();
		popupObj.transform.FindChild ("Label-Ec").gameObject.GetComponent<UILabel> ().text = ds.GetEc ().ToString ();

		//シールのスキルから説明文を取得する
		DataSkill sesk = loadXmlObj.GetSkillsInfo (ds.GetEffect ());
		popupObj.transform.FindChild ("Label-SealExplanation").gameObject.GetComponent<UILabel> ().text = sesk.GetExplanation ();
		
		// With setFlg true the only action offered is unsetting. Otherwise the button either sets
		// the seal or opens the failure popup, chosen once here when the popup is built.
		if (setFlg) {
			
			// すでにセットを登録している場合ははずすボタンのみ
			popupObj.transform.FindChild ("Button-ActionButton").gameObject.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "はずす";
			UIButton btn = popupObj.transform.FindChild ("Button-ActionButton").gameObject.GetComponent ("UIButton") as UIButton;
			EventDelegate.Set (btn.onClick, UnsetSealSet);
			
		} else {
			
			// まだセットしていない場合はつけるボタン
			popupObj.transform.FindChild ("Button-ActionButton").gameObject.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "みにつける";
			
			// The cost of the seal currently set, or 0 when no seal data resolves for it, is
			// passed to JudgeEc together with the new seal's cost, and the result picks the button
			// handler.
			DataSeal tSeal = loadXmlObj.GetSealsInfo (dcs.GetSetSeal ());
			var sealEc = 0;
			
			if (tSeal != null) {
				sealEc = (int)tSeal.GetEc ();
			}
			
			UIButton btn = popupObj.transform.FindChild ("Button-ActionButton").gameObject.GetComponent ("UIButton") as UIButton;
			
			// セットできるかどうかを判定
			if (dcst.JudgeEc ((int)ds.GetEc (), sealEc)) {
				EventDelegate.Set (btn.onClick, SetSealSet);
			} else {
				EventDelegate.Set (btn.onClick, SetSealSetFailed);
			}
			
		}
		
		// The quit button closes both the popup and the gray layer and shows the list again.
		UIButton btn2 = popupObj.transform.FindChild ("Button-Quit").gameObject.GetComponent ("UIButton") as UIButton;
		EventDelegate.Set (btn2.onClick, ClosePopupSealSet);
		
	}

	//コスト不足ポップアップ
	public void SetSealSetFailed ()
	{
		// Guard against stacking: while a failure popup already exists under the seal popup,
		// further clicks on the action button do nothing.
		if (null != rootObj.transform.FindChild ("Sprite-PopupSeal").gameObject.transform.FindChild ("PopupSealFailed")) {
			return;				//すでに表示されているならReturn
		}

		// ポップアップイメージを生成
		GameObject popupObj2 = (GameObject)Instantiate (Resources.Load ("Prefabs/PopupSealFailed", typeof(GameObject)), new Vector3 (1, 1, 1), Quaternion.identity);
		// Parented under the seal popup, so destroying the seal popup removes the failure popup
		// with it.
		popupObj2.transform.parent = rootObj.transform.FindChild ("Sprite-PopupSeal").gameObject.transform;

		popupObj2.transform.localScale = new Vector3 (1, 1, 1);
		popupObj2.transform.localPosition = new Vector3 (0, 0, 0);
		popupObj2.name = "PopupSealFailed";

		UIButton okbtnId = popupObj2.transform.FindChild ("Button-Ok").gameObject.GetComponent ("UIButton") as UIButton;
		EventDelegate.Set(okbtnId.onClick, ClosePopupSealFailed);
	}

	//シールをセットする
	public void SetSealSet ()
	{
		// スキルセットデータに反映する
		dcs.SetSetSkill (ds.GetEffect ());
		// Skill and seal are written before CalculateEquipCapacity, which reads the set seal back
		// from dcs to get its cost.
		dcs.SetSetSeal (ds.GetSealNo ());
		
		CalculateEquipCapacity ();
		
		// selfmanageControllerに処理を渡す
		ClosePopupSealSet ();
		// Sent after the popup is closed. SendMessage calls the receiver at once, and the rebuild
		// reads the new set seal, so the equip mark moves to the right icon.
		ssmc.SendMessage ("ReceiveInitDispSealList");
	}

	//シールを外す
	public void UnsetSealSet ()
	{
		// スキルセットデータに反映する
		dcs.UnsetSetSkill ();
		dcs.UnsetSetSeal ();
		
		CalculateEquipCapacity ();
		
		// selfmanageControllerに処理を渡す
		ClosePopupSealSet ();
		ssmc.SendMessage ("ReceiveInitDispSealList");		
	}

	//シールポップアップを閉じる
	public void ClosePopupSealSet ()
	{
		// Both objects are found by name across the scene, so this depends on the names given in
		// OnClick and CreatePopupItemSet.
		Destroy (GameObject.Find ("Sprite-PopupSeal"));
		Destroy (GameObject.Find ("Sprite-blockLayer"));
		
		GameObject gridScrollView = rootObj.transform.FindChild ("Scroll View").gameObject;
		gridScrollView.SetActive (true);
	}

	public void ClosePopupSealFailed ()
	{
		// The OK button of the failure popup closes the whole seal popup and the gray layer, not
		// only itself, and then shows the list again.
		Destroy (GameObject.Find ("Sprite-PopupSeal"));
		Destroy (GameObject.Find ("Sprite-blockLayer"));
		
		GameObject gridScrollView = rootObj.transform.FindChild ("Scroll View").gameObject;
		gridScrollView.SetActive (true);		
	}

	//ECを再計算する
	public void CalculateEquipCapacity ()
	{
		//装備を作成（WやAのIDは必ず取れること）
		DataCharacterWeapon wpn = dcai.SearchCharaWeaponByUniqueId ((int)dcs.GetSetWeapon ());
		// Both lookups must succeed, because GetEc is called on the weapon and armor results
		// directly.
		DataCharacterArmor amr = dcai.SearchCharaArmorByUniqueId ((int)dcs.GetSetArmor ());

		DataSeal tSeal = loadXmlObj.GetSealsInfo (dcs.GetSetSeal ());
		var sealEc = 0;
		
		// When the set seal id resolves to no seal data, for example after UnsetSealSet, the seal
		// contributes cost 0.
		if (tSeal == null) {
			sealEc = 0;
		} else {
			sealEc = (int)tSeal.GetEc ();
		}
		
		//ステータスにコストを反映させる
		dcst.SetEc (wpn.GetEc (), amr.GetEc (), sealEc);
		Debug.Log ("w_ec:" + wpn.GetEc () + "weapon:" + wpn.GetWeaponId ());
		Debug.Log ("a_ec:" + amr.GetEc () + "armor:" + amr.GetArmorId ());

	}	

}
