/*
 * Runs the quest menu: a grid of stage cards, a sliding switch to that stage's quest buttons, a
 * vitality check with a confirm popup, a server-fetched list of support players, and a launch step
 * that charges vitality and plays the battle transition. Unlocking follows quest progress: a stage
 * opens once the previous stage's terminating quest is cleared, and a quest button appears once
 * the quest numbered one lower is cleared or marked terminated. The chosen stage, quest, support
 * player and friend flag are written into the character setting component for later steps. The
 * screens are children of the "Quest" root, switched with SetActive and found by name, so each
 * step relies on the objects the previous one built. Every server call goes through the scene's
 * WwwManageController as a parameter post carrying a numeric "type" and an "act_type".
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic; 

public class QuestManageController : MonoBehaviour 
{ 
    /// <summary>
    /// Scene components looked up by GameObject name in Awake; if any named object is missing, the
    /// chained .gameObject access throws and the controller is left without that component.
    /// </summary>
    DataCharacterStatus charaData; 
    DataCharacterSetting charaSetData; 
    DataCharacterQuestProgress charaProgress; 
    GameSaveLoadManage slmng; 
    DataCharacterAllInventry dcai; 
    public GameObject adl;
    /// <summary>
    /// Scroll view whose "Grid" child receives one card per stage in CreateDispStage.
    /// </summary>
    public GameObject questScroll;
    /// <summary>
    /// Stage panel that the two slide coroutines move horizontally and show or hide.
    /// </summary>
    public GameObject selectStage;
    /// <summary>
    /// Parent of the quest buttons and of the popup named "ConfirmPopup", whichever kind was last
    /// created.
    /// </summary>
    public GameObject selectQuest;
    private LoadXmlData loadXmlObj;
    private List<Dictionary<string, string>> stageListData;
    /// <summary>
    /// Stage number picked in ReceiveSelectStage; it is read when the slide-out finishes, passed to
    /// CreateQuestSelect, then reset to 0.
    /// </summary>
    private int decideStartId = 0; 
    /// <summary>
    /// Up to five quest buttons, indexed by each quest's position in the stage's quest list; locked
    /// quests leave their slot empty.
    /// </summary>
    private GameObject[] questImageObj;
    private GameObject rootObj;
    /// <summary>
    /// Grid of the current support list, set in ReceiveDispSupportList and searched by name in
    /// ReceiveSupportDetail.
    /// </summary>
    private GameObject gridSupport;


    // Use this for initialization 
    void Awake()  
	{
		// The lookups are done in Awake so they are ready before Start builds the stage list from
		// the loaded data.
		loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();

        charaProgress = GameObject.Find ("CharacterDataQuestProgress").gameObject.GetComponent<DataCharacterQuestProgress> ();
        charaSetData = GameObject.Find ("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting> (); 
        charaData = GameObject.Find ("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus> (); 
        dcai = GameObject.Find ("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry> (); 
        slmng = GameObject.Find ("GameDataManageController").gameObject.GetComponent<GameSaveLoadManage> (); 
    } 
    

    // Use this for initialization 
    void Start () 
    {
        // Set up here, before ReceiveJudgeCanGoQuest can start the "gotobattle" animation through
        // the same class.
        SpriteStudioSetting.InitSpriteStudioSetting();

        // Five slots, matching the fixed five-step loops in BackStageList and CreateQuestSelect.
        this.questImageObj = new GameObject[5];
        this.rootObj = GameObject.Find("Quest").gameObject;

		CreateDispStage();
	
	} 
    
	/// <summary>
	/// Slides every quest button out to the left, destroys it one second later, then starts the
	/// stage panel sliding back in.
	/// </summary>
	public void BackStageList()
	{
        float offSetX = -320.0f;
        float startPosX = -960.0f;


        for (int i = 0; i < 5; ++i)
        {
            // Empty slots belong to quests that were locked or never built; Unity also compares a
            // destroyed object equal to null, so buttons removed by an earlier pass are skipped
            // here.
            if (null == this.questImageObj[i])
            {
                continue;
            }

            // check object active
            if (this.questImageObj[i].gameObject.GetComponent<TweenPosition>().enabled)
            {
                Destroy(this.questImageObj[i].gameObject.GetComponent("TweenPosition"));
            }

            // The new tween always starts at x -320 rather than the button's current x, and ends
            // at -960, while y stays at the button's row.
            TweenPosition tp = this.questImageObj[i].gameObject.AddComponent("TweenPosition") as TweenPosition;
            tp.from.x = offSetX;
            tp.to.x = startPosX;
            tp.from.y = this.questImageObj[i].transform.localPosition.y;
            tp.to.y = this.questImageObj[i].transform.localPosition.y;
            tp.delay = 0.0f;
            tp.duration = 0.2f;
            // The one-second delay leaves room for the 0.2 s tween to finish before the button is
            // removed.
            Destroy(this.questImageObj[i].gameObject, 1.0f);
        }

        // slide to stage select
		StartCoroutine("CoroutineObjectSlideInLeftAction", 0.005f);
	}

	/// <summary>
	/// Wired to the support list's back button: removes the list built by ReceiveDispSupportList
	/// and shows the quest panel again.
	/// </summary>
	public void BackQuestList()
	{
		// remove object
		Destroy (this.rootObj.transform.FindChild ("SupportList").gameObject);
		// active quest select
		this.rootObj.transform.FindChild ("SelectQuest").gameObject.SetActive (true);
	}

	/// <summary>
	/// Posts request type 1103 with act_type "del" for this user; loading display is off and all
	/// callbacks are null, so the reply goes unhandled.
	/// </summary>
	public void RequestDeleteUserNotice()
	{
		WwwManageController wm = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();

		Dictionary<string, string> dicParam = new Dictionary<string, string>();
		dicParam.Add ("type", (1103).ToString());
		dicParam.Add ("act_type", "del");
		dicParam.Add ("user_id", this.charaData.GetUniqueId().ToString());

		// The receiver is registered and every callback is cleared before posting, so handlers
		// left from an earlier request on the shared controller do not fire for this one.
		wm.RegisterReceiveObject(this.gameObject);
		wm.SetIsLoadDisp(false);
		wm.RegisterReceiveFunc(null);
		wm.RegisterErrorFunc(null);
		wm.RegisterTimeOutFunc(null);

		wm.PostParam("http://203.0.113.10/app", dicParam);	
	}

	/// <summary>
	/// Sends a full snapshot of the character: status values, totals for attack and defence, the
	/// equipped weapon and each avatar part.
	/// </summary>
	public void RequestUpdateCharacterInfo()
	{
		WwwManageController wm = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
		
		Dictionary<string, string> dicParam = new Dictionary<string, string>();
		dicParam.Add ("type", (1303).ToString());
		dicParam.Add ("act_type", "upd");
		dicParam.Add ("user_id",charaData.GetUniqueId().ToString());
		dicParam.Add("level", charaData.GetLv().ToString());
		dicParam.Add("exp", charaData.GetExp().ToString());
		dicParam.Add("next_exp", charaData.GetExpNext().ToString());
		dicParam.Add("vit", charaData.GetVit().ToString());
		dicParam.Add("vit_max", charaData.GetVitMax().ToString());
		dicParam.Add("coin", charaData.GetCoin().ToString());
		dicParam.Add("clover",charaData.GetClover().ToString());
		dicParam.Add("tutorial", charaData.GetTutorial().ToString());
		dicParam.Add("ec",charaData.GetEc().ToString());
		dicParam.Add("ec_max",charaData.GetEcMax().ToString());
		dicParam.Add("hp",charaData.GetHp().ToString());
		dicParam.Add("atk",charaData.GetTotalAtk().ToString());
		dicParam.Add("def",charaData.GetTotalDef().ToString());
		dicParam.Add("slot",charaData.GetItemSlotMax().ToString());
		dicParam.Add("recv_time",charaData.GetVitRocoveryTime().ToString());
		// The setting stores the equipped weapon as an inventory unique id; it is resolved through
		// the inventory to the weapon's own id before sending.
		dicParam.Add ("wep", this.dcai.SearchCharaWeaponByUniqueId((int)this.charaSetData.GetSetWeapon ()).GetWeaponId ().ToString());
		dicParam.Add("head",charaSetData.GetAvatarHead().ToString());
		dicParam.Add("face",charaSetData.GetAvatarFace().ToString());
		dicParam.Add("acc",charaSetData.GetAvatarAccessory().ToString());
		dicParam.Add("top",charaSetData.GetAvatarTop().ToString());
		dicParam.Add("btm",charaSetData.GetAvatarBottom().ToString());

		wm.RegisterReceiveObject(this.gameObject);
		wm.SetIsLoadDisp(false);
		wm.RegisterReceiveFunc(null);
		wm.RegisterErrorFunc(null);
		wm.RegisterTimeOutFunc(null);

		wm.PostParam("http://203.0.113.10/app", dicParam);	
	}

	/// <summary>
	/// Sends the cleared flag of every quest, numbered from 1; for example, a count of 3 adds
	/// quest_1 to quest_3, each the bool's text "True" or "False".
	/// </summary>
	public void RequestForwardCharacterQuest()
	{
		WwwManageController wm = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
		
		Dictionary<string, string> dicParam = new Dictionary<string, string>();
		dicParam.Add("type", (1231).ToString());
		dicParam.Add ("act_type", "ins");
		dicParam.Add ("user_id", this.charaData.GetUniqueId().ToString());
		dicParam.Add ("quest_cnt", this.charaProgress.GetQuestProgressCount().ToString());
		
		for (int i = 1; i <= charaProgress.GetQuestProgressCount (); ++i) 
		{
			dicParam.Add ("quest_" + i.ToString(), this.charaProgress.GetQuestProgress(i).ToString());
		}
		
		wm.RegisterReceiveObject(this.gameObject);
		wm.SetIsLoadDisp(false);
		wm.RegisterReceiveFunc(null);
		wm.RegisterErrorFunc(null);
		wm.RegisterTimeOutFunc(null);
		
		wm.PostParam("http://203.0.113.10/app", dicParam);	
	}

    
	/// <summary>
	/// Rebuilds the quest buttons for one stage: removes the old buttons and popup, then creates a
	/// button for each unlocked quest with a staggered slide-in.
	/// </summary>
	private void CreateQuestSelect(int stageNo)
	{
		List<int> listQuestNo = new List<int>();
		for (int i = 0; i < listQuestNo.Count; ++i)
		{
			listQuestNo.RemoveAt(i);
		}

		// Quest numbers for the stage come from the XML data as a list; its order decides button
		// placement below.
		listQuestNo = loadXmlObj.GetQuestsFromStageId(stageNo.ToString());

		float offSetY = 280.0f;
		float currentOffSetY = 0.0f;

		// Buttons from the previous stage are destroyed; slots for quests that stay locked keep a
		// reference to a destroyed object, which later null checks treat as empty.
		for (int i = 0; i < 5; ++i) {
			if (null == this.questImageObj[i])
			{
				continue;
			}

			if (this.questImageObj[i].gameObject)
			{
				Destroy(this.questImageObj[i].gameObject);
			}
		}

		// Removes a confirm or failure popup left open from the last visit.
		if (null != this.selectQuest.transform.FindChild("ConfirmPopup")) {
			Destroy(this.selectQuest.transform.FindChild ("ConfirmPopup").gameObject);
		}

		// The list is walked from its end, and each created button moves the next row down 140; if
		// quests 4, 5 and 6 are all open, 6 sits at y 280 with delay 0, 5 at 140 with 0.05, and 4
		// at 0 with 0.1.
		for (int i = (listQuestNo.Count - 1); i >= 0; --i) 
		{
            // A quest numbered 1 has prevIdx 0 and skips the check; any other quest, say number 5,
            // is shown only if quest 4 is terminated in the data or cleared in progress. Skipped
            // quests take no row.
            int prevIdx = listQuestNo[i] - 1;

            if (0 != prevIdx)
            {
                DataQuest prevQuestData = loadXmlObj.GetQuestInfoByNo((uint)prevIdx);
                if (prevQuestData.GetTerminated() || charaProgress.GetQuestProgress(listQuestNo[i] - 1))
                {
                }
                else
                {
                    continue;
                }
            }



            // Buttons start at x -960; the horizontal travel comes from the TweenPosition already
            // on the prefab, and only its y values are set below.
            questImageObj[i] = Instantiate(Resources.Load("Prefabs/QuestQuest", typeof(GameObject)), new Vector3(1,1,1), Quaternion.identity) as GameObject;
            // Names pad the quest number to three digits, so quest 7 becomes "Button-Quest007".
            questImageObj[i].name = "Button-Quest" + string.Format("{0:D3}", listQuestNo[i]);
            questImageObj[i].transform.parent = this.selectQuest.gameObject.transform;
            questImageObj[i].transform.localScale = new Vector3(1, 1, 1);
            questImageObj[i].transform.localPosition = new Vector3(-960, offSetY, 0);

            DataQuest getQuestData = loadXmlObj.GetQuestInfoByNo((uint)listQuestNo[i]);

            questImageObj[i].transform.FindChild("Background").
                gameObject.GetComponent<UISprite>().spriteName = "quest_select";
            questImageObj[i].transform.FindChild("Label-QuestTitle").gameObject.
                 GetComponent<UILabel>().text = getQuestData.GetName();
            questImageObj[i].transform.FindChild("Label-QuestVit").gameObject.
                 GetComponent<UILabel>().text = getQuestData.GetPayment().ToString();

            offSetY -= 140;

            // Cleared quests get a clear mark placed 45 units below the button's centre.
            if (charaProgress.GetQuestProgress(listQuestNo[i]))
            {
				GameObject clear = Instantiate(Resources.Load("Prefabs/QuestQuestClearMark", typeof(GameObject)), new Vector3(1,1,1), Quaternion.identity) as GameObject;
				clear.transform.parent = questImageObj[i].transform;
				clear.transform.localScale = new Vector3(1, 1, 1);
				clear.transform.localPosition = new Vector3(0, -45, 0);
			}

			// Create Tween Position
			TweenPosition tp = questImageObj[i].GetComponent<TweenPosition>();
			// From and to y both equal the row's y so the tween moves the button only
			// horizontally; each later button starts 0.05 s after the one before it.
			tp.from.y = questImageObj[i].transform.localPosition.y;
			tp.to.y = questImageObj[i].transform.localPosition.y;
			tp.delay = currentOffSetY;
			currentOffSetY += .05f;
		} 
	} 

	/// <summary>
	/// Wired to the detail popup's Ng button: removes the popup and shows the support list hidden
	/// in ReceiveSupportDetail again.
	/// </summary>
	private void CloseSupportDetailPopup()
	{
		// remove object
		Destroy (rootObj.transform.FindChild ("SupportDetail").gameObject);
		// active quest select
		rootObj.transform.FindChild ("SupportList").gameObject.SetActive (true);
	}
    
	// Create ui stage
	private void CreateDispStage()
	{
		// Builds stage cards numbered from 1 in order, stopping at the first stage that is not yet
		// open.
		GameObject grid = questScroll.transform.FindChild("Grid").gameObject;
		
		for (int i = 0; i < loadXmlObj.GetStageInfoCount(); ++i) {
			GameObject stage = Instantiate(Resources.Load("Prefabs/QuestStage", typeof(GameObject)), new Vector3(1,1,1), Quaternion.identity) as GameObject;
			// Stage numbers are padded to three digits, so stage 2 is named "Sprite-Stage002" and
			// uses sprite "stage_select_002".
			stage.name = "Sprite-Stage" + string.Format("{0:D3}", i+1);
			stage.transform.parent = grid.transform;
			stage.transform.localScale = new Vector3(1, 1, 1);
			stage.transform.localPosition = new Vector3(0, 0, 0);
			
			DataStage setStageData = loadXmlObj.GetStageInfoByNo((uint)(i + 1));
            // Each stage names its own atlas, loaded from Resources under "Atlas/".
            GameObject prefabs = Resources.Load("Atlas/" + setStageData.GetAtlasListName(), typeof(GameObject)) as GameObject;
      
			stage.GetComponent<UISprite>().atlas = prefabs.GetComponent<UIAtlas>();
			stage.GetComponent<UISprite>().spriteName = "stage_select_" + string.Format("{0:D3}", i+1);

            
            // Can't go stage
            if (false == JudgeCanGoStage(i + 1))
            {
                // The first locked stage shows the "stage_select_000" sprite and creation ends
                // here; with stage 3 locked out of five, only cards 1 to 3 exist. The grid is
                // repositioned before returning because the final reposition below is skipped.
                stage.GetComponent<UISprite>().spriteName = "stage_select_" + string.Format("{0:D3}", 000);

                grid.GetComponent<UIGrid>().repositionNow = true;

                return;
            }

            // clear stage
            if (JudgeIsCompleteStage(i+1))
            {
                // A cleared stage gets a clear mark at (-210, 100) on its card.
                GameObject setClear = Instantiate(Resources.Load("Prefabs/QuestStageClearMark", typeof(GameObject)), new Vector3(1,1,1), Quaternion.identity) as GameObject;
                setClear.name = "Sprite-StageClearMark" + string.Format("{0:D3}", i+1);
                setClear.transform.parent = stage.transform;
                setClear.transform.localScale = new Vector3(1, 1, 1);
                setClear.transform.localPosition = new Vector3(-210, 100, 0);
            }
        }

		// Asks the UIGrid to lay out the new cards.
		grid.GetComponent<UIGrid>().repositionNow = true;
	}

    // check clear stage
    private bool JudgeIsCompleteStage(int stageNo)
    {
        // A stage counts as complete when its terminating quest is cleared; a stage with no
        // terminating quest is never complete.
        bool ret = false;

        DataQuest judgeQuest = loadXmlObj.GetTerminateQuest((uint)stageNo);
        if (judgeQuest == null)
        {
            return ret;
        }
        
        uint questNo = judgeQuest.GetQuestNo();
        // Return true if complete
        if (!charaProgress.GetQuestProgress((int)questNo))
        {
            return ret;
        }

        return true;
    }

    // check valiable stage
    private bool JudgeCanGoStage(int stageNo)
    {
        // Stage 1 is always open; stage n is open when stage n-1's terminating quest is cleared,
        // so stage 3 opens once stage 2's final quest is done. A previous stage with no
        // terminating quest keeps this one locked.
        bool ret = false;
        if (1 == stageNo) {
            return true;
        }

        DataQuest judgeQuest = loadXmlObj.GetTerminateQuest((uint)(stageNo-1));
        if (judgeQuest == null)
        {
            return ret;
        }

        uint questNo = judgeQuest.GetQuestNo();
        // Return true if complete
        if (!charaProgress.GetQuestProgress((int)questNo))
        {
            return ret;
        }

        return true;
    }
 


    // Tween Position Callback
    public void CallbackQuestTweenPositionFinish() 
	{
	}

	/// <summary>
	/// Moves the stage panel right by 100 each step; from x 0 it takes 11 steps to pass 1024 (1000,
	/// then 1100). A wait as short as 0.001 s still resumes at frame granularity, so this is
	/// roughly one step per frame.
	/// </summary>
	private IEnumerator CoroutineObjectSlideOutRightAction(float t)
	{
        float pos_x = 0.0f;
        while (true)
        {
            yield return new WaitForSeconds(t);
            // Increment position
            pos_x = this.selectStage.transform.localPosition.x + 100;

            this.selectStage.transform.localPosition = new Vector3(pos_x, 0, 0);

            // On reaching the edge the panels swap, the stage panel's x is reset to 0 for its next
            // use, and the quest buttons are built for the stored stage number.
            if (1024 <= this.selectStage.transform.localPosition.x)
            {
                selectStage.SetActive(false);
                selectQuest.SetActive(true);
                StopCoroutine("CoroutineObjectSlideOutRightAction");

                // Init position
                this.selectStage.transform.localPosition = new Vector3(0, 0, 0);

                CreateQuestSelect(decideStartId);

                this.decideStartId = 0;
            }
        }
	}
	
	/// <summary>
	/// Waits 0.3 s, which covers the 0.2 s tween of the quest buttons leaving, then shows the stage
	/// panel and moves it left by 100 each step.
	/// </summary>
	private IEnumerator CoroutineObjectSlideInLeftAction(float t)
	{

        yield return new WaitForSeconds(0.3f);

        float pos_x = 1024.0f;
        this.selectStage.SetActive(true);

        while (true)
        {
            yield return new WaitForSeconds(t);
            // Increment position
            pos_x = this.selectStage.transform.localPosition.x - 100;

            this.selectStage.transform.localPosition = new Vector3(pos_x, 0, 0);

            // Once x is 0 or less the quest panel is hidden and the stage panel is pinned at
            // exactly 0, since steps of 100 can overshoot.
            if (0 >= this.selectStage.transform.localPosition.x)
            {
                selectQuest.SetActive(false);

                StopCoroutine("CoroutineObjectSlideInLeftAction");

                // Init position
                this.selectStage.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
	}

    /// <summary>
    /// Loads the "battle" scene asynchronously with activation allowed, so it switches in as soon
    /// as loading completes; background music stops first.
    /// </summary>
    private IEnumerator CoroutineMoveBattleScene()
    {
        AsyncOperation async = Application.LoadLevelAsync("battle");
        async.allowSceneActivation = true;
        SoundManager.Instance.StopBGM();
        while (!async.isDone)
        {
            Debug.Log("prog:" + (async.progress * 100) + "%");
            // A zero-second wait resumes on the next frame, so progress is logged once per frame.
            yield return new WaitForSeconds(0);
        }
        yield return async;
    }
    
    /// <summary>
    /// Saves all local data first, then sends the three server updates, then starts the scene load.
    /// </summary>
    public void ReceiveSelectedQuestComp()
    {
        // Data save
        slmng.SaveAllData ();
        RequestDeleteUserNotice();
        RequestUpdateCharacterInfo();
        RequestForwardCharacterQuest();

        StartCoroutine("CoroutineMoveBattleScene");
    }

	// receive from ui action
	public void ReceiveSelectStage(int tarStageNo) 
	{
        // Checks the unlock rule again, so tapping a locked card only logs and leaves the screen
        // unchanged.
        if (!JudgeCanGoStage(tarStageNo))
        {
            Debug.Log("judge false");
            return;
        }

        // Stored for the slide-out coroutine, which builds the quest list when the stage panel has
        // left the screen.
        this.decideStartId = tarStageNo;

		// The 0.001 s step makes this slide run at about one step per frame.
		StartCoroutine("CoroutineObjectSlideOutRightAction", 0.001f);
	}

	/// <summary>
	/// Opens a confirm popup for a quest, or a failure popup when vitality is short; an unknown
	/// quest number does nothing.
	/// </summary>
	public void ReceiveSelectQuest(int tarQuestNo)
	{
		DataQuest questInfo = loadXmlObj.GetQuestInfoByNo((uint)tarQuestNo);
        if (null == questInfo)
        {
            return;
        }

		// vit is less
        if (questInfo.GetPayment() > charaData.GetVit())
        {
            // The check is payment greater than vitality, so equal values pass: a cost of 5 with 5
            // vitality opens the confirm popup. The failure popup is also named "ConfirmPopup" so
            // the cleanup in CreateQuestSelect removes either kind.
            GameObject popup = Instantiate(Resources.Load("Prefabs/PopupQuestFailed", typeof(GameObject)), new Vector3(1,1,1), Quaternion.identity) as GameObject;
            popup.transform.parent = this.selectQuest.gameObject.transform;
            popup.transform.localScale = new Vector3(1, 1, 1);
            popup.transform.localPosition = new Vector3(0, 0, 0);
            popup.name = "ConfirmPopup";
            return;
        }

		// Create popup
		GameObject confirmPopup = Instantiate(Resources.Load("Prefabs/PopupQuest", typeof(GameObject)), new Vector3(1,1,1), Quaternion.identity) as GameObject;
		confirmPopup.name = "ConfirmPopup";
		confirmPopup.transform.parent = this.selectQuest.gameObject.transform;
		confirmPopup.transform.localScale = new Vector3(1, 1, 1);
		confirmPopup.transform.localPosition = new Vector3(0, 0, 0);

		confirmPopup.transform.FindChild ("Label-Title").gameObject.GetComponent<UILabel> ().text = questInfo.GetName ();
		// Stage and quest ids are stored now; ReceiveJudgeCanGoQuest later reads the quest id back
		// to charge its vitality cost.
		this.charaSetData.SetCharacterStageId ((int)questInfo.GetStageNo ());
		this.charaSetData.SetCharacterQuestId ((int)questInfo.GetQuestNo ());
	}

	/// <summary>
	/// Requests the support candidates for this user and level (type 1003, act_type "sel"); the
	/// reply is delivered by name to ReceiveDispSupportList on this object.
	/// </summary>
	public void ReceiveDispFriendList()
	{
		WwwManageController wm = GameObject.Find ("WwwManageController").GetComponent<WwwManageController> ();
		
		Dictionary<string, string> dicParam = new Dictionary<string, string>();
		
		dicParam.Add ("type", (1003).ToString());
		dicParam.Add ("act_type", "sel");
		dicParam.Add ("user_id", this.charaData.GetUniqueId().ToString());
		dicParam.Add ("lv", this.charaData.GetLv().ToString());

		wm.RegisterReceiveObject(this.gameObject);
		wm.RegisterReceiveFunc("ReceiveDispSupportList");
		wm.RegisterErrorFunc(null);
		wm.RegisterTimeOutFunc(null);
		
		wm.PostParam("http://203.0.113.10/app", dicParam);
	}

	public void ReceiveNoAction(string retStr)
	{
	}
    
	/// <summary>
	/// Builds the support list popup from the JSON reply: one card per entry in the decoded list,
	/// then hides the quest panel.
	/// </summary>
	public void ReceiveDispSupportList(string retStr)
	{
		// Create Support List
		GameObject supportListPopup = Instantiate (Resources.Load ("Prefabs/QuestSupportList"), 
		                                           new Vector3 (1, 1, 1), 
		                                           Quaternion.identity) as GameObject;
		supportListPopup.transform.parent = this.rootObj.transform;
		supportListPopup.transform.localScale = new Vector3 (1, 1, 1);
		supportListPopup.transform.localPosition = new Vector3 (0, 0, 0);
		supportListPopup.name = "SupportList";
				
		UIButton back_button = supportListPopup.transform.FindChild ("Sprite-SupportTitle/Button-CommonBack"). 
											gameObject.GetComponent("UIButton") as UIButton;

		EventDelegate.Set (back_button.onClick, new EventDelegate.Callback (this.BackQuestList));

		this.gridSupport = supportListPopup.transform.FindChild ("Scroll View").
									gameObject.transform.FindChild ("Grid-DispSupportList").gameObject;

		// Set Cotinue Data
		JsonManage jm = GameObject.Find ("JsonManageController").GetComponent<JsonManage> ();
				
		// If decoding yields null, the popup created above stays with no cards and the quest panel
		// is not hidden.
		IList retIList = jm.GetJsonDecode (retStr);
		if (null == retIList) {
			Debug.Log ("Ilist null");
			return;
		}
				

		// l numbers the cards from 1 with two digits ("Button-FriendData_01", ...), the same names
		// ReceiveSupportDetail searches for, so its index is 1-based.
		int l = 0;
		foreach (IDictionary dicJson in retIList)
		{
			GameObject friendListFrame = Instantiate (Resources.Load ("Prefabs/FriendListFrame"),
			                                          new Vector3(1,1,1),
			                                          Quaternion.identity) as GameObject;
			
			friendListFrame.transform.parent = this.gridSupport.transform;
			friendListFrame.transform.localScale = new Vector3(1, 1, 1);
			friendListFrame.transform.localPosition = new Vector3(0, 0, 0);
					
			friendListFrame.name = "Button-FriendData_" + string.Format("{0:D2}", l+1);
			// Friend-management buttons from the shared card prefab are removed because this list
			// only selects a supporter.
			Destroy(friendListFrame.transform.FindChild("Sprite-RemoveBtn").gameObject);
			Destroy(friendListFrame.transform.FindChild("Sprite-Reject").gameObject);
			Destroy(friendListFrame.transform.FindChild("Sprite-Agree").gameObject);

            // link sprute
            if (bool.Parse(dicJson["friend"].ToString()))
            {
				// "friend" goes through bool.Parse, so only "true" or "false" text in any case is
				// accepted. The visible Sprite-Linked mark is what later steps read as the friend
				// flag.
				friendListFrame.transform.FindChild ("Sprite-Linked").gameObject.SetActive (true);
				friendListFrame.transform.FindChild ("Label-CallCnt").gameObject.
							GetComponent<UILabel> ().text = dicJson["call_count"].ToString();
            }
            else
            {
				friendListFrame.transform.FindChild ("Label-CallCnt").gameObject.
							GetComponent<UILabel> ().text = "-";
			}

			// Set Label
			friendListFrame.transform.FindChild("Label-Name").gameObject.
				GetComponent<UILabel> ().text = dicJson["name"].ToString();

			friendListFrame.transform.FindChild("Label-Atk").gameObject.
				GetComponent<UILabel> ().text = dicJson["atk"].ToString();

			friendListFrame.transform.FindChild("Label-Level").gameObject.
				GetComponent<UILabel> ().text = dicJson["level"].ToString();

			friendListFrame.transform.FindChild("Label-UniqueId").gameObject.
				GetComponent<UILabel> ().text = dicJson["sup_user_id"].ToString();

			// Create Chara Sprite
			string head_atlas = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dicJson["head_id"].ToString()));
			// Each part id is parsed as uint, so a negative or non-numeric id throws; the atlas
			// name is looked up per category and id.
			string face_atlas = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dicJson["face_id"].ToString()));
			string accessary_atlas = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dicJson["accessary_id"].ToString()));
			string top_atlas = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dicJson["top_id"].ToString()));
			string bottom_atlas = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dicJson["bottom_id"].ToString()));
			string weapon_atlas = loadXmlObj.GetAvatarAtlasName(2, uint.Parse(dicJson["weapon_id"].ToString()));
			GameObject charaIcon = friendListFrame.transform.FindChild ("TrimView").
										transform.FindChild ("FriendCharaIcon").gameObject;

			// Sprite names pad the part id to four digits, so head id 12 becomes "fashion_0012".
			GameObject head = Resources.Load ("Atlas/" + head_atlas, typeof(GameObject)) as GameObject;
			charaIcon.transform.FindChild ("Sprite-Hair").gameObject.GetComponent<UISprite>().atlas = head.GetComponent<UIAtlas>();
			charaIcon.transform.FindChild ("Sprite-Hair").gameObject.GetComponent<UISprite>().spriteName =
				"fashion_" + string.Format("{0:D4}", int.Parse(dicJson["head_id"].ToString()));

			GameObject acc = Resources.Load ("Atlas/" + accessary_atlas, typeof(GameObject)) as GameObject;
			charaIcon.transform.FindChild ("Sprite-Accessary").gameObject.GetComponent<UISprite>().atlas = acc.GetComponent<UIAtlas>();
			charaIcon.transform.FindChild ("Sprite-Accessary").gameObject.GetComponent<UISprite>().spriteName =
				"fashion_" + string.Format("{0:D4}", int.Parse(dicJson["accessary_id"].ToString()));
			
			GameObject face = Resources.Load ("Atlas/" + face_atlas, typeof(GameObject)) as GameObject;
			charaIcon.transform.FindChild ("Sprite-Face").gameObject.GetComponent<UISprite>().atlas = face.GetComponent<UIAtlas>();
			charaIcon.transform.FindChild ("Sprite-Face").gameObject.GetComponent<UISprite>().spriteName =
				"fashion_" + string.Format("{0:D4}", int.Parse(dicJson["face_id"].ToString()));
			
			GameObject top = Resources.Load ("Atlas/" + top_atlas, typeof(GameObject)) as GameObject;
			charaIcon.transform.FindChild ("Sprite-Top").gameObject.GetComponent<UISprite>().atlas = top.GetComponent<UIAtlas>();
			charaIcon.transform.FindChild ("Sprite-Top").gameObject.GetComponent<UISprite>().spriteName =
				"fashion_" + string.Format("{0:D4}", int.Parse(dicJson["top_id"].ToString()));
			
			GameObject bottom = Resources.Load ("Atlas/" + bottom_atlas, typeof(GameObject)) as GameObject;
			charaIcon.transform.FindChild ("Sprite-Bottom").gameObject.GetComponent<UISprite> ().atlas = bottom.GetComponent<UIAtlas> ();
			charaIcon.transform.FindChild ("Sprite-Bottom").gameObject.GetComponent<UISprite> ().spriteName =
				"fashion_" + string.Format ("{0:D4}", int.Parse(dicJson["bottom_id"].ToString()));

			GameObject weapon = Resources.Load("Atlas/" + weapon_atlas, typeof(GameObject)) as GameObject;
			// Only the weapon atlas is checked for a failed load; a missing one leaves the
			// prefab's default weapon sprite.
			if (null != weapon) {
				charaIcon.transform.FindChild("Sprite-Weapon").gameObject.GetComponent<UISprite>().atlas = weapon.GetComponent<UIAtlas>();
				charaIcon.transform.FindChild("Sprite-Weapon").gameObject.GetComponent<UISprite>().spriteName =
					"weapon_" + string.Format("{0:D4}", int.Parse(dicJson["weapon_id"].ToString()));
			}

			// Set Detail Popup Quest Support
			if (friendListFrame.transform.FindChild ("Sprite-Linked").gameObject.activeSelf) {
				// 待機中の場合はログイン文言のサポートを使用するを付けない
				if (!string.IsNullOrEmpty(dicJson["use_time"].ToString())) {
					// A linked supporter with a non-empty use_time shows the remaining time and is
					// greyed out; no QuestSupportAction is added in this branch, unlike the two
					// others.
					friendListFrame.transform.FindChild("Sprite-LastLogin/Label-Login").gameObject.
						GetComponent<UILabel> ().text = "休憩中   あと " + dicJson["use_time"].ToString();

					// Set Text Color White
					friendListFrame.transform.FindChild("Sprite-LastLogin/Label-Login").gameObject.
						GetComponent<UILabel> ().color = Color.white;

					friendListFrame.transform.FindChild("Sprite-LastLogin").gameObject.
						GetComponent<UISprite> ().color = Color.black;

					friendListFrame.GetComponent<UISprite> ().color = Color.gray;

					// Set Text Color Black
					friendListFrame.transform.FindChild("Label-CallCnt").gameObject.
						GetComponent<UILabel> ().color = Color.black;

					friendListFrame.transform.FindChild("Label-Name").gameObject.
						GetComponent<UILabel> ().color = Color.black;

					friendListFrame.transform.FindChild("Label-Level").gameObject.
						GetComponent<UILabel> ().color = Color.black;

					friendListFrame.transform.FindChild("Label-Atk").gameObject.
						GetComponent<UILabel> ().color = Color.black;

					charaIcon.transform.FindChild ("Sprite-Weapon").gameObject.
						GetComponent<UISprite> ().color = Color.gray;

					charaIcon.transform.FindChild ("Sprite-Face").gameObject.
						GetComponent<UISprite> ().color = Color.gray;

					charaIcon.transform.FindChild ("Sprite-Hair").gameObject.
						GetComponent<UISprite> ().color = Color.gray;
					
					charaIcon.transform.FindChild ("Sprite-Body").gameObject.
						GetComponent<UISprite> ().color = Color.gray;
					
					charaIcon.transform.FindChild ("Sprite-Top").gameObject.
						GetComponent<UISprite> ().color = Color.gray;
					
					charaIcon.transform.FindChild ("Sprite-Accessary").gameObject.
						GetComponent<UISprite> ().color = Color.gray;
				} else {
					friendListFrame.transform.FindChild("Sprite-LastLogin/Label-Login").gameObject.
						GetComponent<UILabel> ().text = "最終ログイン  " + dicJson["login_text"].ToString();

					// A linked supporter with no use_time shows the last login text and gets
					// QuestSupportAction.
					friendListFrame.AddComponent<QuestSupportAction> ();
				}
			} else {
				friendListFrame.transform.FindChild("Sprite-LastLogin/Label-Login").gameObject.
					GetComponent<UILabel> ().text = "最終ログイン  " + dicJson["login_text"].ToString();
				
				// Non-friends always show the last login text and get QuestSupportAction; use_time
				// is not checked for them.
				friendListFrame.AddComponent<QuestSupportAction> ();
			}

			++l;
		}
				
		// Lays out the cards in the grid before the quest panel is hidden.
		this.gridSupport.transform.GetComponent<UIGrid> ().repositionNow = true;
				
		// Disable Select Quest
		this.rootObj.transform.FindChild("SelectQuest").gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the detail popup for the card numbered tarIdx (1-based), copying its labels and avatar
	/// sprites and storing the supporter's id, attack and friend flag.
	/// </summary>
	public void	ReceiveSupportDetail(int tarIdx)
	{
		GameObject friendData = gridSupport.transform.FindChild ("Button-FriendData_" + string.Format("{0:D2}", tarIdx)).gameObject;

		// Create Popup
		GameObject ConfirmPopup = Instantiate (Resources.Load ("Prefabs/PopupSupportDetail"), 
		                                           new Vector3 (1, 1, 1), 
		                                           Quaternion.identity) as GameObject;
		// The popup is parented to the Quest root, beside the support list that is hidden below.
		ConfirmPopup.transform.parent = this.rootObj.transform;
		ConfirmPopup.transform.localScale = new Vector3 (1, 1, 1);
		ConfirmPopup.transform.localPosition = new Vector3 (0, 0, 0);

		ConfirmPopup.name = "SupportDetail";
		ConfirmPopup.transform.FindChild ("Sprite-DetailSupport/Label-CallCnt").
			gameObject.GetComponent<UILabel> ().text =
				friendData.transform.FindChild ("Label-CallCnt").gameObject.GetComponent<UILabel>().text;

		ConfirmPopup.transform.FindChild ("Sprite-DetailSupport/Label-Name").
			gameObject.GetComponent<UILabel> ().text =
				friendData.transform.FindChild ("Label-Name").gameObject.GetComponent<UILabel>().text;

		ConfirmPopup.transform.FindChild ("Sprite-DetailSupport/Label-Atk").
			gameObject.GetComponent<UILabel> ().text =
				friendData.transform.FindChild ("Label-Atk").gameObject.GetComponent<UILabel>().text;
		
		ConfirmPopup.transform.FindChild ("Sprite-DetailSupport/Label-Level").
			gameObject.GetComponent<UILabel> ().text =
				friendData.transform.FindChild ("Label-Level").gameObject.GetComponent<UILabel>().text;

		ConfirmPopup.transform.FindChild ("Sprite-DetailSupport/Label-UniqueId").
			gameObject.GetComponent<UILabel> ().text =
				friendData.transform.FindChild ("Label-UniqueId").gameObject.GetComponent<UILabel>().text;

		Destroy (ConfirmPopup.transform.FindChild ("Sprite-DetailSupport").gameObject.GetComponent<QuestSupportDetailDestroy> ());

		GameObject charaIcon = ConfirmPopup.transform.FindChild ("Sprite-DetailSupport").
										transform.FindChild ("FriendCharaIcon").gameObject;

		charaIcon.transform.FindChild ("Sprite-Hair").gameObject.GetComponent<UISprite> ().atlas =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Hair").gameObject.GetComponent<UISprite> ().atlas;
		 
		charaIcon.transform.FindChild ("Sprite-Hair").gameObject.GetComponent<UISprite> ().spriteName =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Hair").gameObject.GetComponent<UISprite> ().spriteName;
		
		charaIcon.transform.FindChild ("Sprite-Accessary").gameObject.GetComponent<UISprite> ().atlas =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Accessary").gameObject.GetComponent<UISprite> ().atlas;
		
		charaIcon.transform.FindChild ("Sprite-Accessary").gameObject.GetComponent<UISprite> ().spriteName =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Accessary").gameObject.GetComponent<UISprite> ().spriteName;
		
		charaIcon.transform.FindChild ("Sprite-Top").gameObject.GetComponent<UISprite> ().atlas =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Top").gameObject.GetComponent<UISprite> ().atlas;
		
		charaIcon.transform.FindChild ("Sprite-Top").gameObject.GetComponent<UISprite> ().spriteName =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Top").gameObject.GetComponent<UISprite> ().spriteName;
		
		charaIcon.transform.FindChild ("Sprite-Bottom").gameObject.GetComponent<UISprite> ().atlas =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Bottom").gameObject.GetComponent<UISprite> ().atlas;
		
		charaIcon.transform.FindChild ("Sprite-Bottom").gameObject.GetComponent<UISprite> ().spriteName =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Bottom").gameObject.GetComponent<UISprite> ().spriteName;

		charaIcon.transform.FindChild ("Sprite-Face").gameObject.GetComponent<UISprite> ().atlas =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Face").gameObject.GetComponent<UISprite> ().atlas;
		
		charaIcon.transform.FindChild ("Sprite-Face").gameObject.GetComponent<UISprite> ().spriteName =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Face").gameObject.GetComponent<UISprite> ().spriteName;
		
		charaIcon.transform.FindChild ("Sprite-Weapon").gameObject.GetComponent<UISprite> ().atlas =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Weapon").gameObject.GetComponent<UISprite> ().atlas;
		
		charaIcon.transform.FindChild ("Sprite-Weapon").gameObject.GetComponent<UISprite> ().spriteName =
			friendData.transform.FindChild ("TrimView/FriendCharaIcon/Sprite-Weapon").gameObject.GetComponent<UISprite> ().spriteName;

		// Disable Support List
		rootObj.transform.FindChild ("SupportList").gameObject.SetActive (false);

		// Set Button
		UIButton back_button = ConfirmPopup.transform.FindChild ("Sprite-MessageFrame/Button-Ng"). 
			gameObject.GetComponent("UIButton") as UIButton;
		// Ng returns to the list; Ok below goes on to launch the quest.
		EventDelegate.Set (back_button.onClick, new EventDelegate.Callback (this.CloseSupportDetailPopup));

		UIButton account_button = ConfirmPopup.transform.FindChild ("Sprite-MessageFrame/Button-Ok").
			gameObject.GetComponent("UIButton") as UIButton;
		EventDelegate.Set (account_button.onClick, new EventDelegate.Callback (this.ReceiveJudgeCanGoQuest));

		// Quest Infomation SetData
		int supportUserId = int.Parse (ConfirmPopup.transform.FindChild ("Sprite-DetailSupport/Label-UniqueId").
                                		gameObject.GetComponent<UILabel> ().text);
		// Id and attack are parsed back from the copied label text, so these labels must hold
		// plain integers or int.Parse throws.
		int supportAtk = int.Parse (ConfirmPopup.transform.FindChild ("Sprite-DetailSupport/Label-Atk").
		                            gameObject.GetComponent<UILabel> ().text);
		                            
		this.charaSetData.SetSupportUserId (supportUserId);
		this.charaSetData.SetSupportAtk (supportAtk);


		// The friend flag mirrors whether the card showed its Sprite-Linked mark.
		if (friendData.transform.FindChild ("Sprite-Linked").gameObject.activeSelf) {
			this.charaSetData.SetFriendFlg(true);
		}
		else {
			this.charaSetData.SetFriendFlg(false);
		}
	}

	// execute create start button from support detail popup
	public void ReceiveJudgeCanGoQuest()
	{
		// Uses the quest id stored by ReceiveSelectQuest; if no quest matches, nothing is charged
		// or shown.
		DataQuest questInfo = loadXmlObj.GetQuestInfoByNo((uint)(this.charaSetData.GetCharacterQuestId()));
        if (null == questInfo)
        {
            return;
        }

        // Vitality is charged only now, when Ok is pressed, not when the confirm popup was opened.
        this.charaData.ReduceVit(questInfo.GetPayment());

        // Remove ui root
        GameObject.Find("Sprite-Footer").gameObject.SetActive(false);



        // 入力を受け付けないようにする
        GameObject blockLayer = Instantiate(Resources.Load("Prefabs/BattleBlockLayer"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        // The blocking layer goes under "Panel-Menu" with depth 55 and is destroyed after two
        // seconds.
        blockLayer.name = "Sprite-blockLayer";
        blockLayer.transform.parent = GameObject.Find("Panel-Menu").transform;
        blockLayer.transform.localScale = new Vector3(1, 1, 1);
        blockLayer.transform.localPosition = new Vector3(0, 0, 0);
        blockLayer.GetComponent<UISprite>().depth = 55;

        // 2秒後に削除
        Destroy(blockLayer, 2.0f);

        // Create Loading
        GameObject loading = Instantiate(Resources.Load("Prefabs/CommonLoading"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        // The loading overlay goes under the same panel as the blocking layer.
        loading.name = "Sprite-Loading";
        loading.transform.parent = GameObject.Find("Panel-Menu").transform;
        loading.transform.localScale = new Vector3(1, 1, 1);
        loading.transform.localPosition = new Vector3(0, 0, 0);

        // Starts the "gotobattle" SpriteStudio animation at unit scale and the origin.
        SpriteStudioSetting.StartSS("gotobattle/gotobattle",
                        new Vector3(1.0f, 1.0f, 1.0f),
                        new Vector3(0.0f, 0.0f, 0.0f),
                        true
                        );

        SpriteStudioSetting.SetFinishCallBack(3);

        // 共通部分を隠す
        GameObject.Find("CommonParts").gameObject.SetActive(false);

        // SE play
        SoundManager.Instance.PlaySE(23);
    }

    /// <summary>
    /// Debug entry: sets support user, stage and quest to 1 and runs the launch path, which charges
    /// quest 1's vitality cost.
    /// </summary>
    public void Test1()
    {

        this.charaSetData.SetSupportUserId(1);
        this.charaSetData.SetCharacterStageId(1);
        this.charaSetData.SetCharacterQuestId(1);
        ReceiveJudgeCanGoQuest();
    }

    /// <summary>
    /// Debug entry: marks the quest after the current count as cleared; with a count of 4, quest 5
    /// is set true.
    /// </summary>
    public void TestQuestProgressUp()
    {
        int count = this.charaProgress.GetQuestProgressCount();
        this.charaProgress.SetQuestProgress(count + 1, true);
    }

    /// <summary>
    /// Debug entry: clears the quest at the current count; with a count of 5, quest 5 is set false.
    /// </summary>
    public void TestQuestProgressDown()
    {
        int count = this.charaProgress.GetQuestProgressCount();
        this.charaProgress.SetQuestProgress(count, false);
    }
} 
