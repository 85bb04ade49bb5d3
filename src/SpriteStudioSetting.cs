using UnityEngine;

/// <summary>
/// Static helpers that spawn SpriteStudio animations under the SpriteStudio camera; the
/// counterpart of ParticleSetting.
/// </summary>
public class SpriteStudioSetting : MonoBehaviour {

	//SpriteStudio関係
	public static GameObject ssCamera;
	public static GameObject ssPrefab;

	/// <summary>
	/// Must run before StartSS, which parents every animation to ssCamera.
	/// </summary>
	public static void InitSpriteStudioSetting () {
		ssCamera = GameObject.Find ("SpriteStudio-Camera");
	}

	//アニメーション生成
	public static GameObject StartSS ( string path , Vector3 scale , Vector3 position , bool localFlg ) {

		ssPrefab = null;

		// The instance keeps the name Instantiate gives it ("...(Clone)"), which callers look up.
		ssPrefab = Instantiate (Resources.Load ("SpriteStudioData/" + path),
		                        new Vector3 (1, 1, 1), Quaternion.identity) as GameObject;
		ssPrefab.transform.parent = ssCamera.transform;

		ssPrefab.transform.localScale = scale;
		if (localFlg) {
			ssPrefab.transform.localPosition = position;
		}
		else {
			ssPrefab.transform.position = position;
		}

		return ssPrefab;
	}

	/// <summary>
	/// When the last animation started by StartSS ends, the scene goes on with the method of the
	/// given kind.
	/// </summary>
	public static void SetFinishCallBack ( int kind ) {
		string target = null;
		string method = null;
		switch (kind) {
		case 1: target = "BattleManageController"; method = "WrapperFinishClearAnimation"; break;
		case 2: target = "BattleManageController"; method = "WrapperQuestLoseInit"; break;
		case 3: target = "QuestManageController"; method = "ReceiveSelectedQuestComp"; break;
		case 4: target = "BattleManageController"; method = "WrapperBattleStart"; break;
		case 6: target = "BattleManageController"; method = "WrapperQuestLoseInitComp"; break;
		case 7: target = "TutorialBattleManageController"; method = "WrapperBattleStart"; break;
		case 9: target = "TutorialBattleManageController"; method = "MoveSceneMenu"; break;
		case 10: target = "BattleManageController"; method = "WrapperFinishedBossAlert"; break;
		default: return;
		}

		Script_SpriteStudio_PartsRoot ssRoot = ssPrefab.transform.FindChild ("root").GetComponent<Script_SpriteStudio_PartsRoot> ();
		ssRoot.FunctionPlayEnd = delegate (GameObject obj) {
			GameObject.Find (target).SendMessage (method);
			return false;
		};
	}
}
