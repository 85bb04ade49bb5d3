using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle's 5x5 puzzle. Each puzzle of puzzleQuestionList names the panels that make its
/// picture, which shows faintly on them: a tapped panel of the answer is filled, any other is a failed panel, and when every
/// panel of the answer is filled the controller (TutorialBattleManageController in the tutorial,
/// BattleManageController in battle) attacks.
/// </summary>
public class PuzzleManageController : MonoBehaviour {

	// パネル数（５×５）
	private const int PANEL_COUNT = 25;

	private LoadXmlData loadXmlObj;
	private GameObject bmc;

	private int nowPuzzleIdx;
	private string nowImage;
	private List<int> answerList = new List<int>();
	private List<int> touchedList = new List<int>();
	private bool completeFlg;

	void Awake () {
		loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData> ();
	}

	void Start () {
		// バトルかチュートリアルの管理
		if (null != GameObject.Find ("BattleManageController")) {
			bmc = GameObject.Find ("BattleManageController");
		} else {
			bmc = GameObject.Find ("TutorialBattleManageController");
		}

		loadXmlObj.GetPuzzle ();
		nowPuzzleIdx = -1;
		CreatePanels ();
		InitPuzzlePanel ();
	}

	// ２５枚のパネルを並べる
	private void CreatePanels () {
		for (int i = 1; i <= PANEL_COUNT; i++) {
			GameObject panel = (GameObject)Instantiate (Resources.Load ("Prefabs/PuzzlePanel"), new Vector3 (1, 1, 1), Quaternion.identity);
			panel.transform.parent = gameObject.transform;
			panel.transform.localScale = new Vector3 (1, 1, 1);
			panel.transform.localPosition = new Vector3 (((i - 1) % 5 - 2) * 120, (2 - (i - 1) / 5) * 120, 0);
			panel.name = string.Format ("Button-Panel{0:D2}", i);
			panel.AddComponent<PuzzlePanelAction> ();
		}
	}

	// 攻撃後の新しいパズル
	public void InitPuzzlePanelWrapper () {
		InitPuzzlePanel ();
		bmc.SendMessage ("WrapperInitScoreMeter");
	}

	// 交換スイッチ：別のパズル
	public void PuzzleReloadWrapper () {
		InitPuzzlePanel ();
	}

	private void InitPuzzlePanel () {
		List<Dictionary<string, string>> puzzles = loadXmlObj.getPuzzleList ();
		int idx = Common.getRandomValue (0, (int)loadXmlObj.GetPuzzleCount ());
		// The same puzzle never comes twice in a row when there is another.
		if (idx == nowPuzzleIdx && 1 < puzzles.Count) {
			idx = (idx + 1) % puzzles.Count;
		}
		nowPuzzleIdx = idx;
		nowImage = puzzles[idx]["p_image"];

		answerList.Clear ();
		foreach (string no in puzzles[idx]["answer_idx"].Split (',')) {
			answerList.Add (int.Parse (no));
		}
		touchedList.Clear ();
		completeFlg = false;

		// The picture shows faintly on its panels until they are filled.
		for (int i = 1; i <= PANEL_COUNT; i++) {
			GetPanelSprite (i).spriteName = answerList.Contains (i) ? string.Format ("{0}_{1:D2}_shadow", nowImage, i) : "puzzle_panel";
		}
	}

	private UISprite GetPanelSprite (int no) {
		return gameObject.transform.FindChild (string.Format ("Button-Panel{0:D2}", no)).gameObject.GetComponent<UISprite> ();
	}

	// パネルがタップされた
	public void ReceiveTouchPanel (int no) {
		if (completeFlg || touchedList.Contains (no)) {
			return;
		}
		touchedList.Add (no);

		if (!answerList.Contains (no)) {
			// 失敗パネル
			GetPanelSprite (no).spriteName = "puzzle_panel_failed";
			bmc.SendMessage ("WrapperNoticePanelFailed");
			return;
		}

		GetPanelSprite (no).spriteName = string.Format ("{0}_{1:D2}", nowImage, no);
		foreach (int ans in answerList) {
			if (!touchedList.Contains (ans)) {
				return;
			}
		}

		// 絵が揃ったら攻撃。次のパズルまでゲージは止める
		completeFlg = true;
		bmc.SendMessage ("PauseAllMeter");
		bmc.SendMessage ("attackDamage");
	}
}
