/*
 * Drives the title screen: a tap hint, then a transition chosen from the saved character data.
 * TopScreenAction's tap calls TouchTitleScreen, which swaps the hint for an animated one whose
 * finished tween calls CreateFadeOutLayer(1) through CallbackFinishedTouchTitle. With unique id 0,
 * the fade-out leads into CreateFadeInLayer and the opening animation, whose end calls
 * CreateFadeOutLayer(2) and loads the Register scene. Otherwise the Tutorial scene loads when the
 * tutorial value is 50, and the Menu scene loads in every other case. Each scene load runs in a
 * coroutine that mirrors load progress on a slider, and the Test methods credit coins, clover or
 * vitality and save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TopManageController : MonoBehaviour {

	/// <summary>
	/// Sprite-TitleScreen object; fade layers, and as a fallback the loading bar, are parented to
	/// it.
	/// </summary>
	private GameObject rootObj;

	private GameObject tapStart;
	private GameObject tapStartAct;

	private DataCharacterStatus charaData;
	void Start () {
		// 画面全体を包んでいるPanelオブジェクトの取得
		rootObj = GameObject.Find("Sprite-TitleScreen").gameObject;
		// Character status read to choose the scene after the tap and to gate the Test methods.
		charaData = GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
		
		// Tap to Startオブジェクトを生成
		tapStart = (GameObject)Instantiate(Resources.Load("Prefabs/TopStartText", typeof(GameObject)), 
		                                   		    new Vector3(1, 1, 1), Quaternion.identity);
		// Instantiated at world (1,1,1), then parented to Panel and reset to local origin and unit
		// scale.
		tapStart.transform.parent = GameObject.Find("Panel").gameObject.transform;
		tapStart.transform.localScale = new Vector3(1, 1, 1);
		tapStart.transform.localPosition = new Vector3(0, 0, 0);
		tapStart.name = "TapStartText";
		
		// バージョン参照
		string bdV = Common.GetBundleVersion();
		GameObject.Find ("Label-Version").gameObject.GetComponent<UILabel>().text = "Ver" + bdV;
		
		ParticleSetting.InitParticleSetting ();

		// スクリーン遷移記憶
		GoogleAnalytics.LogScreen("Top");
	}
	/// <summary>
	/// Called on a tap by TopScreenAction; later steps find the objects created here by name, so
	/// these names matter.
	/// </summary>
	public void TouchTitleScreen(){
		// Tap to Startオブジェクトの削除
		Destroy(tapStart);
		
		// Panelのcoliderを削除
		Destroy(rootObj.GetComponent<BoxCollider>());
		
		tapStartAct = (GameObject)Instantiate(Resources.Load("Prefabs/TopStartTextAct", typeof(GameObject)), 
		                                   		    new Vector3(1, 1, 1), Quaternion.identity);
		tapStartAct.transform.parent = GameObject.Find("Panel").gameObject.transform;
		tapStartAct.transform.localScale = new Vector3(1, 1, 1);
		tapStartAct.transform.localPosition = new Vector3(0, 0, 0);
		tapStartAct.name = "TapStartTextAct";
		
		TweenAlpha TAScr = tapStartAct.GetComponent<TweenAlpha>();
		// The animated text's fade end triggers CallbackFinishedTouchTitle; EventDelegate.Set
		// replaces any handler already on onFinished.
		EventDelegate.Set(TAScr.onFinished, CallbackFinishedTouchTitle);
		
		// Removes every particle object under the particle camera before the transition.
		foreach(Transform child in GameObject.Find("Particle-Camera").gameObject.transform){
			Destroy(child.gameObject);
		}
		
		GameObject loadLittle = (GameObject)Instantiate(Resources.Load("Prefabs/LoadingLittle"), 
		                                                   new Vector3(1, 1, 1), Quaternion.identity);
		loadLittle.transform.parent = GameObject.Find("Panel").gameObject.transform;
		loadLittle.transform.localScale = new Vector3(1, 1, 1);
		loadLittle.transform.localPosition = new Vector3(0, 0, 0);
		loadLittle.name = "LoadingLittle";
		
		// Strips the prefab's own UIPanel so its widgets fall under the parent Panel.
		Destroy(loadLittle.GetComponent<UIPanel>());
	}
	
	
	/// <summary>
	/// nowSts 1 follows the title tap and nowSts 2 follows the opening; any other value only leaves
	/// a fade layer on screen.
	/// </summary>
	public void CreateFadeOutLayer(int nowSts){
		// フェードアウト用の黒レイヤー作成
		GameObject fadeLayer = (GameObject)Instantiate(Resources.Load("Prefabs/CommonFadeOutBlack", typeof(GameObject)), 
		                                   		    new Vector3(1, 1, 1), Quaternion.identity);
		fadeLayer.transform.parent = rootObj.transform;
		fadeLayer.transform.localPosition = new Vector3(0, 0, 0);
		fadeLayer.transform.localScale = new Vector3(1, 1, 1);
		
		// CallbackFadeOutTweenAlphaFinish finds and destroys this layer by this name.
		fadeLayer.name = "Sprite-BlackOut";
		
		// 黒レイヤーのアニメ用コンポーネント
		TweenAlpha TAScr = (TweenAlpha)fadeLayer.GetComponent("TweenAlpha");
		TAScr.duration = 1.0f;
		if(nowSts == 1){
			// Only for unique id 0 does the end of the 1-second fade lead on to the opening; the
			// other two branches start their scene load at once without waiting for the fade.
			if(charaData.GetUniqueId() == 0){
				EventDelegate.Set(TAScr.onFinished, CallbackFadeOutTweenAlphaFinish);
			} else if(charaData.GetTutorial() == 50){
				// StartCoroutine by string needs the method name to match exactly, so renaming the
				// coroutine stops it from starting.
				StartCoroutine ("CoroutineMoveTutorialScene");
			} else {
				StartCoroutine ("CoroutineMoveMenuScene");
			}

			// オブジェクトにアニメーションをアタッチ
			TweenAlpha TAScrPT = GameObject.Find("Sprite-TitlePicture").gameObject.AddComponent<TweenAlpha>();
			// In every nowSts 1 case the title picture fades from fully opaque to transparent over
			// 0.5 seconds.
			TAScrPT.duration = 0.5f;
			TAScrPT.from = 1.0f;
			TAScrPT.to = 0.0f;
		}
		else if(nowSts == 2){
			
			// Reached only after the opening ends, through CallbackFinishedOpening.
			StartCoroutine ("CoroutineMoveRegisterScene");
		}
	}

	public void CreateFadeInLayer(){
		// フェードイン用の黒レイヤー作成
		GameObject fadeLayer = (GameObject)Instantiate(Resources.Load("Prefabs/CommonFadeInBlack", typeof(GameObject)), 
		                                   		    new Vector3(1, 1, 1), Quaternion.identity);
		fadeLayer.transform.parent = rootObj.transform;
		fadeLayer.transform.localPosition = new Vector3(0, 0, 0);
		fadeLayer.transform.localScale = new Vector3(1, 1, 1);
		
		fadeLayer.name = "Sprite-BlackIn";
		// Both objects come from TouchTitleScreen, and .gameObject on a missing one throws, so the
		// tap path must have run first.
		GameObject.Destroy(GameObject.Find ("LoadingLittle").gameObject);
		GameObject.Destroy(GameObject.Find ("TapStartTextAct").gameObject);
		
		
		// オープニングオブジェクトをPanel-Titleの下に作成する
		GameObject opening = (GameObject)Instantiate(Resources.Load("Prefabs/Opening"), 
		                                                   new Vector3(1, 1, 1), Quaternion.identity);
		opening.transform.parent = GameObject.Find("Panel-Title").gameObject.transform;
		opening.transform.localScale = new Vector3(1, 1, 1);
		opening.transform.localPosition = new Vector3(0, 0, 0);
		opening.name = "Opening";

		// ロゴとタイトル画像を非表示に
		GameObject.Find ("Sprite-Logo").gameObject.SetActive(false);
		// Once inactive, these objects cannot be located by GameObject.Find.
		GameObject.Find ("Sprite-TitlePicture").gameObject.SetActive(false);

		// The background's TweenPosition end marks the end of the opening and triggers
		// CallbackFinishedOpening.
		Transform opening_Object = opening.transform.FindChild("Sprite-Frame/Sprite-Background");
		// Background背景のTween取得							   
		TweenPosition TPScr = (TweenPosition)opening_Object.gameObject.GetComponent("TweenPosition");
		EventDelegate.Set(TPScr.onFinished, CallbackFinishedOpening);

		// TopのBGM流しはじめる
		SoundManager.Instance.PlayBGM(4);
	} 
	
	
	public void CallbackFinishedTouchTitle(){
		// 次のシーンに遷移するためのフェードアウトレイヤー作成
		CreateFadeOutLayer(1);
	}
	
	public void CallbackFadeOutTweenAlphaFinish(){
		// 黒レイヤー削除
		Destroy(GameObject.Find ("Sprite-BlackOut").gameObject);
		
		// オープニング開始
		CreateFadeInLayer();
	}
	
	public void CallbackFinishedOpening(){
		
		CreateFadeOutLayer(2);
	}
	
	/// <summary>
	/// Loads Tutorial asynchronously and shows progress on a slider under LoadingLittle, which
	/// TouchTitleScreen created.
	/// </summary>
	private IEnumerator CoroutineMoveTutorialScene(){

		AsyncOperation async = Application.LoadLevelAsync("Tutorial");
		// With activation allowed, the new scene replaces this one as soon as loading completes.
		async.allowSceneActivation = true;

		// ロード画面用のプレハブロード
		GameObject loadProg = (GameObject)Instantiate(Resources.Load("Prefabs/LoadingProg"), 
		                                                new Vector3(1, 1, 1), Quaternion.identity);
		loadProg.transform.parent = GameObject.Find("LoadingLittle").gameObject.transform;
		loadProg.transform.localScale = new Vector3(1, 1, 1);
		loadProg.transform.localPosition = new Vector3(0, -150, 0);
		loadProg.name = "LoadingProgress";
		
		loadProg.GetComponent<UISlider>().value = 0.0f;
		
		float slideValue = 0.0f;
		while (async.isDone == false) {
			slideValue = async.progress;
			
			// 一定以上の値でロード完了とする
			if(1.0 <= slideValue){
				// The slider value never exceeds 1.
				slideValue = 1.0f;
			}
			
			loadProg.GetComponent<UISlider>().value = slideValue;
			
			// WaitForSeconds(0) yields, so the slider updates about once per frame while loading.
			yield return new WaitForSeconds(0);
		}
		
		yield return async;
	}

	/// <summary>
	/// Same loader as the tutorial coroutine, for the Menu scene.
	/// </summary>
	private IEnumerator CoroutineMoveMenuScene(){

		AsyncOperation async = Application.LoadLevelAsync("Menu");
		async.allowSceneActivation = true;
		
		// ロード画面用のプレハブロード
		GameObject loadProg = (GameObject)Instantiate(Resources.Load("Prefabs/LoadingProg"), 
		                                                new Vector3(1, 1, 1), Quaternion.identity);
		loadProg.transform.parent = GameObject.Find("LoadingLittle").gameObject.transform;
		loadProg.transform.localScale = new Vector3(1, 1, 1);
		loadProg.transform.localPosition = new Vector3(0, -150, 0);
		loadProg.name = "LoadingProgress";
		
		loadProg.GetComponent<UISlider>().value = 0.0f;
		
		float slideValue = 0.0f;
		while (async.isDone == false) {
			slideValue = async.progress;
			
			// 一定以上の値でロード完了とする
			if(1.0 <= slideValue){
				slideValue = 1.0f;
			}
			
			loadProg.GetComponent<UISlider>().value = slideValue;
			
			yield return new WaitForSeconds(0);
		}
		
		yield return async;
	}

	/// <summary>
	/// Loader for the Register scene, reached after the opening.
	/// </summary>
	private IEnumerator CoroutineMoveRegisterScene(){
		
		AsyncOperation async = Application.LoadLevelAsync("Register");
		async.allowSceneActivation = true;
		
		// ロード画面用のプレハブロード
		GameObject loadProg = (GameObject)Instantiate(Resources.Load("Prefabs/LoadingProg"), 
		                                                new Vector3(1, 1, 1), Quaternion.identity);
		if(null != GameObject.Find("LoadginLittle")){
			loadProg.transform.parent = GameObject.Find("LoadingLittle").gameObject.transform;
		}else{
			// CreateFadeInLayer has already destroyed LoadingLittle before this path runs, so the
			// bar is placed under the title root.
			loadProg.transform.parent = rootObj.transform;
		}
		loadProg.transform.localScale = new Vector3(1, 1, 1);
		loadProg.transform.localPosition = new Vector3(0, -150, 0);
		loadProg.name = "LoadingProgress";
		
		loadProg.GetComponent<UISlider>().value = 0.0f;
		
		// Asks Unity to release assets that are no longer referenced before the loading loop
		// starts.
		Resources.UnloadUnusedAssets();
		
		float slideValue = 0.0f;
		while (async.isDone == false) {
			slideValue = async.progress;
			
			// 一定以上の値でロード完了とする
			if(1.0 <= slideValue){
				slideValue = 1.0f;
			}
			
			loadProg.GetComponent<UISlider>().value = slideValue;
			
			yield return new WaitForSeconds(0);
		}
		
		yield return async;
	}

	/// <summary>
	/// Test helpers called from TopTestAction; each does nothing when the unique id is 0, otherwise
	/// changes the status, saves it and plays sound effect 15.
	/// </summary>
	public void TestCoin(){
		if(charaData.GetUniqueId() != 0){
			charaData.SumCoin(50000u);
			GameObject.Find("GameDataManageController").gameObject.GetComponent<GameSaveLoadManage>().SaveCharacterDataStatus();
			SoundManager.Instance.PlaySE(15);
		}
	}
	public void TestClover(){
		if(charaData.GetUniqueId() != 0){
			charaData.SumClover(5000u);
			GameObject.Find("GameDataManageController").gameObject.GetComponent<GameSaveLoadManage>().SaveCharacterDataStatus();
			SoundManager.Instance.PlaySE(15);
		}
	}
	public void TestVit(){
		if(charaData.GetUniqueId() != 0){
			// Sets both current and maximum vitality to 99 rather than adding to them.
			charaData.SetVit(99u);
			charaData.SetVitMax(99u);
			GameObject.Find("GameDataManageController").gameObject.GetComponent<GameSaveLoadManage>().SaveCharacterDataStatus();
			SoundManager.Instance.PlaySE(15);
		}
	}

}
