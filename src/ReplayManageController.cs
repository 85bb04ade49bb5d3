/*
 * Builds the quest replay list. Awake caches the data loader and character progress components;
 * Start creates the PediaList panel under Panel-basePanel, fills it with one icon per quest
 * animation entry and initialises SpriteStudio settings. Cleared quests get a clickable icon that
 * plays the replay through PediaIconTouchAction.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReplayManageController : MonoBehaviour {

    public GameObject gdmc;//GameObjectGameDataManageController instance for external

    DataCharacterCommon dccom;
    DataCharacterQuestProgress charaProgress;
    LoadXmlData loadXmlObj;

    GameObject rootObj;

    // Use this for initialization
    void Awake () {
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
        dccom = GameObject.Find("CharacterDataCommon").gameObject.GetComponent<DataCharacterCommon>();
        charaProgress = GameObject.Find("CharacterDataQuestProgress").gameObject.GetComponent<DataCharacterQuestProgress>();
}

    // Use this for initialization
    void Start () {
        rootObj = GameObject.Find("Panel-basePanel").gameObject;
        DispPediaReplayList();

        SpriteStudioSetting.InitSpriteStudioSetting();
    }

    void DispPediaReplayList() {
        GameObject PediaListObj = (GameObject)Instantiate(Resources.Load("Prefabs/SpecialPediaReplay"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
        PediaListObj.transform.parent = rootObj.transform;
        PediaListObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        PediaListObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // Named PediaList because PediaIconTouchAction finds its root by that name.
        PediaListObj.name = "PediaList";

        foreach (Dictionary<string, string> qaq in loadXmlObj.GetQuestAnimationList()) {
            // Each entry's quest_no selects the quest; quest 5 gives the icon name ReplayIcon_005.
            DataQuest g = loadXmlObj.GetQuestInfoByNo(uint.Parse(qaq["quest_no"]));
            GameObject EquipIconObj = (GameObject)Instantiate(Resources.Load("Prefabs/ReplayIcon"), new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity);
            EquipIconObj.transform.parent = rootObj.transform.FindChild("PediaList/Scroll View/Grid").transform;
            EquipIconObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            EquipIconObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            EquipIconObj.name = "ReplayIcon_" + string.Format("{0:D3}", g.GetQuestNo());

            if (!charaProgress.GetQuestProgress((int)g.GetQuestNo())) {//もしもクエストをクリアしていなければ、グレーアウト（ステージの画像をNoクリア用のものに差し替え、その上でUIガレイに色を変更）して、触ってもイベントが発生しないようにする
                EquipIconObj.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "stage_select_" + string.Format("{0:D3}", 0);
                EquipIconObj.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = (Color)(Color.gray);
            }
            else {
                EquipIconObj.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "stage_select_" + string.Format("{0:D3}", g.GetStageNo());
                EquipIconObj.AddComponent<PediaIconTouchAction>();
            }
            // Set for every icon; PediaIconTouchAction parses it as the quest number to play.
            EquipIconObj.transform.FindChild("Label-QuestId").gameObject.GetComponent<UILabel>().text = g.GetQuestNo().ToString();
        }

        // Asks UIGrid to lay out all the icons just added.
        rootObj.transform.FindChild("PediaList/Scroll View/Grid").transform.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Leaves the replay screen by loading the Menu scene.
    /// </summary>
    public void BackSpecialPage() {
        Application.LoadLevel("Menu");
    }
}
