using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The picture-logic puzzle of the LogicPuzzle scene, the one DataCharacterMiniGame.GetLogicIdNow
/// names. The board's tiles sit where LogicPuzzlePositionList puts them, and each row's and
/// column's clue numbers are the runs of the answer's tiles in it. The arrows (LogicButtonAction,
/// tags up, down, left, right) move a cursor over the board; the circle buttons (LogicCircleButtonAction,
/// tag 1 fill, 2 mark) fill or mark the tile under it, or clear it when it already is so, and do the
/// same to the tiles the cursor passes while held. When the filled tiles are the answer, the time
/// gives the rank, the best time is kept when it is better and a reward of the rank is granted.
/// </summary>
public class LogicManageController : MonoBehaviour {

	// タイルの状態
	private const int TILE_BLANK = 0;
	private const int TILE_FILL = 1;
	private const int TILE_MARK = 2;

	// 押されている丸ボタン（0:何も触っていない 1:塗り 2:印）
	public int btnStatus;

	private LoadXmlData loadXmlObj;
	private DataCharacterMiniGame dcmg;
	private DataCharacterAllInventry dcai;
	private DataCharacterKataribedia dcdia;

	private GameObject rootObj;
	private GameObject boardObj;
	private UILabel timeLabel;

	private int logicId;
	private List<int> answerList = new List<int>();
	private Dictionary<int, int> tileStatus = new Dictionary<int, int>();
	private int colMax;
	private int rowMax;
	private int nowCol;
	private int nowRow;
	// ボタンを押している間にタイルへ付ける状態
	private int paintStatus;
	private float startTime;
	private bool completeFlg;

	void Awake () {
		loadXmlObj = GameObject.Find ("AllDataList").gameObject.GetComponent<LoadXmlData> ();
		dcmg = GameObject.Find ("CharacterDataMiniGame").gameObject.GetComponent<DataCharacterMiniGame> ();
		dcai = GameObject.Find ("CharacterInventryManageController").gameObject.GetComponent<DataCharacterAllInventry> ();
		dcdia = GameObject.Find ("CharacterDataKataribedia").gameObject.GetComponent<DataCharacterKataribedia> ();
	}

	void Start () {
		rootObj = GameObject.Find ("Panel-basePanel").gameObject;
		boardObj = rootObj.transform.FindChild ("LogicBoard").gameObject;
		timeLabel = rootObj.transform.FindChild ("Label-Time").gameObject.GetComponent<UILabel> ();

		logicId = dcmg.GetLogicIdNow ();
		answerList = loadXmlObj.GetLogicPuzzleAnswer (logicId);

		CreateTiles ();
		DispHints ();
		MoveCursor (1, 1);

		startTime = Time.time;
		completeFlg = false;
	}

	void Update () {
		if (!completeFlg) {
			timeLabel.text = GetTimeString ();
		}
	}

	// 盤面のタイルを並べる
	private void CreateTiles () {
		foreach (Dictionary<string, string> tile in loadXmlObj.GetBaseTileList ()) {
			int no = int.Parse (tile["tile_no"]);
			int[] colRow = loadXmlObj.GetBaseTileColRow (no);
			colMax = Mathf.Max (colMax, colRow[0]);
			rowMax = Mathf.Max (rowMax, colRow[1]);

			GameObject obj = (GameObject)Instantiate (Resources.Load ("Prefabs/LogicTile"), new Vector3 (1, 1, 1), Quaternion.identity);
			obj.transform.parent = boardObj.transform;
			obj.transform.localScale = new Vector3 (1, 1, 1);
			obj.transform.localPosition = loadXmlObj.GetBaseTilePosition (no);
			obj.name = string.Format ("Sprite-Tile{0:D3}", no);

			tileStatus[no] = TILE_BLANK;
			SetTileSprite (no);
		}
	}

	// 行と列のヒント数字（答えのタイルの連続数）
	private void DispHints () {
		for (int row = 1; row <= rowMax; row++) {
			boardObj.transform.FindChild (string.Format ("Label-Row{0:D2}", row)).gameObject.GetComponent<UILabel> ().text = GetHint (loadXmlObj.GetBaseTileIdFromRow (row), " ");
		}
		for (int col = 1; col <= colMax; col++) {
			boardObj.transform.FindChild (string.Format ("Label-Col{0:D2}", col)).gameObject.GetComponent<UILabel> ().text = GetHint (loadXmlObj.GetBaseTileIdFromCol (col), "\n");
		}
	}

