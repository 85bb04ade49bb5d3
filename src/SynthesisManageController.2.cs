/*
 * Handles taps for a synthesis screen and a system settings screen, and adds a frame-rate readout.
 * Each tap component finds its controller object by name in Start and forwards taps through
 * SendMessage or a direct call, so Start must run before the first OnClick. SystemManageController
 * builds each settings page from a prefab under the "System" object and slides it in with iTween.
 * It records the open page in nowPage, and on Back it slides that page out, destroys it and
 * rebuilds the top page. SystemTopPageAction slides the top page away and then asks the controller
 * to open the page that matches the tapped button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 合成素材選択アクション定義
public class SynthesisMatPageAction : MonoBehaviour 
{
    // 5.SynthesisManageControllerの定義
    private GameObject snmc ;

    // Use this for initialization
    void Start () {
		// 5.SynthesisManageControllerの定義
        snmc = GameObject.Find("SynthesisManageController");
	}
	
	// Update is called once per frame
	void Update () {
	}

    // タップイベント
    void OnClick() 
    {
        // The name of the arrow object picks the direction: -1 for the left arrow and +1 for the
        // right. Any other name sends nothing.
        if ( "Sprite-LeftArrow" == gameObject.name ) 
        {
            // The offset travels as the message argument to ReceiveActionPageMat on the controller
            // object.
            snmc.SendMessage("ReceiveActionPageMat", -1 ) ;
        } 
        else if ( "Sprite-RightArrow" == gameObject.name ) 
        {
            snmc.SendMessage("ReceiveActionPageMat", 1 ) ;
        }
    }
}


// 合成素材選択アクション定義
public class SynthesisMatSelectAction : MonoBehaviour 
{
    // パーツルート設定
    private GameObject rootObj;
	// 5.SynthesisManageControllerの定義
	private GameObject snmc ;
    // タッチ選択個体ユニークID
    private int touchUnique ;

    // Use this for initialization
	void Start () {
		// 5.SynthesisManageControllerの定義
		snmc = GameObject.Find("SynthesisManageController");
	}

	// タップイベント
	void OnClick() 
	{
        // 素材除外アクション(タッチしたモンスターがリストにあった時)
	    GameObject obj = gameObject.transform.FindChild("Label-UniqueId").gameObject;
		// The card's hidden label carries the unique id. int.Parse throws if that text is not a
		// whole number.
		int selCharaId = int.Parse(obj.GetComponent<UILabel>().text) ;

        // 除外選択チェック
        Transform objspr = gameObject.transform.FindChild("SynthesisSelectCheck");
        // Whether the child named "SynthesisSelectCheck" exists is the card's selection state. If
        // it is there, this tap deselects the card by destroying it; if not, the tap selects the
        // card.
        if(null != objspr){
            Destroy (objspr.gameObject);
        }
        // 素材最大数以上はリストに追加しない
        else
        {
            SynthesisManageController snmcComponents = snmc.GetComponent<SynthesisManageController>();
            // Selection stops at 20 materials, counted by the controller. At the limit the method
            // returns before sending any message, but deselecting never reaches this check, so
            // cards can still be removed at the limit.
            if( 20 <= snmcComponents.selectedMatCnt )
            {
                return ;
            }

            // 選択済みチェックスプライト設置
            GameObject ssprite2 = Instantiate(Resources.Load("Prefabs/SynthesisSelectCnt"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity) as GameObject;
            // After parenting, the scale and local position are set again so the mark sits at (40,
            // 40) inside the card, whatever the spawn position was.
            ssprite2.transform.parent = gameObject.transform;
            ssprite2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            ssprite2.transform.localPosition = new Vector3(40.0f, 40.0f, 0);
            // This name must match the lookup above, or the next tap would add a second mark
            // instead of removing this one.
            ssprite2.name = "SynthesisSelectCheck" ;
        }

        // 選択した素材の管理
        snmc.SendMessage("ReceiveSelectMaterial" , selCharaId ) ;
    }
}


// ページ遷移アクション定義
public class SynthesisPageAction : MonoBehaviour 
{
	// 5.SynthesisManageControllerの定義
	private GameObject snmc ;

	// Use this for initialization
	void Start () {
		// 5.SynthesisManageControllerの定義
        snmc = GameObject.Find("SynthesisManageController");
	}

	// Update is called once per frame
	void Update () {
	}

	// タップイベント
	void OnClick() 
	{
        // Works like the material arrows but sends ReceiveActionPage, with -1 for left and +1 for
        // right.
        if ( "Sprite-LeftArrow" == gameObject.name ) 
		{
            snmc.SendMessage("ReceiveActionPage", -1 ) ;
		} 
		else if ( "Sprite-RightArrow" == gameObject.name ) 
		{
            snmc.SendMessage("ReceiveActionPage", 1 ) ;
		}
	}
}


// 合成スピードアップアクション定義
public class SynthesisSpeedUpAction : MonoBehaviour 
{
	// 5.SynthesisManageControllerの定義
	private GameObject snmc ;

	// Use this for initialization
	void Start () {
		// 5.SynthesisManageControllerの定義
        snmc = GameObject.Find("SynthesisManageController");
	}

	// タップイベント
	void OnClick() 
	{
		// Calls the method directly instead of by message, so the found object must carry a
		// SynthesisManageController component.
		snmc.GetComponent<SynthesisManageController>().ReceiveExecSpeedUp() ;
	}
}


// 合成素材種別選択アクション定義
public class SynthesisTabAction : MonoBehaviour 
{
	// 5.SynthesisManageControllerの定義
	private GameObject snmc ;

	// Use this for initialization
	void Start () {
		// 5.SynthesisManageControllerの定義
        snmc = GameObject.Find("SynthesisManageController");
	}

	// Update is called once per frame
	void Update () {
	}

	// タップ処理
	void OnClick() 
	{
		// The tab number is the tag's seventh character; for example, a seven-character tag ending
		// in 2 gives 2. Only single digits fit, and a tag shorter than seven characters throws.
		int tabNo = int.Parse(gameObject.tag.Substring(6,1)) ;
		snmc.SendMessage("ReceiveSelectTab" , tabNo ) ;
	}
}




// ヘルプボタンのリンクアクション定義
public class SystemHelpAction : MonoBehaviour 
{
    private GameObject sysObj;
    private GameObject rootObj;
    private LoadXmlData loadXmlObj;

    // Use this for initialization
    void Start () 
    {
        // Start needs "SystemHelpObj" to exist under "System" already, because each help window is
        // parented to it. DispSystemHelp creates that object. The LoadXmlData component supplies
        // the tip text.
        sysObj  = GameObject.Find("System").gameObject;
        rootObj = sysObj.transform.FindChild("SystemHelpObj").gameObject;
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
    }

    /// <summary>
    /// The tapped object's tag is the help id, so it must parse as an integer.
    /// </summary>
    void OnClick() 
    {
        // TIPSの情報を取得
        int helpid = int.Parse(gameObject.tag);
        Debug.Log("help:"+ helpid);

        // tapでtipsが開くツールのオブジェクト生成
        GameObject tips = Instantiate(Resources.Load("Prefabs/SystemHelpWindow"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity) as GameObject;
        tips.transform.parent = rootObj.transform;
        tips.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // The window sits 30 units below the help page's origin, and its name is what CloseHelpMsg
        // looks up.
        tips.transform.localPosition = new Vector3(0.0f, -30.0f, 0);
        tips.name = "SystemHelpWindow";

        // ボタンアクションをセット
        UIButton button2 = tips.transform.FindChild("Button-Close").gameObject.GetComponent("UIButton") as UIButton;
        // EventDelegate.Set replaces any handlers already on the close button, so a tap runs
        // CloseHelpMsg only.
        EventDelegate.Set(button2.onClick, CloseHelpMsg);

        // ヘルプ文章をセット
        UILabel uilabel = tips.transform.FindChild("Scroll View/Sprite-HelpDetail/Label-HelpText").gameObject.GetComponent<UILabel>();
        // The text is cleared first because the loop below only appends.
        uilabel.text = string.Empty;

        // Each tip adds its title in blue (NGUI colour markup from [0000FF] to [-]), then its
        // detail, each followed by a blank line. An empty list leaves the label blank.
        List<DataTips> datTips = this.loadXmlObj.GetTipsInfoByHelpId(helpid);
        foreach (DataTips tip in datTips) {
            uilabel.text += "[0000FF]" + tip.GetTitle() + "[-]\n\n";
            uilabel.text += tip.GetDetail() + "\n\n";
        }

        //カーソルを消す
        rootObj.transform.FindChild("Scroll View").gameObject.SetActive (false);
        // The list behind the window and the Back button are hidden while the window is open.
        // CloseHelpMsg turns both back on.
        sysObj.transform.FindChild("Button-back").gameObject.SetActive (false);
    }

    public void CloseHelpMsg()
    {
        // Removes the first child with the window's name, then restores what OnClick hid.
        Destroy(rootObj.transform.FindChild("SystemHelpWindow").gameObject) ;
        
        //カーソルを表示
        rootObj.transform.FindChild("Scroll View").gameObject.SetActive (true);
        sysObj.transform.FindChild("Button-back").gameObject.SetActive (true);
    }
}

// ページ遷移アクション定義
public class SystemManageController : MonoBehaviour 
{
    // パーツルート設定
    private GameObject rootObj;

    // サウンドマネージャー
    private SoundManager sndMng;
    /// <summary>
    /// Used only to put the player's unique id in the inquiry mail.
    /// </summary>
    private DataCharacterStatus charaData;

    // 現在のページ比較
    private int nowPage;

    // Bgm音量データ取得
    private UISlider bgmSlider;
    
    // Se音量データ取得
    private UISlider seSlider;

    // Use this for initialization
    void Start () 
    {
        // Start caches the sound manager and character data, hides Back because the top page has
        // no page to return from, and builds the top page.
        sndMng = GameObject.Find("SoundManageController").gameObject.GetComponent<SoundManager>();
        charaData = GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();

        // パーツルート取得
        rootObj = GameObject.Find("System").gameObject;
        // nowPage is set to 1 after DispSystemTop; 1 is the top page, 2 help, 3 credits and 4
        // options.
        rootObj.transform.FindChild("Button-back").gameObject.SetActive (false);

        // TOPページ表示
        DispSystemTop ();

        // 現在のページは一つ
        nowPage = 1;
    }

    // TOPページを表示
    private void DispSystemTop()
    {
        // TOP既存削除
        if (null != rootObj.transform.FindChild ("SystemTopObj")) {
            // Removes any earlier top page so that a rebuild, such as the one in
            // ReceiveReloadTopPage, leaves exactly one "SystemTopObj".
            Destroy (rootObj.transform.FindChild ("SystemTopObj").gameObject);
        }

		// Title変更
		rootObj.transform.FindChild("Sprite-TitleSystem").gameObject.GetComponent<UISprite>().spriteName = "title_system" ;
	
        // TOPパーツオブジェクト生成
        GameObject tops = Instantiate(Resources.Load("Prefabs/SystemTop"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity) as GameObject ;
        tops.transform.parent = rootObj.transform;
        tops.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // The top page starts 640 units to the left and slides to (0, 0, 0) over one second, while
        // the other pages start 640 units to the right.
        tops.transform.localPosition = new Vector3(-640.0f, 0, 0);
        tops.name = "SystemTopObj" ;

        // ボタンアクションの設定
        UIButton button1 = tops.transform.FindChild("Button-Policy").gameObject.GetComponent("UIButton") as UIButton;
        // These five buttons open outside pages or a mail draft. Set replaces any handlers the
        // prefab already had.
        EventDelegate.Set(button1.onClick, DispSystemPolicy);
        UIButton button2 = tops.transform.FindChild("Button-Rule").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(button2.onClick, DispSystemRule);
        UIButton button3 = tops.transform.FindChild("Button-Tokusho").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(button3.onClick, DispSystemTokusho);
        UIButton button4 = tops.transform.FindChild("Button-Inquiry").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(button4.onClick, DispSystemInquiry);
        UIButton button5 = tops.transform.FindChild("Button-Public").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(button5.onClick, DispSystemPublicSite);


        // iTween移動圧指定パラメータ
        // １．(Circle、どこから来るのか？)
        // ２．(Vector3, そこに移動するのね？)
        // ３．(float, 早さですね？)
        iTween.MoveTo(tops, new Vector3(0, 0, 0) , 1.0f );
    }


    // オプションページを表示
    private void DispSystemOption()
    {
        // オプションパーツオブジェクト生成
        GameObject opts = Instantiate(Resources.Load("Prefabs/SystemOption"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity) as GameObject ;
        opts.transform.parent = rootObj.transform;
        opts.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        opts.transform.localPosition = new Vector3(640.0f, 0, 0);
        opts.name = "SystemOptionObj" ;

        // On/Offボタン背景情報設定
        if (sndMng.volume.GetBgmMute ()) {
            opts.transform.FindChild ("Sprite-Bgm/Button-OnOff/Background").gameObject.GetComponent<UISprite> ().spriteName = "system_off_button";
						opts.transform.FindChild ("Sprite-BgmVolume").gameObject.SetActive (false);
        } else {
            opts.transform.FindChild ("Sprite-Bgm/Button-OnOff/Background").gameObject.GetComponent<UISprite> ().spriteName = "system_on_button";
						opts.transform.FindChild ("Sprite-BgmVolume").gameObject.SetActive (true);
        }

        // 音量情報の取得
        bgmSlider = opts.transform.FindChild ("Sprite-BgmVolume/Slider").gameObject.GetComponent<UISlider>();
        // The slider is set from the stored volume before polling starts, so the first copy back
        // does not overwrite the volume with the prefab's default.
        bgmSlider.value = sndMng.volume.GetBgmVolume();
        // The coroutine is started by name so that CompleteBackAnimation can stop it by name. The
        // 0 fills the unused parameter.
        StartCoroutine("CoroutineWatchingVolumeBgm", 0);

        // On/Offボタン背景情報設定
        if( sndMng.volume.GetSeMute() ) {
            opts.transform.FindChild ("Sprite-Sound/Button-OnOff/Background").gameObject.GetComponent<UISprite> ().spriteName = "system_off_button";
			opts.transform.FindChild ("Sprite-SoundVolume").gameObject.SetActive (false);
        } else {
            opts.transform.FindChild ("Sprite-Sound/Button-OnOff/Background").gameObject.GetComponent<UISprite> ().spriteName = "system_on_button";
			opts.transform.FindChild ("Sprite-SoundVolume").gameObject.SetActive (true);
        }

        // 音量情報の取得
        seSlider = opts.transform.FindChild ("Sprite-SoundVolume/Slider").gameObject.GetComponent<UISlider>();
        // This works like the BGM slider, for sound effects.
        seSlider.value = sndMng.volume.GetSeVolume();
        StartCoroutine("CoroutineWatchingVolumeSound", 0);

        // iTween移動設定
        iTween.MoveTo(opts, new Vector3(0, 0, 0) , 1.0f );
    }

    // クレジットを表示
    private void DispSystemCredit()
    {
        // クレジットパーツオブジェクト生成
        GameObject crds = Instantiate(Resources.Load("Prefabs/SystemCredits"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity) as GameObject ;
        crds.transform.parent = rootObj.transform;
        // The credits page is scaled to 90% in x and y, unlike the other pages.
        crds.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);
        crds.transform.localPosition = new Vector3(640.0f, 0, 0);
        crds.name = "SystemCreditObj" ;

        // iTween移動設定
        iTween.MoveTo(crds, new Vector3(0, 0, 0) , 1.0f );
    }


    // ヘルプを表示
    private void DispSystemHelp()
		{
			GameObject helps = Instantiate(Resources.Load("Prefabs/SystemHelp"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity) as GameObject ;
			helps.transform.parent = rootObj.transform;
			helps.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			helps.transform.localPosition = new Vector3(640.0f, 0, 0);
			// SystemHelpAction finds this page by this name, so the name must not change.
			helps.name = "SystemHelpObj" ;

			// iTween移動設定
			iTween.MoveTo(helps, new Vector3(0, 0, 0) , 1.0f );
		}


    // プライバシーポリシーを表示
    public void DispSystemPolicy()
    {
        Debug.Log ("Policy");
        // Opens the privacy policy page in the external browser; the handlers below open the terms
        // and the commercial-transactions notice the same way.
        Application.OpenURL("http://www.official-site.example/hp/privacym/");
    }

    // 利用規約を表示
    public void DispSystemRule()
    {
        Debug.Log ("Rule");
        Application.OpenURL("http://www.official-site.example/hp/tosm/");
    }

    // 特定商取引を表示
    public void DispSystemTokusho()
    {
        Debug.Log ("Tokusho");
        Application.OpenURL("http://www.official-site.example/hp/tokusyom/");
    }

    // 問合せを表示
    public void DispSystemInquiry()
    {
				// 解析用の基本情報の取得
    		string version = string.Empty;
        string str_ua = "Other";

        //アプリケーションバージョンの取得
        str_ua = "Android";
    		// The UA value sent is always "Android", and the version comes from
    		// Common.GetBundleVersion.
    		version = Common.GetBundleVersion();
			
        //問合せ雛形作成
        string str_Subject = "カタリベロジックお問い合わせ" ;
        // Blank lines at the top leave room for the user's message, above a block holding the
        // player id, UA and version.
        string str_Body = "\n\n" +
                          "\n\n" +
                          "\n\n" +
                          "\n\n" +
                          "\n\n" +
						              "\n\n" +
                          "※下記はユーザー様の情報を確認する為に利用しております。" +
                          "\n絶対に変更しないで下さい。" +
                          "\n----\nID:" + charaData.GetUniqueId().ToString () +
                          "\nUA:" + str_ua +
                          "\nVERSION:" + version +
                          "\n----" ;

        // Each part is escaped before it goes into the mailto link, so the line breaks and
        // Japanese text survive the URL.
        string str_Url = string.Format(
            "mailto:{0}?subject={1}&body={2}",
            WWW.EscapeURL("support@official-site.example"),
            WWW.EscapeURL(str_Subject),
            WWW.EscapeURL(str_Body)
        );

        Application.OpenURL(str_Url);
    }

    // 公式サイトを表示
    public void DispSystemPublicSite()
    {
        // Opens the public site in the external browser.
        Application.OpenURL("http://www.official-site.example/hp");
    }

    // BackPageボタンを押した時の戻る動作
    public void BackSystemPage()
    {
        // iTween移動圧指定パラメータ
        // １．(Circle、どこから来るのか？)
        // ２．(Vector3, そこに移動するのね？)
        // ３．(float, 早さですね？)
        Hashtable hashParamSys = new Hashtable();
        // iTween moves the open page to x = 1 over 0.5 seconds. It then calls
        // CompleteBackAnimation on this object, passing the page's name.
        hashParamSys.Add("x", 1);
        hashParamSys.Add("time", 0.5f);
        hashParamSys.Add("oncomplete", "CompleteBackAnimation");                // 完了時に発火する関数名
        hashParamSys.Add("oncompletetarget", gameObject);                       //  対象の

        // 開いているページによって処理を微妙に変更する
        if (nowPage == 1) {
        } else if (nowPage == 2) {
            // The page's name is passed on so the completion handler destroys the right object.
            // Back is hidden at once so it cannot be tapped again during the slide. On the top
            // page (nowPage 1) nothing moves.
            hashParamSys.Add("oncompleteparams", rootObj.transform.FindChild("SystemHelpObj").gameObject.name);                  // 引数
            iTween.MoveTo(rootObj.transform.FindChild("SystemHelpObj").gameObject, hashParamSys) ;
            rootObj.transform.FindChild("Button-back").gameObject.SetActive (false);
        } else if (nowPage == 3) {
            hashParamSys.Add("oncompleteparams", rootObj.transform.FindChild("SystemCreditObj").gameObject.name);                  // 引数
            iTween.MoveTo(rootObj.transform.FindChild("SystemCreditObj").gameObject, hashParamSys) ;
            rootObj.transform.FindChild("Button-back").gameObject.SetActive (false);
        } else if (nowPage == 4) {
            hashParamSys.Add("oncompleteparams", rootObj.transform.FindChild("SystemOptionObj").gameObject.name);                  // 引数
            iTween.MoveTo(rootObj.transform.FindChild("SystemOptionObj").gameObject, hashParamSys) ;
            rootObj.transform.FindChild("Button-back").gameObject.SetActive (false);
        }
    }

    // 戻るアニメーション完了後、表示していたページを削除してTOPを表示
    private void CompleteBackAnimation( string objName ) 
    {
        // Removes the page that slid away (the option page's volume polling goes with its
        // sliders), then rebuilds the top page and resets the page number to 1.
        Destroy(rootObj.transform.FindChild(objName).gameObject) ;
        StopCoroutine("CoroutineWatchingVolumeBgm");
        StopCoroutine("CoroutineWatchingVolumeSound");
        nowPage = 1;
        rootObj.transform.FindChild("Button-back").gameObject.SetActive (false);
        DispSystemTop();
    }


    // タブ押下時の処理
    public void ReceiveChangePage( int tarPage ) 
    {
        // Case 1 only resets the state and builds nothing. Cases 2 to 4 show Back, swap the title
        // sprite, build the page and record nowPage, which BackSystemPage reads to find the page
        // to slide away. Other values are ignored.
        switch(tarPage)
        {
        case 1:
            rootObj.transform.FindChild("Button-back").gameObject.SetActive (false);
            nowPage = 1;
            break ;
        case 2:
            rootObj.transform.FindChild("Button-back").gameObject.SetActive (true);
			//タイトルを変更
    		rootObj.transform.FindChild("Sprite-TitleSystem").gameObject.GetComponent<UISprite>().spriteName = "title_help" ;
            DispSystemHelp();
            nowPage = 2;
            break ;
        case 3:
            rootObj.transform.FindChild("Button-back").gameObject.SetActive (true);
			//タイトルを変更
			rootObj.transform.FindChild("Sprite-TitleSystem").gameObject.GetComponent<UISprite>().spriteName = "title_credit" ;
            DispSystemCredit();
            nowPage = 3;
            break ;
        case 4:
            rootObj.transform.FindChild("Button-back").gameObject.SetActive (true);
			//タイトルを変更
			rootObj.transform.FindChild("Sprite-TitleSystem").gameObject.GetComponent<UISprite>().spriteName = "title_option" ;
            DispSystemOption();
            nowPage = 4;
            break ;
        default:
            break ;
        }

    }

    // SystemTOPページのリセット処理
    public void ReceiveReloadTopPage()
    {
        // パーツルート取得
        rootObj = GameObject.Find("System").gameObject;

        // DispSystemTop removes the old top page itself, so this only has to reset the page number
        // and hide Back.
        nowPage = 1;
        rootObj.transform.FindChild("Button-back").gameObject.SetActive (false);
        DispSystemTop();
    }


    // BGM用のスライダーを監視
    private IEnumerator CoroutineWatchingVolumeBgm(float t)
    {
        // WaitForSeconds(0) resumes on a later frame, so the slider value is copied into the sound
        // manager about once per frame and dragging takes effect live. The loop ends only when it
        // is stopped by name.
        while (true) {
            yield return new WaitForSeconds (0f);
            sndMng.volume.SetBgmVolume (bgmSlider.value);
        }
    }

    // SE用のスライダーを監視
    private IEnumerator CoroutineWatchingVolumeSound(float t)
    {
        // This works like the BGM loop, for the sound-effect slider.
        while (true) {
            yield return new WaitForSeconds (0f);
            sndMng.volume.SetSeVolume (seSlider.value);
        }
    }
}

// サウンドOn/Offアクション定義
public class SystemOptionSoundOnOff : MonoBehaviour 
{
	// 5.SystemManageControllerの定義
	private GameObject symc ;

    // サウンドマネージャー
    private SoundManager sndMng;

    // パーツルート設定
    private GameObject rootObj;

    // Use this for initialization
    void Start () {
        sndMng = GameObject.Find("SoundManageController").gameObject.GetComponent<SoundManager>();
        // The options page must exist when Start runs, because the volume rows toggled below are
        // looked up inside it.
        rootObj = GameObject.Find("System").gameObject.transform.FindChild("SystemOptionObj").gameObject;
    }

    // タップイベント
    void OnClick() 
    {
        GameObject obj = gameObject.transform.parent.gameObject;
        // The parent's name picks the channel, "Sprite-Bgm" or "Sprite-Sound", and any other
        // parent does nothing.
        if ("Sprite-Bgm" == obj.name)
        {
            // Flips the mute state, and the button sprite and slider visibility follow it: muted
            // shows "off" and hides the slider.
            if (sndMng.volume.GetBgmMute())
            {
                sndMng.volume.SetBgmMute(false);
                gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "system_on_button";
                rootObj.transform.FindChild("Sprite-BgmVolume").gameObject.SetActive(true);
            }
            else
            {
                sndMng.volume.SetBgmMute(true);
                gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "system_off_button";
                rootObj.transform.FindChild("Sprite-BgmVolume").gameObject.SetActive(false);
            }
        }
        else if ("Sprite-Sound" == obj.name)
        {
            // This works like the BGM branch, for sound effects.
            if (sndMng.volume.GetSeMute())
            {
                sndMng.volume.SetSeMute(false);
                gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "system_on_button";
                rootObj.transform.FindChild("Sprite-SoundVolume").gameObject.SetActive(true);
            }
            else
            {
                sndMng.volume.SetSeMute(true);
                gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "system_off_button";
                rootObj.transform.FindChild("Sprite-SoundVolume").gameObject.SetActive(false);
            }
        }
    }
}

// ページ遷移アクション定義
public class SystemTopPageAction : MonoBehaviour 
{
	// 5.SystemManageControllerの定義
	private GameObject symc ;

	// Use this for initialization
	void Start () {
		// 5.SystemManageControllerの定義
        symc = GameObject.Find("SystemManageController");
	}

	// タップイベント
	void OnClick() 
	{
        // タップした項目を、移動させる
    	GameObject rootObj = gameObject.transform.parent.gameObject;
    	Hashtable hashParam = new Hashtable();	
		// Slides the whole top page (this button's parent) to x = -1 over 0.5 seconds, the
		// opposite side from Back's x = 1. It then calls CompleteHandler here with this button's
		// name.
		hashParam.Add("x", -1);
		hashParam.Add("time", 0.5f);
		hashParam.Add("oncomplete", "CompleteHandler");                 // 完了時に発火する関数名
		hashParam.Add("oncompletetarget", gameObject);                  //  対象の
		hashParam.Add("oncompleteparams", gameObject.name);               // 引数
		iTween.MoveTo(rootObj, hashParam);
	}

	// 移動完了後、TOP画面を削除して選択したページへ切り替え
	private void CompleteHandler( string objName ) 
	{
    	GameObject rootObj = gameObject.transform.parent.gameObject;
	    // Destroying the top page also destroys this button. Unity destroys objects only after the
	    // current update, so the messages below still go out.
	    Destroy(rootObj) ;
        // Button-Howto opens help (2), Button-Credit opens credits (3) and Button-Option opens
        // options (4). Any other name removes the top page and sends nothing.
        if ("Button-Howto" == objName) 
        {
            symc.SendMessage("ReceiveChangePage" , 2 ) ;
        }
        else if ("Button-Credit" == objName) 
        {
            symc.SendMessage("ReceiveChangePage" , 3 ) ;
        }
        else if ("Button-Option" == objName) 
        {
            symc.SendMessage("ReceiveChangePage" , 4 ) ;
        }
	}

}

public class SsFpsCounter : MonoBehaviour {
	
	/// The interval (in seconds) at which to update the FPS display.
	private float updateInterval = 0.5f;

	/// <summary>
	/// This is the real time, in seconds, at which the current counting window began.
	/// </summary>
	private double lastInterval;
	private int frames = 0;
	private float fps;
	
	public void Start() {
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	
	/// <summary>
	/// Draws the latest rate with two decimals. It shows "0.00" until the first window closes.
	/// </summary>
	public void OnGUI() {
		// Continue using this hack if you want to keep your scripts compatible with U3 
		//  This is the only way to satisfy both the .NET 2.0 profile while not incurring a depreciation warning 
		//  And the same functionality has been added to Unity 3.5 with GUILayout.Label(GUIContent content, params GUILayoutOption[] options)
#pragma warning disable 618 
		GUILayout.Label("" + fps.ToString("f2"));
#pragma warning restore 618
	}
	
	public void Update() {
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		// When more than 0.5 seconds of real time have passed, the rate becomes frames divided by
		// elapsed time; for example, 30 frames in 0.51 seconds gives 58.82. After that the window
		// restarts. Real time ignores Time.timeScale.
		if (timeNow > lastInterval + updateInterval) {
			fps = frames / (float)(timeNow - lastInterval);
			frames = 0;
			lastInterval = timeNow;
		}
	}
}
