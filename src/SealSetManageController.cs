/*
 * Builds the seal screen. On request it clears the icon grid, adds one icon per owned seal sorted
 * by seal id, grays and marks the icon of the set seal, shows the cost as current/max and shows
 * the set skill. Awake caches the data components, the Seal root and its skill panel.
 * ReceiveInitDispSealList is the entry point, reached by message from SealSetAction after a set or
 * unset, and runs clear, list, then skill in that order. BackStatusPage asks the menu controller
 * for menu 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class SealSetManageController : MonoBehaviour
{

	//キャラクターがアクセスするメニューのコントローラ
	public GameObject cimc;
	/// <summary>
	/// Target of BackStatusPage's menu-change message; assigned in the inspector, since Awake does
	/// not set it.
	/// </summary>
	public GameObject mmc;

	//設定保存クラス
	private DataCharacterAllInventry dcai;
	
	//ステータス退避用
	private DataCharacterStatus charaStatus;
	private DataCharacterSetting charaSetData;
	private LoadXmlData loadXmlObj;
	
	private GameObject skillObj;
	private GameObject rootObj;

	// Use this for initialization
	void Awake ()
	{
		//必要なデータをみんな読みこんでおく
		charaStatus = GameObject.Find ("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus> ();
		charaSetData = GameObject.Find ("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting> ();
		loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData> ();

		dcai = GameObject.Find ("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry> ();
		rootObj = GameObject.Find ("Seal").gameObject;
		skillObj = rootObj.transform.FindChild ("SealSkillDisp").gameObject;
	}

	void Start ()
	{
	}

	/// <summary>
	/// Removes the old icons; Destroy takes effect at the end of the frame, so they are also
	/// detached at once and the grid places only the new icons.
	/// </summary>
	private void InitSealList ()
	{
		GameObject gridDisp = GameObject.Find ("Grid-DispSealIcon").gameObject;

		foreach (Transform child in gridDisp.transform) {
			Destroy (child.gameObject);
		}
		gridDisp.transform.DetachChildren ();
	}

	//現在セットしているスキルを画面右下に表示する
	private void DispCharaSkill ()
	{

		int tmpSkillId = (int)charaSetData.GetSetSkill ();
		
		// A set skill id of 0 means no skill, so the panel shows the none text without looking up
		// any skill data.
		if (tmpSkillId == 0) {
			skillObj.transform.FindChild ("Label-Name").gameObject.GetComponent<UILabel> ().text = "スキル：なし";
			skillObj.transform.FindChild ("Label-Explanation").gameObject.GetComponent<UILabel> ().text = "なし";
		}else {
			DataSkill skill = loadXmlObj.GetSkillsInfo ((uint)tmpSkillId);
			skillObj.transform.FindChild ("Label-Name").gameObject.GetComponent<UILabel> ().text = "スキル：" + skill.GetName ();
			skillObj.transform.FindChild ("Label-Explanation").gameObject.GetComponent<UILabel> ().text = skill.GetExplanation ();			
		}
	}

	//持ちっているスキル一覧を表示する
	private void DispSealList ()
	{
		//シールIDの昇順にSort
		List<DataCharacterSeal> sortSealList = new List<DataCharacterSeal> (dcai.charaSealList);
		// Sorts a copy, so the inventory list keeps its own order. The comparer subtracts ids: ids
		// 5 and 2 give 3, which places 2 first.
		sortSealList.Sort (delegate (DataCharacterSeal bfr, DataCharacterSeal aft) {
			return bfr.GetSealId () - aft.GetSealId ();
		});

		// n numbers the icon names in sorted order with three digits, so the first icon is
		// Button-SealIcon000 and the twelfth is Button-SealIcon011.
		var n = 0;

		foreach (DataCharacterSeal chrS in sortSealList) {
			//chrS = DataCharacterSealクラス
			//tmpSeal = DataSealクラス
	
			DataSeal tmpSeal = loadXmlObj.GetSealsInfo ((uint)chrS.GetSealId ());

			GameObject btnObject = (GameObject)Instantiate (Resources.Load ("Prefabs/SealIcon"), new Vector3 (1, 1, 1), Quaternion.identity);
			btnObject.transform.parent = GameObject.Find ("Grid-DispSealIcon").transform;
			btnObject.transform.localScale = new Vector3 (1, 1, 1);
			btnObject.transform.localPosition = new Vector3 (0, 0, 0);
			btnObject.name = "Button-SealIcon" + string.Format ("{0:D3}", n);

			//SpriteのバックグランドにSealIconを表示する
			btnObject.transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "seal_icon_" + string.Format ("{0:D4}", tmpSeal.GetSealNo ());
			
			//隠しテキストとしてシールIDを出力する
			btnObject.transform.FindChild ("SealId").gameObject.GetComponent<UILabel> ().text = tmpSeal.GetSealNo ().ToString ();
			
			//使用中ならつける
			if (charaSetData.GetSetSeal () == tmpSeal.GetSealNo ()) {
				btnObject.transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().color = Color.gray;

				GameObject setIconObject = (GameObject)Instantiate (Resources.Load ("Prefabs/CommonEquipIcon"), new Vector3 (1, 1, 1), Quaternion.identity);
				setIconObject.transform.parent = btnObject.transform.FindChild ("Background").gameObject.transform;
				setIconObject.transform.localScale = new Vector3 (1, 1, 1);
				setIconObject.transform.localPosition = new Vector3 (40, 40, 0);
				// SealSetAction checks for this exact name to decide that the icon's seal is
				// already set.
				setIconObject.name = "Sprite-equipIcon";
				setIconObject.GetComponent<UISprite> ().depth = 2;
				
			}
			n++;
		}
		
		//gridの位置を再調整
		GameObject.Find ("Grid-DispSealIcon").transform.GetComponent<UIGrid> ().repositionNow = true;
		
		//現在のcost/累計costを表示する
		rootObj.transform.FindChild ("Sprite-Cost/Label").GetComponent<UILabel> ().text = charaStatus.GetEc ().ToString () + "/" + charaStatus.GetEcMax ().ToString ();
		
	}

	// ステータス画面へ戻る
	public void BackStatusPage ()
	{
		// Menu index 0 is sent as an int, the same message StatusBtnAction uses.
		mmc.SendMessage ("ReceiveChangeMenuRequest",(int)0); 
	}

	//メソッド登録用
	public void ReceiveInitDispSealList ()
	{
		// The grid must be cleared before new icons are added, otherwise old and new icons would
		// be laid out together.
		InitSealList ();
		DispSealList ();
		DispCharaSkill ();
	}
}