	private string GetHint (List<int> line, string separator) {
		List<string> runs = new List<string> ();
		int run = 0;
		foreach (int no in line) {
			if (answerList.Contains (no)) {
				run++;
			} else if (0 < run) {
				runs.Add (run.ToString ());
				run = 0;
			}
		}
		if (0 < run || 0 == runs.Count) {
			runs.Add (run.ToString ());
		}
		return string.Join (separator, runs.ToArray ());
	}

	// 列と行からタイル番号（無ければ0）
	private int GetTileNo (int col, int row) {
		foreach (int no in loadXmlObj.GetBaseTileIdFromCol (col)) {
			if (loadXmlObj.GetBaseTileColRow (no)[1] == row) {
				return no;
			}
		}
		return 0;
	}

	// カーソルをタイルへ移動
	private void MoveCursor (int col, int row) {
		nowCol = col;
		nowRow = row;

		GameObject cursor = GameObject.Find ("Sprite-Cursor");
		if (null == cursor) {
			cursor = (GameObject)Instantiate (Resources.Load ("Prefabs/LogicCursor"), new Vector3 (1, 1, 1), Quaternion.identity);
			cursor.name = "Sprite-Cursor";
		}
		cursor.transform.parent = boardObj.transform.FindChild (string.Format ("Sprite-Tile{0:D3}", GetTileNo (col, row)));
		cursor.transform.localScale = new Vector3 (1, 1, 1);
		cursor.transform.localPosition = new Vector3 (0, 0, 0);
	}

	private void SetTileSprite (int no) {
		string[] sprites = { "logic_tile_blank", "logic_tile_fill", "logic_tile_mark" };
		boardObj.transform.FindChild (string.Format ("Sprite-Tile{0:D3}", no)).gameObject.GetComponent<UISprite> ().spriteName = sprites[tileStatus[no]];
	}

	/// <summary>
	/// An arrow: the cursor moves one tile (not off the board); while a circle button is held the
	/// tile it reaches gets the same status.
	/// </summary>
	public void TouchArrowButton (string tag) {
		if (completeFlg) {
			return;
		}
		int col = nowCol;
		int row = nowRow;
		switch (tag) {
			case "up": row--; break;
			case "down": row++; break;
			case "left": col--; break;
			case "right": col++; break;
			default: return;
		}
		if (col < 1 || colMax < col || row < 1 || rowMax < row) {
			return;
		}
		SoundManager.Instance.PlaySE (5);
		MoveCursor (col, row);

		if (0 != btnStatus) {
			PaintTile (GetTileNo (nowCol, nowRow));
		}
	}

	/// <summary>
	/// A circle button pressed: fills (1) or marks (2) the tile under the cursor, or clears it when
	/// it already is so; held, the cursor's next tiles get the same.
	/// </summary>
	public void TouchCircleButton (string tag) {
		if (completeFlg) {
			return;
		}
		btnStatus = int.Parse (tag);
		int no = GetTileNo (nowCol, nowRow);
		paintStatus = (tileStatus[no] == btnStatus) ? TILE_BLANK : btnStatus;
		SoundManager.Instance.PlaySE (5);
		PaintTile (no);
	}

	private void PaintTile (int no) {
		tileStatus[no] = paintStatus;
		SetTileSprite (no);
		JudgeAnswer ();
	}

	// 塗ったタイルが答えと同じなら完成
	private void JudgeAnswer () {
		foreach (KeyValuePair<int, int> tile in tileStatus) {
			if ((TILE_FILL == tile.Value) != answerList.Contains (tile.Key)) {
				return;
			}
		}
		CompletePuzzle ();
	}

	private string GetTimeString () {
		int sec = (int)(Time.time - startTime);
		return string.Format ("{0:D2}:{1:D2}", sec / 60, sec % 60);
	}

