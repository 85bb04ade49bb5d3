/*
 * Runs the equipment fusion screen. The player picks a base weapon or armor from a paged, sortable
 * grid, then picks materials of the same kind and confirms a preview, and the base gains
 * experience and levels from the consumed materials; when the count-up reaches level 10 and the
 * master data has an evolution id, the item evolves. nowProgress (1 to 4) decides which panels
 * ReceiveInitProgressPage shows and which step title is drawn. The public Receive* methods take
 * input from icons and buttons, update the tab, page, sort and selected material ids, and rebuild
 * the grids from the inventory lists. The base's unique id travels in a label on the base frame,
 * and the confirm popup's labels hold the before and after figures that SynthesisExec, both
 * coroutines and ReceiveExecSpeedUp parse back. SynthesisExec saves the results and deletes the
 * materials before the coroutines start, so those coroutines only animate the counting that leads
 * to the result popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System;

///////////////////////////////////////////
/// \brief     合成管理コントローラー.
/// \details   装備品の合成、強化関連.
///////////////////////////////////////////
public class SynthesisManageController : MonoBehaviour
{
	public GameObject				cimc;
	/// <summary>
	/// Menu object. BackStatusPage sends it ReceiveChangeMenuRequest with 0 when backing out of
	/// step 1, and its MenuManageController.invalidFlg is raised by SynthesisExec and lowered again
	/// by CreateResultPopup.
	/// </summary>
	public GameObject				mmc;
	/// <summary>
	/// 2 selects weapons and 3 selects armor. Every list, lookup, preview and commit branches on
	/// exactly these two values and does nothing for any other value.
	/// </summary>
	public int						activeTab;
	/// <summary>
	/// Kept in step with selectMatList.Count: ReceiveSelectMaterial increments and decrements it
	/// together with the list, and ReceiveInitProgressPage(1) sets it to zero. At 20 or more, every
	/// material icon is drawn grey.
	/// </summary>
	public int						selectedMatCnt;
	
	/// <summary>
	/// The scene's Synthesis object. Panels, popups, the sort button, the base frame and the block
	/// layer are all parented under it and looked up by name through its transform.
	/// </summary>
	private GameObject				rootObj		= null;
	/// <summary>
	/// Base-selection panel, which holds the weapon/armor tab and the base scroll view.
	/// </summary>
	private GameObject				dispObj		= null;
	/// <summary>
	/// Material-selection panel, which holds the material scroll view and the OK button.
	/// </summary>
	private GameObject				dispObjMat	= null;
	/// <summary>
	/// Inventory source. Its weapon and armor lists feed every grid, it resolves unique ids to
	/// items, and it is where consumed materials are deleted and evolved items are changed.
	/// </summary>
	private DataCharacterAllInventry dcai		= null;
	/// <summary>
	/// Receives the new attack or defense value when the fused item is the one currently equipped.
	/// </summary>
	private DataCharacterStatus		charaStatus	= null;
	/// <summary>
	/// Reports the unique ids of the equipped weapon and armor. Those ids get the equipped badge
	/// and can't be used as materials.
	/// </summary>
	private DataCharacterSetting	charaSetData= null;
	/// <summary>
	/// Receives a record of the evolved item's master id whenever an evolution happens.
	/// </summary>
	private DataCharacterKataribedia dck		= null;
	/// <summary>
	/// Master data for weapons and armor, plus GetSynNextExp, which gives the experience needed at
	/// a given grade and level and is used both when saving and while counting up.
	/// </summary>
	private LoadXmlData				loadXmlObj	= null;
	/// <summary>
	/// Page indicator of the base list; DispPageInfo writes its label and arrow colors.
	/// </summary>
	private GameObject				pageObj		= null;
	/// <summary>
	/// Page indicator of the material list. It is looked up on each DispPageInfoMat call, so it
	/// stays null until the material view has been shown once.
	/// </summary>
	private GameObject				pageObjMat	= null;
	/// <summary>
	/// Weapon/armor tab bar, created on first use by DispEquipTab and only shown or hidden after
	/// that.
	/// </summary>
	private GameObject				equipTab	= null;
	/// <summary>
	/// Sort button, created once by DispEquipSynSort; its sprite shows the current sortKind.
	/// </summary>
	private GameObject				equipSort	= null;
	/// <summary>
	/// Frame that shows the chosen base. Its Label-UniqueId text is the base id that later steps
	/// parse back.
	/// </summary>
	private GameObject				equipBaseFrame = null;
	
	/// <summary>
	/// Current step, 1 to 4. DispStepTitle builds the title sprite name from it, and BackStatusPage
	/// decides where to return based on it.
	/// </summary>
	private int						nowProgress		= 0;
	/// <summary>
	/// 1-based page of the base list. Each page holds 40 icons.
	/// </summary>
	private int						nowPage			= 0;
	/// <summary>
	/// 1-based page of the material list. It is reset to 1 each time a base is chosen.
	/// </summary>
	private int						nowPageMat		= 0;
	/// <summary>
	/// Shared by both lists and recomputed by whichever of DispPageInfo or DispPageInfoMat ran
	/// last. Both compute it the same way from the active kind's full list.
	/// </summary>
	private int						maxPage			= 0;
	/// <summary>
	/// Sort order, 1 to 5: 1 newest registration first, 2 highest attack or defense, 3 highest
	/// grade, 4 highest level, 5 names in descending string order.
	/// </summary>
	private int						sortKind		= 0;
	
	/// <summary>
	/// Only the slice of sorted weapons for the current base page, rebuilt on each draw.
	/// </summary>
	private List<DataCharacterWeapon> tmpWeaponList = new List<DataCharacterWeapon>();
	private List<DataCharacterWeapon> tmpMatWeaponList = new List<DataCharacterWeapon>();
	private List<DataCharacterArmor> tmpArmorList = new List<DataCharacterArmor>();
	private List<DataCharacterArmor> tmpMatArmorList = new List<DataCharacterArmor>();
	/// <summary>
	/// Unique ids of the chosen materials. ReceiveSelectMaterial toggles membership, so an id
	/// appears at most once.
	/// </summary>
	private List<int>				selectMatList = new List<int>();

	/// <summary>
	/// イベント：Awake.
	/// </summary>
	void Awake()
	{
		// GameObject.Find only sees active objects, so each named manager must be active when
		// Awake runs; otherwise the .gameObject access throws here. Start relies on all of these
		// being set.
		this.loadXmlObj		= GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
		this.charaStatus	= GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
		this.charaSetData	= GameObject.Find("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting>();
		this.dcai			= GameObject.Find("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry>();
		this.dck			= GameObject.Find("CharacterDataKataribedia").gameObject.GetComponent<DataCharacterKataribedia>();
		this.rootObj		= GameObject.Find("Synthesis").gameObject;
		// Transform.FindChild also returns inactive children. This is why later code can switch
		// panels back on through rootObj, whereas GameObject.Find is used to test whether a panel
		// is currently active.
		this.dispObj		= this.rootObj.transform.FindChild("DispSynEquipIcon").gameObject;
		this.dispObjMat		= this.rootObj.transform.FindChild("DispSynMaterialIcon").gameObject;
		this.pageObj		= this.rootObj.transform.FindChild("Sprite-FramePage").gameObject;
	}
	
	/// <summary>
	/// イベント：初期化.
	/// </summary>
	void Start()
	{
		// Opens on step 1 with the weapon tab, page 1 of both lists and sort 1 (newest first).
		// InitSynthesisView below reads all of these.
		this.activeTab		= 2;
		this.nowPage		= 1;
		this.nowPageMat		= 1;
		this.nowProgress	= 1;
		this.sortKind		= 1;

		/* タイトル表示 */
		this.DispStepTitle();
		
		/* 合成選択画面初期化 */
		this.InitSynthesisView();

		/* パーティクル周りの初期化 */
		ParticleSetting.InitParticleSetting();
		// The particle and SpriteStudio setups must exist before the coroutines call StartParticle
		// and StartSS after a fusion.
		SpriteStudioSetting.InitSpriteStudioSetting();

		/* 表示アニメーション */
		iTween.MoveTo(this.dispObj, new Vector3(0f, 0f, 0f), 1f);
	}

	/// <summary>
	/// 合成選択画面初期化
	/// </summary>
	private void InitSynthesisView()
	{
		/* 一覧初期化 */
		this.InitSynthesisList();
		/* ソート表示 */
		this.DispEquipSynSort();
		/* ページ表示 */
		this.DispPageInfo();
		/* 武器装備切り替えタブ表示 */
		this.DispEquipTab();

		// The grid was emptied just above, so repeated calls after a page, sort or tab change
		// never stack icons. Only the grid for the active kind is drawn.
		if ( this.activeTab == 2 )
		{
			/* 一覧表示：武器 */
			this.DispSynBaseWeaponList();
		}
		else if ( this.activeTab == 3 )
		{
			/* 一覧表示：防具 */
			this.DispSynBaseArmorList();
		}
	}

	/// <summary>
	/// 素材選択画面初期化
	/// </summary>
	private void InitSynthesisMaterialView()
	{
		/* 一覧初期化 */
		this.InitSynthesisMaterialList();
		/* ソート表示 */
		this.DispEquipSynSort();
		/* ページ表示 */
		this.DispPageInfoMat();

		/* 決定ボタン表示 */
		this.DispMatOkBtn();

		// As in the base view, the material grid is cleared first. DispMatOkBtn must run before
		// these list builders, because they look up SynthesisMatOk by name to color it.
		if ( this.activeTab == 2 )
		{
			/* 一覧表示：武器 */
			this.DispSynMatWeaponList();
		}
		else if ( this.activeTab == 3 )
		{
			/* 一覧表示：防具 */
			this.DispSynMatArmorList();
		}
	}

	/// <summary>
	/// ページ表示
	/// </summary>
	private void DispPageInfo()
	{
		/* 合成可能リスト上限 */
		if ( this.activeTab == 2 )
		{
			// Pages hold 40 icons and the count is rounded up. For example, 95 weapons give 95/40
			// = 2.375, which rounds up to 3 pages.
			this.maxPage = Mathf.CeilToInt( this.dcai.charaWeaponList.Count / 40.0f );
		}
		else if ( this.activeTab == 3 )
		{
			this.maxPage = Mathf.CeilToInt( this.dcai.charaArmorList.Count / 40.0f );
		}

		/* ページなどの表示 */
		GameObject	labelObj	= this.pageObj.transform.FindChild( "Label-Page" ).gameObject;
		// Shown as current/maximum, e.g. "2/3".
		labelObj.GetComponent<UILabel>().text = this.nowPage + "/" + this.maxPage;
		
		GameObject	leftObj		= this.pageObj.transform.FindChild( "Sprite-LeftArrow" ).gameObject;
		GameObject	rightObj	= this.pageObj.transform.FindChild( "Sprite-RightArrow" ).gameObject;
		// The left arrow is grey on the first page and the right arrow grey on the last.
		// ReceiveActionPage enforces the same bounds.
		if ( 1 == this.nowPage )
		{
			leftObj.GetComponent<UISprite>().color	= Color.gray;
		}
		else
		{
			leftObj.GetComponent<UISprite>().color	= Color.white;
		}
		if ( this.nowPage == this.maxPage )
		{
			rightObj.GetComponent<UISprite>().color	= Color.gray;
		}
		else
		{
			rightObj.GetComponent<UISprite>().color	= Color.white;
		}
	}

	/// <summary>
	/// 素材決定ボタン
	/// </summary>
	private void DispMatOkBtn()
	{
		// Any existing OK button is destroyed and a new one built, so the panel holds a single
		// button wired to DecideSelectMaterial.
		if ( null != this.rootObj.transform.FindChild( "DispSynMaterialIcon" ).gameObject.transform.FindChild( "SynthesisMatOk" ) )
		{
			GameObject.Destroy( this.rootObj.transform.FindChild( "DispSynMaterialIcon" ).gameObject.transform.FindChild( "SynthesisMatOk" ).gameObject );
		}
		GameObject	buttonObj	= (GameObject)Instantiate( Resources.Load( "Prefabs/SynthesisMatOk" ),
																new Vector3( 1.0f, 1.0f, 1.0f ),
																Quaternion.identity );
		buttonObj.transform.parent			= this.rootObj.gameObject.transform.FindChild( "DispSynMaterialIcon" ).gameObject.transform;
		buttonObj.transform.localScale		= new Vector3( 1.0f, 1.0f, 1.0f );
		buttonObj.transform.localPosition	= new Vector3( 280, -260, 0f );
		buttonObj.name						= "SynthesisMatOk";
		
		UIButton	setButtonAction = buttonObj.GetComponent( "UIButton" ) as UIButton;
		// EventDelegate.Set replaces the onClick list instead of adding to it, so a click calls
		// DecideSelectMaterial only once.
		EventDelegate.Set( setButtonAction.onClick, this.DecideSelectMaterial );
	}

	/// <summary>
	/// ページ表示
	/// </summary>
	private void DispPageInfoMat()
	{
		/* ページ初期化 */
		this.pageObjMat = this.rootObj.transform.FindChild( "Sprite-FramePageMat" ).gameObject;
		
		/* 合成可能リスト上限 */
		if ( this.activeTab == 2 )
		{
			// Same page count as the base list, because the material list pages through the same
			// full inventory list.
			this.maxPage = Mathf.CeilToInt( this.dcai.charaWeaponList.Count / 40.0f );
		}
		else if ( this.activeTab == 3 )
		{
			this.maxPage = Mathf.CeilToInt( this.dcai.charaArmorList.Count / 40.0f );
		}
		
		/* ページなどの表示 */
		GameObject	labelObj	= this.pageObjMat.transform.FindChild( "Label-Page" ).gameObject;
		labelObj.GetComponent<UILabel>().text = this.nowPageMat + "/" + this.maxPage;
		
		GameObject	leftObj		= this.pageObjMat.transform.FindChild( "Sprite-LeftArrow" ).gameObject;
		GameObject	rightObj	= this.pageObjMat.transform.FindChild( "Sprite-RightArrow" ).gameObject;
		// Uses nowPageMat against the shared maxPage; the arrow colors mirror the bounds that
		// ReceiveActionPageMat checks.
		if ( 1 == this.nowPageMat )
		{
			leftObj.GetComponent<UISprite>().color	= Color.gray;
		}
		else
		{
			leftObj.GetComponent<UISprite>().color	= Color.white;
		}
		if ( this.nowPageMat == this.maxPage )
		{
			rightObj.GetComponent<UISprite>().color	= Color.gray;
		}
		else
		{
			rightObj.GetComponent<UISprite>().color	= Color.white;
		}
	}

	/// <summary>
	/// ステップタイトル再表示
	/// </summary>
	private void DispStepTitle()
	{
		// The title is rebuilt on every step change. Its sprite name ends in the step number, e.g.
		// "itemmix_step_title_3" on step 3.
		if ( null != this.rootObj.transform.FindChild( "SynthesisTitle" ) )
		{
			GameObject.Destroy( this.rootObj.transform.FindChild( "SynthesisTitle" ).gameObject );
		}
		GameObject	stepObj	= (GameObject)Instantiate( Resources.Load( "Prefabs/SynthesisTitle" ),
																	new Vector3( 1.0f, 1.0f, 1.0f ),
																	Quaternion.identity );
		stepObj.transform.parent			= this.rootObj.gameObject.transform;
		stepObj.transform.localScale		= new Vector3( 1.0f, 1.0f, 1.0f );
		stepObj.transform.localPosition		= new Vector3( -640, 290, 0f );
		stepObj.name				= "SynthesisTitle";
		stepObj.GetComponent<UISprite>().spriteName = "itemmix_step_title_" + this.nowProgress;
	}

	/// <summary>
	/// ソート表示
	/// </summary>
	private void DispEquipSynSort()
	{
		// Created and wired only when no EquipSynSort child exists. Later calls only refresh the
		// sprite, so the click handler is never added twice.
		if ( null == this.rootObj.transform.FindChild( "EquipSynSort" ) )
		{
			this.equipSort	= (GameObject)Instantiate( Resources.Load( "Prefabs/EquipSort" ),
														new Vector3( 1.0f, 1.0f, 1.0f ),
														Quaternion.identity );
			this.equipSort.transform.parent				= this.rootObj.gameObject.transform;
			this.equipSort.transform.localScale			= new Vector3( 1.0f, 1.0f, 1.0f );
			this.equipSort.transform.localPosition		= new Vector3( 320, 410, 0f );
			this.equipSort.name							= "EquipSynSort";
			
			UIButton setButtonAction = this.equipSort.GetComponent( "UIButton" ) as UIButton;
		    // Each click advances the order through ChgSynBaseSort.
		    EventDelegate.Set( setButtonAction.onClick, this.ChgSynBaseSort );	
		}
		// The sprite tracks the order, e.g. sortKind 4 shows "sort_button_4".
		this.equipSort.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().spriteName = "sort_button_" + this.sortKind;
	}

	/// <summary>
	/// 武器装備タブ表示
	/// </summary>
	private void DispEquipTab()
	{
		// The tab bar is built once under the base panel. Later calls only recolor it.
		if ( null == this.rootObj.transform.FindChild( "DispSynEquipIcon" ).gameObject.transform.FindChild( "SynEquipTab" ) )
		{
			this.equipTab	= (GameObject)Instantiate( Resources.Load( "Prefabs/EquipSynChgTab" ),
															new Vector3( 1.0f, 1.0f, 1.0f ),
															Quaternion.identity );
			this.equipTab.transform.parent				= GameObject.Find( "DispSynEquipIcon" ).gameObject.transform;
			this.equipTab.transform.localScale			= new Vector3( 1.0f, 1.0f, 1.0f );
			this.equipTab.transform.localPosition		= new Vector3( 0f, 185f, 0f );
			this.equipTab.name							= "SynEquipTab";
		}
		// All tab backgrounds are reset to white first, so only the tab matching activeTab ends up
		// grey below.
		foreach ( Transform child in this.equipTab.transform )
		{
			child.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.white;
		}
		switch ( this.activeTab )
		{
			case 2:
				this.equipTab.transform.FindChild( "Button-TabWeapon" ).gameObject.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
				break;
			case 3:
				this.equipTab.transform.FindChild( "Button-TabArmor" ).gameObject.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// 合成素材リストソート変更
	/// </summary>
	private void ChgSynBaseSort()
	{
		// Cycles 1→2→3→4→5→1. Only the base page is reset to 1 here.
		this.sortKind++; 
		if ( 5 < this.sortKind )
		{
			this.sortKind = 1;
		}
		this.nowPage = 1;
		// GameObject.Find returns null for an inactive panel, so an active base panel means step
		// 1, and the base view is rebuilt; otherwise the material view is rebuilt.
		if ( null != GameObject.Find( "DispSynEquipIcon" ) )
		{
			this.InitSynthesisView();
		}
		else
		{
			this.InitSynthesisMaterialView();
		}
	}

	/// <summary>
	/// 合成リスト初期化
	/// </summary>
	private void InitSynthesisList()
	{
		GameObject gridObj = GameObject.Find( "Grid-DispSynthesisIcon" ).gameObject;
		
		// Destroy only takes effect at the end of the frame. DetachChildren right after removes
		// the dying icons from the grid at once, so the new icons added in the same frame are the
		// only children the grid positions.
		foreach ( Transform child in gridObj.transform )
		{
			GameObject.Destroy( child.gameObject );
		}
		gridObj.transform.DetachChildren();
	}

	/// <summary>
	/// 合成素材リスト初期化
	/// </summary>
	private void InitSynthesisMaterialList()
	{
		// Same clearing as InitSynthesisList, applied to the material grid inside the Scroll
		// View-Mat child.
		GameObject gridObj = this.dispObjMat.transform.FindChild( "Scroll View-Mat/Grid-DispSynthesisMatIcon" ).gameObject;
		
		foreach ( Transform child in gridObj.transform )
		{
			GameObject.Destroy( child.gameObject );
		}
		gridObj.transform.DetachChildren();
	}

	/// <summary>
	/// 合成ベース装備表示
	/// </summary>
	private void DispEquipBaseObject(int uniNo)
	{
		// The base frame is created on the first pick after a reset, since
		// ReceiveInitProgressPage(1) destroys it.
		if ( null == this.rootObj.transform.FindChild( "SynBaseFrame" ) )
		{
			this.equipBaseFrame	= (GameObject)Instantiate( Resources.Load( "Prefabs/SynthesisBaseObject" ),
															new Vector3( 1.0f, 1.0f, 1.0f ),
															Quaternion.identity );
			this.equipBaseFrame.transform.parent			= this.rootObj.transform;
			this.equipBaseFrame.transform.localScale		= new Vector3( 1.0f, 1.0f, 1.0f );
			this.equipBaseFrame.transform.localPosition		= new Vector3( 320, 340, 0f );
			this.equipBaseFrame.name						= "SynBaseFrame";
		}
		
		string iconAtlasPath			= string.Empty;
		string iconSpriteName			= string.Empty;
		GameObject	iconObj				= this.equipBaseFrame.transform.FindChild( "Sprite-BaseIcon" ).gameObject;
		GameObject	tmpLabelObj			= this.equipBaseFrame.transform.FindChild( "Scroll View" ).gameObject.transform.FindChild( "Label-BaseEquip" ).gameObject;
		GameObject	uniLabelObj			= this.equipBaseFrame.transform.FindChild( "Label-UniqueId" ).gameObject;
		// The unique id is written as text. CreateDecideConfirmPopup, SynthesisExec, both
		// coroutines, the material lists and ReceiveSelectMaterial all parse this label to find
		// the base.
		uniLabelObj.GetComponent<UILabel>().text	= uniNo.ToString();

		// Looks up the inventory item by unique id, then its master entry for icon and name. The
		// "選択中：" prefix added to the name is what CreateResultPopup later strips with
		// Substring(4).
		switch ( this.activeTab )
		{
			case 2:
				DataCharacterWeapon	dcwInfo	= this.dcai.SearchCharaWeaponByUniqueId( uniNo );
				DataWeapon dwInfo			= this.loadXmlObj.GetWeaponsInfo( (uint)dcwInfo.GetWeaponId() );
				iconSpriteName				= dwInfo.GetIconName();
				tmpLabelObj.GetComponent<UILabel>().text	= "選択中：" + dwInfo.GetName();
				iconAtlasPath				= "Atlas/WeaponAtlas";
				break;
			case 3:
				DataCharacterArmor	dcaInfo	= this.dcai.SearchCharaArmorByUniqueId( uniNo );
				DataArmor daInfo			= this.loadXmlObj.GetArmorsInfo( (uint)dcaInfo.GetArmorId() );
				iconSpriteName				= daInfo.GetIconName();
				tmpLabelObj.GetComponent<UILabel>().text	= "選択中：" + daInfo.GetName();
				iconAtlasPath				= "Atlas/ArmorAtlas";
				break;
			default:
				break;
		}
		// Weapons and armor use different atlases. Later popups copy this icon's atlas, so they
		// always match the base's kind.
		GameObject	tmpAtlasObj	= Resources.Load( iconAtlasPath, typeof( GameObject ) ) as GameObject;
		iconObj.GetComponent<UISprite>().atlas		= tmpAtlasObj.GetComponent<UIAtlas>();
		iconObj.GetComponent<UISprite>().spriteName	= iconSpriteName;
	}

	/// <summary>
	/// 武器一覧格納
	/// </summary>
	private void getBaseWeaponList()
	{
		// Sorting a copy leaves the inventory list's own order untouched.
		List<DataCharacterWeapon> sortList = new List<DataCharacterWeapon>( this.dcai.charaWeaponList );
		
		this.tmpWeaponList.Clear();
		if ( 2 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterWeapon bfr, DataCharacterWeapon aft )
						{
							// The second item's value minus the first's sorts in descending order,
							// so the highest attack comes first.
							return aft.GetWeaponAtk() - bfr.GetWeaponAtk();
						});
		}
		else if ( 4 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterWeapon bfr, DataCharacterWeapon aft )
						{
							return aft.GetEquipLv() - bfr.GetEquipLv();
						});
		}
		else if ( 3 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterWeapon bfr, DataCharacterWeapon aft )
						{
							return aft.GetGrade() - bfr.GetGrade();
						});
		}
		else if ( 5 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterWeapon bfr, DataCharacterWeapon aft )
						{
							// Arguments swapped into string.Compare, which puts names in
							// descending order.
							return string.Compare( aft.GetWeaponName(), bfr.GetWeaponName() );
						});
		}
		else if ( 1 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterWeapon bfr, DataCharacterWeapon aft )
						{
							// Swapped arguments to DateTime.Compare put the most recently
							// registered item first.
							return DateTime.Compare( aft.GetWeaponRegistDate(), bfr.GetWeaponRegistDate() );
						});
		}
		// Takes the 40 items for the current page. For example, with 95 items, page 3 runs from
		// index 80 up to 120 and the loop stops at 95, giving 15 icons.
		int start = (this.nowPage-1)*40;
		int end		= 40*this.nowPage;
		for ( int index=start; index<end; index++	)
		{
			if ( index == sortList.Count )
			{
				break;
			}
			this.tmpWeaponList.Add( sortList[index] );
		}
	}

	/// <summary>
	/// 合成可能武器一覧表示
	/// </summary>
	private void DispSynBaseWeaponList()
	{
		/* 並び順を取得 */
		this.getBaseWeaponList();
		// The scroll view is reset to its start, so a new page or sort doesn't open at the
		// previous scroll offset.
		GameObject scrollObj			= this.dispObj.transform.FindChild( "Scroll View" ).gameObject;
		/* 一旦スクロールを戻す */
		scrollObj.GetComponent<UIScrollView>().SetDragAmount( 0, 0, false );
		
		/* 指定したキャラクター（現在は主人公で確定）の装備品リスト読込み */
		for ( int i=0; i<this.tmpWeaponList.Count; i++ )
		{
			DataCharacterWeapon dcwInfo = this.tmpWeaponList[i];
			
			/* 用意しておいたプレハブを生成。また、位置調整なども（親要素を登録すると生成位置もその親要素で指定したものになる） */
			GameObject		dispWeaponIcon	= (GameObject)Instantiate( Resources.Load( "Prefabs/WeaponIcon" ),
																		new Vector3( 1.0f, 1.0f, 1.0f ),
																		Quaternion.identity );
			dispWeaponIcon.transform.parent						= GameObject.Find( "Grid-DispSynthesisIcon" ).transform;
			dispWeaponIcon.transform.localScale					= new Vector3( 1.0f, 1.0f, 1.0f );
			dispWeaponIcon.transform.localPosition				= new Vector3( 0, 0, 0f );
			// The suffix is the item's position in the whole sorted list, zero-padded to three
			// digits; e.g. page 2, i = 5 gives "Button-WeaponIcon045".
			dispWeaponIcon.name									= "Button-WeaponIcon" + string.Format( "{0:D3}", (i+(40*(this.nowPage-1))) );

			/* 装備変更のアクションをクリアして、合成登録アクションを登録 */
			GameObject.Destroy( dispWeaponIcon.GetComponent<EquipChgAction>() );
			// Swaps the icon prefab's equip-change behaviour for the base-pick action.
			// EquipChgAction is removed with Destroy, so it lingers until the end of the frame.
			dispWeaponIcon.AddComponent<SynthesisBaseDecideAction>();
			
			// アイコン名を整形して装備変更アクションをバインド
			dispWeaponIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().spriteName = "weapon_icon_" + string.Format( "{0:D4}", dcwInfo.GetWeaponId() );
			dispWeaponIcon.transform.FindChild( "Label-Level" ).gameObject.GetComponent<UILabel>().text = "LV" + dcwInfo.GetEquipLv().ToString();
			
			// 武器の場合は、レベルマックス系は合成に関わらないようしておく
			if ( 10 == dcwInfo.GetEquipLv() )
			{
				dispWeaponIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
				GameObject.Destroy( dispWeaponIcon.GetComponent<SynthesisBaseDecideAction>() );
			}
			dispWeaponIcon.transform.FindChild( "Label-UniqueId" ).gameObject.GetComponent<UILabel>().text = dcwInfo.GetUniqueId().ToString();
			int chkUniId	= int.Parse( dispWeaponIcon.transform.FindChild( "Label-UniqueId" ).GetComponent<UILabel>().text );
			// The equipped weapon gets a badge under its Background named Sprite-equipIcon.
			// ReceiveSelectMaterial looks for that child by name to skip the icon. The equipped
			// weapon itself can still be picked as a base.
			if ( chkUniId == (int)this.charaSetData.GetSetWeapon() )
			{
				GameObject isSetIconObj	= (GameObject)Instantiate( Resources.Load( "Prefabs/CommonEquipIcon" ),
																	new Vector3( 1.0f, 1.0f, 1.0f ),
																	Quaternion.identity );
				isSetIconObj.transform.parent					= dispWeaponIcon.transform.FindChild( "Background" ).gameObject.transform;
				isSetIconObj.transform.localScale				= new Vector3( 1.0f, 1.0f, 1.0f );
				isSetIconObj.transform.localPosition			= new Vector3( 40, 40, 0f );
				isSetIconObj.name								= "Sprite-equipIcon";
				isSetIconObj.GetComponent<UISprite>().depth		= 2;
			}
		}
		
		/* 仕様設定したピッチでグリッド配置 */
		GameObject.Find( "Grid-DispSynthesisIcon" ).transform.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// 合成素材武器一覧格納
	/// </summary>
	private void getMatWeaponList()
	{
		// Same ordering rules as getBaseWeaponList, but paged by nowPageMat, so the material list
		// keeps its own page.
		List<DataCharacterWeapon> sortList = new List<DataCharacterWeapon>( this.dcai.charaWeaponList );
		
		this.tmpMatWeaponList.Clear();
		if ( 2 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterWeapon bfr, DataCharacterWeapon aft )
						{
							return aft.GetWeaponAtk() - bfr.GetWeaponAtk();
						});
		}
		else if ( 4 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterWeapon bfr, DataCharacterWeapon aft )
						{
							return aft.GetEquipLv() - bfr.GetEquipLv();
						});
		}
		else if ( 3 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterWeapon bfr, DataCharacterWeapon aft )
						{
							return aft.GetGrade() - bfr.GetGrade();
						});
		}
		else if ( 5 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterWeapon bfr, DataCharacterWeapon aft )
						{
							return string.Compare( aft.GetWeaponName(), bfr.GetWeaponName() );
						});
		}
		else if ( 1 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterWeapon bfr, DataCharacterWeapon aft )
						{
							return DateTime.Compare( aft.GetWeaponRegistDate(), bfr.GetWeaponRegistDate() );
						});
		}
		int start = (this.nowPageMat-1)*40;
		int end		= 40*this.nowPageMat;
		for ( int index=start; index<end; index++	)
		{
			if ( index == sortList.Count )
			{
				break;
			}
			this.tmpMatWeaponList.Add( sortList[index] );
		}
	}

	/// <summary>
	/// 合成可能素材武器一覧表示
	/// </summary>
	private void DispSynMatWeaponList()
	{
		/* 並び順を取得 */
		this.getMatWeaponList();
		// The scroll view is found as the grid's parent and reset to its start.
		GameObject scrollObj			= GameObject.Find("Grid-DispSynthesisMatIcon").transform.parent.gameObject;
		/* 一旦スクロールを戻す */
		scrollObj.GetComponent<UIScrollView>().SetDragAmount( 0, 0, false );

		/* 指定したキャラクター（現在は主人公で確定）の装備品リスト読込み */
		for ( int i=0; i<this.tmpMatWeaponList.Count; i++ )
		{
			DataCharacterWeapon dcwInfo = this.tmpMatWeaponList[i];
			
			/* 用意しておいたプレハブを生成。また、位置調整なども（親要素を登録すると生成位置もその親要素で指定したものになる） */
			GameObject		dispWeaponIcon	= (GameObject)Instantiate( Resources.Load( "Prefabs/WeaponIcon" ),
																		new Vector3( 1.0f, 1.0f, 1.0f ),
																		Quaternion.identity );
			dispWeaponIcon.transform.parent						= GameObject.Find( "Grid-DispSynthesisMatIcon" ).transform;
			dispWeaponIcon.transform.localScale					= new Vector3( 1.0f, 1.0f, 1.0f );
			dispWeaponIcon.transform.localPosition				= new Vector3( 0, 0, 0f );
			dispWeaponIcon.name									= "Button-WeaponIcon" + string.Format( "{0:D3}", (i+(40*(this.nowPageMat-1))) );

			/* 装備変更のアクションをクリアして、素材選択アクションを登録 */
			GameObject.Destroy( dispWeaponIcon.GetComponent<EquipChgAction>() );
			// The UIButton is removed along with EquipChgAction, leaving SynthesisMatSelectAction
			// as the component added for taps.
			dispWeaponIcon.AddComponent<SynthesisMatSelectAction>();
			GameObject.Destroy( dispWeaponIcon.GetComponent<UIButton>() );

			// アイコン名を整形して装備変更アクションをバインド
			dispWeaponIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().spriteName = "weapon_icon_" + string.Format( "{0:D4}", dcwInfo.GetWeaponId() );
			dispWeaponIcon.transform.FindChild( "Label-Level" ).gameObject.GetComponent<UILabel>().text = "LV" + dcwInfo.GetEquipLv().ToString();
			dispWeaponIcon.transform.FindChild( "Label-UniqueId" ).gameObject.GetComponent<UILabel>().text = dcwInfo.GetUniqueId().ToString();
			// Ids already in selectMatList get a SynthesisSelectCheck marker, so selections
			// survive page changes and re-sorting.
			if ( this.CheckSelectedMaterial( dcwInfo.GetUniqueId() ) )
			{
				GameObject checkObj	= (GameObject)Instantiate( Resources.Load( "Prefabs/SynthesisSelectCnt" ),
																new Vector3( 1.0f, 1.0f, 1.0f ),
																Quaternion.identity );
				checkObj.transform.parent					= dispWeaponIcon.transform;
				checkObj.transform.localScale				= new Vector3( 1.0f, 1.0f, 1.0f );
				checkObj.transform.localPosition			= new Vector3( 40, 40, 0f );
				checkObj.name								= "SynthesisSelectCheck";
			}
			// The chosen base, read from the base frame's label, is greyed and can't be picked as
			// its own material.
			if ( dcwInfo.GetUniqueId() == int.Parse( this.equipBaseFrame.transform.FindChild( "Label-UniqueId" ).gameObject.GetComponent<UILabel>().text ) )
			{
				dispWeaponIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
				GameObject.Destroy( dispWeaponIcon.GetComponent<SynthesisMatSelectAction>() );
			}
			int chkUniId	= int.Parse( dispWeaponIcon.transform.FindChild( "Label-UniqueId" ).GetComponent<UILabel>().text );
			// The equipped weapon is greyed, badged and loses the select action, so it can't be
			// consumed.
			if ( chkUniId == (int)this.charaSetData.GetSetWeapon() )
			{
				dispWeaponIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
				GameObject isSetIconObj	= (GameObject)Instantiate( Resources.Load( "Prefabs/CommonEquipIcon" ),
																	new Vector3( 1.0f, 1.0f, 1.0f ),
																	Quaternion.identity );
				isSetIconObj.transform.parent					= dispWeaponIcon.transform.FindChild( "Background" ).gameObject.transform;
				isSetIconObj.transform.localScale				= new Vector3( 1.0f, 1.0f, 1.0f );
				isSetIconObj.transform.localPosition			= new Vector3( 40, 40, 0f );
				isSetIconObj.name								= "Sprite-equipIcon";
				isSetIconObj.GetComponent<UISprite>().depth		= 2;
				GameObject.Destroy( dispWeaponIcon.GetComponent<SynthesisMatSelectAction>() );
			}
			// At the limit of 20 materials, every icon is drawn grey; the select actions are left
			// in place.
			if ( 20 <= this.selectedMatCnt )
			{
				dispWeaponIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
			}
		}

		/* 仕様設定したピッチでグリッド配置 */
		GameObject.Find( "Grid-DispSynthesisMatIcon" ).transform.GetComponent<UIGrid>().repositionNow = true;

		// The OK button is white only while at least one material is chosen. DecideSelectMaterial
		// also returns early on an empty selection.
		if ( 0 < this.selectedMatCnt )
		{
			GameObject.Find( "SynthesisMatOk" ).gameObject.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.white;
		}
		else
		{
			GameObject.Find( "SynthesisMatOk" ).gameObject.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
		}
	}

	/// <summary>
	/// 防具一覧格納
	/// </summary>
	private void getUseArmorList()
	{
		// Armor counterpart of getBaseWeaponList. Sort 2 uses defense instead of attack; the other
		// orders and the 40-per-page slicing are the same.
		List<DataCharacterArmor> sortList = new List<DataCharacterArmor>( this.dcai.charaArmorList );
		
		this.tmpArmorList.Clear();
		if ( 2 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterArmor bfr, DataCharacterArmor aft )
						{
							return aft.GetArmorDef() - bfr.GetArmorDef();
						});
		}
		else if ( 4 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterArmor bfr, DataCharacterArmor aft )
						{
							return aft.GetEquipLv() - bfr.GetEquipLv();
						});
		}
		else if ( 3 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterArmor bfr, DataCharacterArmor aft )
						{
							return aft.GetGrade() - bfr.GetGrade();
						});
		}
		else if ( 5 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterArmor bfr, DataCharacterArmor aft )
						{
							return string.Compare( aft.GetArmorName(), bfr.GetArmorName() );
						});
		}
		else if ( 1 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterArmor bfr, DataCharacterArmor aft )
						{
							return DateTime.Compare( aft.GetArmorRegistDate(), bfr.GetArmorRegistDate() );
						});
		}
		int start = (this.nowPage-1)*40;
		int end		= 40*this.nowPage;
		for ( int index=start; index<end; index++	)
		{
			if ( index == sortList.Count )
			{
				break;
			}
			this.tmpArmorList.Add( sortList[index] );
		}
	}

	/// <summary>
	/// 合成可能防具一覧表示
	/// </summary>
	private void DispSynBaseArmorList()
	{
		// Unlike the weapon list, the scroll reset comes before the list is fetched; both orders
		// leave the same result.
		GameObject scrollObj			= this.dispObj.transform.FindChild( "Scroll View" ).gameObject;
		/* 一旦スクロールを戻す */
		scrollObj.GetComponent<UIScrollView>().SetDragAmount( 0, 0, false );

		/* 指定したキャラクター（現在は主人公で確定）の防具リスト読込み */
		this.getUseArmorList();
		for ( int i=0; i<this.tmpArmorList.Count; i++ )
		{
			DataCharacterArmor dcaInfo = this.tmpArmorList[i];
			
			/* 用意しておいたプレハブを生成。また、位置調整なども（親要素を登録すると生成位置もその親要素で指定したものになる） */
			GameObject		dispArmorIcon	= (GameObject)Instantiate( Resources.Load( "Prefabs/ArmorIcon" ),
																		new Vector3( 1.0f, 1.0f, 1.0f ),
																		Quaternion.identity );
			dispArmorIcon.transform.parent						= GameObject.Find( "Grid-DispSynthesisIcon" ).transform;
			dispArmorIcon.transform.localScale					= new Vector3( 1.0f, 1.0f, 1.0f );
			dispArmorIcon.transform.localPosition				= new Vector3( 0, 0, 0f );
			dispArmorIcon.name									= "Button-ArmorIcon" + string.Format( "{0:D3}", (i+(40*(this.nowPage-1))) );

			/* 装備変更のアクションをクリアして、合成登録アクションを登録 */
			GameObject.Destroy( dispArmorIcon.GetComponent<EquipChgAction>() );
			dispArmorIcon.AddComponent<SynthesisBaseDecideAction>();
			
			// アイコン名を整形して装備変更アクションをバインド
			dispArmorIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().spriteName = "armor_icon_" + string.Format( "{0:D4}", dcaInfo.GetArmorId() );
			dispArmorIcon.transform.FindChild( "Label-Level" ).gameObject.GetComponent<UILabel>().text = "LV" + dcaInfo.GetEquipLv().ToString();
			dispArmorIcon.transform.FindChild( "Label-UniqueId" ).gameObject.GetComponent<UILabel>().text = dcaInfo.GetUniqueId().ToString();
			
			// 防具の場合は、レベルマックス系は合成に関わないようしておく
			if ( 10 == dcaInfo.GetEquipLv() )
			{
				dispArmorIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
				GameObject.Destroy( dispArmorIcon.GetComponent<SynthesisBaseDecideAction>() );
			}
			int chkUniId	= int.Parse( dispArmorIcon.transform.FindChild( "Label-UniqueId" ).GetComponent<UILabel>().text );
			// The equipped armor gets the same Sprite-equipIcon badge that ReceiveSelectMaterial
			// uses to skip it.
			if ( chkUniId == (int)this.charaSetData.GetSetArmor() )
			{
				GameObject isSetIconObj	= (GameObject)Instantiate( Resources.Load( "Prefabs/CommonEquipIcon" ),
																	new Vector3( 1.0f, 1.0f, 1.0f ),
																	Quaternion.identity );
				isSetIconObj.transform.parent					= dispArmorIcon.transform.FindChild( "Background" ).gameObject.transform;
				isSetIconObj.transform.localScale				= new Vector3( 1.0f, 1.0f, 1.0f );
				isSetIconObj.transform.localPosition			= new Vector3( 40, 40, 0f );
				isSetIconObj.name								= "Sprite-equipIcon";
				isSetIconObj.GetComponent<UISprite>().depth		= 2;
				GameObject.Destroy( dispArmorIcon.GetComponent<EquipChgAction>() );
			}
		}
		
		/* 仕様設定したピッチでグリッド配置 */
		GameObject.Find( "Grid-DispSynthesisIcon" ).transform.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// 合成素材防具一覧格納
	/// </summary>
	private void getMatArmorList()
	{
		// Armor counterpart of getMatWeaponList, paged by nowPageMat.
		List<DataCharacterArmor> sortList = new List<DataCharacterArmor>( this.dcai.charaArmorList );
		
		this.tmpMatArmorList.Clear();
		if ( 2 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterArmor bfr, DataCharacterArmor aft )
						{
							return aft.GetArmorDef() - bfr.GetArmorDef();
						});
		}
		else if ( 4 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterArmor bfr, DataCharacterArmor aft )
						{
							return aft.GetEquipLv() - bfr.GetEquipLv();
						});
		}
		else if ( 3 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterArmor bfr, DataCharacterArmor aft )
						{
							return aft.GetGrade() - bfr.GetGrade();
						});
		}
		else if ( 5 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterArmor bfr, DataCharacterArmor aft )
						{
							return string.Compare( aft.GetArmorName(), bfr.GetArmorName() );
						});
		}
		else if ( 1 == this.sortKind )
		{
			sortList.Sort(
					delegate( DataCharacterArmor bfr, DataCharacterArmor aft )
						{
							return DateTime.Compare( aft.GetArmorRegistDate(), bfr.GetArmorRegistDate() );
						});
		}
		int start = (this.nowPageMat-1)*40;
		int end		= 40*this.nowPageMat;
		for ( int index=start; index<end; index++	)
		{
			if ( index == sortList.Count )
			{
				break;
			}
			this.tmpMatArmorList.Add( sortList[index] );
		}
	}

	/// <summary>
	/// 合成可能素材防具一覧表示
	/// </summary>
	private void DispSynMatArmorList()
	{
		/* 並び順を取得 */
		this.getMatArmorList();
		// Armor counterpart of DispSynMatWeaponList: check marker for chosen ids, base and
		// equipped armor greyed and unselectable, everything grey at 20, and the OK button colored
		// by the selection count.
		GameObject scrollObj			= GameObject.Find("Grid-DispSynthesisMatIcon").transform.parent.gameObject;
		/* 一旦スクロールを戻す */
		scrollObj.GetComponent<UIScrollView>().SetDragAmount( 0, 0, false );
		
		/* 指定したキャラクター（現在は主人公で確定）の防具リスト読込み */
		for ( int i=0; i<this.tmpMatArmorList.Count; i++ )
		{
			DataCharacterArmor dcaInfo = this.tmpMatArmorList[i];
			
			/* 用意しておいたプレハブを生成。また、位置調整なども（親要素を登録すると生成位置もその親要素で指定したものになる） */
			GameObject		dispArmorIcon	= (GameObject)Instantiate( Resources.Load( "Prefabs/ArmorIcon" ),
																		new Vector3( 1.0f, 1.0f, 1.0f ),
																		Quaternion.identity );
			dispArmorIcon.transform.parent						= GameObject.Find( "Grid-DispSynthesisMatIcon" ).transform;
			dispArmorIcon.transform.localScale					= new Vector3( 1.0f, 1.0f, 1.0f );
			dispArmorIcon.transform.localPosition				= new Vector3( 0, 0, 0f );
			dispArmorIcon.name									= "Button-ArmorIcon" + string.Format( "{0:D3}", (i+(40*(this.nowPageMat-1))) );

			/* 装備変更のアクションをクリアして、合成登録アクションを登録 */
			GameObject.Destroy( dispArmorIcon.GetComponent<EquipChgAction>() );
			dispArmorIcon.AddComponent<SynthesisMatSelectAction>();
			GameObject.Destroy( dispArmorIcon.GetComponent<UIButton>() );
			
			// アイコン名を整形して装備変更アクションをバインド
			dispArmorIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().spriteName = "armor_icon_" + string.Format( "{0:D4}", dcaInfo.GetArmorId() );
			dispArmorIcon.transform.FindChild( "Label-Level" ).gameObject.GetComponent<UILabel>().text = "LV" + dcaInfo.GetEquipLv().ToString();
			dispArmorIcon.transform.FindChild( "Label-UniqueId" ).gameObject.GetComponent<UILabel>().text = dcaInfo.GetUniqueId().ToString();
			if ( this.CheckSelectedMaterial( dcaInfo.GetUniqueId() ) )
			{
				GameObject checkObj	= (GameObject)Instantiate( Resources.Load( "Prefabs/SynthesisSelectCnt" ),
																new Vector3( 1.0f, 1.0f, 1.0f ),
																Quaternion.identity );
				checkObj.transform.parent					= dispArmorIcon.transform;
				checkObj.transform.localScale				= new Vector3( 1.0f, 1.0f, 1.0f );
				checkObj.transform.localPosition			= new Vector3( 40, 40, 0f );
				checkObj.name								= "SynthesisSelectCheck";
			}
			// The armor picked as the base can't also be taken as a material.
			if ( dcaInfo.GetUniqueId() == int.Parse( this.equipBaseFrame.transform.FindChild( "Label-UniqueId" ).gameObject.GetComponent<UILabel>().text ) )
			{
				dispArmorIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
				GameObject.Destroy( dispArmorIcon.GetComponent<SynthesisMatSelectAction>() );
			}
			int chkUniId	= int.Parse( dispArmorIcon.transform.FindChild( "Label-UniqueId" ).GetComponent<UILabel>().text );
			// Equipped armor is badged, greyed and loses its select action.
			if ( chkUniId == (int)this.charaSetData.GetSetArmor() )
			{
				dispArmorIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
				GameObject isSetIconObj	= (GameObject)Instantiate( Resources.Load( "Prefabs/CommonEquipIcon" ),
																	new Vector3( 1.0f, 1.0f, 1.0f ),
																	Quaternion.identity );
				isSetIconObj.transform.parent					= dispArmorIcon.transform.FindChild( "Background" ).gameObject.transform;
				isSetIconObj.transform.localScale				= new Vector3( 1.0f, 1.0f, 1.0f );
				isSetIconObj.transform.localPosition			= new Vector3( 40, 40, 0f );
				isSetIconObj.name								= "Sprite-equipIcon";
				isSetIconObj.GetComponent<UISprite>().depth		= 2;
				GameObject.Destroy( dispArmorIcon.GetComponent<SynthesisMatSelectAction>() );
			}
			if ( 20 <= this.selectedMatCnt )
			{
				dispArmorIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
			}
		}
		
		/* 仕様設定したピッチでグリッド配置 */
		GameObject.Find( "Grid-DispSynthesisMatIcon" ).transform.GetComponent<UIGrid>().repositionNow = true;

		if ( 0 < this.selectedMatCnt )
		{
			GameObject.Find( "SynthesisMatOk" ).gameObject.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.white;
		}
		else
		{
			GameObject.Find( "SynthesisMatOk" ).gameObject.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
		}
	}

	/// <summary>
	/// 素材選択済み確認
	/// </summary>
	private bool CheckSelectedMaterial(int uniqueId)
	{
		// Linear search of the selected ids. An empty selection returns false.
		bool rtn = false;
		foreach ( int selected in this.selectMatList )
		{
			if ( selected == uniqueId )
			{
				rtn = true;
				break;
			}
		}
		return rtn;
	}

	/// <summary>
	/// 合成確認ポップアップ表示
	/// </summary>
	private void CreateDecideConfirmPopup()
	{
		// Built when materials are confirmed, after ReceiveInitProgressPage has moved to step 4.
		GameObject		dispObj	= (GameObject)Instantiate( Resources.Load( "Prefabs/PopupSynDecide" ),
														new Vector3( 1.0f, 1.0f, 1.0f ),
														Quaternion.identity );
		dispObj.transform.parent						= this.rootObj.transform;
		dispObj.transform.localScale					= new Vector3( 1.0f, 1.0f, 1.0f );
		dispObj.transform.localPosition					= new Vector3( 0, -20, 0f );
		dispObj.name									= "PopupSynDecide";

		GameObject		childObj		= dispObj.transform.FindChild( "Sprite-PopupFrame" ).gameObject;
		
		// The base id comes from the base frame's label written in DispEquipBaseObject.
		int equipUni			= int.Parse( this.equipBaseFrame.transform.FindChild( "Label-UniqueId" ).GetComponent<UILabel>().text);
		int nowLvNum			= 0;
		int nowGrade			= 0;
		int nowSpecNum			= 0;
		int nowExp				= 0;
		int nowNextExp			= 0;
		int getExpTotal			= 0;
		string charaIcon		= string.Empty;
		DataCharacterWeapon dcw	= null;
		DataCharacterArmor dca	= null;
		DataWeapon dw			= null;
		DataArmor da			= null;
		// Current level, attack or defense, experience and threshold come from the inventory item;
		// grade comes from the master entry. charaIcon picks the prefab used for material
		// thumbnails.
		switch  ( this.activeTab )
		{
			case 2:
				dcw		= this.dcai.SearchCharaWeaponByUniqueId( equipUni );
				dw		= this.loadXmlObj.GetWeaponsInfo( (uint)dcw.GetWeaponId() );
				nowLvNum	= dcw.GetEquipLv();
				nowSpecNum	= dcw.GetWeaponAtk();
				nowExp		= dcw.GetExp();
				nowNextExp	= dcw.GetNextExp();
				nowGrade	= (int)dw.GetGrade();
				charaIcon	= "WeaponIcon";
				break;
			case 3:
				dca		= this.dcai.SearchCharaArmorByUniqueId( equipUni );
				da		= this.loadXmlObj.GetArmorsInfo( (uint)dca.GetArmorId() );
				nowLvNum	= dca.GetEquipLv();
				nowSpecNum	= dca.GetArmorDef();
				nowExp		= dca.GetExp();
				nowNextExp	= dca.GetNextExp();
				nowGrade	= (int)da.GetGrade();
				charaIcon	= "ArmorIcon";
				break;
			default:
				break;
		}
		// The target icon reuses the base frame's atlas and sprite, so it matches what was shown
		// while choosing materials.
		childObj.transform.FindChild( "Sprite-TargetIcon" ).gameObject.GetComponent<UISprite>().atlas		= this.equipBaseFrame.transform.FindChild( "Sprite-BaseIcon" ).gameObject.GetComponent<UISprite>().atlas;
		childObj.transform.FindChild( "Sprite-TargetIcon" ).gameObject.GetComponent<UISprite>().spriteName	= this.equipBaseFrame.transform.FindChild( "Sprite-BaseIcon" ).gameObject.GetComponent<UISprite>().spriteName;
		childObj.transform.FindChild( "Label-BfrLv" ).gameObject.GetComponent<UILabel>().text				= nowLvNum.ToString();
		childObj.transform.FindChild( "Label-BfrSpec" ).gameObject.GetComponent<UILabel>().text				= nowSpecNum.ToString();
		childObj.transform.FindChild( "Label-NowExp" ).gameObject.GetComponent<UILabel>().text				= nowExp.ToString();
		// The threshold is stored with a leading "/", e.g. "/120". Both coroutines strip it with
		// Substring(1) before parsing.
		childObj.transform.FindChild( "Label-NowExpMax" ).gameObject.GetComponent<UILabel>().text			= "/"+nowNextExp.ToString();
		childObj.transform.FindChild( "Label-Grade" ).gameObject.GetComponent<UILabel>().text				= nowGrade.ToString();
		
		// The fill shows progress within the current level, e.g. 30 of 120 experience gives 0.25.
		float expPercent		= ((float)nowExp)/((float)nowNextExp);
		GameObject fillMeter	= childObj.transform.FindChild( "Sprite-FrameExp" ).gameObject;
		fillMeter.transform.FindChild( "Sprite-Fill" ).gameObject.GetComponent<UISprite>().fillAmount	= expPercent;

		// One half-scale thumbnail per chosen material, named matIcon_000, matIcon_001 and so on.
		// CoroutineDestoryMatIcon later removes them in reverse name order.
		for ( int count=0; count<this.selectMatList.Count; count++ )
		{
			GameObject		dispIcon	= (GameObject)Instantiate( Resources.Load( "Prefabs/" + charaIcon ),
																	new Vector3( 1.0f, 1.0f, 1.0f ),
																	Quaternion.identity );
			dispIcon.transform.parent							= childObj.transform.FindChild( "Grid-MatIcon" ).gameObject.transform;
			dispIcon.transform.localScale						= new Vector3( 0.5f, 0.5f, 1.0f );
			dispIcon.transform.localPosition					= new Vector3( 0, 0, 0f );
			dispIcon.name										= "matIcon_" + string.Format( "{0:D3}", count );
			dispIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().depth		= 2;
			dispIcon.transform.FindChild( "Label-Level" ).gameObject.SetActive( false );
			GameObject.Destroy( dispIcon.GetComponent<EquipChgAction>() );

			if ( 2 == this.activeTab )
			{
				DataCharacterWeapon chkDcw = this.dcai.SearchCharaWeaponByUniqueId( this.selectMatList[count] );
				// Each material adds its GetMatPoint value for its own grade, so five materials
				// worth 10 each give 50 experience.
				getExpTotal	+= chkDcw.GetMatPoint( chkDcw.GetGrade() );
				dispIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().spriteName = "weapon_icon_" + string.Format( "{0:D4}", chkDcw.GetWeaponId() );
			}
			else if ( 3 == this.activeTab )
			{
				DataCharacterArmor chkDca = this.dcai.SearchCharaArmorByUniqueId( this.selectMatList[count] );
				getExpTotal	+= chkDca.GetMatPoint( chkDca.GetGrade() );
				dispIcon.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().spriteName = "armor_icon_" + string.Format( "{0:D4}", chkDca.GetArmorId() );
			}
		}
		
		childObj.transform.FindChild( "Grid-MatIcon" ).gameObject.transform.GetComponent<UIGrid>().repositionNow = true;
		// The total gained is written out here, and both the count-up coroutine and
		// ReceiveExecSpeedUp read it back from this label.
		childObj.transform.FindChild( "Label-GetExp" ).gameObject.GetComponent<UILabel>().text					 = getExpTotal.ToString();
		
		int afterLv		= 0;
		int afterSpec	= 0;
		int afterExp	= 0;
		int afterExpMax	= 0;
		if ( 2 == this.activeTab )
		{
			// PreLevelUp returns the level reached and fills the threshold and leftover
			// experience. SynthesisExec saves the level and Label-TmpExp by parsing these labels
			// back, so what is shown here is what gets stored.
			afterLv		= dcw.PreLevelUp( getExpTotal, (int)dw.GetGrade(), out afterExpMax, out afterExp );
			childObj.transform.FindChild( "Label-TmpNextExp" ).gameObject.GetComponent<UILabel>().text	= afterExpMax.ToString();
			childObj.transform.FindChild( "Label-TmpExp" ).gameObject.GetComponent<UILabel>().text		= afterExp.ToString();
			afterSpec					= dcw.PreNextSpec( (int)dw.GetAtk(), afterLv );
		}
		else if ( 3 == this.activeTab )
		{
			afterLv		= dca.PreLevelUp( getExpTotal, (int)da.GetGrade(), out afterExpMax, out afterExp );
			childObj.transform.FindChild( "Label-TmpNextExp" ).gameObject.GetComponent<UILabel>().text	= afterExpMax.ToString();
			childObj.transform.FindChild( "Label-TmpExp" ).gameObject.GetComponent<UILabel>().text		= afterExp.ToString();
			afterSpec					= dca.PreNextSpec( (int)da.GetDef(), afterLv );
		}
		childObj.transform.FindChild( "Label-AftLv" ).gameObject.GetComponent<UILabel>().text				 = afterLv.ToString();
		// With no level gained, both after labels are set to white; otherwise they keep the
		// prefab's own color.
		if ( afterLv == nowLvNum )
		{
			childObj.transform.FindChild( "Label-AftLv" ).gameObject.GetComponent<UILabel>().color		 = Color.white;
			childObj.transform.FindChild( "Label-AftSpec" ).gameObject.GetComponent<UILabel>().color	 = Color.white;
		}
		childObj.transform.FindChild( "Label-AftSpec" ).gameObject.GetComponent<UILabel>().text				= afterSpec.ToString();

		// Fusion runs only from this popup's Button-SynGo, which SynthesisExec then destroys.
		UIButton setButtonAction	= childObj.transform.Find( "Button-SynGo" ).GetComponent( "UIButton" ) as UIButton;
		EventDelegate.Set( setButtonAction.onClick, this.SynthesisExec );
	}

	/// <summary>
	/// 合成キャンセル
	/// </summary>
	public void BackStatusPage()
	{
		// Step 1 leaves the screen through mmc. Steps 2 and 3 return to base selection, and step 4
		// returns to material selection.
		if ( 1 == this.nowProgress )
		{
			this.mmc.SendMessage( "ReceiveChangeMenuRequest", 0 );
		}
		else if ( 2 == this.nowProgress )
		{
			// Re-activates the base scroll view before the step change that shows its panel again.
			GameObject scrollObj			= this.dispObj.transform.FindChild( "Scroll View" ).gameObject;
			scrollObj.SetActive(true);
			this.ReceiveInitProgressPage( this.nowProgress-1 );
		}
		else if ( 3 == this.nowProgress )
		{
			GameObject scrollObj			= this.dispObj.transform.FindChild( "Scroll View" ).gameObject;
			scrollObj.SetActive(true);
			this.ReceiveInitProgressPage( 1 );
		}
		else if ( 4 == this.nowProgress )
		{
			// Going back from the confirm popup to step 3 re-shows the material scroll view.
			// ReceiveInitProgressPage(3) destroys the popup, but the chosen materials are kept.
			GameObject scrollObj			= this.rootObj.transform.FindChild( "DispSynMaterialIcon" ).gameObject.transform.FindChild( "Scroll View-Mat" ).gameObject;
			scrollObj.SetActive(true);
			this.ReceiveInitProgressPage( this.nowProgress-1 );
		}
	}

	public void SynthesisExec()
	{
		// Raised for the whole fusion and cleared by CreateResultPopup, once the result is shown.
		this.mmc.GetComponent<MenuManageController>().invalidFlg = true;
		
		/* 透明レイヤーでボタン操作出来ないようにしておく */
		GameObject blockObj = (GameObject)Instantiate( Resources.Load( "Prefabs/CommonBlockLayer" ),
														new Vector3( 1.0f, 1.0f, 1.0f ),
														Quaternion.identity );
		blockObj.name									= "Sprite-blockLayer";
		blockObj.transform.parent						= this.rootObj.transform;
		blockObj.transform.localScale					= new Vector3( 1.0f, 1.0f, 1.0f );
		blockObj.transform.localPosition				= new Vector3( 0, 460, 0f );
		// A block layer 300 high is placed at y 460 under rootObj. It is named Sprite-blockLayer
		// so ReceiveInitProgressPage(1) can find and remove it.
		blockObj.GetComponent<UISprite>().height		= 300;
		
		/* 動作確認ボタンにアクションをアタッチして押せるようにしておく */
		GameObject confirmPopupFrame	= this.rootObj.transform.FindChild( "PopupSynDecide" ).gameObject.transform.FindChild( "Sprite-PopupFrame" ).gameObject;
		confirmPopupFrame.AddComponent<BoxCollider>();
		// The collider is sized to the popup frame's sprite so the whole frame takes taps for the
		// SynthesisSpeedUpAction added next.
		confirmPopupFrame.GetComponent<BoxCollider>().size	= new Vector3( confirmPopupFrame.GetComponent<UISprite>().width, confirmPopupFrame.GetComponent<UISprite>().height, 0f );
		confirmPopupFrame.AddComponent<SynthesisSpeedUpAction>();
		
		/* 合成実行ボタンは不要 */
		GameObject.Destroy( confirmPopupFrame.transform.FindChild( "Button-SynGo" ).gameObject );

		/* 合成実行 */
		int uniNo			= int.Parse( this.equipBaseFrame.transform.FindChild( "Label-UniqueId" ).GetComponent<UILabel>().text );
		// The level comes from the preview label, not from recounting. The saved result therefore
		// matches what the popup showed.
		int aftLevel		= int.Parse( confirmPopupFrame.transform.FindChild( "Label-AftLv" ).gameObject.GetComponent<UILabel>().text );
		// aftNextExp takes the Label-TmpExp value, which PreLevelUp's afterExp out parameter
		// filled, and is saved as the item's current experience.
		int aftNextExp		= int.Parse( confirmPopupFrame.transform.FindChild( "Label-TmpExp" ).gameObject.GetComponent<UILabel>().text );
		int aftNextExpTotal	= 0;
		if ( 2 == this.activeTab )
		{
			DataCharacterWeapon	dcwInfo	= this.dcai.SearchCharaWeaponByUniqueId( uniNo );
			DataWeapon dwInfo			= this.loadXmlObj.GetWeaponsInfo( (uint)dcwInfo.GetWeaponId() );
			// The threshold for the new level comes from the same grade table the count-up uses on
			// each level-up.
			aftNextExpTotal				= this.loadXmlObj.GetSynNextExp( (int)dwInfo.GetGrade(), aftLevel );
			dcwInfo.SetEquipLv( aftLevel );
			dcwInfo.SetExp( aftNextExp );
			dcwInfo.SetNextExp( aftNextExpTotal );
			// SetWeaponAtk scales the master table's base attack by the level just set, which
			// gives the previewed afterSpec.
			dcwInfo.SetWeaponAtk( (int)dwInfo.GetAtk() );
			Debug.Log( "a_lv:" + dcwInfo.GetEquipLv() + " a_spec:" + dcwInfo.GetWeaponAtk() + " a_nextExp:" + dcwInfo.GetNextExp() );
			/* 装備していた場合 */
			if ( uniNo == (int)this.charaSetData.GetSetWeapon() )
			{
				// Only when the fused weapon is the equipped one, the character's attack is
				// updated from the recalculated weapon attack.
				this.charaStatus.SetAtk( (uint)dcwInfo.GetWeaponAtk() );
			}
			/* 素材は削除 */
			foreach ( int meterialUni in this.selectMatList )
			{
				// Each material is deleted from the inventory before any animation starts. A
				// failed delete is ignored and the loop carries on.
				if ( !this.dcai.DeleteWeapon( meterialUni ) ) {}
			}
		}
		else if ( 3 == this.activeTab )
		{
			DataCharacterArmor	dcaInfo	= this.dcai.SearchCharaArmorByUniqueId( uniNo );
			DataArmor daInfo			= this.loadXmlObj.GetArmorsInfo( (uint)dcaInfo.GetArmorId() );
			aftNextExpTotal				= this.loadXmlObj.GetSynNextExp( (int)daInfo.GetGrade(), aftLevel );
			dcaInfo.SetEquipLv( aftLevel );
			dcaInfo.SetExp( aftNextExp );
			dcaInfo.SetNextExp( aftNextExpTotal );
			dcaInfo.SetArmorDef( (int)daInfo.GetDef() );
			/* 装備していた場合 */
			if ( uniNo == (int)this.charaSetData.GetSetArmor() )
			{
				this.charaStatus.SetDef( (uint)dcaInfo.GetArmorDef() );
			}
			/* 素材は削除 */
			foreach ( int meterialUni in this.selectMatList )
			{
				if ( !this.dcai.DeleteArmor( meterialUni ) ) {}
			}
		}
		// All data is saved at this point. The coroutine removes one material thumbnail every 0.05
		// seconds, then starts the level count-up.
		base.StartCoroutine( "CoroutineDestoryMatIcon", 0.05f );
	}

	/// <summary>
	/// 素材決定
	/// </summary>
	public void DecideSelectMaterial()
	{
		// With no materials, the click does nothing. Otherwise the step advances by one, from 3 to
		// 4, and the confirm popup is built on top.
		if ( 0 >= this.selectMatList.Count )
		{
			return;
		}
		/* 次ステップ処理 */
		this.ReceiveInitProgressPage( this.nowProgress+1 );			
		/* 合成確認 */
		this.CreateDecideConfirmPopup();
	}

	/// <summary>
	/// 合成結果ポップアップ作成
	/// </summary>
	/// <param name="eFlg">If set to <c>true</c> 進化フラグ</param>
	private void CreateResultPopup(bool eFlg, int uniId)
	{
		// Re-enables the menu that SynthesisExec locked.
		this.mmc.GetComponent<MenuManageController>().invalidFlg = false;
		
		// eFlg true means the level cap was reached and the master data names an evolution. Only
		// this branch uses uniId; callers pass 0 otherwise.
		if ( eFlg )
		{
			GameObject	dispObj	= (GameObject)Instantiate( Resources.Load( "Prefabs/PopupSynResultEvol" ),
														new Vector3( 1.0f, 1.0f, 1.0f ),
														Quaternion.identity );
			dispObj.transform.parent					= this.rootObj.transform;
			dispObj.transform.localScale				= new Vector3( 1.0f, 1.0f, 1.0f );
			dispObj.transform.localPosition				= new Vector3( 0, 0, 0f );
			dispObj.name								= "PopupSynResult";
			
			GameObject		beforeIconObj				= dispObj.transform.FindChild( "Sprite-BeforeIcon" ).gameObject;
			beforeIconObj.GetComponent<UISprite>().atlas			= this.equipBaseFrame.transform.FindChild( "Sprite-BaseIcon" ).gameObject.GetComponent<UISprite>().atlas;
			beforeIconObj.GetComponent<UISprite>().spriteName		= this.equipBaseFrame.transform.FindChild( "Sprite-BaseIcon" ).gameObject.GetComponent<UISprite>().spriteName;

			int afUni			= 0;
			string afSpriteName	= null;
			
			if ( 2 == this.activeTab )
			{
				DataCharacterWeapon	dcwInfo	= this.dcai.SearchCharaWeaponByUniqueId( uniId );
				DataWeapon dwInfo			= this.loadXmlObj.GetWeaponsInfo( (uint)dcwInfo.GetWeaponId() );
				// The evolution id is itself a master id, e.g. 34 gives "weapon_icon_0034" and is
				// looked up with GetWeaponsInfo.
				afSpriteName				= "weapon_icon_" + string.Format( "{0:D4}", dwInfo.GetEvolId() );
				afUni						= dwInfo.GetEvolId();
				DataWeapon afDwInfo			= this.loadXmlObj.GetWeaponsInfo( (uint)afUni );
				// The item keeps its unique id and is changed to the evolved master entry. dck
				// then records the new master id.
				this.dcai.ChangeWeapon( uniId, afDwInfo );
				this.dck.AddWeaponRecord( (int)afDwInfo.GetWeaponId(), true );
			}
			else if ( 3 == this.activeTab )
			{
				DataCharacterArmor	dcaInfo	= this.dcai.SearchCharaArmorByUniqueId( uniId );
				DataArmor daInfo			= this.loadXmlObj.GetArmorsInfo( (uint)dcaInfo.GetArmorId() );
				afSpriteName				= "armor_icon_" + string.Format( "{0:D4}", daInfo.GetEvolId() );
				afUni						= daInfo.GetEvolId();
				DataArmor afDaInfo			= this.loadXmlObj.GetArmorsInfo( (uint)afUni );
				this.dcai.ChangeArmor( uniId, afDaInfo );
				this.dck.AddArmorRecord( (int)afDaInfo.GetArmorId(), true );
			}
			
			GameObject		afterIconObj		= dispObj.transform.FindChild( "Sprite-AfterIcon" ).gameObject;
			// The base's atlas is reused, since all weapons share WeaponAtlas and all armor
			// ArmorAtlas.
			afterIconObj.GetComponent<UISprite>().atlas			= this.equipBaseFrame.transform.FindChild( "Sprite-BaseIcon" ).gameObject.GetComponent<UISprite>().atlas;
			afterIconObj.GetComponent<UISprite>().spriteName	= afSpriteName;
		}
		else
		{
			GameObject	dispObj	= (GameObject)Instantiate( Resources.Load( "Prefabs/PopupSynResultNone" ),
														new Vector3( 1.0f, 1.0f, 1.0f ),
														Quaternion.identity );
			dispObj.transform.parent					= this.rootObj.transform;
			dispObj.transform.localScale				= new Vector3( 1.0f, 1.0f, 1.0f );
			dispObj.transform.localPosition				= new Vector3( 0, 0, 0f );
			dispObj.name								= "PopupSynResult";
			
			GameObject		afterIconObj				= dispObj.transform.FindChild( "Sprite-TargetIcon" ).gameObject;
			afterIconObj.GetComponent<UISprite>().atlas				= this.equipBaseFrame.transform.FindChild( "Sprite-BaseIcon" ).gameObject.GetComponent<UISprite>().atlas;
			afterIconObj.GetComponent<UISprite>().spriteName		= this.equipBaseFrame.transform.FindChild( "Sprite-BaseIcon" ).gameObject.GetComponent<UISprite>().spriteName;
			
			GameObject		itemNameObj					= dispObj.transform.FindChild( "Label-ResultName" ).gameObject;
			// Substring(4) drops the four characters of "選択中：" that DispEquipBaseObject put before
			// the name.
			itemNameObj.GetComponent<UILabel>().text				= this.equipBaseFrame.transform.FindChild( "Scroll View" ).gameObject.transform.FindChild( "Label-BaseEquip" ).gameObject.GetComponent<UILabel>().text.Substring(4);
		}
	}

	/// <summary>
	/// 進化確認
	/// </summary>
	/// <returns><c>true</c>, if evolution equip was checked, <c>false</c> otherwise.</returns>
	private bool CheckEvolutionEquip(int uni)
	{
		// An item can evolve when its master entry has a non-zero evolution id. The answer is
		// false when activeTab is neither 2 nor 3.
		bool rtn = false;
		
		if ( 2 == this.activeTab )
		{
			DataCharacterWeapon	dcwInfo	= this.dcai.SearchCharaWeaponByUniqueId( uni );
			DataWeapon dwInfo			= this.loadXmlObj.GetWeaponsInfo( (uint)dcwInfo.GetWeaponId() );
			if ( 0 != dwInfo.GetEvolId () )
			{
				rtn = true;
			}
		}
		else if ( 3 == this.activeTab )
		{
			DataCharacterArmor	dcaInfo	= this.dcai.SearchCharaArmorByUniqueId( uni );
			DataArmor daInfo			= this.loadXmlObj.GetArmorsInfo( (uint)dcaInfo.GetArmorId() );
			if ( 0 != daInfo.GetEvolId () )
			{
				rtn = true;
			}
		}
		return rtn;
	}

	/// <summary>
	/// 加速演出実行
	/// </summary>
	public void ReceiveExecSpeedUp()
	{
		/* コルーチンDestoryMatIcon終了 */
		base.StopCoroutine( "CoroutineDestoryMatIcon" );
		/* コルーチンLevelupAnimation終了 */
		base.StopCoroutine( "CoroutineLevelupAnimation" );
		
		// Reads the same popup labels as CoroutineLevelupAnimation, after stopping both
		// coroutines, so only this method finishes the result.
		GameObject childObj = this.rootObj.transform.FindChild( "PopupSynDecide" ).gameObject.transform.FindChild( "Sprite-PopupFrame" ).gameObject;
		int equipUni		= int.Parse( this.equipBaseFrame.transform.FindChild( "Label-UniqueId" ).GetComponent<UILabel>().text );
		int equGrade		= int.Parse( childObj.transform.FindChild( "Label-Grade" ).GetComponent<UILabel>().text );
		int beforeLv		= int.Parse( childObj.transform.FindChild( "Label-BfrLv" ).gameObject.GetComponent<UILabel>().text );
		int beforeExp		= int.Parse( childObj.transform.FindChild( "Label-NowExp" ).gameObject.GetComponent<UILabel>().text );
		// Drops the leading "/" from e.g. "/120" before parsing.
		int beforeExpMax	= int.Parse( childObj.transform.FindChild( "Label-NowExpMax" ).gameObject.GetComponent<UILabel>().text.Substring( 1 ) );
		int getExp			= int.Parse( childObj.transform.FindChild( "Label-GetExp" ).gameObject.GetComponent<UILabel>().text );
		bool evolFlg		= false;
		
		// Replays the count-up with no delay and no label or effect updates, until the cap or the
		// gained experience stops it.
		while ( true )
		{
			// Reaching level 10 ends the replay, even if experience is left over; e.g. level 9 at
			// 110/120 with 15 gained reaches 10 after 10 steps and the other 5 go unused.
			if ( 10 <= beforeLv )
			{
				evolFlg		= this.CheckEvolutionEquip( equipUni );
				
				/* 仕上げ */
				this.CreateResultPopup( evolFlg, equipUni );
				break;
			}
			else
			{
				// The zero test comes before the decrement, so a gain of N gives N experience
				// steps, as PreLevelUp committed. CoroutineLevelupAnimation counts the same way.
				if ( 0 >= getExp )
				{
					this.CreateResultPopup( evolFlg, 0 );
					break;
				}
				getExp--;
				
				beforeExp++;
				
				// Experience rises by one per step, so it meets the threshold exactly; it restarts
				// at 0, and the next threshold comes from the grade table for the new level.
				if ( beforeExp >= beforeExpMax )
				{
					beforeLv++;
					beforeExp = 0;
					beforeExpMax	= this.loadXmlObj.GetSynNextExp( equGrade, beforeLv );				
				}
			}
		}
	}

	/// <summary>
	/// タブ変更
	/// </summary>
	/// <param name="eType">E type.</param>
	public void ReceiveSelectTab(int eType)
	{
		/* 指定した項目と同じ場合は初期化しない */
		if ( this.activeTab == eType )
		{
			return;
		}
		// Switching kind resets paging and sort to their defaults and rebuilds the base view. The
		// same tab returns early above, leaving the page unchanged.
		this.activeTab	= eType;
		this.nowPage	= 1;
		this.sortKind	= 1;
		// Refreshes the sort sprite to sort_button_1 before the lists are rebuilt.
		this.DispEquipSynSort();
		this.nowPage	= 1;
		this.InitSynthesisView();
	}

	/// <summary>
	/// ページ変更
	/// </summary>
	public void ReceiveActionPage(int action)
	{
		// -1 moves back and 1 moves forward; any other value is ignored. Moves past page 1 or
		// maxPage return without redrawing.
		if ( -1 == action )
		{
			if ( 1 == this.nowPage )
			{
				return;
			}
			this.nowPage--;
		}
		else if ( 1 == action )
		{
			// Stops at the last page computed by DispPageInfo.
			if ( this.maxPage == this.nowPage )
			{
				return;
			}
			this.nowPage++;
		}
		else
		{
			/* 何もしない */
			return;
		}
		// The whole base view is rebuilt, which also refreshes the page label and arrow colors.
		this.InitSynthesisView();
	}

	/// <summary>
	/// ページ変更
	/// </summary>
	public void ReceiveActionPageMat(int action)
	{
		if ( -1 == action )
		{
			if ( 1 == this.nowPageMat )
			{
				return;
			}
			this.nowPageMat--;
		}
		else if ( 1 == action )
		{
			// Same bounds against the shared maxPage, here on nowPageMat.
			if ( this.maxPage == this.nowPageMat )
			{
				return;
			}
			this.nowPageMat++;
		}
		else
		{
			/* 何もしない */
			return;
		}
		this.InitSynthesisMaterialView();
	}

	/// <summary>
	/// 各画面表示
	/// </summary>
	public void ReceiveInitProgressPage(int prog)
	{
		// Step 1 is a full reset: selections cleared, material panel hidden, base panel and its
		// scroll view shown, base frame, popups and block layer destroyed, tab, page and sort
		// re-shown, and the material count zeroed.
		if ( 1 == prog )
		{
			// Materials chosen for an earlier base are dropped so they never carry over to a new
			// base.
			this.selectMatList.Clear();
			/* 素材選択は非表示 */
			if ( null != GameObject.Find( "DispSynMaterialIcon" ) )
			{
				this.rootObj.transform.FindChild( "DispSynMaterialIcon" ).gameObject.SetActive(false);
			}
			/* ベース選択 一覧表示 */
			if ( null == GameObject.Find( "DispSynEquipIcon" ) )
			{
				this.rootObj.transform.FindChild( "DispSynEquipIcon" ).gameObject.SetActive(true);
				this.rootObj.transform.FindChild( "DispSynEquipIcon/Scroll View" ).gameObject.SetActive(true);
			}
			if ( null != this.pageObjMat )
			{
				this.rootObj.transform.FindChild( "Sprite-FramePageMat" ).gameObject.SetActive(false);
			}
			if ( null == this.pageObj )
			{
				this.rootObj.transform.FindChild( "Sprite-FramePage" ).gameObject.SetActive(true);
			}
			// Removes any leftover Sprite-PopupConfirmWeapon or Sprite-PopupConfirmArmor under the
			// base panel.
			if ( null != this.dispObj.transform.FindChild( "Sprite-PopupConfirmWeapon" ) )
			{
				GameObject.Destroy( this.dispObj.transform.FindChild( "Sprite-PopupConfirmWeapon" ).gameObject );
			}
			if ( null != this.dispObj.transform.FindChild( "Sprite-PopupConfirmArmor" ) )
			{
				GameObject.Destroy( this.dispObj.transform.FindChild( "Sprite-PopupConfirmArmor" ).gameObject );
			}
			// Destroying SynBaseFrame makes DispEquipBaseObject build a new frame on the next
			// pick, because it checks for the child by name.
			if ( null != this.rootObj.transform.FindChild( "SynBaseFrame" ) )
			{
				GameObject.Destroy( this.rootObj.transform.FindChild( "SynBaseFrame" ).gameObject );
			}
			if ( null != this.rootObj.transform.FindChild( "PopupSynDecide" ) )
			{
				GameObject.Destroy( this.rootObj.transform.FindChild( "PopupSynDecide" ).gameObject );
			}
			if ( null != this.rootObj.transform.FindChild( "Sprite-blockLayer" ) )
			{
				GameObject.Destroy( this.rootObj.transform.FindChild( "Sprite-blockLayer" ).gameObject );
			}
			if ( null != this.rootObj.transform.FindChild( "PopupSynResult" ) )
			{
				GameObject.Destroy( this.rootObj.transform.FindChild( "PopupSynResult" ).gameObject );
			}
			
			// The tab bar only exists after DispEquipTab has run once, so it is re-activated only
			// if found.
			if ( null != this.rootObj.transform.FindChild( "DispSynEquipIcon" ).gameObject.transform.FindChild( "SynEquipTab" ))
			{
				if ( !this.equipTab.activeSelf )
				{
					this.equipTab.SetActive(true);
				}
			}
			if ( !this.pageObj.activeSelf )
			{
				this.pageObj.SetActive(true);
			}
			if ( null != this.rootObj.transform.FindChild( "EquipSynSort" ) )
			{
				if ( !this.equipSort.activeSelf )
				{
					this.equipSort.SetActive(true);
				}
			}
			// Kept in step with the selectMatList.Clear() above.
			this.selectedMatCnt	= 0;
		}
		else if ( 2 == prog )
		{
			/* タブ削除 */
			if ( this.equipTab.activeSelf )
			{
				// Step 2 hides the tab bar, the base page indicator and the sort button.
				this.equipTab.SetActive(false);
			}
			/* ページ削除 */
			if ( this.pageObj.activeSelf )
			{
				this.pageObj.SetActive(false);
			}
			/* ソート削除 */
			if ( this.equipSort.activeSelf )
			{
				this.equipSort.SetActive(false);
			}
		}
		else if ( 3 == prog )
		{
			/* タブ削除 */
			if ( this.equipTab.activeSelf )
			{
				// Step 3 hides the tabs, shows the material page indicator and sort button, and
				// removes the confirm popup when returning from step 4.
				this.equipTab.SetActive(false);
			}
			/* ページ作成 */
			if ( null == GameObject.Find( "Sprite-FramePageMat" ) )
			{
				// GameObject.Find only sees active objects; if the indicator is inactive, it is
				// switched back on through rootObj.
				this.rootObj.transform.FindChild( "Sprite-FramePageMat" ).gameObject.SetActive(true);
			}
			/* ソート作成 */
			if ( !this.equipSort.activeSelf )
			{
				this.equipSort.SetActive(true);
			}
			/* confirmpopupだけは消しておく */
			if ( null != this.rootObj.transform.FindChild( "PopupSynDecide" ) )
			{
				// Only the confirm popup is destroyed; the base frame and chosen materials stay
				// for another attempt.
				GameObject.Destroy( this.rootObj.transform.FindChild( "PopupSynDecide" ).gameObject );
			}
			/* 素材選択一覧表示 */
			if ( null == GameObject.Find( "DispSynMaterialIcon" ) )
			{
				this.rootObj.transform.FindChild( "DispSynMaterialIcon" ).gameObject.SetActive(true);
			}
		}
		else if ( 4 == prog )
		{
			/* 素材選択一覧非表示 */
			if ( null != GameObject.Find( "DispSynMaterialIcon" ) )
			{
				// Step 4 hides the material panel, its page indicator and the sort button, leaving
				// the confirm popup in view.
				this.rootObj.transform.FindChild( "DispSynMaterialIcon" ).gameObject.SetActive(false);
			}
			/* ページ削除 */
			if ( null != this.pageObjMat )
			{
				this.rootObj.transform.FindChild( "Sprite-FramePageMat" ).gameObject.SetActive(false);
			}
			/* ソート削除 */
			if ( this.equipSort.activeSelf )
			{
				this.equipSort.SetActive(false);
			}
		}
		
		// Stored after the branch so the step title and later Back presses use the new step. A
		// value outside 1 to 4 changes no panels but is still stored.
		this.nowProgress = prog;
		this.DispStepTitle();
	}

	/// <summary>
	/// 素材決定
	/// </summary>
	public void ReceiveInitMaterialList(int uniNo)
	{
		// Shows the material panel, hides the base panel, and shows the chosen base in its frame.
		if ( null == GameObject.Find( "DispSynMaterialIcon" ) )
		{
			this.rootObj.transform.FindChild( "DispSynMaterialIcon" ).gameObject.SetActive(true);
		}
		if ( null != GameObject.Find( "DispSynEquipIcon" ) )
		{
			this.rootObj.transform.FindChild( "DispSynEquipIcon" ).gameObject.SetActive(false);
		}
		// The frame must exist before the material lists are built, since they parse its unique-id
		// label to grey out the base.
		this.DispEquipBaseObject( uniNo );
		// Each newly chosen base starts the material list from page 1.
		this.nowPageMat = 1;
		this.InitSynthesisMaterialView();
	}

	/// <summary>
	/// 素材決定
	/// </summary>
	public void ReceiveSelectMaterial(int selUniId)
	{
		// Tapping an already chosen id removes it; tapping a new one adds it, and the count moves
		// with the list either way.
		bool removeFlg = false;
		for ( int count=0; count<this.selectMatList.Count; count++ )
		{
			/* 同じものがリストにあったら選択解除 */
			if ( this.selectMatList[count] == selUniId )
			{
				this.selectMatList.Remove( selUniId );
				this.selectedMatCnt--;
				removeFlg = true;
				break;
			}
		}
		
		/* なかったら選択 */
		if ( !removeFlg )
		{
			this.selectMatList.Add( selUniId );
			this.selectedMatCnt++;
		}
		
		// Only icons on the current material page are children of this grid, so only they are
		// recolored.
		GameObject gridObj				= GameObject.Find( "Grid-DispSynthesisMatIcon" ).gameObject;
		/* 上限に達した場合は、全アイコン暗くする */
		if ( 20 <= this.selectedMatCnt )
		{
			// At 20 or more, every icon on the page is drawn grey.
			foreach ( Transform child in gridObj.transform )
			{
				child.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
			}
		}
		/* 上限に達していない場合は、選択可能なアイコンを明るくする */
		else
		{
			foreach ( Transform child in gridObj.transform )
			{
				// Under 20, equipped items (found by their Sprite-equipIcon badge) and the base
				// itself stay grey; every other icon is drawn white again, e.g. after dropping
				// from 20 to 19.
				if ( null != child.FindChild( "Background" ).gameObject.transform.FindChild( "Sprite-equipIcon" ) )
				{
					continue;
				}
				if ( int.Parse( child.FindChild( "Label-UniqueId" ).gameObject.GetComponent<UILabel>().text )
					== int.Parse( this.equipBaseFrame.transform.FindChild( "Label-UniqueId" ).gameObject.GetComponent<UILabel>().text ) )
				{
					continue;
				}
				child.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.white;
			}
		}
		// Same OK-button coloring as the list builders: white with at least one material, grey
		// with none.
		if ( 0 < this.selectedMatCnt )
		{
			GameObject.Find( "SynthesisMatOk" ).gameObject.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.white;
		}
		else
		{
			GameObject.Find( "SynthesisMatOk" ).gameObject.transform.FindChild( "Background" ).gameObject.GetComponent<UISprite>().color = Color.gray;
		}
	}

	/// <summary>
	/// 合成が終了したので初期化
	/// </summary>
	public void ReceiveFinishSynthesis()
	{
		// The view returns to step 1 and the base list is rebuilt from its first page, so fused
		// materials disappear and the new levels show; the list may have shrunk below the page.
		this.ReceiveInitProgressPage( 1 );
		// The base list returns to its first page and is rebuilt.
		this.nowPage = 1;
		this.InitSynthesisView();
	}

	/// <summary>
	/// 演出作成
	/// </summary>
	private IEnumerator CoroutineLevelupAnimation(float t)
	{
		// Every figure is read from the confirm popup's labels written by
		// CreateDecideConfirmPopup, and the labels are rewritten as the count proceeds.
		GameObject childObj		= this.rootObj.transform.FindChild( "PopupSynDecide" ).gameObject.transform.FindChild( "Sprite-PopupFrame" ).gameObject;
		int equipUni			= int.Parse( this.equipBaseFrame.transform.FindChild( "Label-UniqueId" ).GetComponent<UILabel>().text );
		int equGrade			= int.Parse( childObj.transform.FindChild( "Label-Grade" ).GetComponent<UILabel>().text );
		int beforeLv			= int.Parse( childObj.transform.FindChild( "Label-BfrLv" ).gameObject.GetComponent<UILabel>().text );
		int beforeExp			= int.Parse( childObj.transform.FindChild( "Label-NowExp" ).gameObject.GetComponent<UILabel>().text );
		// Drops the leading "/" from e.g. "/120" before parsing.
		int beforeExpMax		= int.Parse( childObj.transform.FindChild( "Label-NowExpMax" ).gameObject.GetComponent<UILabel>().text.Substring( 1 ) );
		float expPercent		= ((float)beforeExp)/((float)beforeExpMax);
		int getExp				= int.Parse( childObj.transform.FindChild( "Label-GetExp" ).gameObject.GetComponent<UILabel>().text );
		GameObject fillMeter	= childObj.transform.FindChild( "Sprite-FrameExp" ).gameObject.transform.FindChild( "Sprite-Fill" ).gameObject;
		bool evolFlg			= false;
		
		while ( true )
		{
			// Waits first, so every step, the first included, is shown t seconds apart (0.1 when
			// started by CoroutineDestoryMatIcon).
			yield return new WaitForSeconds( t );
			
			expPercent	= ((float)beforeExp)/((float)beforeExpMax);
			fillMeter.gameObject.GetComponent<UISprite>().fillAmount = expPercent;
			
			// At the cap, the threshold label becomes "/ - ", evolution is checked, and the result
			// popup appears with the base id. StopCoroutine plus break end the loop.
			if ( 10 <= beforeLv )
			{
				/* 演出処理終了 */
				StopCoroutine( "CoroutineLevelupAnimation" );
				
				/* 進化確認 */
				evolFlg = this.CheckEvolutionEquip( equipUni );
				
				/* 最終処理 */
				childObj.transform.FindChild( "Label-NowExpMax" ).gameObject.GetComponent<UILabel>().text= "/ - ";
				
				/* 仕上げ */
				this.CreateResultPopup( evolFlg, equipUni );
				
				break;
			}
			else
			{
				/* 最後の演出 */
				if ( 0 >= getExp )
				{
					// With the gained experience used up, the popup shows 0 left and the
					// non-evolution result appears.
					childObj.transform.FindChild( "Label-GetExp" ).gameObject.GetComponent<UILabel>().text= ( 0 ).ToString();
					
					/* 演出処理終了 */
					StopCoroutine( "CoroutineLevelupAnimation" );
					
					/* 仕上げ */
					this.CreateResultPopup( evolFlg, 0 );
					
					break;
				}
				/* 残り経験値を減らす */
				getExp--;
				// One experience moves per tick, and both labels show it, e.g. with 8/10 and 5
				// gained, the level rises on the second tick and ends at 3/x after five ticks,
				// with the result on the sixth.
				childObj.transform.FindChild( "Label-GetExp" ).gameObject.GetComponent<UILabel>().text= getExp.ToString();
				
				/* 必要経験値を増加させてオーバーしていたらレベルアップ */
				beforeExp++;
				childObj.transform.FindChild( "Label-NowExp" ).gameObject.GetComponent<UILabel>().text= beforeExp.ToString();
				// Experience rises by one per tick, so it meets the threshold exactly and restarts
				// from 0 with the next level's threshold.
				if ( beforeExp >= beforeExpMax )
				{
					beforeLv++;
					beforeExp = 0;
					childObj.transform.FindChild( "Label-NowExp" ).gameObject.GetComponent<UILabel>().text= beforeExp.ToString();
					// Same grade table lookup as ReceiveExecSpeedUp, so both reach the same level.
					beforeExpMax	= this.loadXmlObj.GetSynNextExp( equGrade, beforeLv );
					childObj.transform.FindChild( "Label-NowExpMax" ).gameObject.GetComponent<UILabel>().text= "/"+beforeExpMax.ToString();
					
					/* レベルアップ演出 */
					if ( null != SpriteStudioSetting.ssCamera.transform.FindChild( "battle_levelup(Clone)" ) )
					{
						GameObject.Destroy( SpriteStudioSetting.ssCamera.transform.FindChild( "battle_levelup(Clone)" ).gameObject );
					}
					SpriteStudioSetting.StartSS( "BattleLevelUp/battle_levelup", new Vector3( 1.0f, 1.0f, 1.0f ), new Vector3( 0, 0, 0f ), true );
				}
			}
		}
	}
	
	/// <summary>
	/// リスト削除演出
	/// </summary>
	private IEnumerator CoroutineDestoryMatIcon(float t)
	{
		// The popup's material thumbnail grid, filled by CreateDecideConfirmPopup.
		GameObject gridObj	= GameObject.Find( "Grid-MatIcon" ).gameObject;
		
		while ( true )
		{
			yield return new WaitForSeconds( t );
			
			// Thumbnail names are zero-padded, so descending string order matches descending
			// index: "matIcon_010" comes before "matIcon_009". One icon is removed per tick, the
			// last first.
			foreach ( Transform child in (gridObj.transform.Cast<Transform>().OrderByDescending(go => go.name)) )
			{
				GameObject.Destroy( child.gameObject );
				float	gridPos_x		= -250;
				float	gridPos_y		= -120;
				// Destroy is deferred, so the icon's local position is still readable. The
				// particle is placed at that position offset by (-250, -120).
				ParticleSetting.StartParticle( "BattlePanelSuccess/BattlePanelSuccess", new Vector3( 4.0f, 4.0f, 5.0f ), new Vector3( gridPos_x + child.gameObject.transform.localPosition.x, gridPos_y + child.gameObject.transform.localPosition.y, 0f ), true );
				break;
			}
			
			/* 全画層消したら終了 */
			if ( 0 >= gridObj.transform.childCount )
			{
				// Once the grid is empty, this coroutine stops at its next yield and hands over to
				// the count-up, which steps every 0.1 seconds.
				this.StopCoroutine( "CoroutineDestoryMatIcon" );
				base.StartCoroutine( "CoroutineLevelupAnimation", 0.1f );
			}
		}

	}

}
