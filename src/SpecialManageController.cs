/*
 * Runs the Special menu. Its top page has buttons that swap in sub-pages for serial-code entry,
 * present claiming, the catalogue, news and a logic-puzzle list. Each sub-page is a prefab
 * instantiated under the scene object "Special" and given a fixed name, so later code can find or
 * destroy it by path. The integer nowPage records which sub-page is showing, so BackSpecialPage
 * knows what to tear down and what to rebuild. Server calls go through the shared
 * WwwManageController, and a public Receive… method named by string decodes each reply through
 * JsonManage and updates inventory, clovers and popups. Catalogue pages compare
 * DataCharacterKataribedia records with LoadXmlData master lists, animate progress sliders with
 * coroutines, and use pediaTouch to ignore repeated taps.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Component for the Special scene. Awake and Start look up their collaborators by GameObject name,
/// so those objects must exist and be active when this component wakes.
/// </summary>
public class SpecialManageController : MonoBehaviour
{

    public GameObject gdmc;
    /// <summary>
    /// Inventory store that receives granted weapons, items, armors, seals and fashions when a gift
    /// or serial reward succeeds.
    /// </summary>
    private DataCharacterAllInventry dcai;
    /// <summary>
    /// Player status: supplies the unique id sent with server requests and holds the clover balance
    /// that rewards add to.
    /// </summary>
    private DataCharacterStatus charaData;
    /// <summary>
    /// Shared flags read and written here: the news flag, the pre-registration flag and the
    /// mini-game flag.
    /// </summary>
    private DataCharacterCommon dccom;
    /// <summary>
    /// Catalogue records. Its per-kind lists give the collected counts for the progress meters, and
    /// its Search…Record methods decide whether an icon is revealed.
    /// </summary>
    private DataCharacterKataribedia dcdia;
    /// <summary>
    /// Mini-game data: best scores decide whether a puzzle counts as cleared, and SetLogicIdNow
    /// passes the chosen puzzle to the next scene.
    /// </summary>
    private DataCharacterMiniGame dcmg;
    /// <summary>
    /// Quest progress, used to count replays that are unlocked and to grey out replay icons for
    /// quests not yet played.
    /// </summary>
    private DataCharacterQuestProgress charaProgress;
    /// <summary>
    /// Header, refreshed with UpdateClover after each clover grant so the new balance shows.
    /// </summary>
    private MenuHeader mhd;
    /// <summary>
    /// Footer, told through DestroyNoticeMark to drop its notice marks once a gift has been
    /// claimed.
    /// </summary>
    private MenuFooter mft;
    /// <summary>
    /// Master data: weapon, armor, item, fashion, enemy, NPC, quest-animation and logic-puzzle
    /// lists, plus per-id lookups.
    /// </summary>
    private LoadXmlData loadXmlObj;

    /// <summary>
    /// The "Special" scene object. Every sub-page, popup and the back button live beneath it, and
    /// all FindChild paths here are relative to it.
    /// </summary>
    private GameObject rootObj;

    // ゲージ
    private GameObject equipMeter;
    /// <summary>
    /// Slider objects of the catalogue top. Each is set in DispSpecialBedia and moved by its
    /// matching CoroutineIncreaseProgress…Meter, so each is only valid while SpecialBediaObj
    /// exists.
    /// </summary>
    private GameObject itemMeter;
    private GameObject fashionMeter;
    private GameObject gamerusMeter;
    private GameObject npcMeter;
    private GameObject replayMeter;

    /// <summary>
    /// Target fill for each meter as a 0–1 fraction, for example 0.25 for 25 percent. The matching
    /// coroutine stops once its slider reaches this value.
    /// </summary>
    private float equipPer;
    private float itemPer;
    private float fashionPer;
    private float gamerusPer;
    private float npcPer;
    private float replayPer;

    /// <summary>
    /// Current page. Its values are listed at the top of BackSpecialPage, which branches on it.
    /// </summary>
    private int nowPage;
    /// <summary>
    /// Selected tab inside a catalogue list: 2 or 3 for weapon or armor on the equipment page, and
    /// 1 to 5 for the fashion type filter on the fashion page.
    /// </summary>
    private int activeTab;

    /// <summary>
    /// True while a catalogue detail is being opened. DispPediaDetail ignores taps while it is set;
    /// DispSpecialBedia clears it, and so does InvokeInvalidFlgDelay half a second after a list is
    /// built.
    /// </summary>
    private bool pediaTouch;

    /// <summary>
    /// Caches the data components by scene-object name before any Start runs. GameObject.Find only
    /// sees active objects, so a renamed or inactive holder makes its lookup fail here.
    /// </summary>
    void Awake()
    {
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
        dcai = GameObject.Find("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry>();
        dccom = GameObject.Find("CharacterDataCommon").gameObject.GetComponent<DataCharacterCommon>();
        dcdia = GameObject.Find("CharacterDataKataribedia").gameObject.GetComponent<DataCharacterKataribedia>();
        dcmg = GameObject.Find("CharacterDataMiniGame").gameObject.GetComponent<DataCharacterMiniGame>();
        charaData = GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
        charaProgress = GameObject.Find("CharacterDataQuestProgress").gameObject.GetComponent<DataCharacterQuestProgress>();
        mhd = GameObject.Find("Sprite-Header").gameObject.GetComponent<MenuHeader>();
        mft = GameObject.Find("Sprite-Footer").gameObject.GetComponent<MenuFooter>();
    }

    // Use this for initialization
    void Start()
    {
        // Root lookup happens in Start rather than Awake, and every page builder below depends on
        // it being set.
        rootObj = GameObject.Find("Special").gameObject;

        // The top page has no back target, so the back button stays hidden until a sub-page is
        // opened.
        rootObj.transform.FindChild("Button-back").gameObject.SetActive(false);

        // Builds the top page first. nowPage is assigned afterwards, and DispSpecialTop does not
        // read it.
        DispSpecialTop();

        nowPage = 1;

        // Initialises the sprite tool settings once per scene entry, after the first page is
        // built.
        SpriteStudioSetting.InitSpriteStudioSetting();
    }

    /**
     * SPECIALトップ画面
     * */
    private void DispSpecialTop()
    {
        // 前に表示されていたフィールドがあれば削除
        if (null != rootObj.transform.FindChild("SpecialTopObj"))
        {
            // Destroy is deferred to the end of the frame. The old SpecialTopObj therefore still
            // exists while the new one gets the same name, and path lookups this frame can find
            // either one.
            Destroy(rootObj.transform.FindChild("SpecialTopObj").gameObject);
        }

        // インスタンス化する
        GameObject obj = Instantiate(Resources.Load("Prefabs/SpecialTop"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

        // Parenting first and then resetting local scale and position places the prefab at the
        // root's origin at unit scale. The same three-step pattern is used for every instantiated
        // object in this class.
        obj.transform.parent = rootObj.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        // Other methods find and destroy this page through the name "SpecialTopObj", so it must
        // not change.
        obj.name = "SpecialTopObj";

        // シリアルコードボタン
        UIButton button1 = obj.transform.FindChild("Button-SerialCode").gameObject.GetComponent("UIButton") as UIButton;
        // EventDelegate.Set replaces the button's click list instead of adding to it, so
        // rebuilding the page does not stack handlers.
        EventDelegate.Set(button1.onClick, DispSpecialSerialCode);

        // プレゼントボタン
        UIButton button2 = obj.transform.FindChild("Button-Present").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(button2.onClick, DispSpecialPresent);

        // カタログボタン
        UIButton button3 = obj.transform.FindChild("Button-Bedia").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(button3.onClick, DispSpecialBedia);

        // おたよりボタン
        UIButton button4 = obj.transform.FindChild("Button-News").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(button4.onClick, DispSpecialNews);

        // 論理パズルボタン
        UIButton button5 = obj.transform.FindChild("Button-TenLogic").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(button5.onClick, DispLogicPuzzleList);

        // A notice badge is added to the Present button only while the footer shows NoticeMark_2.
        // That is the same condition DispSpecialPresent uses to badge the login-gift button.
        if (null != GameObject.Find("Sprite-Footer").gameObject.transform.FindChild("NoticeMark_2"))
        {
            GameObject noticeObj = Instantiate(Resources.Load("Prefabs/FooterNotice"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
            noticeObj.transform.parent = obj.transform.FindChild("Button-Present").gameObject.transform;
            noticeObj.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            noticeObj.transform.localPosition = new Vector3(160f, 50f, 0f);
            noticeObj.name = "Notice1";
        }

        // new表記の設定
        if (dccom.GetNewsFlg())
        {
            // Shows the "today" marker on the News button when the common news flag is set.
            obj.transform.FindChild("Button-News/Background/Sprite-Today").gameObject.SetActive(true);
        }

        // Asks the server whether the serial-code button should be shown. The reply goes to
        // ReceiveDispSerialJudge, which turns the button on.
        WwwManageController wwwMng = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("type", 5.ToString());

        // The receiver object and function name are registered before PostParam. The string has to
        // match the public method that handles the reply.
        wwwMng.RegisterReceiveObject(this.gameObject);
        wwwMng.RegisterReceiveFunc("ReceiveDispSerialJudge");
        // This check runs quietly: no loading display, and null error and timeout handlers, so a
        // failed request leaves the serial button in the prefab's default state.
        wwwMng.SetIsLoadDisp(false);
        wwwMng.RegisterErrorFunc(null);
        wwwMng.RegisterTimeOutFunc(null);
        wwwMng.PostParam("http://203.0.113.10/app", param);
    }

    /**
     * シリアルコード入力画面
     * */
    private void DispSpecialSerialCode()
    {
        // Page 3 tells BackSpecialPage to destroy SpecialSerialObj and return to the top.
        nowPage = 3;

        rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);

        // 前に表示されていたフィールドがあれば削除
        if (null != rootObj.transform.FindChild("SpecialTopObj"))
        {
            Destroy(rootObj.transform.FindChild("SpecialTopObj").gameObject);
        }

        // インスタンス化する
        GameObject obj = Instantiate(Resources.Load("Prefabs/SpecialSerial"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

        obj.transform.parent = rootObj.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        obj.name = "SpecialSerialObj";

        // Before the pre-registration reward has been claimed, submitting the input calls
        // SubmitInputSerialCode. After the reward, the input is hidden and the finished marker
        // shows in its place.
        if (!dccom.GetPreRegFlg())
        {
            // NEW TIMEキャンペーン入力欄
            UIInput newTimeInput = obj.transform.FindChild("Sprite-PreReg/Input").gameObject.GetComponent("UIInput") as UIInput;
            EventDelegate.Set(newTimeInput.onSubmit, SubmitInputSerialCode);
        }
        else
        {
            obj.transform.FindChild("Sprite-PreReg/Input").gameObject.SetActive(false);
            obj.transform.FindChild("Sprite-PreReg/Sprite-Finished").gameObject.SetActive(true);
        }
    }

    /**
     * プレゼント確認画面
     * */
    private void DispSpecialPresent()
    {
        // Page 2 tells BackSpecialPage to remove the present page and any open friend-gift list.
        nowPage = 2;

        rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);

        // 前に表示されていたフィールドがあれば削除
        if (null != rootObj.transform.FindChild("SpecialTopObj"))
        {
            Destroy(rootObj.transform.FindChild("SpecialTopObj").gameObject);
        }

        // インスタンス化する
        GameObject obj = Instantiate(Resources.Load("Prefabs/SpecialPresent"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

        obj.transform.parent = rootObj.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        obj.name = "SpecialPresentObj";

        // 友達ギフトプレゼント
        UIButton button1 = obj.transform.FindChild("Sprite-FriendGift/Button-Gift").gameObject.GetComponent("UIButton") as UIButton;
        // Claims the friend gift on the server; the result arrives in ReceiveResultFriendGift.
        EventDelegate.Set(button1.onClick, RequestGetFriendGift);

        // ログインボーナスプレゼント
        UIButton button2 = obj.transform.FindChild("Sprite-LoginGift/Button-Gift").gameObject.GetComponent("UIButton") as UIButton;
        // Claims the login bonus on the server; the result arrives in ReceiveResultLoginGift.
        EventDelegate.Set(button2.onClick, RequestGetLoginGift);

        // 友達ギフトボーナス一覧
        UIButton button3 = obj.transform.FindChild("Sprite-FriendGift/Button-GiftList").gameObject.GetComponent("UIButton") as UIButton;
        // Fetches the friend-gift reward table, which ReceiveFriendGiftList shows over this page.
        EventDelegate.Set(button3.onClick, RequestFriendGiftList);

        // お知らせマーク
        if (null != GameObject.Find("Sprite-Footer").gameObject.transform.FindChild("NoticeMark_1"))
        {
            GameObject noticeObj = Instantiate(Resources.Load("Prefabs/FooterNotice"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
            noticeObj.transform.parent = obj.transform.FindChild("Sprite-FriendGift/Button-Gift").gameObject.transform;
            noticeObj.transform.localScale = new Vector3(1f, 1f, 1f);
            noticeObj.transform.localPosition = new Vector3(150f, 30f, 0f);
            noticeObj.name = "Notice1";
        }

        if (null != GameObject.Find("Sprite-Footer").gameObject.transform.FindChild("NoticeMark_2"))
        {
            GameObject noticeObj = Instantiate(Resources.Load("Prefabs/FooterNotice"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
            noticeObj.transform.parent = obj.transform.FindChild("Sprite-LoginGift/Button-Gift").gameObject.transform;
            noticeObj.transform.localScale = new Vector3(1f, 1f, 1f);
            noticeObj.transform.localPosition = new Vector3(200f, 30f, 0f);
            noticeObj.name = "Notice2";
        }
    }

    /**
     * カタリベディア図鑑
     * */
    private void DispSpecialBedia()
    {
        // Page 4 is the catalogue top. BackSpecialPage stops the meter coroutines before returning
        // from it to the top.
        nowPage = 4;

        rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);

        // 前に表示されていたフィールドがあれば削除
        if (null != rootObj.transform.FindChild("SpecialTopObj"))
        {
            Destroy(rootObj.transform.FindChild("SpecialTopObj").gameObject);
        }

        // インスタンス化する
        GameObject obj = Instantiate(Resources.Load("Prefabs/SpecialBediaSelect"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

        obj.transform.parent = rootObj.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        // Named "SpecialBediaObj" so DispPediaDetail and BackSpecialPage can destroy it when a
        // category is opened or the user goes back.
        obj.name = "SpecialBediaObj";

        // 二重タップ防止の無効化フラグをOFFにする
        pediaTouch = false;

        // Each child's tag, parsed as an integer, picks the category it shows: 1 equipment, 2
        // items, 3 fashion, 4 enemies, 5 characters, 6 replays. Other children fall through to
        // default. A tag that is not numeric makes int.Parse throw.
        foreach (Transform child in obj.transform)
        {
            int collectPer;
            int targetCnt;
            float per;

            // Each case follows the same recipe. It counts collected entries against the master
            // list, writes "collected/total", writes the percentage rounded up, stores the slider
            // object and its 0–1 target, then starts that slider's coroutine.
            switch (int.Parse(child.gameObject.tag))
            {
                case 1:
                    // 装備
                    collectPer = dcdia.wepBediaList.Count + dcdia.amrBediaList.Count;
                    targetCnt = loadXmlObj.GetWeaponList().Count + loadXmlObj.GetArmorList().Count;

                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Prog").GetComponent<UILabel>().text = collectPer + "/" + targetCnt;
                    per = ((float)(collectPer) / (float)(targetCnt)) * 100;
                    // CeilToInt rounds up, so 12.5 percent is shown as "13%" and any nonzero
                    // fraction shows at least 1 percent.
                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Per").GetComponent<UILabel>().text = Mathf.CeilToInt(per) + "%";
                    equipMeter = child.gameObject.transform.FindChild("Sprite-Frame/Slider-Prog").gameObject;
                    equipPer = per / 100;
                    // The coroutine is started by string name because StopProgMeterCoroutine stops
                    // it by the same string, and Unity's string-based StopCoroutine only stops
                    // coroutines started that way.
                    StartCoroutine("CoroutineIncreaseProgressEquipMeter", 0.001f);
                    break;
                case 2:
                    // アイテム
                    collectPer = dcdia.iteBediaList.Count;
                    targetCnt = loadXmlObj.GetItemList().Count;

                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Prog").GetComponent<UILabel>().text = collectPer + "/" + targetCnt;
                    per = ((float)(collectPer) / (float)(targetCnt)) * 100;
                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Per").GetComponent<UILabel>().text = Mathf.CeilToInt(per) + "%";
                    itemMeter = child.gameObject.transform.FindChild("Sprite-Frame/Slider-Prog").gameObject;
                    itemPer = per / 100;
                    StartCoroutine("CoroutineIncreaseProgressItemMeter", 0.001f);
                    break;
                case 3:
                    // 着せ替え服
                    collectPer = dcdia.fasBediaList.Count;
                    targetCnt = loadXmlObj.GetFashionList().Count;

                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Prog").GetComponent<UILabel>().text = collectPer + "/" + targetCnt;
                    per = ((float)(collectPer) / (float)(targetCnt)) * 100;
                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Per").GetComponent<UILabel>().text = Mathf.CeilToInt(per) + "%";
                    fashionMeter = child.gameObject.transform.FindChild("Sprite-Frame/Slider-Prog").gameObject;
                    fashionPer = per / 100;
                    StartCoroutine("CoroutineIncreaseProgressFashionMeter", 0.001f);
                    break;
                case 4:
                    // ガーラス一覧
                    collectPer = dcdia.eneBediaList.Count;
                    targetCnt = loadXmlObj.GetEnemyList().Count;

                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Prog").GetComponent<UILabel>().text = collectPer + "/" + targetCnt;
                    per = ((float)(collectPer) / (float)(targetCnt)) * 100;
                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Per").GetComponent<UILabel>().text = Mathf.CeilToInt(per) + "%";
                    gamerusMeter = child.gameObject.transform.FindChild("Sprite-Frame/Slider-Prog").gameObject;
                    gamerusPer = per / 100;
                    StartCoroutine("CoroutineIncreaseProgressGamerusMeter", 0.001f);
                    break;
                case 5:
                    // キャラクター
                    collectPer = dcdia.npcBediaList.Count;
                    targetCnt = loadXmlObj.GetNpcList().Count;

                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Prog").GetComponent<UILabel>().text = collectPer + "/" + targetCnt;
                    per = ((float)(collectPer) / (float)(targetCnt)) * 100;
                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Per").GetComponent<UILabel>().text = Mathf.CeilToInt(per) + "%";
                    npcMeter = child.gameObject.transform.FindChild("Sprite-Frame/Slider-Prog").gameObject;
                    npcPer = per / 100;
                    StartCoroutine("CoroutineIncreaseProgressNpcMeter", 0.001f);
                    break;
                case 6:
                    // リプレイ
                    collectPer = 0;
                    // 進捗データ取得貯め込み
                    List<int> replayQuestNoList = loadXmlObj.GetQuestAnimationAllQuestNo();

                    // リプレイに紐づくクエストが遊んであったときの処理
                    foreach (int questNo in replayQuestNoList)
                    {
                        if (charaProgress.GetQuestProgress(questNo))
                        {
                            collectPer = collectPer + 1;
                        }
                    }

                    // The total comes from the animation list, while the collected count loops
                    // over a separate quest-number list, so the two lists are assumed to cover the
                    // same quests.
                    targetCnt = loadXmlObj.GetQuestAnimationList().Count; // リプレイに表示されるクエスト数

                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Prog").GetComponent<UILabel>().text = collectPer + "/" + targetCnt;
                    per = ((float)(collectPer) / (float)(targetCnt)) * 100;
                    child.gameObject.transform.FindChild("Sprite-Frame/Label-Per").GetComponent<UILabel>().text = Mathf.CeilToInt(per) + "%";
                    replayMeter = child.gameObject.transform.FindChild("Sprite-Frame/Slider-Prog").gameObject;
                    replayPer = per / 100;
                    StartCoroutine("CoroutineIncreaseProgressReplayMeter", 0.001f);
                    break;
                default:
                    break;
            }
        }
    }

    /**
     * おたより
     * */
    private void DispSpecialNews()
    {
        // News does not build its page here. SpecialNewsObj is created in ReceiveDispNewsList once
        // the server replies, and the back button is hidden there.
        nowPage = 6;

        // 前に表示されていたフィールドがあれば削除
        if (null != rootObj.transform.FindChild("SpecialTopObj"))
        {
            Destroy(rootObj.transform.FindChild("SpecialTopObj").gameObject);
        }

        WwwManageController wwwMng = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        Dictionary<string, string> param = new Dictionary<string, string>();
        // Requests the first page of news; the reply goes to ReceiveDispNewsList.
        param.Add("type", 3.ToString());
        param.Add("page", "1");
        param.Add("disp_cnt", "0");

        wwwMng.RegisterReceiveObject(this.gameObject);
        wwwMng.RegisterReceiveFunc("ReceiveDispNewsList");
        wwwMng.PostParam("http://203.0.113.10/app", param);
    }

    /**
     * カタリベディア進捗ゲージのハンドル動作を停止
     * */
    private void StopProgMeterCoroutine()
    {
        // Called before the catalogue top is destroyed. The running coroutines write to the meter
        // objects inside it and would otherwise keep touching sliders that no longer exist.
        StopCoroutine("CoroutineIncreaseProgressEquipMeter");
        StopCoroutine("CoroutineIncreaseProgressItemMeter");
        StopCoroutine("CoroutineIncreaseProgressFashionMeter");
        StopCoroutine("CoroutineIncreaseProgressGamerusMeter");
        StopCoroutine("CoroutineIncreaseProgressNpcMeter");
        StopCoroutine("CoroutineIncreaseProgressReplayMeter");
    }

    /**
     * 武器防具切り替えタブ
     * */
    private void DispEquipTab()
    {
        // インスタンス化する
        if (null != rootObj.transform.FindChild("PediaList/EquipTab"))
        {
            Destroy(rootObj.transform.FindChild("PediaList/EquipTab").gameObject);
        }

        GameObject obj = Instantiate(Resources.Load("Prefabs/EquipChgTab"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

        obj.transform.parent = rootObj.transform.FindChild("PediaList").gameObject.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 300f, 0f);

        obj.name = "EquipTab";

        // Every tab first goes back to white, then only the tab matching activeTab is greyed to
        // mark it as selected.
        foreach (Transform child in obj.transform)
        {
            child.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.white;
        }

        switch (activeTab)
        {
            case 2:
                // 武器
                obj.transform.FindChild("Button-TabWeapon").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.gray;
                break;
            case 3:
                // 防具
                obj.transform.FindChild("Button-TabArmor").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.gray;
                break;
            default:
                break;
        }

        // The prefab's EquipTabAction is swapped for PediaEquipTabAction so these tabs drive the
        // catalogue instead of the equipment screen. Destroy is deferred, so both components exist
        // until the end of the frame.
        Destroy(obj.transform.FindChild("Button-TabWeapon").gameObject.GetComponent<EquipTabAction>());
        Destroy(obj.transform.FindChild("Button-TabArmor").gameObject.GetComponent<EquipTabAction>());
        obj.transform.FindChild("Button-TabWeapon").gameObject.AddComponent<PediaEquipTabAction>();
        obj.transform.FindChild("Button-TabArmor").gameObject.AddComponent<PediaEquipTabAction>();
    }

    /**
     * アイテムの武器一覧グリッド表示
     * */
    private void DispPediaWeaponList()
    {
        // The tab strip is rebuilt first so its highlight follows the activeTab that
        // ReceiveSelectTab or DispPediaDetail has just set.
        DispEquipTab();

        // インジケータ追加
        GameObject obj = Instantiate(Resources.Load("Prefabs/CommonLoading"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        obj.name = "Sprite-Loading";
        obj.transform.parent = rootObj.transform.FindChild("PediaList").transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        // ScrollView取得
        GameObject scrollView = rootObj.transform.FindChild("PediaList/DispEquipIcon/Scroll View").gameObject;
        scrollView.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);

        // Grid取得
        GameObject itemGrid = scrollView.transform.FindChild("Grid-DispEquipIcon").gameObject;
        // Clears the icons of the previous tab. Destroy is deferred, which makes destroying
        // children while enumerating the transform workable.
        foreach (Transform child in itemGrid.transform)
        {
            Destroy(child.gameObject);
        }

        // 武器リスト一覧
        foreach (Dictionary<string, string> row in loadXmlObj.GetWeaponList())
        {
            // Each master row is resolved through weapon_no to a full record. The icon name,
            // sprite and id label use the four-digit padded weapon id, so id 12 gives
            // "Button-WeaponIcon0012" and "weapon_icon_0012".
            DataWeapon dataWep = loadXmlObj.GetWeaponsInfo(uint.Parse(row["weapon_no"]));

            GameObject obj2 = Instantiate(Resources.Load("Prefabs/WeaponIcon"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

            obj2.transform.parent = scrollView.transform.FindChild("Grid-DispEquipIcon").transform;
            obj2.transform.localScale = new Vector3(1f, 1f, 1f);
            obj2.transform.localPosition = new Vector3(0f, 0f, 0f);

            obj2.name = "Button-WeaponIcon" + string.Format("{0:D4}", dataWep.GetWeaponId());

            // The tag is the two-digit string "02". The other lists use "03" for armor, "01"
            // items, "05" fashion, "06" enemies and "07" characters.
            obj2.tag = string.Format("{0:D2}", 2); // アイコンタグ

            obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "weapon_icon_" + string.Format("{0:D4}", dataWep.GetWeaponId());
            obj2.transform.FindChild("Label-Level").gameObject.SetActive(false);
            obj2.transform.FindChild("Label-UniqueId").gameObject.GetComponent<UILabel>().text = dataWep.GetWeaponId().ToString();

            // Weapons not yet collected show the common question-mark sprite and get no touch
            // action, so only collected icons respond to taps.
            bool found = dcdia.SearchWeaponRecord((int)dataWep.GetWeaponId());
            if (!found)
            {
                // 未取得の場合はハテナマークを表示
                GameObject resImage = (Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject);
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "pedia_icon_0000";
            }
            else
            {
                obj2.AddComponent<PediaIconTouchAction>();
            }
            // Removes the equip-change behaviour the icon prefab carries, so tapping a catalogue
            // icon does not equip anything.
            Destroy(obj2.GetComponent<EquipChgAction>());
        }

        // Found globally by name, which assumes only one "Grid-DispEquipIcon" is active in the
        // scene. repositionNow asks the UIGrid to lay out the new icons.
        Transform grid = GameObject.Find("Grid-DispEquipIcon").transform;
        grid.GetComponent<UIGrid>().repositionNow = true;

        if (null != obj)
        {
            Destroy(obj);
        }

        // Taps resume half a second after the list is built, through InvokeInvalidFlgDelay
        // clearing pediaTouch.
        Invoke("InvokeInvalidFlgDelay", 0.5f);
    }

    /**
     * アイテムの防具一覧グリッド表示
     * */
    private void DispPediaArmorList()
    {
        // Armor counterpart of DispPediaWeaponList: the same steps, with armor_no,
        // "Button-ArmorIcon", tag "03" and the armor record search.
        DispEquipTab();

        // インジケータ追加
        GameObject obj = Instantiate(Resources.Load("Prefabs/CommonLoading"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        obj.name = "Sprite-Loading";
        obj.transform.parent = rootObj.transform.FindChild("PediaList").transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        // ScrollView取得
        GameObject scrollView = rootObj.transform.FindChild("PediaList/DispEquipIcon/Scroll View").gameObject;
        scrollView.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);

        // Grid取得
        GameObject itemGrid = scrollView.transform.FindChild("Grid-DispEquipIcon").gameObject;
        foreach (Transform child in itemGrid.transform)
        {
            Destroy(child.gameObject);
        }

        // 防具リスト一覧
        foreach (Dictionary<string, string> row in loadXmlObj.GetArmorList())
        {
            DataArmor dataArmor = loadXmlObj.GetArmorsInfo(uint.Parse(row["armor_no"]));

            GameObject obj2 = Instantiate(Resources.Load("Prefabs/ArmorIcon"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

            obj2.transform.parent = scrollView.transform.FindChild("Grid-DispEquipIcon").transform;
            obj2.transform.localScale = new Vector3(1f, 1f, 1f);
            obj2.transform.localPosition = new Vector3(0f, 0f, 0f);

            obj2.name = "Button-ArmorIcon" + string.Format("{0:D4}", dataArmor.GetArmorId());

            obj2.tag = string.Format("{0:D2}", 3); // アイコンタグ

            obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "armor_icon_" + string.Format("{0:D4}", dataArmor.GetArmorId());
            obj2.transform.FindChild("Label-Level").gameObject.SetActive(false);
            obj2.transform.FindChild("Label-UniqueId").gameObject.GetComponent<UILabel>().text = dataArmor.GetArmorId().ToString();

            bool found = dcdia.SearchArmorRecord((int)dataArmor.GetArmorId());
            if (!found)
            {
                // 未取得の場合はハテナマークを表示
                GameObject resImage = (Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject);
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "pedia_icon_0000";
            }
            else
            {
                obj2.AddComponent<PediaIconTouchAction>();
            }
            Destroy(obj2.GetComponent<EquipChgAction>());
        }

        Transform grid = GameObject.Find("Grid-DispEquipIcon").transform;
        grid.GetComponent<UIGrid>().repositionNow = true;

        if (null != obj)
        {
            Destroy(obj);
        }

        Invoke("InvokeInvalidFlgDelay", 0.5f);
    }

    /**
     * アイテムの一覧グリッド表示
     * */
    private void DispPediaItemList()
    {
        // インジケータ追加
        GameObject obj = Instantiate(Resources.Load("Prefabs/CommonLoading"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        obj.name = "Sprite-Loading";
        obj.transform.parent = rootObj.transform.FindChild("PediaList").transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        // アイテム
        foreach (Dictionary<string, string> row in loadXmlObj.GetItemList())
        {
            DataItem dataItem = loadXmlObj.GetItemsInfo(uint.Parse(row["item_no"]));

            GameObject obj2 = Instantiate(Resources.Load("Prefabs/ItemIcon"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

            // The grid is found through the full path under PediaList, so the SpecialPediaItem
            // prefab must contain that hierarchy.
            obj2.transform.parent = rootObj.transform.FindChild("PediaList/DispItemIcon/Scroll View/Grid-DispItemIcon").transform;
            obj2.transform.localScale = new Vector3(1f, 1f, 1f);
            obj2.transform.localPosition = new Vector3(0f, 0f, 0f);

            obj2.name = "Button-ItemIcon" + string.Format("{0:D4}", dataItem.GetItemNo());

            obj2.tag = string.Format("{0:D2}", 1); // アイコンタグ

            obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "item_icon_" + string.Format("{0:D4}", dataItem.GetItemNo());
            // Catalogue icons hide the stock count; the item id goes into the ItemId label
            // instead.
            obj2.transform.FindChild("Label-ItemStock").gameObject.SetActive(false); // アイテムのストック数は表示しない
            obj2.transform.FindChild("ItemId").gameObject.GetComponent<UILabel>().text = dataItem.GetItemNo().ToString();

            bool found = dcdia.SearchItemRecord((int)dataItem.GetItemNo());
            if (!found)
            {
                // 未取得の場合はハテナマークを表示
                GameObject resImage = (Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject);
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "pedia_icon_0000";
            }
            else
            {
                obj2.AddComponent<PediaIconTouchAction>();
            }
            // Removes the item-set behaviour from the prefab so tapping only opens catalogue
            // detail.
            Destroy(obj2.GetComponent<ItemSetAction>());
        }

        Transform grid1 = GameObject.Find("Grid-DispItemIcon").transform;
        grid1.GetComponent<UIGrid>().repositionNow = true;

        if (null != obj)
        {
            Destroy(obj);
        }

        Invoke("InvokeInvalidFlgDelay", 0.5f);
    }

    /**
     * 着せ替えタブ
     * */
    private void DispFashionTab()
    {
        // インスタンス化する
        if (null != rootObj.transform.FindChild("PediaList/FashionTab"))
        {
            Destroy(rootObj.transform.FindChild("PediaList/FashionTab").gameObject);
        }

        GameObject obj = Instantiate(Resources.Load("Prefabs/FashionTab"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

        obj.transform.parent = rootObj.transform.FindChild("PediaList").gameObject.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 300f, 0f);

        obj.name = "FashionTab";

        foreach (Transform child in obj.transform)
        {
            child.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.white;
        }

        switch (activeTab)
        {
            case 1:
                obj.transform.FindChild("Button-TabFace").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.gray;
                break;
            case 2:
                obj.transform.FindChild("Button-TabHair").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.gray;
                break;
            case 3:
                obj.transform.FindChild("Button-TabTop").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.gray;
                break;
            case 4:
                obj.transform.FindChild("Button-TabBottom").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.gray;
                break;
            case 5:
                obj.transform.FindChild("Button-TabAcc").gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.gray;
                break;
            default:
                break;
        }

        // Each tab's FashionTabAction is replaced by PediaFashionTabAction, so tab presses reach
        // ReceiveSelectTab through the catalogue path.
        foreach (Transform child in obj.transform)
        {
            Destroy(child.gameObject.GetComponent<FashionTabAction>());
            child.gameObject.AddComponent<PediaFashionTabAction>();
        }
    }

    /**
     * 着せ替え一覧一覧グリッド表示
     * */
    private void DispPediaFashionList()
    {
        // Called again on every fashion tab change. The strip, scroll position and grid are reset
        // each time, and only the fashions of the selected type are listed.
        DispFashionTab();

        // インジケータ追加
        GameObject obj = Instantiate(Resources.Load("Prefabs/CommonLoading"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        obj.name = "Sprite-Loading";
        obj.transform.parent = rootObj.transform.FindChild("PediaList").transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        // ScrollView取得
        GameObject scrollView = rootObj.transform.FindChild("PediaList/DispFashionIcon/Scroll View").gameObject;
        scrollView.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);

        // Grid取得
        GameObject itemGrid = scrollView.transform.FindChild("Grid-DispFashionIcon").gameObject;
        foreach (Transform child in itemGrid.transform)
        {
            Destroy(child.gameObject);
        }

        // 着せ替えリスト一覧
        foreach (Dictionary<string, string> row in loadXmlObj.GetFashionList())
        {
            DataFashion dataFashion = loadXmlObj.GetFashionsInfo(uint.Parse(row["f_no"]));

            // Filters by activeTab: only fashions whose type equals the selected tab are shown, so
            // with activeTab 3 only type-3 fashions appear.
            if (activeTab != (int)dataFashion.GetFtype())
            {
                continue;
            }

            GameObject obj2 = Instantiate(Resources.Load("Prefabs/FashionIcon"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

            obj2.transform.parent = scrollView.transform.FindChild("Grid-DispFashionIcon").transform;
            obj2.transform.localScale = new Vector3(1f, 1f, 1f);
            obj2.transform.localPosition = new Vector3(0f, 0f, 0f);

            obj2.name = "Button-FashionIcon" + string.Format("{0:D4}", dataFashion.GetFashionId());

            obj2.tag = string.Format("{0:D2}", 5); // アイコンタグ

            obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "fashion_icon_" + string.Format("{0:D4}", dataFashion.GetFashionId());
            obj2.transform.FindChild("FashionId").gameObject.GetComponent<UILabel>().text = dataFashion.GetFashionId().ToString();

            bool found = dcdia.SearchFashionRecord((int)dataFashion.GetFashionId());
            if (!found)
            {
                // 未取得の場合はハテナマークを表示
                GameObject resImage = (Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject);
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "pedia_icon_0000";
            }
            else
            {
                obj2.AddComponent<PediaIconTouchAction>();
            }
            // Removes the prefab's fashion-set behaviour so a catalogue tap cannot change the
            // outfit.
            Destroy(obj2.GetComponent<FashionSetAction>());
        }

        Transform grid = GameObject.Find("Grid-DispFashionIcon").transform;
        grid.GetComponent<UIGrid>().repositionNow = true;

        if (null != obj)
        {
            Destroy(obj);
        }

        Invoke("InvokeInvalidFlgDelay", 0.5f);
    }

    /**
     * ガーラス一覧グリッド表示
     * */
    private void DispPediaEnemyList()
    {
        // インジケータ追加
        GameObject obj = Instantiate(Resources.Load("Prefabs/CommonLoading"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        obj.name = "Sprite-Loading";
        obj.transform.parent = rootObj.transform.FindChild("PediaList").transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        // ガーラス
        foreach (Dictionary<string, string> row in loadXmlObj.GetEnemyList())
        {
            // Enemy records are looked up by integer e_no, unlike the unsigned lookups used for
            // equipment and items.
            DataEnemy dataEnemy = loadXmlObj.GetEnemyData(int.Parse(row["e_no"]));

            GameObject obj2 = Instantiate(Resources.Load("Prefabs/EnemyIcon"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

            obj2.transform.parent = rootObj.transform.FindChild("PediaList/DispEnemyIcon/Scroll View/Grid-DispEnemyIcon").transform;
            obj2.transform.localScale = new Vector3(1f, 1f, 1f);
            obj2.transform.localPosition = new Vector3(0f, 0f, 0f);

            obj2.name = "Button-enemyIcon" + string.Format("{0:D4}", dataEnemy.GetEnemyId());

            obj2.tag = string.Format("{0:D2}", 6); // アイコンタグ

            obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "enemy_icon_" + string.Format("{0:D4}", dataEnemy.GetEnemyId());
            obj2.transform.FindChild("EnemyId").gameObject.GetComponent<UILabel>().text = dataEnemy.GetEnemyId().ToString();

            bool found = dcdia.SearchEnemyRecord(dataEnemy.GetEnemyId());
            if (!found)
            {
                // 未取得の場合はハテナマークを表示
                GameObject resImage = (Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject);
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "pedia_icon_0000";
            }
            else
            {
                obj2.AddComponent<PediaIconTouchAction>();
            }
        }

        Transform grid = GameObject.Find("Grid-DispEnemyIcon").transform;
        grid.GetComponent<UIGrid>().repositionNow = true;

        if (null != obj)
        {
            Destroy(obj);
        }

        Invoke("InvokeInvalidFlgDelay", 0.5f);
    }

    /**
     * キャラクター一覧グリッド表示
     * */
    private void DispPediaNpcList()
    {
        // キャラクター
        foreach (Dictionary<string, string> row in loadXmlObj.GetNpcList())
        {
            DataNpc dataNpc = loadXmlObj.GetNpcData(int.Parse(row["n_no"]));

            GameObject obj2 = Instantiate(Resources.Load("Prefabs/NpcIcon"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

            obj2.transform.parent = rootObj.transform.FindChild("PediaList/DispNpcIcon/Scroll View/Grid-DispNpcIcon").transform;
            obj2.transform.localScale = new Vector3(1f, 1f, 1f);
            obj2.transform.localPosition = new Vector3(0f, 0f, 0f);

            obj2.name = "Button-npcIcon" + string.Format("{0:D4}", dataNpc.GetNpcId());

            obj2.tag = string.Format("{0:D2}", 7); // アイコンタグ

            obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "npc_icon_" + string.Format("{0:D4}", dataNpc.GetNpcId());
            obj2.transform.FindChild("NpcId").gameObject.GetComponent<UILabel>().text = dataNpc.GetNpcId().ToString();

            bool found = dcdia.SearchNpcRecord(dataNpc.GetNpcId());
            if (!found)
            {
                // 未取得の場合はハテナマークを表示
                GameObject resImage = (Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject);
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "pedia_icon_0000";
            }
            else
            {
                obj2.AddComponent<PediaIconTouchAction>();
            }
        }

        Transform grid = GameObject.Find("Grid-DispNpcIcon").transform;
        grid.GetComponent<UIGrid>().repositionNow = true;

        Invoke("InvokeInvalidFlgDelay", 0.5f);
    }

    /**
     * リプレイアイコン一覧グリッド表示
     * */
    private void DispPediaReplayList()
    {
        // One icon per quest-animation row, named with a three-digit quest number, for example
        // "ReplayIcon_007".
        foreach (Dictionary<string, string> row in loadXmlObj.GetQuestAnimationList())
        {
            DataQuest questInfo = loadXmlObj.GetQuestInfoByNo(uint.Parse(row["quest_no"]));

            GameObject obj = Instantiate(Resources.Load("Prefabs/ReplayIcon"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

            obj.transform.parent = rootObj.transform.FindChild("PediaList/Scroll View/Grid").transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);

            obj.name = "ReplayIcon_" + string.Format("{0:D3}", questInfo.GetQuestNo());

            // Unplayed quests show the generic stage_select_000 background tinted grey and get no
            // touch action. Played quests show their stage's background, such as stage 4 giving
            // "stage_select_004", and become tappable.
            if (!charaProgress.GetQuestProgress((int)questInfo.GetQuestNo()))
            {
                obj.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "stage_select_000"; // 背景画像
                obj.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = Color.gray; // 薄グレー
            }
            else
            {
                obj.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "stage_select_" + string.Format("{0:D3}", questInfo.GetStageNo()); // 背景画像
                obj.AddComponent<PediaIconTouchAction>();
            }

            obj.transform.FindChild("Label-QuestId").gameObject.GetComponent<UILabel>().text = questInfo.GetQuestNo().ToString();
        }

        Transform grid = rootObj.transform.FindChild("PediaList/Scroll View/Grid").transform;
        grid.GetComponent<UIGrid>().repositionNow = true;

        Invoke("InvokeInvalidFlgDelay", 0.5f);
    }

    /**
     * カタリベディア詳細表示
     * */
    public void DispPediaDetail(int tag)
    {
        // インジケータ追加
        GameObject obj = Instantiate(Resources.Load("Prefabs/LoadingLittle"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        obj.name = "Sprite-Loading";
        obj.transform.parent = rootObj.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        // The flag check comes after the indicator is created, so a rejected tap still destroys
        // the indicator it just made before returning.
        if (pediaTouch)
        {
            Destroy(obj);
            return;
        }

        // 二重タップ防止のために無効化フラグをONにする
        pediaTouch = true;

        // The meters are stopped before SpecialBediaObj is destroyed, so no coroutine writes to a
        // destroyed slider.
        StopProgMeterCoroutine();

        // 前に表示されていたフィールドがあれば削除
        if (null != rootObj.transform.FindChild("SpecialBediaObj"))
        {
            Destroy(rootObj.transform.FindChild("SpecialBediaObj").gameObject);
        }

        nowPage = 5;

        GameObject pediaObj;
        switch (tag)
        {
            case 1:
                // The equipment page opens on the weapon tab: activeTab is set to 2 just before
                // the check, so DispPediaWeaponList builds it.
                activeTab = 2;
                pediaObj = Instantiate(Resources.Load("Prefabs/SpecialPediaEquip"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

                pediaObj.transform.parent = rootObj.transform;
                pediaObj.transform.localScale = new Vector3(1f, 1f, 1f);
                pediaObj.transform.localPosition = new Vector3(0f, 0f, 0f);

                // Each category prefab is renamed "PediaList", the name the list builders and
                // BackSpecialPage use as their path root.
                pediaObj.name = "PediaList";

                if (activeTab == 2)
                {
                    DispPediaWeaponList();
                }
                else if (activeTab == 3)
                {
                    DispPediaArmorList();
                }
                break;
            case 2:
                pediaObj = Instantiate(Resources.Load("Prefabs/SpecialPediaItem"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

                pediaObj.transform.parent = rootObj.transform;
                pediaObj.transform.localScale = new Vector3(1f, 1f, 1f);
                pediaObj.transform.localPosition = new Vector3(0f, 0f, 0f);

                pediaObj.name = "PediaList";
                DispPediaItemList();
                break;
            case 3:
                // The fashion page opens on tab 1 (face), and DispPediaFashionList filters on that
                // value.
                activeTab = 1;
                pediaObj = Instantiate(Resources.Load("Prefabs/SpecialPediaFashion"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

                pediaObj.transform.parent = rootObj.transform;
                pediaObj.transform.localScale = new Vector3(1f, 1f, 1f);
                pediaObj.transform.localPosition = new Vector3(0f, 0f, 0f);

                pediaObj.name = "PediaList";
                DispPediaFashionList();
                break;
            case 4:
                // ガーラス一覧
                pediaObj = Instantiate(Resources.Load("Prefabs/SpecialPediaEnemy"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

                pediaObj.transform.parent = rootObj.transform;
                pediaObj.transform.localScale = new Vector3(1f, 1f, 1f);
                pediaObj.transform.localPosition = new Vector3(0f, 0f, 0f);

                pediaObj.name = "PediaList";
                DispPediaEnemyList();
                break;
            case 5:
                pediaObj = Instantiate(Resources.Load("Prefabs/SpecialPediaNpc"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

                pediaObj.transform.parent = rootObj.transform;
                pediaObj.transform.localScale = new Vector3(1f, 1f, 1f);
                pediaObj.transform.localPosition = new Vector3(0f, 0f, 0f);

                pediaObj.name = "PediaList";
                DispPediaNpcList();
                break;
            case 6:
                // Replays get no list here: a black layer fades in and its tween callback loads
                // the Replay scene. No list is built, so pediaTouch stays set until the scene
                // changes.
                CreateFadeOutLayer(); // フェードアウト用レイヤーを起動
                break;
            default:
                break;
        }

        // Destroys the small loading indicator made at entry; the list builders above run
        // synchronously before this point.
        Destroy(obj);
    }

    /**
     * シリアルコード送信
     * */
    public void SubmitInputSerialCode()
    {
        // Reads the typed code from the input's Label, a child of the UIInput object, under the
        // serial page.
        string serialCode = rootObj.transform.FindChild("SpecialSerialObj/Sprite-PreReg/Input/Label").gameObject.GetComponent<UILabel>().text;

        WwwManageController wwwMng = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        Dictionary<string, string> param = new Dictionary<string, string>();
        // Posts the code with the player's unique id; the reply goes to ReceiveDispPreRegPopup.
        param.Add("type", 1203.ToString());
        param.Add("act_type", "ins");
        param.Add("user_id", charaData.GetUniqueId().ToString());
        param.Add("serial", serialCode);

        wwwMng.RegisterReceiveObject(this.gameObject);
        wwwMng.RegisterReceiveFunc("ReceiveDispPreRegPopup");
        wwwMng.PostParam("http://203.0.113.10/app", param);
    }

    /**
     * 友達ギフト送信
     * */
    public void RequestGetFriendGift()
    {
        WwwManageController wwwMng = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("type", 1302.ToString());
        param.Add("act_type", "upd");
        // The player's unique id tells the server whose friend gift to claim.
        param.Add("user_id", charaData.GetUniqueId().ToString());

        wwwMng.RegisterReceiveObject(this.gameObject);
        wwwMng.RegisterReceiveFunc("ReceiveResultFriendGift");
        wwwMng.PostParam("http://203.0.113.10/app", param);
    }

    /**
     * 特定フレンド数記念プレゼントの一覧をリクエスト
     * */
    public void RequestFriendGiftList()
    {
        WwwManageController wwwMng = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        Dictionary<string, string> param = new Dictionary<string, string>();
        // Unlike the claim requests, this one sends no user id.
        param.Add("type", 2.ToString());
        param.Add("act_type", "sel");

        wwwMng.RegisterReceiveObject(this.gameObject);
        wwwMng.RegisterReceiveFunc("ReceiveFriendGiftList");
        wwwMng.PostParam("http://203.0.113.10/app", param);
    }

    /**
     * ログインボーナス送信
     * */
    public void RequestGetLoginGift()
    {
        WwwManageController wwwMng = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("type", 1212.ToString());
        param.Add("act_type", "ins");
        param.Add("user_id", charaData.GetUniqueId().ToString());

        wwwMng.RegisterReceiveObject(this.gameObject);
        wwwMng.RegisterReceiveFunc("ReceiveResultLoginGift");
        wwwMng.PostParam("http://203.0.113.10/app", param);
    }

    /**
     * カタリベディアの切り替えタブ
     * */
    public void ReceiveSelectTab(int kind, int tType)
    {
        // kind 1 is the equipment tabs and kind 3 the fashion tabs; any other kind is ignored.
        // Pressing the tab that is already active returns early, so the list is not rebuilt.
        if (kind == 1)
        {
            if (activeTab == tType)
            {
                return;
            }

            activeTab = tType;

            // An equipment tab value other than 2 or 3 updates activeTab without rebuilding the
            // list.
            if (activeTab == 2)
            {
                // 武器画面
                DispPediaWeaponList();
            }
            else if (activeTab == 3)
            {
                // 防具画面
                DispPediaArmorList();
            }
        }
        else if (kind == 3)
        {
            if (activeTab == tType)
            {
                return;
            }

            activeTab = tType;
            // Fashion tab types feed straight into the list filter, so tType 2 rebuilds the list
            // showing only type-2 fashions.
            DispPediaFashionList();
        }
    }

    /**
     * 戻るボタン
     * */
    public void BackSpecialPage()
    {
        // 1 : トップ画面（遷移なし）
        // 2 : プレゼント画面
        // 3 : シリアルコード入力画面
        // 4 : カタリベディアトップ
        // 5 : カタリベディア一覧
        // 6 : おたより
        // 7 : 論理パズル一覧
        if (nowPage == 1)
        {
            // 現在トップ画面を表示しているので何もしない
        }
        else if (nowPage == 2)
        {
            // 現在プレゼント画面を表示しているので一つ戻る
            if (null != rootObj.transform.FindChild("SpecialPresentObj"))
            {
                Destroy(rootObj.transform.FindChild("SpecialPresentObj").gameObject);
            }

            // 友達ギフト一覧を出していた場合は削除する
            if (null != rootObj.transform.FindChild("SpecialFriendGiftList"))
            {
                Destroy(rootObj.transform.FindChild("SpecialFriendGiftList").gameObject);
            }

            nowPage = 1;
            rootObj.transform.FindChild("Button-back").gameObject.SetActive(false);

            DispSpecialTop();
        }
        else if (nowPage == 3)
        {
            // 現在シリアルコード入力画面を表示しているので一つ戻る
            if (null != rootObj.transform.FindChild("SpecialSerialObj"))
            {
                Destroy(rootObj.transform.FindChild("SpecialSerialObj").gameObject);
            }

            nowPage = 1;
            rootObj.transform.FindChild("Button-back").gameObject.SetActive(false);

            DispSpecialTop();
        }
        else if (nowPage == 4)
        {
            // 現在カタリベディアトップを表示しているので一つ戻る
            if (null != rootObj.transform.FindChild("SpecialBediaObj"))
            {
                Destroy(rootObj.transform.FindChild("SpecialBediaObj").gameObject);
            }

            // The meters of the catalogue top are stopped here too, since their slider objects go
            // away with SpecialBediaObj.
            StopProgMeterCoroutine();

            nowPage = 1;
            rootObj.transform.FindChild("Button-back").gameObject.SetActive(false);

            DispSpecialTop();
        }
        else if (nowPage == 5)
        {
            // 現在カタリベディア一覧を表示しているので一つ戻る
            if (null != rootObj.transform.FindChild("PediaList"))
            {
                // Going back from a category list returns to the catalogue top, not the Special
                // top, so the back button stays visible and the meters are rebuilt and animated
                // again.
                Destroy(rootObj.transform.FindChild("PediaList").gameObject);
            }

            nowPage = 4;
            rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);

            DispSpecialBedia();
        }
        else if (nowPage == 6)
        {
            // 現在おたよりを表示しているので一つ戻る
            if (null != rootObj.transform.FindChild("SpecialNewsObj"))
            {
                Destroy(rootObj.transform.FindChild("SpecialNewsObj").gameObject);
            }

            nowPage = 1;
            rootObj.transform.FindChild("Button-back").gameObject.SetActive(false);

            DispSpecialTop();
        }
        else if (nowPage == 7)
        {
            if (rootObj.transform.FindChild("SpecialLogicPuzzleObj/DispLogicPuzzleIcon").gameObject.activeSelf)
            {
                // 論理パズル一覧画面で戻るボタンを押すとトップ画面に戻る
                if (null != rootObj.transform.FindChild("SpecialLogicPuzzleObj"))
                {
                    Destroy(rootObj.transform.FindChild("SpecialLogicPuzzleObj").gameObject);
                }

                nowPage = 1;
                rootObj.transform.FindChild("Button-back").gameObject.SetActive(false);

                DispSpecialTop();
            }
            else 
            {
                // 論理パズル詳細画面で戻るボタンを押すと一覧画面に戻る
                Destroy(rootObj.transform.FindChild("SpecialLogicPuzzleObj/LogicPuzzleDetail").gameObject);
                rootObj.transform.FindChild("SpecialLogicPuzzleObj/DispLogicPuzzleIcon").gameObject.SetActive(true);
            }

        }
    }

    /**
     * 友達ギフト一覧を閉じる
     * */
    public void CloseFriendGiftPopup()
    {
        // Undoes ReceiveFriendGiftList: removes the overlay and shows the present page it hid.
        // nowPage stays 2 throughout.
        Destroy(rootObj.transform.FindChild("SpecialFriendGiftList").gameObject);
        rootObj.transform.FindChild("SpecialPresentObj").gameObject.SetActive(true);
    }

    /**
     * おたより一覧を閉じる
     * */
    public void CloseNewsList()
    {
        // News page close button. Besides rebuilding the top, it resets nowPage to 1, after
        // DispSpecialTop has run.
        Destroy(rootObj.transform.FindChild("SpecialNewsObj").gameObject);

        rootObj.transform.FindChild("Button-back").gameObject.SetActive(false);

        DispSpecialTop();

        nowPage = 1;
    }

    /**
     * おたより詳細を閉じる
     * */
    public void CloseNewsInfo()
    {
        // The list was hidden by DispNewsDetail. After it is reactivated, the scroll is reset and
        // the grid repositioned so its layout is refreshed before the detail is destroyed.
        rootObj.transform.FindChild("SpecialNewsObj").gameObject.SetActive(true);

        // ビューをリフレッシュさせる
        GameObject scrollView = rootObj.transform.FindChild("SpecialNewsObj/Scroll View").gameObject;
        scrollView.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);

        GameObject newsGrid = scrollView.transform.FindChild("Grid").gameObject;
        newsGrid.GetComponent<UIGrid>().repositionNow = true;

        Destroy(rootObj.transform.FindChild("Sprite-NewsDetail").gameObject);
    }

    /**
     * 論理パズル一覧画面を表示する
     * */
    public void DispLogicPuzzleList()
    {
        // Page 7 puts the back button in charge of the list/detail two-level handling in
        // BackSpecialPage.
        nowPage = 7;

        rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);

        // 前に表示されていたフィールドがあれば削除
        if (null != rootObj.transform.FindChild("SpecialTopObj"))
        {
            Destroy(rootObj.transform.FindChild("SpecialTopObj").gameObject);
        }

        // インスタンス化する
        GameObject obj = Instantiate(Resources.Load("Prefabs/SpecialLogicPuzzle"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

        obj.transform.parent = rootObj.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        obj.name = "SpecialLogicPuzzleObj";

        // ScrollView取得
        GameObject scrollView = rootObj.transform.FindChild("SpecialLogicPuzzleObj/DispLogicPuzzleIcon/Scroll View").gameObject;
        scrollView.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);

        // Grid取得
        GameObject logicGrid = scrollView.transform.FindChild("Grid").gameObject;
        // Clears any icons the prefab's grid contains before filling it from the master list.
        foreach (Transform child in logicGrid.transform)
        {
            Destroy(child.gameObject);
        }

        // 論理パズル一覧
        List<Dictionary<string, string>> logicList = loadXmlObj.GetLogicPuzzleList();

        for (int i = 0; i < logicList.Count; i++)
        {
            Dictionary<string, string> row = logicList[i];
            // Zero-based puzzle number from the master data. It is the key for best scores and
            // sprite info, while the labels show it plus one.
            int logicId = int.Parse(row["logic_no"]);

            GameObject obj2 = Instantiate(Resources.Load("Prefabs/LogicPuzzleIcon"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

            obj2.transform.parent = logicGrid.transform;
            obj2.transform.localScale = new Vector3(1f, 1f, 1f);
            obj2.transform.localPosition = new Vector3(0f, 0f, 0f);

            obj2.name = "Button-logicIcon" + string.Format("{0:D3}", logicId);

            // クリアしていればクリアした問題の画像を表示する
            string timeBest = dcmg.GetBestScore(logicId);
            if (!string.IsNullOrEmpty(timeBest))
            {
                string[] spriteInfo = loadXmlObj.GetLogicPuzzleSpriteInfo(logicId);
                GameObject problemImageObj = (Resources.Load("Atlas/" + spriteInfo[0], typeof(GameObject)) as GameObject);
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().atlas = problemImageObj.GetComponent<UIAtlas>();
                obj2.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = spriteInfo[1];
            }
            // 未クリアならハテナマーク移行処理なし

            obj2.transform.FindChild("Label-LogicId").gameObject.GetComponent<UILabel>().text = (logicId + 1).ToString(); // 表示ID用
            obj2.transform.FindChild("Sprite-Tag/Label-DispLogicId").gameObject.GetComponent<UILabel>().text = string.Format("{0:D3}", logicId + 1); // タグの中身
        }

        Transform grid = obj.transform.FindChild("DispLogicPuzzleIcon/Scroll View/Grid").gameObject.transform;
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    /**
     * 論理パズル詳細画面を表示する
     * */
    public void DispLogicPuzzleDetail(int logic)
    {
        // The list is hidden rather than destroyed. BackSpecialPage tests whether it is active to
        // tell the detail view from the list view.
        rootObj.transform.FindChild("SpecialLogicPuzzleObj/DispLogicPuzzleIcon").gameObject.SetActive(false); // 一覧非表示

        GameObject obj = Instantiate(Resources.Load("Prefabs/LogicPuzzleDetail"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

        // The detail is parented under SpecialLogicPuzzleObj, so leaving the puzzle page destroys
        // it along with the list.
        obj.transform.parent = rootObj.transform.FindChild("SpecialLogicPuzzleObj");
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        obj.name = "LogicPuzzleDetail";

        // プレイボタン設定
        if (!dccom.GetMiniGameFlg())
        {
            // ミニゲーム起動可能な場合
            UIButton playobj = obj.transform.FindChild("Button-PuzzlePlay").gameObject.GetComponent("UIButton") as UIButton;
            EventDelegate.Set(playobj.onClick, MoveLogicPuzzleScene);
        }
        else
        {
            // ミニゲームを次に起動できるまでは押せないのでグレーアウト
            obj.transform.FindChild("Button-PuzzlePlay/Background").gameObject.GetComponent<UISprite>().color = Color.gray;
            obj.transform.FindChild("Button-PuzzlePlay/Label").gameObject.GetComponent<UILabel>().color = Color.gray;
            obj.transform.FindChild("Button-PuzzlePlay/Label").gameObject.GetComponent<UILabel>().text = "本日終了";
        }

        // 論理パズルID set
        obj.transform.FindChild("Sprite-PuzzleSprite/Label-LogicId").gameObject.GetComponent<UILabel>().text = logic.ToString();

        // クリアしていればクリアした問題の画像を表示する
        string timeBest = dcmg.GetBestScore(logic);

        // 結果ランクの表示非表示
        obj.transform.FindChild("Sprite-PuzzleData/Sprite-RankSprite").gameObject.SetActive(false);
        if (!string.IsNullOrEmpty(timeBest))
        {
            string[] spriteInfo = loadXmlObj.GetLogicPuzzleSpriteInfo(logic);
            GameObject problemImageObj = (Resources.Load("Atlas/" + spriteInfo[0], typeof(GameObject)) as GameObject);
            obj.transform.FindChild("Sprite-PuzzleSprite").gameObject.GetComponent<UISprite>().atlas = problemImageObj.GetComponent<UIAtlas>();
            obj.transform.FindChild("Sprite-PuzzleSprite").gameObject.GetComponent<UISprite>().spriteName = spriteInfo[1];

            obj.transform.FindChild("Sprite-PuzzleTitle/Label").gameObject.GetComponent<UILabel>().text = loadXmlObj.GetLogicPuzzleTitle(logic);

            obj.transform.FindChild("Sprite-PuzzleData/Label-TimeBest").gameObject.GetComponent<UILabel>().text = timeBest;

            obj.transform.FindChild("Sprite-PuzzleData/Sprite-RankSprite").gameObject.GetComponent<UISprite>().spriteName = "minigame_result_rank_" + Common.GetResultRank(timeBest);
            obj.transform.FindChild("Sprite-PuzzleData/Sprite-RankSprite").gameObject.SetActive(true);
        }
        // 未クリアならハテナマーク移行処理なし
    }

    /**
     * テンロジ画面に移行
     * */
    public void MoveLogicPuzzleScene()
    {
        // Reads the puzzle id back from the detail view's label, which DispLogicPuzzleDetail
        // filled with the zero-based id.
        int logicId = int.Parse(rootObj.transform.FindChild("SpecialLogicPuzzleObj/LogicPuzzleDetail/Sprite-PuzzleSprite/Label-LogicId").gameObject.GetComponent<UILabel>().text);

        // The flag is set locally before the post, and the request registers no receive, error or
        // timeout handlers, so the scene change below does not wait for the server.
        if (!dccom.GetMiniGameFlg())
        {
            // プレイ状態にし、サーバへ格納する
            dccom.SetMiniGameFlg(true); // 論理パズルプレイフラグをONにする

            WwwManageController wwwMng = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("type", 1214.ToString());
            param.Add("act_type", "ins");
            param.Add("user_id", charaData.GetUniqueId().ToString());

            wwwMng.RegisterReceiveObject(this.gameObject);
            wwwMng.SetIsLoadDisp(false);
            wwwMng.RegisterReceiveFunc(null);
            wwwMng.RegisterErrorFunc(null);
            wwwMng.RegisterTimeOutFunc(null);
            wwwMng.PostParam("http://203.0.113.10/app", param);
        }

        // The chosen id is stored in the mini-game data before the level load, so the LogicPuzzle
        // scene can read it.
        dcmg.SetLogicIdNow(logicId);

        Application.LoadLevel("LogicPuzzle");
    }

    /**
     * シリアルコード： ポップアップ表示
     * */
    public void ReceiveDispPreRegPopup(string retStr)
    {
        JsonManage jm = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        // The reply is wrapped in brackets so a bare value such as true decodes as a one-element
        // JSON array. A null decode ends the handler without any popup.
        IList json = jm.GetJsonDecode("[" + retStr + "]");
        if (json == null)
        {
            return;
        }

        int error = 0;
        // Success is detected by comparing the raw reply with "true", not by a decoded field.
        if ("true" == retStr)
        {
            // 成功
            GameObject obj = Instantiate(Resources.Load("Prefabs/PopupSpecialSerialSuccess"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
            obj.transform.parent = rootObj.transform.FindChild("SpecialSerialObj").gameObject.transform;
            obj.transform.localScale = new Vector3(5f, 5f, 5f);
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.name = "PopupSerialSerialSuccess";

            // Reward order: 500 clovers, then a header refresh, then a weapon with its catalogue
            // record, then the pre-registration flag, which stops the input from being offered
            // again.
            charaData.SumClover(500u);
            mhd.UpdateClover();

            dcai.InsertWeapon(loadXmlObj.GetWeaponsInfo(45u)); // 事前登録報酬の伝説の武器
            dcdia.AddWeaponRecord(45, true);

            dccom.SetPreRegFlg(true);

            // Swaps input for finished marker on the open page, matching what
            // DispSpecialSerialCode shows on later visits.
            rootObj.transform.FindChild("SpecialSerialObj/Sprite-PreReg/Input").gameObject.SetActive(false);
            rootObj.transform.FindChild("SpecialSerialObj/Sprite-PreReg/Sprite-Finished").gameObject.SetActive(true);
        }
        else
        {
            // 失敗
            foreach (IDictionary row in json)
            {
                // error_code is taken from the last decoded row. A reply with no rows leaves error
                // at 0 and keeps the popup's default text.
                error = int.Parse(row["error_code"].ToString());
            }

            GameObject obj = Instantiate(Resources.Load("Prefabs/PopupSpecialSerial"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
            obj.transform.parent = rootObj.transform.FindChild("SpecialSerialObj").gameObject.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.name = "PopupSerialError";

            // エラーポップアップの表示
            if (error == 2)
            {
                // Only code 2 gets a specific message; other codes keep the prefab's text.
                obj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "存在しない\nシリアルコードです";
            }
            else
            {
                // 実装しない
            }
        }
    }

    /**
     * 友達ギフト：受け取れるギフトの結果を受け取る
     * */
    public void ReceiveResultFriendGift(string retStr)
    {
        // お知らせマーク
        if (null != GameObject.Find("Sprite-Footer").gameObject.transform.FindChild("NoticeMark_1"))
        {
            // The badge is cleared as soon as any reply arrives, whether the claim succeeded or
            // not. It is destroyed through the Notice1 path created in DispSpecialPresent.
            mft.DestroyNoticeMark(4); // ノーティスマーク削除
            Destroy(rootObj.transform.FindChild("SpecialPresentObj/Sprite-FriendGift/Button-Gift/Notice1").gameObject);
        }

        JsonManage jm = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        IList json = jm.GetJsonDecode(retStr);

        // Status defaults to "NG" and is overwritten by each row, so the last row decides, and an
        // empty reply is treated as failure.
        string status = "NG";
        foreach (IDictionary row in json)
        {
            status = row["status"].ToString();
        }

        if ("OK" == status)
        {
            // ポップアップ表示
            GameObject obj = Instantiate(Resources.Load("Prefabs/PopupSpecialSerialSuccess"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
            obj.transform.parent = rootObj.transform.FindChild("SpecialPresentObj").gameObject.transform;
            obj.transform.localScale = new Vector3(5f, 5f, 5f);
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.name = "PopupSerialSerialSuccess";

            obj.transform.FindChild("Label-Title").gameObject.GetComponent<UILabel>().text = "ギフトゲット！";

            uint type = 0;
            uint itemId = 0;
            int count = 0;
            // Only the last row's reward is applied when the reply has several rows.
            foreach (IDictionary row in json)
            {
                type = uint.Parse(row["type"].ToString());
                itemId = uint.Parse(row["item_id"].ToString());
                count = int.Parse(row["count"].ToString());
            }

            string getText = string.Empty;
            // Reward type codes: 1 item (granted with its count), 2 weapon, 3 armor, 4 seal, 5
            // fashion, 6 clovers. Types 1, 2 and 6 also set icon and text; types 3 to 5 only add
            // to inventory, leaving the text empty.
            switch (type)
            {
                case 1:
                    // アイテム
                    dcai.InsertItem(loadXmlObj.GetItemsInfo(itemId), count);
                    // Items and weapons also gain a catalogue record, so the catalogue reveals
                    // them right away.
                    dcdia.AddItemRecord((int)itemId, true);

                    DataItem itemInfo = loadXmlObj.GetItemsInfo(itemId);
                    getText = itemInfo.GetName() + "を入手した！";
                    GameObject resImage = (Resources.Load("Atlas/ItemsAtlas", typeof(GameObject)) as GameObject);
                    obj.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
                    obj.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().spriteName = itemInfo.GetIconName();
                    break;
                case 2:
                    // 武器
                    dcai.InsertWeapon(loadXmlObj.GetWeaponsInfo(itemId));
                    dcdia.AddWeaponRecord((int)itemId, true);

                    DataWeapon weaponInfo = loadXmlObj.GetWeaponsInfo(itemId);
                    getText = weaponInfo.GetName() + "を入手した！";
                    resImage = (Resources.Load("Atlas/WeaponAtlas", typeof(GameObject)) as GameObject);
                    obj.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
                    obj.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().spriteName = weaponInfo.GetIconName();
                    break;
                case 3:
                    // 防具
                    dcai.InsertArmor(loadXmlObj.GetArmorsInfo(itemId));
                    break;
                case 4:
                    // シール
                    dcai.InsertSeal(loadXmlObj.GetSealsInfo(itemId));
                    break;
                case 5:
                    // 着せ替え
                    dcai.InsertFashion(loadXmlObj.GetFashionsInfo(itemId));
                    break;
                case 6:
                    // クローバー
                    charaData.SumClover((uint)count);
                    mhd.UpdateClover();

                    resImage = (Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject);
                    obj.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
                    obj.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().spriteName = "clover";
                    getText = count.ToString() + "クローバーを入手した！";
                    break;
                default:
                    break;
            }

            obj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = getText;
        }
        else
        {
            // 失敗
            int error = 1;
            foreach (IDictionary row in json)
            {
                error = int.Parse(row["error_code"].ToString());
            }

            GameObject obj = Instantiate(Resources.Load("Prefabs/PopupSpecialSerial"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
            obj.transform.parent = rootObj.transform.FindChild("SpecialPresentObj").gameObject.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.name = "PopupFriGiftError";

            // エラーポップアップの表示
            if (error == 1)
            {
                obj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "入手可能なアイテムはありません";
            }
            else
            {
                obj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "不明なエラーが発生しました";
            }
        }
    }

    /**
     * 友達ギフト：友達ギフト一覧表述
     * */
    public void ReceiveFriendGiftList(string retStr)
    {
        JsonManage jm = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        IList json = jm.GetJsonDecode(retStr);

        // ギフト受領一覧を表示する
        GameObject obj = Instantiate(Resources.Load("Prefabs/SpecialFriendGiftList"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        obj.transform.parent = rootObj.gameObject.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, -30f, 0f);
        obj.name = "SpecialFriendGiftList";

        UIButton button = obj.transform.FindChild("Button-Close").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(button.onClick, CloseFriendGiftPopup);

        foreach (IDictionary row in json)
        {
            // Each row becomes a detail entry named with a two-digit gift id, for example
            // "FriendGiftList_03".
            int gift_id = int.Parse(row["gift_id"].ToString());

            GameObject gift = Instantiate(Resources.Load("Prefabs/SpecialFriendGiftDetail"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
            gift.transform.parent = obj.transform.FindChild("Scroll View/Grid-GiftList");
            gift.transform.localScale = new Vector3(1f, 1f, 1f);
            gift.transform.localPosition = new Vector3(0f, 0f, 0f);
            gift.name = "FriendGiftList_" + string.Format("{0:D2}", gift_id);

            int type = int.Parse(row["type"].ToString());
            uint itemId = uint.Parse(row["item_id"].ToString());
            int count = int.Parse(row["count"].ToString());

            // 報酬の表示
            GameObject resImage;
            string rewardText = string.Empty;
            // Only item (1) and clover (6) rewards get an icon and text here. The other types
            // leave the prefab icon and an empty reward label.
            switch (type)
            {
                case 1:
                    // アイテム
                    DataItem itemInfo = loadXmlObj.GetItemsInfo(itemId);
                    rewardText = itemInfo.GetName() + "×" + count.ToString();
                    resImage = (Resources.Load("Atlas/ItemsAtlas", typeof(GameObject)) as GameObject);
                    gift.transform.FindChild("Sprite-Icon").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
                    gift.transform.FindChild("Sprite-Icon").gameObject.GetComponent<UISprite>().spriteName = itemInfo.GetIconName();
                    break;
                case 2:
                    // 武器
                    break;
                case 3:
                    // 防具
                    break;
                case 4:
                    // シール
                    break;
                case 5:
                    // 着せ替え
                    break;
                case 6:
                    // クローバー
                    resImage = (Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject);
                    gift.transform.FindChild("Sprite-Icon").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
                    gift.transform.FindChild("Sprite-Icon").gameObject.GetComponent<UISprite>().spriteName = "clover";
                    rewardText = "クローバー" + "×" + count.ToString();
                    break;
                default:
                    break;
            }

            // The same text goes to both reward labels the prefab places on the left and right.
            gift.transform.FindChild("Label-RewardName").gameObject.GetComponent<UILabel>().text = rewardText; // 左に配置済みの報酬テキスト
            gift.transform.FindChild("Label-RewardName2").gameObject.GetComponent<UILabel>().text = rewardText; // 右に配置済みの報酬テキスト
            // The milestone is five times the gift id, so gift_id 3 reads "同行数15達成！".
            gift.transform.FindChild("Label-Title").gameObject.GetComponent<UILabel>().text = "同行数" + (gift_id * 5) + "達成！"; // 友達以来数のテキスト
        }

        Transform grid = obj.transform.FindChild("Scroll View/Grid-GiftList").transform;
        grid.GetComponent<UIGrid>().repositionNow = true;

        rootObj.transform.FindChild("SpecialPresentObj").gameObject.SetActive(false);
    }

    /**
     * シリアルが発行しているか判定を受けとる
     * **/
    public void ReceiveDispSerialJudge(string retStr)
    {
        JsonManage jm = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        IList json = jm.GetJsonDecode(retStr);

        Debug.Log("judge");
        bool disp = false;
        foreach(IDictionary row in json)
        {
            // bool.Parse takes the textual form of serial_disp, such as "True" or "false". The
            // last row wins, and no rows leaves the button hidden.
            disp = bool.Parse(row["serial_disp"].ToString());
        }
        // The top page may already be gone when the reply arrives, because the user navigated
        // away, so the button's existence is checked before it is shown.
        if (disp && null != rootObj.transform.FindChild("SpecialTopObj/Button-SerialCode"))
        {
            rootObj.transform.FindChild("SpecialTopObj/Button-SerialCode").gameObject.SetActive(true);
        }
    }

    /*
     * おたより一覧の受け取りを表示
     **/
    public void ReceiveDispNewsList(string retStr)
    {
        // While the news list is open the back button is hidden, and its own close button, wired
        // to CloseNewsList, handles leaving.
        rootObj.transform.FindChild("Button-back").gameObject.SetActive(false);

        JsonManage jm = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        IList json = jm.GetJsonDecode(retStr);

        // インスタンス化する
        GameObject newsObj = Instantiate(Resources.Load("Prefabs/SpecialNewsBg"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;

        newsObj.transform.parent = rootObj.transform;
        newsObj.transform.localScale = new Vector3(1f, 1f, 1f);
        newsObj.transform.localPosition = new Vector3(0f, -30f, 0f);

        newsObj.name = "SpecialNewsObj";

        // 閉じるボタン
        UIButton button4 = newsObj.transform.FindChild("Button-Close").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(button4.onClick, CloseNewsList);

        // グリッド初期化
        GameObject scrollView = newsObj.transform.FindChild("Scroll View").gameObject;
        GameObject newsGrid = scrollView.transform.FindChild("Grid").gameObject;
        // Removes the prefab's sample children so only server rows remain.
        foreach (Transform child in newsGrid.transform)
        {
            Destroy(child.gameObject);
        }

        // おたより各要素を作る
        int i = 0;
        // Each row's title, date, id and full contents are kept in labels on its entry.
        // DispNewsDetail later reads the id and contents back from those labels, so they act as
        // the data store for the detail view.
        foreach (IDictionary row in json)
        {
            GameObject news = Instantiate(Resources.Load("Prefabs/SpecialNewsInfo", typeof(GameObject)), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
            // Entries are numbered from one with three digits, so the first is
            // "Sprite-NewsInfo_001".
            news.name = "Sprite-NewsInfo_" + string.Format("{0:D3}", i + 1);
            news.transform.FindChild("Label-NewsDay").gameObject.GetComponent<UILabel>().text = row["created_at"].ToString();
            news.transform.FindChild("Label-NewsTitle").gameObject.GetComponent<UILabel>().text = row["title"].ToString();
            news.transform.FindChild("Label-NewsId").gameObject.GetComponent<UILabel>().text = row["news_id"].ToString();
            news.transform.FindChild("Label-Contents").gameObject.GetComponent<UILabel>().text = row["contents"].ToString();
            news.transform.parent = newsGrid.transform;
            news.transform.localScale = new Vector3(1f, 1f, 1f);
            news.transform.localPosition = new Vector3(0f, 0f, 0f);
            i++;
        }

        newsGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /*
     * おたより詳細を表示する
     **/
    public void DispNewsDetail(int newsId)
    {
        // The list is hidden first. The search below still works because Transform.FindChild also
        // finds children of inactive objects.
        rootObj.transform.FindChild("SpecialNewsObj").gameObject.SetActive(false);

        GameObject newsGrid = rootObj.transform.FindChild("SpecialNewsObj/Scroll View/Grid").gameObject;
        foreach (Transform child in newsGrid.transform)
        {
            // Each child's hidden id label is parsed and compared with the requested id. A
            // matching entry's title and contents are copied into a new detail panel.
            if(newsId == int.Parse(child.transform.FindChild("Label-NewsId").gameObject.GetComponent<UILabel>().text))
            {
                // 詳細表示
                GameObject newsInfo = Instantiate(Resources.Load("Prefabs/SpecialNewsDetail", typeof(GameObject)), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
                newsInfo.name = "Sprite-NewsDetail";
                newsInfo.transform.FindChild("Label-Title").gameObject.GetComponent<UILabel>().text = child.transform.FindChild("Label-NewsTitle").gameObject.GetComponent<UILabel>().text;
                newsInfo.transform.FindChild("Scroll View/Label-Contents").gameObject.GetComponent<UILabel>().text = child.transform.FindChild("Label-Contents").gameObject.GetComponent<UILabel>().text;
                // The detail is parented to rootObj, not the news object, and named
                // "Sprite-NewsDetail", the path CloseNewsInfo destroys.
                newsInfo.transform.parent = rootObj.transform;
                newsInfo.transform.localScale = new Vector3(1f, 1f, 1f);
                newsInfo.transform.localPosition = new Vector3(0f, 0f, 0f);

                UIButton button4 = newsInfo.transform.FindChild("Button-Close").gameObject.GetComponent("UIButton") as UIButton;
                EventDelegate.Set(button4.onClick, CloseNewsInfo);
            }
        }
    }

    /**
     * ログインボーナス：ポップアップ表示
     * */
    public void ReceiveResultLoginGift(string retStr)
    {
        // スペシャル画面の分
        if (null != GameObject.Find("Sprite-Footer").gameObject.transform.FindChild("NoticeMark_2"))
        {
            // As with the friend gift, the badge goes as soon as a reply arrives. It is removed by
            // the Notice2 name from DispSpecialPresent.
            mft.DestroyNoticeMark(4); // ノーティスマーク削除
            Destroy(rootObj.transform.FindChild("SpecialPresentObj/Sprite-LoginGift/Button-Gift/Notice2").gameObject);
        }

        JsonManage jm = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        IList json = jm.GetJsonDecode(retStr);

        string status = "NG";
        foreach (IDictionary row in json)
        {
            status = row["status"].ToString();
        }

        if ("OK" == status)
        {
            // ポップアップ表示
            GameObject obj = Instantiate(Resources.Load("Prefabs/PopupSpecialSerialSuccess"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
            obj.transform.parent = rootObj.transform.FindChild("SpecialPresentObj").gameObject.transform;
            obj.transform.localScale = new Vector3(5f, 5f, 5f);
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.name = "PopupBonusSuccess";

            obj.transform.FindChild("Label-Title").gameObject.GetComponent<UILabel>().text = "ログインボーナス！";

            string text = string.Empty;
            GameObject resImage;
            // The login bonus is a fixed 30 clovers, added and shown on the header before the
            // popup text is built.
            int cloverCount = 30;
            charaData.SumClover((uint)cloverCount);
            mhd.UpdateClover();

            resImage = (Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject);
            obj.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().atlas = resImage.GetComponent<UIAtlas>();
            obj.transform.FindChild("Sprite-WepIcon").gameObject.GetComponent<UISprite>().spriteName = "clover";
            text = cloverCount.ToString() + "クローバーを入手した！";
            obj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = text;

            // A second footer mark is cleared only after a successful claim.
            mft.DestroyNoticeMark(2);
        }
        else
        {
            // 失敗
            int error = 1;
            foreach (IDictionary row in json)
            {
                error = int.Parse(row["error_code"].ToString());
            }

            GameObject obj = Instantiate(Resources.Load("Prefabs/PopupSpecialSerial"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
            obj.transform.parent = rootObj.transform.FindChild("SpecialPresentObj").gameObject.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.name = "PopupBonusError";

            // エラーポップアップの表示
            if (error == 1)
            {
                // Error 1, also the default for an empty reply, shows the "already received today"
                // message; any other code shows a generic error.
                obj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "本日は既に\n受取済です";
            }
            else
            {
                obj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "不明なエラーが\n発生しました";
            }
        }
    }

    /**
     * トップページ更新（作りが悪い・・・）
     * */
    public void ReceiveReloadTopPage()
    {
        // Rebuilds the top from scratch: re-finds the root, resets nowPage, hides back and shows
        // the title sprite before drawing the top page again.
        rootObj = GameObject.Find("Special").gameObject;

        nowPage = 1;

        rootObj.transform.FindChild("Button-back").gameObject.SetActive(false);

        rootObj.transform.FindChild("Sprite-TitleSpecial").gameObject.SetActive(true);

        DispSpecialTop();
    }

    /**
     * 無効化フラグ解除
     * **/
    public void InvokeInvalidFlgDelay()
    {
        // Target of the half-second Invoke after each list build; it re-enables catalogue taps in
        // DispPediaDetail.
        pediaTouch = false;
    }

    /**
     * 黒いレイヤーを生成し、フェードアウトさせる
     * */
    public void CreateFadeOutLayer()
    {
        // The fade layer is parented to rootObj; its TweenAlpha finish callback is the only path
        // to the Replay scene here.
        GameObject fade = Instantiate(Resources.Load("Prefabs/CommonFadeOutBlack", typeof(GameObject)), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        fade.transform.parent = rootObj.transform;
        fade.transform.localPosition = new Vector3(0f, 0f, 0f);
        fade.transform.localScale = new Vector3(1f, 1f, 1f);
        fade.name = "Sprite-BlackOut";
        TweenAlpha tweenAlpha = fade.GetComponent("TweenAlpha") as TweenAlpha;
        // EventDelegate.Set replaces any earlier finish handler on the tween, so the callback
        // fires once for this layer.
        EventDelegate.Set(tweenAlpha.onFinished, this.CallbackFadeOutTweenAlphaFinish);
    }

    /**
     * フェードアウト→シーン切り替え後処理
     * */
    public void CallbackFadeOutTweenAlphaFinish()
    {
        // Loads the Replay scene, which unloads this scene and its objects.
        Application.LoadLevel("Replay");
    }

    /**
     * 進捗ゲージコルーチン
     * **/
    private IEnumerator CoroutineIncreaseProgressEquipMeter(float t)
    {
        // Each pass waits, then raises the slider by 0.01. With a 0.001 s wait it resumes about
        // once per frame, so a 0.25 target starting from 0 takes roughly 25 frames.
        while (true)
        {
            yield return new WaitForSeconds(t);

            equipMeter.GetComponent<UISlider>().value = equipMeter.GetComponent<UISlider>().value + 0.01f;
            // It stops at the first value at or above the target, so the slider can end slightly
            // past it. The stop by string takes effect at the next yield.
            if (equipPer <= equipMeter.GetComponent<UISlider>().value)
            {
                StopCoroutine("CoroutineIncreaseProgressEquipMeter");
            }
        }
    }

    /**
     * 進捗ゲージコルーチン
     * **/
    private IEnumerator CoroutineIncreaseProgressItemMeter(float t)
    {
        // Same stepping as the equipment meter, driving the item slider toward itemPer.
        while (true)
        {
            yield return new WaitForSeconds(t);

            itemMeter.GetComponent<UISlider>().value = itemMeter.GetComponent<UISlider>().value + 0.01f;
            if (itemPer <= itemMeter.GetComponent<UISlider>().value)
            {
                StopCoroutine("CoroutineIncreaseProgressItemMeter");
            }
        }
    }

    /**
     * 進捗ゲージコルーチン
     * **/
    private IEnumerator CoroutineIncreaseProgressFashionMeter(float t)
    {
        // Same stepping, driving the fashion slider toward fashionPer.
        while (true)
        {
            yield return new WaitForSeconds(t);

            fashionMeter.GetComponent<UISlider>().value = fashionMeter.GetComponent<UISlider>().value + 0.01f;
            if (fashionPer <= fashionMeter.GetComponent<UISlider>().value)
            {
                StopCoroutine("CoroutineIncreaseProgressFashionMeter");
            }
        }
    }

    /**
     * 進捗ゲージコルーチン
     * **/
    private IEnumerator CoroutineIncreaseProgressGamerusMeter(float t)
    {
        // Same stepping, driving the enemy slider toward gamerusPer.
        while (true)
        {
            yield return new WaitForSeconds(t);

            gamerusMeter.GetComponent<UISlider>().value = gamerusMeter.GetComponent<UISlider>().value + 0.01f;
            if (gamerusPer <= gamerusMeter.GetComponent<UISlider>().value)
            {
                StopCoroutine("CoroutineIncreaseProgressGamerusMeter");
            }
        }
    }

    /**
     * 進捗ゲージコルーチン
     * **/
    private IEnumerator CoroutineIncreaseProgressNpcMeter(float t)
    {
        // Same stepping, driving the character slider toward npcPer.
        while (true)
        {
            yield return new WaitForSeconds(t);

            npcMeter.GetComponent<UISlider>().value = npcMeter.GetComponent<UISlider>().value + 0.01f;
            if (npcPer <= npcMeter.GetComponent<UISlider>().value)
            {
                StopCoroutine("CoroutineIncreaseProgressNpcMeter");
            }
        }
    }

    /**
     * 進捗ゲージコルーチン
     * **/
    private IEnumerator CoroutineIncreaseProgressReplayMeter(float t)
    {
        // Same stepping, driving the replay slider toward replayPer.
        while (true)
        {
            yield return new WaitForSeconds(t);

            replayMeter.GetComponent<UISlider>().value = replayMeter.GetComponent<UISlider>().value + 0.01f;
            if (replayPer <= replayMeter.GetComponent<UISlider>().value)
            {
                StopCoroutine("CoroutineIncreaseProgressReplayMeter");
            }
        }
    }
}
