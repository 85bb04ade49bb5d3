/*
 * Runs one gacha draw and shows its results. Start reads the gacha kind (1 or 2) and draw count (1
 * or 10) from ShopManageController, draws that many entries from the XML data, and grants each one
 * to the inventory. A single draw shows one result popup and later an exit button. A ten-draw
 * shows a grid of treasure icons and reveals them one by one in a coroutine. It collects the draws
 * of grade 4 or higher and replays each as a timed popup before the exit button appears. The exit
 * button destroys this object and restores the shop screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GachaManageController : MonoBehaviour
{

    //DISP
    public GameObject menuObj;

    //DATABASE MEMORY
    DataCharacterAllInventry dcai;
    /// <summary>
    /// Draws of item kinds 1, 2, 3 and 5 add a record here alongside the inventory insert; seals do
    /// not.
    /// </summary>
    DataCharacterKataribedia dck;

    //LOAD XML DATA
    LoadXmlData loadXmlObj;

    //UP DATE SAVE TIMING
    GameSaveLoadManage slmng;

    //CACHE
    GameObject rootObj;
    /// <summary>
    /// Icon grid from DispGachaIconContinuity; it is set only on the ten-draw path, where the
    /// reveal code finds its Sprite-treasure_NN children.
    /// </summary>
    GameObject gachaIcons;
    /// <summary>
    /// Gacha kind and draw count are read from here each time they are needed, not stored.
    /// </summary>
    ShopManageController shmc;

    //RESULT GACHA

    List<int> rareGradeList = new List<int>();
    /// <summary>
    /// Per-draw duplicate flags, indexed like gachaList and sized for a ten-draw; only the kind-2
    /// fashion branch of GetGachaItem sets them.
    /// </summary>
    bool[] duplicateList = new bool[10];
    /// <summary>
    /// Draw results in draw order; a position in this list is also the icon number in the grid and
    /// the value stored in rareGradeList.
    /// </summary>
    List<DataGacha> gachaList = new List<DataGacha>();
    /// <summary>
    /// Set when any draw was converted because its fashion was already owned;
    /// CoroutineCreateGachaExitBtn then adds the duplicate popup.
    /// </summary>
    bool dupleFlg;

    /// <summary>
    /// References are looked up in Awake so they exist before Start draws; if any named object is
    /// missing, the .gameObject access on null throws.
    /// </summary>
    void Awake()
    {
        //XML LOAD
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();

        dcai = GameObject.Find("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry>();
        dck = GameObject.Find("CharacterDataKataribedia").gameObject.GetComponent<DataCharacterKataribedia>();
        shmc = GameObject.Find("ShopManageController").gameObject.GetComponent<ShopManageController>();


        //UP DATE SAVE TIMING
        slmng = GameObject.Find("GameDataManageController").gameObject.GetComponent<GameSaveLoadManage>();
    }


    void Start()
    {
        // Duplicate state is cleared before GetGachaItem runs, because that method only ever sets
        // flags to true.
        dupleFlg = false;
        for (int i = 0; i < 10; i++)
        {
            duplicateList[i] = false;
        }
        // CommonParts holds the header and footer that GachaExitAction turns back on.
        menuObj = GameObject.Find("CommonParts");

        //ガチャでアイテムを生成
        GetGachaItem(shmc.GetGachaKind(),shmc.GetGachaSelectCount());

        //アニメーション使えるようにする
        SpriteStudioSetting.InitSpriteStudioSetting();
        // Particle and animation setup happen after the draw but before any popup, icon or effect
        // is created.
        ParticleSetting.InitParticleSetting();
        // rootObj is the Shop object; GachaExitAction later destroys its Sprite-blockLayer child.
        rootObj = GameObject.Find("Shop").gameObject;
        // The spawn position passed to Instantiate does not matter: after parenting, local scale
        // and position are reset so the fade layer sits centred on this object.
        GameObject fadeLayer = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/CommonFadeInWhite"), new Vector3(1, 1, 1), Quaternion.identity);
        fadeLayer.transform.parent = gameObject.transform;
        fadeLayer.transform.localScale = new Vector3(1, 1, 1);
        fadeLayer.transform.localPosition = new Vector3(0, 0, 0);
        fadeLayer.name = "WhiteFadeLayer";

        //ガチャ種類別背景変更
        if (shmc.GetGachaKind() == 1)
        {
            // Kind 1 gets the blue background and kind 2 the red; other kinds, or draw counts
            // other than 1 or 10, show no result.
            gameObject.GetComponent<UISprite>().spriteName = "gachabg_blue";
            //ガチャ回数別演出内容　１回ガチャの場合
            if (shmc.GetGachaSelectCount() == 1)
            {
                // A single draw has no sequence to skip, so the skip label is hidden.
                gameObject.transform.FindChild("Label-Skip").gameObject.SetActive(false);
                foreach(DataGacha mgch in gachaList)
                {
                    // With a draw count of 1, gachaList has one entry, so this shows one popup
                    // that does not fade and starts one exit button after 1.5 s.
                    DispGachaGetPopup(mgch.GetItemKind(), mgch.GetItemId(),false);
                    StartCoroutine("CoroutineCreateGachaExitBtn", 1.5f);
                }
            }
            else if (shmc.GetGachaSelectCount() == 10)
            {
                //ガチャ回数別演出内容　10回ガチャの場合
                DispGachaIconContinuity();
            }
        }
        else if (shmc.GetGachaKind() == 2)
        {
            // Same flow as kind 1, but with the red background.
            gameObject.GetComponent<UISprite>().spriteName = "gachabg_red";
            //ガチャ回数別演出内容　１回ガチャの場合
            if (shmc.GetGachaSelectCount() == 1)
            {
                gameObject.transform.FindChild("Label-Skip").gameObject.SetActive(false);
                foreach (DataGacha mgch in gachaList)
                {
                    DispGachaGetPopup(mgch.GetItemKind(), mgch.GetItemId(),false);
                    StartCoroutine("CoroutineCreateGachaExitBtn", 1.5f);
                }
            }
            else if (shmc.GetGachaSelectCount() == 10)
            {
                //ガチャ回数別演出内容　10回ガチャの場合
                DispGachaIconContinuity();
            }
        }
    }

    void OnApplicationPause(bool pauseSt)
    {
        //アプリケーションポーズ時
        if (pauseSt)
        {
            Debug.Log("save ");
            // Unity passes true when the app goes into the background; all data is saved then, so
            // draws already granted in Start are kept.
            slmng.SaveAllData();
        }
    }

    /* Function為せるイベント
     * メソッド名は分かりやすく命名すること
     * 方法
     * クリック後のイベントは全アクション処理が定義されたスクリプトに記述するとエラーが起き処理不可能なので、駆動部を経由して命令する。
     * ボタンオブジェクトからSendMessageを駆動オブジェクトに流し、駆動オブジェクトに定義されたFunctionで処理させる。
     */

    public void GachaExitAction()
    {
        // Exit button callback. Destroy takes effect at the end of the frame, so the rest of this
        // method still runs and can restore the shop view.
        Destroy(gameObject);
        //Begin
        if (shmc.GetGachaKind() == 1)
        {
            // Kind 1 shows the shop background again with the back button hidden; kind 2 shows the
            // CloverGachaList again with the back button visible.
            GameObject.Find("Shop").gameObject.transform.FindChild("Sprite-Background").gameObject.SetActive(true);
            GameObject.Find("Shop").gameObject.transform.FindChild("Button-back").gameObject.SetActive(false);
        }
        else if (shmc.GetGachaKind() == 2)
        {
            GameObject.Find("Shop").gameObject.transform.FindChild("CloverGachaList").gameObject.SetActive(true);
            GameObject.Find("Shop").gameObject.transform.FindChild("Button-back").gameObject.SetActive(true);
        }
        // Removes Shop's Sprite-blockLayer, turns the header and footer back on, and restarts the
        // header coroutine through RestartCoroutineDispVitRecovTime.
        Destroy(rootObj.transform.FindChild("Sprite-blockLayer").gameObject);
        menuObj.transform.FindChild("Sprite-Footer").gameObject.SetActive(true);
        menuObj.transform.FindChild("Sprite-Header").gameObject.SetActive(true);
        menuObj.transform.FindChild("Sprite-Header").gameObject.GetComponent<MenuHeader>().RestartCoroutineDispVitRecovTime();
        //End
    }

    //ガチャを回してアイテム取得
    void GetGachaItem(int gachaKind,int gachaCount)
    {
        // Draws gachaCount entries from series 1 for kind 1 or series 101 for kind 2; any other
        // kind draws nothing and leaves gachaList empty.
        Debug.Log("g_count:"+gachaCount);
        if(gachaKind == 1)
        {
            DataGacha mGacha = null;
            for (int i = 0; i < gachaCount; i++)
            {
                mGacha = loadXmlObj.GetGachaInfoBySeriesId(1);
                gachaList.Add(mGacha);
            }
        }
        else if (gachaKind == 2)
        {
            DataGacha mGacha = null;
            for (int i = 0; i < gachaCount; i++)
            {
                mGacha = loadXmlObj.GetGachaInfoBySeriesId(101);
                gachaList.Add(mGacha);
            }            
        }
        Debug.Log("gachaListCount:" + gachaList.Count);
        // idx counts draw positions so that duplicateList lines up with gachaList and with the
        // icon grid.
        int idx = 0;
        foreach (DataGacha mGcha in gachaList)
        {
            switch (mGcha.GetItemKind())
            {
                case 1://アイテム
                    // Items are granted with a quantity of 1; weapons, armor, seals and fashion
                    // are inserted one record at a time.
                    dcai.InsertItem(loadXmlObj.GetItemsInfo((uint)mGcha.GetItemId()),1);
                    dck.AddItemRecord(mGcha.GetItemId(),true);//キャラ蔵書追加
                    break;
                case 2://武器
                    dcai.InsertWeapon(loadXmlObj.GetWeaponsInfo((uint)mGcha.GetItemId()));
                    dck.AddWeaponRecord(mGcha.GetItemId(),true);//キャラ蔵書追加
                    break;
                case 3://防具
                    dcai.InsertArmor(loadXmlObj.GetArmorsInfo((uint)mGcha.GetItemId()));
                    dck.AddArmorRecord(mGcha.GetItemId(),true);//キャラ蔵書追加
                    break;
                case 4://紋章
                    // Seals go into the inventory only, with no record entry.
                    dcai.InsertSeal(loadXmlObj.GetSealsInfo((uint)mGcha.GetItemId()));
                    break;
                case 5://ファッション
                    // Only kind 2 checks ownership. A result of -1 grants the fashion; any other
                    // result grants item 35 instead and flags the draw. Kind 1 always grants the
                    // fashion.
                    if (gachaKind == 2)//ファッションチケット時
                    {
                        if (dcai.SearchCharaFashionByFashionId(mGcha.GetItemId()) == -1)
                        {
                            Debug.Log("yetyet:");
                            dcai.InsertFashion(loadXmlObj.GetFashionsInfo((uint)mGcha.GetItemId()));
                            dck.AddFashionRecord(mGcha.GetItemId(), true);//キャラ蔵書追加
                        }
                        else
                        {
                            //すでに持っている場合欠片として獲得
                            dcai.InsertItem(loadXmlObj.GetItemsInfo(35), 1);
                            dupleFlg = true;
                            // Flagged by draw position: for example, the fourth draw of a ten-draw
                            // sets index 3, which OpenGashaTreasureIcon later turns grey.
                            duplicateList[idx] = true;

                            dck.AddItemRecord(35, true);//キャラ蔵書追加
                        }
                    }
                    else
                    {
                        dcai.InsertFashion(loadXmlObj.GetFashionsInfo((uint)mGcha.GetItemId()));
                        dck.AddFashionRecord(mGcha.GetItemId(), true);//キャラ蔵書追加
                    }
                    break;
            }
            // Item kinds outside 1 to 5 match no case and grant nothing, but still advance idx.
            idx++;
        }
    }


    /// <summary>
    /// Builds a result popup for one entry. The first argument is the item kind (1 to 5), not the
    /// gacha kind. It picks the prefab for that kind, fills in icon, name and stats from the XML
    /// data, hides the action and quit buttons, and reads the grade used for the rare title.
    /// </summary>
    void DispGachaGetPopup(int gachaKind,int gachaId, bool autoFade)
    {
        GameObject popup = null;
        int itGrade = 0;

        //SE VOL--------------------------
        SoundManager.Instance.PlaySE(9);
        //-------------------------------
        
        switch (gachaKind)
        {
            case 1:
                // Each case instantiates its prefab, parents it under this object and resets local
                // scale and position, so it sits centred at unit size.
                popup = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupItemSet"), new Vector3(1, 1, 1), Quaternion.identity);
                popup.transform.parent = gameObject.transform;
                popup.transform.localScale = new Vector3(1, 1, 1);
                popup.transform.localPosition = new Vector3(0, 0, 0);
                DataItem itDatCh = loadXmlObj.GetItemsInfo((uint)gachaId);
                //アイテムアイコン★
                popup.transform.FindChild("Sprite-ItemIcon").gameObject.GetComponent<UISprite>().spriteName = itDatCh.GetIconName();
                popup.transform.FindChild("Label-ItemName").gameObject.GetComponent<UILabel>().text = itDatCh.GetName();
                popup.transform.FindChild("Label-ItemSpec").gameObject.GetComponent<UILabel>().text = itDatCh.GetSpec();
                popup.transform.FindChild("Label-ItemExplanation").gameObject.GetComponent<UILabel>().text = itDatCh.GetExplanation();
                itGrade = (int)itDatCh.GetItemGrade();
                popup.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
                popup.transform.FindChild("Button-Quit").gameObject.SetActive(false);
                break;
            case 2:
                popup = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupWeaponSet"), new Vector3(1, 1, 1), Quaternion.identity);
                popup.transform.parent = gameObject.transform;
                popup.transform.localScale = new Vector3(1, 1, 1);
                popup.transform.localPosition = new Vector3(0, 0, 0);
                DataWeapon weDatCh = loadXmlObj.GetWeaponsInfo((uint)gachaId);
                //アイテムアイコン★
                popup.transform.FindChild("Sprite-WeaponIcon").gameObject.GetComponent<UISprite>().spriteName = weDatCh.GetIconName();
                popup.transform.FindChild("Label-WeaponName").gameObject.GetComponent<UILabel>().text = weDatCh.GetName();
                // Weapons show attack as their spec and armor shows defence; both also show the Ec
                // value and hide their SpecDiff label.
                popup.transform.FindChild("Label-WeaponSpec").gameObject.GetComponent<UILabel>().text = weDatCh.GetAtk().ToString();
                popup.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = weDatCh.GetEc().ToString();
                popup.transform.FindChild("Label-WeaponExplanation").gameObject.GetComponent<UILabel>().text = weDatCh.GetExplanation();
                itGrade = (int)weDatCh.GetGrade();
                popup.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
                popup.transform.FindChild("Button-Quit").gameObject.SetActive(false);
                popup.transform.FindChild("Label-WeaponSpecDiff").gameObject.SetActive(false);
                break;
            case 3:
                popup = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupArmorSet"), new Vector3(1, 1, 1), Quaternion.identity);
                popup.transform.parent = gameObject.transform;
                popup.transform.localScale = new Vector3(1, 1, 1);
                popup.transform.localPosition = new Vector3(0, 0, 0);
                DataArmor amDatCh = loadXmlObj.GetArmorsInfo((uint)gachaId);            
                
                //アイテムアイコン★
                popup.transform.FindChild("Sprite-ArmorIcon").gameObject.GetComponent<UISprite>().spriteName = amDatCh.GetIconName();
                popup.transform.FindChild("Label-ArmorName").gameObject.GetComponent<UILabel>().text = amDatCh.GetName();
                popup.transform.FindChild("Label-ArmorSpec").gameObject.GetComponent<UILabel>().text = amDatCh.GetDef().ToString();
                popup.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = amDatCh.GetEc().ToString();
                popup.transform.FindChild("Label-ArmorExplanation").gameObject.GetComponent<UILabel>().text = amDatCh.GetExplanation();
                itGrade = (int)amDatCh.GetGrade();
                popup.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
                popup.transform.FindChild("Button-Quit").gameObject.SetActive(false);
                popup.transform.FindChild("Label-ArmorSpecDiff").gameObject.SetActive(false);
                break;
            case 4:
                popup = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupSealSet"), new Vector3(1, 1, 1), Quaternion.identity);
                popup.transform.parent = gameObject.transform;
                popup.transform.localScale = new Vector3(1, 1, 1);
                popup.transform.localPosition = new Vector3(0, 0, 0);
                DataSeal sDatCh = loadXmlObj.GetSealsInfo((uint)gachaId);
                //アイテムアイコン★
                popup.transform.FindChild("Sprite-SealIcon").gameObject.GetComponent<UISprite>().spriteName = sDatCh.GetIconName();
                popup.transform.FindChild("Label-SealName").gameObject.GetComponent<UILabel>().text = sDatCh.GetName();
                popup.transform.FindChild("Label-SealSpec").gameObject.GetComponent<UILabel>().text = sDatCh.GetExplanation();
                popup.transform.FindChild("Label-Ec").gameObject.GetComponent<UILabel>().text = sDatCh.GetEc().ToString();
                // The seal's explanation label takes its text from the skill found by the seal's
                // effect value, not from the seal itself.
                DataSkill sDatChSkillData = loadXmlObj.GetSkillsInfo(sDatCh.GetEffect());
                popup.transform.FindChild("Label-SealExplanation").gameObject.GetComponent<UILabel>().text = sDatChSkillData.GetExplanation();
                itGrade = (int)sDatCh.GetGrade();
                popup.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
                popup.transform.FindChild("Button-Quit").gameObject.SetActive(false);
                break;
            case 5:
                popup = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupFashionSet"), new Vector3(1, 1, 1), Quaternion.identity);
                popup.transform.parent = gameObject.transform;
                popup.transform.localScale = new Vector3(1, 1, 1);
                popup.transform.localPosition = new Vector3(0, 0, 0);
                DataFashion fsDatCh = loadXmlObj.GetFashionsInfo((uint)gachaId);
                //アイテムアイコン★
                popup.transform.FindChild("Sprite-FashionIcon").gameObject.GetComponent<UISprite>().spriteName = fsDatCh.GetIconName();
                popup.transform.FindChild("Label-FashionName").gameObject.GetComponent<UILabel>().text = fsDatCh.GetName();
                popup.transform.FindChild("Label-FashionExplanation").gameObject.GetComponent<UILabel>().text = fsDatCh.GetExplanation();
                itGrade = (int)fsDatCh.GetGrade();
                popup.transform.FindChild("Button-ActionButton").gameObject.SetActive(false);
                popup.transform.FindChild("Button-Quit").gameObject.SetActive(false);
                break;
        }
        // This fixed name is how CreateGachaPopInterval and the single-draw duplicate popup find
        // the popup.
        popup.name = "PopupGacha";
        if (autoFade)
        {
            // Replay popups fade to 0 alpha, starting after 1.5 s and lasting 1 s. They end at 2.5
            // s, the moment CreateGachaPopInterval destroys them.
            TweenAlpha popupAlpha = (TweenAlpha)popup.AddComponent("TweenAlpha");
            popupAlpha.to = 0.0f;
            popupAlpha.delay = 1.5f;
            popupAlpha.duration = 1.0f;
        }

        //レアリティ演出
        if (4 <= itGrade)
        {
            // Grade 4 or higher adds a title at 5x scale, 380 units above the popup's centre.
            // Grade 4 and grade 5 set their own sprites; a higher grade keeps the prefab's sprite.
            GameObject rareTitle = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ShopRareTitle"), new Vector3(1, 1, 1), Quaternion.identity);
            rareTitle.transform.parent = popup.transform;
            rareTitle.transform.localScale = new Vector3(5, 5, 5);
            rareTitle.transform.localPosition = new Vector3(0, 380, 0);
            rareTitle.name = "RareTitle";
            if (itGrade == 4)
            {
                rareTitle.GetComponent<UISprite>().spriteName = "gacha_anime_superrare";
            }
            else if (itGrade == 5)
            {
                rareTitle.GetComponent<UISprite>().spriteName = "gacha_anime_megarare";
            }
        }	
    }

    /// <summary>
    /// Reveals icon tIdx. It finds Sprite-treasure_ plus tIdx padded to two digits (3 becomes
    /// Sprite-treasure_03), sets the atlas and icon for the entry's item kind, and returns the
    /// entry's grade.
    /// </summary>
    int OpenGashaTreasureIcon(int tIdx)
    {
        DataGacha mGcha = gachaList[tIdx];
        GameObject tIcon = gachaIcons.transform.FindChild("Sprite-treasure_" + string.Format("{0:D2}", tIdx)).gameObject;
        GameObject go;
        switch (mGcha.GetItemKind())
        {
            case 1:
                DataItem itDatCh = loadXmlObj.GetItemsInfo((uint)mGcha.GetItemId());
                go = Resources.Load("Atlas/ItemsAtlas", typeof(GameObject)) as GameObject;
                tIcon.GetComponent<UISprite>().atlas = go.GetComponent<UIAtlas>();
                tIcon.GetComponent<UISprite>().spriteName = itDatCh.GetIconName();
                return (int)itDatCh.GetItemGrade(); 
            case 2:
                DataWeapon weDatCh = loadXmlObj.GetWeaponsInfo((uint)mGcha.GetItemId());
                go = Resources.Load("Atlas/WeaponAtlas", typeof(GameObject)) as GameObject;
                tIcon.GetComponent<UISprite>().atlas = go.GetComponent<UIAtlas>();
                tIcon.GetComponent<UISprite>().spriteName = weDatCh.GetIconName();
                return (int)weDatCh.GetGrade();
            case 3:
                DataArmor amDatCh = loadXmlObj.GetArmorsInfo((uint)mGcha.GetItemId());
                //アイテムアイコン★
                go = Resources.Load("Atlas/ArmorAtlas", typeof(GameObject)) as GameObject;
                tIcon.GetComponent<UISprite>().atlas = go.GetComponent<UIAtlas>();
                tIcon.GetComponent<UISprite>().spriteName = amDatCh.GetIconName();
                return (int)amDatCh.GetGrade();
            case 4:
                DataSeal sDatCh = loadXmlObj.GetSealsInfo((uint)mGcha.GetItemId());
                //アイテムアイコン★
                go = Resources.Load("Atlas/SealAtlas", typeof(GameObject)) as GameObject;
                tIcon.GetComponent<UISprite>().atlas = go.GetComponent<UIAtlas>();
                tIcon.GetComponent<UISprite>().spriteName = sDatCh.GetIconName();
                return (int)sDatCh.GetGrade();
            case 5:
                DataFashion fasDatCh = loadXmlObj.GetFashionsInfo((uint)mGcha.GetItemId());
                //アイテムアイコン★
                go = Resources.Load("Atlas/FashionAtlas", typeof(GameObject)) as GameObject;
                tIcon.GetComponent<UISprite>().atlas = go.GetComponent<UIAtlas>();
                tIcon.GetComponent<UISprite>().spriteName = fasDatCh.GetIconName();
                // A duplicate fashion is greyed and returns grade 1, so it never counts as rare;
                // for kind 2 it also gets GachaDuplicateAction, which changes its sprite after 0.5
                // s.
                if (duplicateList[tIdx])
                {
                    //暗くしとく
                    tIcon.GetComponent<UISprite>().color = Color.gray;
                    if (shmc.GetGachaKind() == 2)
                    {
                        tIcon.AddComponent<GachaDuplicateAction>();
                    }
                    return 1;
                }
                else
                {
                    return (int)fasDatCh.GetGrade();
                }
        }
        // Unknown item kinds change nothing and return grade 0.
        return 0;
    }

    /// <summary>
    /// Ten-draw path: puts the icon grid under this object and starts the reveal sequence after 1.5
    /// s.
    /// </summary>
    void DispGachaIconContinuity()
    {
        //宝箱一覧表示
        gachaIcons = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ShopGachaIconList"), new Vector3(1, 1, 1), Quaternion.identity);
        gachaIcons.transform.parent = gameObject.transform;
        gachaIcons.transform.localScale = new Vector3(1, 1, 1);
        gachaIcons.transform.localPosition = new Vector3(0, 0, 0);
        // CoroutineCreateGachaExitBtn finds the grid by this name to attach the duplicate popup.
        gachaIcons.name = "ShopGachaIconList";
        //宝箱が表示されてから数秒後に演出開始
        StartCoroutine("CoroutineWaitTreasureIcon", 1.5f);
    }

    /// <summary>
    /// Schedules one CreateGachaPopInterval per rare index, 3 s apart starting at 1 s, then the
    /// exit button at the next slot. With two rare draws, popups come at 1 s and 4 s and the exit
    /// button at 7 s; with none, the exit button comes at 1 s.
    /// </summary>
    void CheckRareItem()//レア度表示
    {
        if (rareGradeList.Count == 0)
        {
            StartCoroutine("CoroutineCreateGachaExitBtn", 1.0f);
            return;
        }
        float t = 1.0f;
        foreach(int rIdx in rareGradeList)
        {
            Invoke("CreateGachaPopInterval", t);
            t += 3;
        }
        StartCoroutine("CoroutineCreateGachaExitBtn", t);
    }

    void CreateGachaPopInterval()
    {
        // Each call takes the first index still in rareGradeList and removes it, so the scheduled
        // calls go through the list in order. Leaving the loop right after Remove keeps the
        // enumeration from running over the changed list.
        DataGacha mGcha = null;
        foreach (int rIdx in rareGradeList)
        {
            mGcha = gachaList[rIdx];
            rareGradeList.Remove(rIdx);
            break;
        }
        // If the list is already empty, no popup is shown.
        if (mGcha == null) return;
        DispGachaGetPopup(mGcha.GetItemKind(), mGcha.GetItemId(), true);
        // Each replay gets its own white fade layer, and its popup is destroyed after 2.5 s,
        // before the next replay 3 s later.
        GameObject fadeLayer = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/CommonFadeInWhite"), new Vector3(1, 1, 1), Quaternion.identity);
        fadeLayer.transform.parent = gameObject.transform;
        fadeLayer.transform.localScale = new Vector3(1, 1, 1);
        fadeLayer.transform.localPosition = new Vector3(0, 0, 0);
        fadeLayer.name = "WhiteFadeLayer";
        Destroy(gameObject.transform.FindChild("PopupGacha").gameObject, 2.5f);
    }

    IEnumerator CoroutineCreateGachaExitBtn(float t)
    {
        // Waits t seconds, then places the exit button 350 units below centre and sets its onClick
        // to GachaExitAction.
        yield return new WaitForSeconds(t);
        GameObject exitBtn = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ShopGachaExitBtn"), new Vector3(1, 1, 1), Quaternion.identity);
        exitBtn.transform.parent = gameObject.transform;
        exitBtn.transform.localScale = new Vector3(1, 1, 1);
        exitBtn.transform.localPosition = new Vector3(0, -350, 0);
        exitBtn.name = "GachaExitBtn";
        UIButton bout = exitBtn.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(bout.onClick, new EventDelegate.Callback(GachaExitAction));
        StopCoroutine("CoroutineCreateGachaExitBtn");
        // The duplicate popup attaches to PopupGacha for a single draw, or to ShopGachaIconList
        // for a ten-draw, so that object must exist by this time.
        if (dupleFlg)
        {
            if (shmc.GetGachaSelectCount() == 1)
            {
                GameObject dupliPopup = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupGachaDuplicate"), new Vector3(1, 1, 1), Quaternion.identity);
                dupliPopup.transform.parent = gameObject.transform.FindChild("PopupGacha").gameObject.transform;
                dupliPopup.transform.localScale = new Vector3(1, 1, 1);
                dupliPopup.transform.localPosition = new Vector3(0, 0, 0);
                dupliPopup.name = "PopupDuplicate";
            }
            else if (shmc.GetGachaSelectCount() == 10)
            {
                GameObject dupliPopup = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PopupGachaDuplicate"), new Vector3(1, 1, 1), Quaternion.identity);
                dupliPopup.transform.parent = gameObject.transform.FindChild("ShopGachaIconList").gameObject.transform;
                dupliPopup.transform.localScale = new Vector3(1, 1, 1);
                dupliPopup.transform.localPosition = new Vector3(0, 0, 0);
                dupliPopup.name = "PopupDuplicate";
            }
        }
    }


    //宝箱が表示されてから演出を始める命令
    IEnumerator CoroutineWaitTreasureIcon(float t)
    {
        // Waits until the grid has been visible for t seconds, then starts revealing icons every
        // 0.1 s.
        yield return new WaitForSeconds(t);//sec 
        StopCoroutine("CoroutineWaitTreasureIcon");
        StartCoroutine("CoroutineOpenTreasureIcon", 0.1f);
    }

    IEnumerator CoroutineOpenTreasureIcon(float t)
    {
        // A new list for each run; CheckRareItem and CreateGachaPopInterval use it up.
        rareGradeList = new List<int>();
        int tIdx = 0;
        int gra = 0;
        while (true)
        {
            yield return new WaitForSeconds(t);
            //イベント登録
            GameObject tIcon = gachaIcons.transform.FindChild("Sprite-treasure_" + string.Format("{0:D2}", tIdx)).gameObject;
            ParticleSetting.StartParticle("BattlePanelSuccess/BattlePanelSuccess", new Vector3(4, 4, 5), new Vector3(tIcon.transform.localPosition.x, tIcon.transform.localPosition.y, 0), true);
            //アニメーション登録
            gra = OpenGashaTreasureIcon(tIdx);
            // Grade 4 or higher queues the icon's index for a popup replay; duplicates return 1
            // and are never queued.
            if (4 <= gra)
            {
                rareGradeList.Add(tIdx);
            }
            tIdx++;
            // After the tenth reveal (tIdx reaches 10), stops itself and passes the rare indices
            // to CheckRareItem.
            if (10 <= tIdx)
            {
                StopCoroutine("CoroutineOpenTreasureIcon");
                CheckRareItem();
            }
        }
    }

}