	// 完成：記録、ランク、報酬、保存
	private void CompletePuzzle () {
		completeFlg = true;
		btnStatus = 0;

		string timeStr = GetTimeString ();
		timeLabel.text = timeStr;
		string rank = Common.GetResultRank (timeStr);

		// ベストタイムより速ければ更新
		string timeBest = dcmg.GetBestScore (logicId);
		if (string.IsNullOrEmpty (timeBest) || string.Compare (timeStr, timeBest) < 0) {
			timeBest = timeStr;
			dcmg.SetBestScore (logicId, timeBest);
		}

		// 正解の絵
		string[] spriteInfo = loadXmlObj.GetLogicPuzzleSpriteInfo (logicId);
		GameObject problemImageObj = (Resources.Load ("Atlas/" + spriteInfo[0], typeof(GameObject)) as GameObject);
		boardObj.transform.FindChild ("Sprite-Answer").gameObject.GetComponent<UISprite> ().atlas = problemImageObj.GetComponent<UIAtlas> ();
		boardObj.transform.FindChild ("Sprite-Answer").gameObject.GetComponent<UISprite> ().spriteName = spriteInfo[1];
		boardObj.transform.FindChild ("Label-Title").gameObject.GetComponent<UILabel> ().text = loadXmlObj.GetLogicPuzzleTitle (logicId);

		string rewardName = GetReward (rank);

		GameObject.Find ("GameDataManageController").gameObject.GetComponent<GameSaveLoadManage> ().SaveAllData ();

		GameObject obj = (GameObject)Instantiate (Resources.Load ("Prefabs/LogicResult"), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.transform.parent = rootObj.transform;
		obj.transform.localScale = new Vector3 (1, 1, 1);
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.name = "LogicResult";
		obj.transform.FindChild ("Label-Time").gameObject.GetComponent<UILabel> ().text = timeStr;
		obj.transform.FindChild ("Sprite-Rank").gameObject.GetComponent<UISprite> ().spriteName = "minigame_result_rank_" + rank;
		obj.transform.FindChild ("Label-TimeBest").gameObject.GetComponent<UILabel> ().text = timeBest;
		obj.transform.FindChild ("Label-RewardName").gameObject.GetComponent<UILabel> ().text = rewardName;
		UIButton button = obj.transform.FindChild ("Button-Menu").gameObject.GetComponent<UIButton> ();
		EventDelegate.Set (button.onClick, BackMenuScene);

		SoundManager.Instance.PlaySE (9);
	}

	// ランクの報酬をガチャと同じく種類ごとに付与し、その名前を返す
	private string GetReward (string rank) {
		int rankId = 4;
		switch (rank) {
			case "s": rankId = 1; break;
			case "a": rankId = 2; break;
			case "b": rankId = 3; break;
			default: break;
		}
		Dictionary<string, int> reward = loadXmlObj.GetLogicReward (rankId);
		if (null == reward) {
			return string.Empty;
		}
		int rId = reward["r_id"];
		switch (reward["r_kind"]) {
			case 1://アイテム
				dcai.InsertItem (loadXmlObj.GetItemsInfo ((uint)rId), 1);
				dcdia.AddItemRecord (rId, true);
				return loadXmlObj.GetItemsInfo ((uint)rId).GetName ();
			case 2://武器
				dcai.InsertWeapon (loadXmlObj.GetWeaponsInfo ((uint)rId));
				dcdia.AddWeaponRecord (rId, true);
				return loadXmlObj.GetWeaponsInfo ((uint)rId).GetName ();
			case 3://防具
				dcai.InsertArmor (loadXmlObj.GetArmorsInfo ((uint)rId));
				dcdia.AddArmorRecord (rId, true);
				return loadXmlObj.GetArmorsInfo ((uint)rId).GetName ();
			case 4://紋章
				dcai.InsertSeal (loadXmlObj.GetSealsInfo ((uint)rId));
				return loadXmlObj.GetSealsInfo ((uint)rId).GetName ();
			case 5://ファッション
				dcai.InsertFashion (loadXmlObj.GetFashionsInfo ((uint)rId));
				dcdia.AddFashionRecord (rId, true);
				return loadXmlObj.GetFashionsInfo ((uint)rId).GetName ();
			default:
				return string.Empty;
		}
	}

	// メニューへ戻る
	public void BackMenuScene () {
		Application.LoadLevel ("Menu");
	}
}
