/*
 * Runs the status screen. It shows an avatar built from the set fashion pieces and weapon, the HP,
 * attack, defense, cost, skill, equipment names and item slots, and refills the set item slots.
 * Awake caches the data components; Start looks up the avatar sprites, fills the parameters, draws
 * the avatar, then charges items. ReceiveReloadCharaData redraws and posts a request through
 * WwwManageController, whose reply arrives at ReceiveUserOperation. That handler applies one
 * granted value by type: clover, coins, or an item, weapon, armor, fashion or seal added to the
 * inventory.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System;

public class StatusManageController : MonoBehaviour
{

	//操作系
	//WWWマネージャ
	public GameObject cds;
	/// <summary>
	/// Parent of the HP, attack, defense and cost labels; set in the inspector.
	/// </summary>
	public GameObject paramObject;
	/// <summary>
	/// Panel holding the skill name and explanation labels; set in the inspector.
	/// </summary>
	public GameObject skillDetail;

	//ステータス保存クラス
	private DataCharacterStatus charaStatus;
	
	//設定保存クラス
	private DataCharacterSetting charaSetData;
	
	private DataCharacterAllInventry dcai;
	
	private DataCharacterKataribedia dck;
	
	//アバター用の服設定
	private DataFashion headInfo;
	private DataFashion faceInfo;
	private DataFashion accessaryInfo;
	private DataFashion topInfo;
	private DataFashion bottomInfo;
	
	private GameObject charaAvatarObj;
	private GameObject rootObj;

	//アバター用の書き変わったりする情報
	private GameObject avaHeadObj;
	private GameObject avaFaceObj;
	private GameObject avaAccObj;
	private GameObject avaTopObj;
	private GameObject avaBottomObj;
	private GameObject avaWeaponObj;

	//データ格納
	private LoadXmlData loadXmlObj;
	private MenuHeader mhd;
	// Use this for initialization
	void Awake ()
	{
		loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData> ();
		charaSetData = GameObject.Find ("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting> ();
		charaStatus = GameObject.Find ("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus> ();
		dcai = GameObject.Find ("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry> ();
		dck = GameObject.Find ("CharacterDataKataribedia").gameObject.GetComponent<DataCharacterKataribedia> ();
		mhd = GameObject.Find("Sprite-Header").gameObject.GetComponent<MenuHeader>();
	}
	
	void Start ()
	{
		// Must run first, because it sets rootObj and charaAvatarObj, which
		// InitCharacterParamaters and DispCharaAvatar use.
		SettingAvatarGameObj ();
		InitCharacterParamaters ();
		// DispCharaAvatar also reloads the fashion data itself at its start.
		GetCharaAvatarData ();
		DispCharaAvatar ();
		
		//アイテムチャージ処理
		ChargeItem ();
	}

	private void ChargeItem ()
	{
		// Two item slots, indices 0 and 1, the same slots InitCharacterParamaters shows.
		for (int cnt = 0; cnt < 2; cnt++) {
			// An item id of 0 marks an empty slot, which is skipped.
			if (charaSetData.GetItemSlotItemId (cnt) == 0) {
				continue;
			}
			
			// The owned item is found by item id; when the entry is null or its count is 0, the
			// slot is left as it is.
			DataCharacterItem tChaI = dcai.charaItemList [dcai.SearchCharaItemByItemId (charaSetData.GetItemSlotItemId (cnt))];
			
			if (tChaI == null)
				continue;
			
			int cItemCnt = tChaI.GetItemCount ();
			
			if (cItemCnt == 0) {
				continue;
			}

			// The charge is capped at the slot maximum: with 12 owned and a maximum of 5,
			// ChargeSetItem gets 5, and with 3 owned it gets 3.
			if (charaStatus.GetItemSlotMax () < cItemCnt) {
				cItemCnt = charaStatus.GetItemSlotMax ();
			}
			
			charaSetData.ChargeSetItem (cnt, cItemCnt);
		}
		

	}

	private void SettingAvatarGameObj ()
	{
		rootObj = GameObject.Find ("Status").gameObject;
		charaAvatarObj = rootObj.transform.FindChild ("CharacterAvatar").gameObject;
		
		avaHeadObj = charaAvatarObj.transform.FindChild ("Sprite-Hair").gameObject;
		avaFaceObj = charaAvatarObj.transform.FindChild ("Sprite-Face").gameObject;
		avaTopObj = charaAvatarObj.transform.FindChild ("Sprite-Top").gameObject;
		avaBottomObj = charaAvatarObj.transform.FindChild ("Sprite-Bottom").gameObject;
		avaAccObj = charaAvatarObj.transform.FindChild ("Sprite-Accessary").gameObject;
		avaWeaponObj = charaAvatarObj.transform.FindChild ("Sprite-Weapon").gameObject;
	}

	private void InitCharaAvatar ()
	{
		Destroy (GameObject.Find ("CharacterAvatar").gameObject);

	}

	//XMLからデータをゲッとする
	private void GetCharaAvatarData ()
	{
		//アバター用の服データを渡す
		headInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarHead());
		faceInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarFace());
		accessaryInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarAccessory());
		topInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarTop());
		bottomInfo = loadXmlObj.GetFashionsInfo((uint)charaSetData.GetAvatarBottom());
	}

	private void DispCharaAvatar ()
	{
		GetCharaAvatarData ();
		
		// Headオブジェクト
		avaHeadObj = charaAvatarObj.transform.FindChild ("Sprite-Hair").gameObject;
		// Each part's atlas is loaded from Resources under Atlas/ by the name in its fashion data,
		// and that prefab's UIAtlas is assigned before the sprite name, which refers to that
		// atlas.
		GameObject headObj = Resources.Load ("Atlas/" + headInfo.GetAvatarAtlas (), typeof(GameObject)) as GameObject;
        // A head fashion id of 0 is the starting outfit: sex 1 gives fashion_1001 and sex 2 gives
        // fashion_1002, while any other sex value leaves the sprite name unchanged.
        avaHeadObj.GetComponent<UISprite>().atlas = headObj.GetComponent<UIAtlas>();

        //初期ファッションだった場合はそれ用の処理をする
        if (headInfo.GetFashionId() == 0)
        {
            //男性だったら
            if (charaStatus.GetSex() == (uint)1)
            {
                avaHeadObj.GetComponent<UISprite>().spriteName = "fashion_1001";
                //女性だったら
            }else if (charaStatus.GetSex() == (uint)2)
            {
                avaHeadObj.GetComponent<UISprite>().spriteName = "fashion_1002";
            }
        }else{
            avaHeadObj.GetComponent<UISprite>().spriteName = headInfo.GetAvatarName();
        }

		// Faceオブジェクト
		avaFaceObj = charaAvatarObj.transform.FindChild ("Sprite-Face").gameObject;
		GameObject faceObj = Resources.Load ("Atlas/" + faceInfo.GetAvatarAtlas (), typeof(GameObject)) as GameObject;
		// Face, top and bottom follow the same rule as the head: for example, a face id of 0 gives
		// fashion_0001 or fashion_0002 by sex.
		avaFaceObj.GetComponent<UISprite>().atlas = faceObj.GetComponent<UIAtlas>();

        //初期ファッションだった場合はそれ用の処理をする
        if (faceInfo.GetFashionId() == 0)
        {
            Debug.Log("face:" + charaStatus.GetSex());
            //男性だったら
            if (charaStatus.GetSex() == (uint)1)
            {
                avaFaceObj.GetComponent<UISprite>().spriteName = "fashion_0001";
                //女性だったら
            }else if (charaStatus.GetSex() == (uint)2)
            {
                avaFaceObj.GetComponent<UISprite>().spriteName = "fashion_0002";
            }

        }else{
            avaFaceObj.GetComponent<UISprite>().spriteName = faceInfo.GetAvatarName();
        }


		// Topオブジェクト
		avaTopObj = charaAvatarObj.transform.FindChild ("Sprite-Top").gameObject;
		GameObject weaponTopObj = Resources.Load ("Atlas/" + topInfo.GetAvatarAtlas (), typeof(GameObject)) as GameObject;
		avaTopObj.GetComponent<UISprite>().atlas = weaponTopObj.GetComponent<UIAtlas>();

        //初期ファッションだった場合はそれ用の処理をする
        if (topInfo.GetFashionId() == 0)
        {
            //男性だったら
            if (charaStatus.GetSex() == (uint)1)
            {
                avaTopObj.GetComponent<UISprite>().spriteName = "fashion_2001";
                //女性だったら
            }else if (charaStatus.GetSex() == (uint)2)
            {
                avaTopObj.GetComponent<UISprite>().spriteName = "fashion_2002";
            }
        }else{
            avaTopObj.GetComponent<UISprite>().spriteName = topInfo.GetAvatarName();
        }

        
        // Bottomオブジェクト
		avaBottomObj = charaAvatarObj.transform.FindChild ("Sprite-Bottom").gameObject;
		GameObject bottomObj = Resources.Load ("Atlas/" + bottomInfo.GetAvatarAtlas (), typeof(GameObject)) as GameObject;
		avaBottomObj.GetComponent<UISprite>().atlas = bottomObj.GetComponent<UIAtlas>();

        //初期ファッションだった場合はそれ用の処理をする
        if (bottomInfo.GetFashionId() == 0)
        {
            //男性だったら
            if (charaStatus.GetSex() == (uint)1)
            {
                avaBottomObj.GetComponent<UISprite>().spriteName = "fashion_3001";
                //女性だったら
            }else if (charaStatus.GetSex() == (uint)2)
            {
                avaBottomObj.GetComponent<UISprite>().spriteName = "fashion_3002";
            }
        }else{
            avaBottomObj.GetComponent<UISprite>().spriteName = bottomInfo.GetAvatarName();
        }
        

		// Accessaryオブジェクト
		avaAccObj = charaAvatarObj.transform.FindChild ("Sprite-Accessary").gameObject;
		GameObject accObj = Resources.Load ("Atlas/" + accessaryInfo.GetAvatarAtlas (), typeof(GameObject)) as GameObject;
		// The atlas is assigned even when the accessory will be hidden. Ids 0 and 4001 both hide
		// it, and any other id reactivates it, since an earlier draw may have hidden it.
		avaAccObj.GetComponent<UISprite>().atlas = accObj.GetComponent<UIAtlas>();
        
        //初期ファッションの場合は非表示にする
        if (accessaryInfo.GetFashionId() == 0 || accessaryInfo.GetFashionId() == 4001)
        {
            avaAccObj.SetActive(false);
        }else{
            avaAccObj.SetActive(true);
            avaAccObj.GetComponent<UISprite>().spriteName = accessaryInfo.GetAvatarName();
        }

		// Weaponをしっかり出す
		DataCharacterWeapon wpn = dcai.SearchCharaWeaponByUniqueId ((int)charaSetData.GetSetWeapon ());
		// When no owned weapon matches the set id, the method stops here and the weapon sprite
		// keeps what it showed before; the weapon is drawn last, so nothing else is skipped.
		if (wpn == null) {
			return;		//防御処理
		}
		avaWeaponObj = charaAvatarObj.transform.FindChild ("Sprite-Weapon").gameObject;
		// The weapon's atlas and avatar sprite come from the owned weapon entry, not from fashion
		// data.
		GameObject weaponObj = Resources.Load ("Atlas/" + wpn.GetWeaponAtlasName (), typeof(GameObject)) as GameObject;
		avaWeaponObj.GetComponent<UISprite>().atlas = weaponObj.GetComponent<UIAtlas>();
		avaWeaponObj.GetComponent<UISprite>().spriteName = wpn.GetWeaponAvaterName ();
	}

	//キャラクターのステータス情報を表示したりやり直したりするよ
	private void InitCharacterParamaters ()
	{
		//Hp
		UILabel hpLabel = paramObject.transform.FindChild ("Label-Life").GetComponent<UILabel> ();
		// Each value is written as plain text into the matching label under paramObject.
		hpLabel.text = charaStatus.GetHp ().ToString ();
		
		//Atk
		UILabel atkLabel = paramObject.transform.FindChild ("Label-Atk").GetComponent<UILabel> ();
		atkLabel.text = charaStatus.GetAtk ().ToString ();
		
		//Def
		UILabel defLabel = paramObject.transform.FindChild ("Label-Def").GetComponent<UILabel> ();
		defLabel.text = charaStatus.GetDef ().ToString ();
		
		//Ec
        string currentEc = charaStatus.GetEc().ToString();
        string maxEc = charaStatus.GetEcMax().ToString();
        
        UILabel ecLabel = paramObject.transform.FindChild("Label-Ec").GetComponent<UILabel>();
        // Cost is shown as current/max, for example 7/20, the same format as the seal screen's
        // cost label.
        ecLabel.text = currentEc + "/" + maxEc;
        
        

        // スキル
        DataSkill tmpSkill = loadXmlObj.GetSkillsInfo(charaSetData.GetSetSkill());

        //スキル取得
        if (tmpSkill != null)
        {
            skillDetail.transform.FindChild("Label-Name").gameObject.GetComponent<UILabel>().text = "スキル：" + tmpSkill.GetName();
            skillDetail.transform.FindChild("Label-Explanation").gameObject.GetComponent<UILabel>().text = tmpSkill.GetExplanation();
        }else{
            // A null skill lookup shows the none text, matching the seal screen's handling of
            // skill id 0.
            skillDetail.transform.FindChild("Label-Name").gameObject.GetComponent<UILabel>().text = "スキル：なし";
            skillDetail.transform.FindChild("Label-Explanation").gameObject.GetComponent<UILabel>().text = "なし";
        }

		// 装備
		GameObject dispObj = rootObj.transform.FindChild ("Sprite-DispEquip").gameObject;

		//ユニークID
		int tmpWpnUId = (int)charaSetData.GetSetWeapon ();
		// These are unique ids of owned pieces, not XML ids; the owned entries supply the XML
		// weapon and armor ids used to get the names.
		int tmpArmrUId = (int)charaSetData.GetSetArmor ();
		
		DataCharacterWeapon tmpChaWpn = dcai.SearchCharaWeaponByUniqueId (tmpWpnUId);
		DataCharacterArmor tmpChaAmr = dcai.SearchCharaArmorByUniqueId (tmpArmrUId);

		//IDステータス変換 
		// Nothing equipped (no owned piece has the set id) shows なし, as the skill does.
		DataWeapon tmpWpn = (tmpChaWpn == null) ? null : loadXmlObj.GetWeaponsInfo ((uint)tmpChaWpn.GetWeaponId ());
		DataArmor tmpAmr = (tmpChaAmr == null) ? null : loadXmlObj.GetArmorsInfo ((uint)tmpChaAmr.GetArmorId ());

		//wpn.textに武器の名前を挿入
		dispObj.transform.FindChild ("Label-Wep").gameObject.GetComponent<UILabel> ().text = (tmpWpn == null) ? "なし" : tmpWpn.GetName ();
		
		//wpn.textにアーマーの名前を挿入
		dispObj.transform.FindChild ("Label-Amr").gameObject.GetComponent<UILabel> ().text = (tmpAmr == null) ? "なし" : tmpAmr.GetName ();


		// アイテム
		GameObject itemObj = rootObj.transform.FindChild ("SettingItem").gameObject;

		//IDの取得
		int tmpItm1UId = charaSetData.GetItemSlotItemId (0);
		// Item slots hold item ids directly, so the icon name is built from the id: id 12 gives
		// item_icon_0012.
		int tmpItm2UId = charaSetData.GetItemSlotItemId (1);

		//デフォルトアイテム枠だった場合は表示しない
		if (tmpItm1UId == 0) {
			// An empty slot with id 0 is hidden; the else branch reactivates the sprite, because
			// an earlier draw may have hidden it.
			itemObj.transform.FindChild ("Sprite-Slot1").gameObject.SetActive (false);
		} else {
			itemObj.transform.FindChild ("Sprite-Slot1").gameObject.SetActive (true);
			itemObj.transform.FindChild ("Sprite-Slot1").gameObject.GetComponent<UISprite> ().spriteName = "item_icon_" + string.Format ("{0:D4}", tmpItm1UId);
		}

		if (tmpItm2UId == 0) {
			itemObj.transform.FindChild ("Sprite-Slot2").gameObject.SetActive (false);
		} else {
			itemObj.transform.FindChild ("Sprite-Slot2").gameObject.SetActive (true);
			itemObj.transform.FindChild ("Sprite-Slot2").gameObject.GetComponent<UISprite> ().spriteName = "item_icon_" + string.Format ("{0:D4}", tmpItm2UId);
		}
	}

	//メソッド登録用
	public void ReceiveReloadCharaData ()
	{
		// The reload draws the avatar before the parameters, unlike Start, and does not charge
		// items.
		SettingAvatarGameObj ();     
		GetCharaAvatarData ();
		DispCharaAvatar ();
		InitCharacterParamaters ();
		
		//WebServerとの通信でデータを更新を取る処理
		WwwManageController wmc = GameObject.Find ("WwwManageController").GetComponent<WwwManageController> ();
		
		//そのTypeで行うPostパラメータを指定
		Dictionary<string, string> postParams = new Dictionary<string, string> ();
		// Post parameters are all strings, so the numeric type and the user's unique id are
		// converted with ToString.
		postParams.Add ("type", 1030.ToString ());
		postParams.Add ("act_type", "sel");
		postParams.Add ("user_id", charaStatus.GetUniqueId ().ToString ());
		
		// The receiving object and function are registered before PostParam, so the reply is
		// delivered to ReceiveUserOperation on this object; errors and timeouts have no handler,
		// and the loading display is off.
		wmc.RegisterReceiveObject (gameObject);			//受け取るオブジェクトを宣言
		wmc.SetIsLoadDisp (false);
		wmc.RegisterReceiveFunc ("ReceiveUserOperation");	//受け取ったときのメソッドを指定
		wmc.RegisterErrorFunc (null);		//エラーが起きたときのメソッドを指定
		wmc.RegisterTimeOutFunc (null);		//タイムアウトが起きたときのメソッドを指定
		// The reply arrives later through the registered function, not as a return value.
		wmc.PostParam ("http://203.0.113.10/app", postParams);
		
	}
	
	//サーバーから返ってきた値がここ。
	public void ReceiveUserOperation (string retStr)
	{
		JsonManage jsonManageObj = GameObject.Find ("JsonManageController").GetComponent<JsonManage> ();
		
		//jsonデシリアライザ
		IList l = jsonManageObj.GetJsonDecode (retStr);		//このデータはIList型ですよ
		
		// 結果
		string resultMessage = "NG";
		
		//jsonデータの数だけを読むforeach文(foreach(型 任意の変数名 in ループ対象 ))
		foreach (IDictionary e in l) {  //変数lに入っていたデータを順に処理を行う方法をforeachという
			// Only the status of the last element is kept: elements with OK and then NG give NG,
			// and an empty list leaves NG, so nothing is applied.
			resultMessage = e ["status"].ToString ();
		}
		
		// 問題なく処理が完了していたら
		if ("OK" == resultMessage) {
			// Both default to 0. Type 0 matches none of the branches below, so a reply with no
			// type key applies nothing.
			int tmpType = 0;
			int tmpValue = 0;
			
			// type and set_value each come from the last element that has that key, which need not
			// be the same element; each is parsed with int.Parse.
			foreach (IDictionary e in l) {
				
				if (e.Contains ("type")) {
					tmpType = int.Parse (e ["type"].ToString ());
					
				}
				
				if (e.Contains ("set_value")) {
					tmpValue = int.Parse (e ["set_value"].ToString ());
				}
			}

            //type=1はクローバー
            if (tmpType == 1)
            {
                // Clover and coins replace the stored value with set_value and then refresh the
                // header display.
                charaStatus.SetClover((uint)tmpValue);
                mhd.UpdateClover();
            }

            //type=2はコインのこと
            if (tmpType == 2)
            {
                charaStatus.SetCoin((uint)tmpValue);
                mhd.UpdateCoin();
            }

            //type=3はアイテムのこと
            if (tmpType == 3)
            {
                // Items are inserted with count 1 and recorded in dck; weapons, armor and fashion
                // follow the same insert-and-record steps, while seals below are only inserted.
                dcai.InsertItem(loadXmlObj.GetItemsInfo((uint)tmpValue),1);
                dck.AddItemRecord(tmpValue, true);
            }

            //type=4は武器のこと
            if (tmpType == 4)
            {
                dcai.InsertWeapon(loadXmlObj.GetWeaponsInfo((uint)tmpValue));
                dck.AddWeaponRecord(tmpValue, true);
            }

            //type=5は防具のこと
            if (tmpType == 5)
            {
                dcai.InsertArmor(loadXmlObj.GetArmorsInfo((uint)tmpValue));
                dck.AddArmorRecord(tmpValue, true);
            }

            //type=6はファッションのこと
            if (tmpType == 6)
            {
                dcai.InsertFashion(loadXmlObj.GetFashionsInfo((uint)tmpValue));
                dck.AddFashionRecord(tmpValue, true);
            }

            //シール
            if (tmpType == 7)
            {
                dcai.InsertSeal(loadXmlObj.GetSealsInfo((uint)tmpValue));
            }

        }
	}



	//デバッグ用
	public void TestGetAll()
	{
		// Passes straight to the inventory's TestAll.
		dcai.TestAll();
	}

}
