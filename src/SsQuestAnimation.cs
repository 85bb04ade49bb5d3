/*
 * Plays a quest's story animations with a talk balloon, stepping through one message per tap and
 * notifying BattleManageController when the last animation is done. Start reads the quest id from
 * the character settings, loads the messages for animation 1, and creates the gray block layer
 * before the balloon, because the balloon is parented to that layer by name. Update keeps two
 * 1-based counters, the animation number and the message number within that animation's list, and
 * reloads the list each time the animation advances.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SsQuestAnimation : MonoBehaviour {
    // basePanel
    public UnityEngine.GameObject  rootObj;
    private Script_SpriteStudio_PartsRoot ssSpObj;
    private LoadXmlData loadXmlObj;
    private List<DataQuestMessage> qMesList;
    private DataCharacterSetting charaSetData;

    private GameObject bmc;

    private GameObject talkBaloon;
    private GameObject blockLayer;

    public int questNo;
    private int nowAnimeNo;
    private int nowMesNo;

	void Awake() {
        Debug.Log("anime awake:");
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
        charaSetData = GameObject.Find("CharacterDataSetting").gameObject.GetComponent<DataCharacterSetting>();
	}
	
	void Start() {
        rootObj = GameObject.Find("Panel-basePanel").gameObject;

        bmc = GameObject.Find("BattleManageController").gameObject;
        questNo = charaSetData.GetCharacterQuestId();
        nowAnimeNo = 1;
        nowMesNo = 1;

        ssSpObj = this.gameObject.transform.FindChild("root").GetComponent<Script_SpriteStudio_PartsRoot>();

        Debug.Log("qId:" + (questNo));
        qMesList = loadXmlObj.GetQuestMessagesMultiInfoByAnimNo(questNo, nowAnimeNo);
        // Each animation number needs at least one message, since index nowMesNo - 1 is read
        // directly and an empty list throws here and in Update.
        Debug.Log("mes:" + qMesList[nowMesNo-1].GetText());

        CreateBlockLayer();
        DispTalkBaloon();
        UpdateTalkBaloon(qMesList[nowMesNo - 1].GetDirection(), qMesList[nowMesNo - 1].GetText());
	}
	
	void Update() {
        if (Input.GetMouseButtonDown(0)) {
            SoundManager.Instance.PlaySE(25);
            // When a tap finds the counter already past the animation total, playback stops, this
            // object and the block layer are destroyed, and the battle controller is notified.
            if (nowAnimeNo > ssSpObj.GetAnimationTotalCount()) {
                Debug.Log("end anim:");
                ssSpObj.AnimationStop();
                Destroy(this.gameObject);
                Destroy(blockLayer);

                bmc.SendMessage("WrapperFinishedQuestAnimation");

                return;
            }

            // With two animations and three messages in the first, taps 1 and 2 show messages 2
            // and 3, tap 3 plays anime_2 and shows its first message, and the tap after its last
            // message moves the counter to 3 and ends the sequence.
            if (nowMesNo < qMesList.Count) {
                nowMesNo++;
                UpdateTalkBaloon(qMesList[nowMesNo - 1].GetDirection(), qMesList[nowMesNo - 1].GetText());
            } else {
                // The last animation is not replayed; only the counter advances past the total.
                if (nowAnimeNo < ssSpObj.GetAnimationTotalCount()) {
                    int nextAnimeId = ssSpObj.AnimationGetIndexNo("anime_" + (nowAnimeNo + 1));
                    ssSpObj.AnimationStop();
                    ssSpObj.AnimationNo = nextAnimeId;
                    ssSpObj.AnimationPlay(nextAnimeId, 0, ssSpObj.FrameNoInitial, -1);
                }
                nowAnimeNo++;
                nowMesNo = 1;

                for (int idx = 0; idx < qMesList.Count; idx++) {
                    qMesList.RemoveAt(idx);
                }

                if (nowAnimeNo > ssSpObj.GetAnimationTotalCount()) {
                    Debug.Log("end anim:");
                    ssSpObj.AnimationStop();
                    Destroy(this.gameObject);
                    Destroy(blockLayer);

                    bmc.SendMessage("WrapperFinishedQuestAnimation");

                    return;
                }

                // The reloaded list replaces the old one before its first message is shown.
                qMesList = loadXmlObj.GetQuestMessagesMultiInfoByAnimNo(questNo, nowAnimeNo);
                UpdateTalkBaloon(qMesList[nowMesNo - 1].GetDirection(), qMesList[nowMesNo - 1].GetText());
            }
        }
	}

    private void DispTalkBaloon() {
        GameObject talkBaloonPrefab = Resources.Load("Prefabs/QuestTalkBaloon") as GameObject;
        talkBaloon = (GameObject)Instantiate(talkBaloonPrefab, new Vector3(1f, 1f, 1f), Quaternion.identity);
        talkBaloon.transform.parent = this.rootObj.transform.FindChild("SpriteStudioBlockLayer").gameObject.transform;
        talkBaloon.transform.localScale = new Vector3(1f, 1f, 1f);
        talkBaloon.transform.localPosition = new Vector3(0f, 120f, 0f);

        talkBaloon.name = "TalkBaloon";
    }

    private void UpdateTalkBaloon(string d, string t) {
        // Directions other than left and right keep the previous balloon sprite, while the text is
        // always replaced.
        if ("left" == d) {
            talkBaloon.GetComponent<UISprite>().spriteName = "talk_baloon_left";
        } else if ("right" == d) {
            talkBaloon.GetComponent<UISprite>().spriteName = "talk_baloon_right";
        }
        talkBaloon.transform.FindChild("Label-TalkText").GetComponent<UILabel>().text = t;
    }

    private void CreateBlockLayer() {
        GameObject blockLayerPrefab = Resources.Load("Prefabs/CommonBlockLayer") as GameObject;
        blockLayer = (GameObject)Instantiate(blockLayerPrefab, new Vector3(1f, 1f, 1f), Quaternion.identity);
        // DispTalkBaloon finds this layer by this name under rootObj, so the name and the call
        // order in Start must agree.
        blockLayer.name = "SpriteStudioBlockLayer";
        blockLayer.transform.parent = this.rootObj.transform;
        blockLayer.transform.localScale = new Vector3(1f, 1f, 1f);
        blockLayer.transform.localPosition = new Vector3(0f, 0f, 0f);

        // blockLayer
        GameObject atlasCommonRes = Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject;
        blockLayer.GetComponent<UISprite>().atlas = atlasCommonRes.GetComponent<UIAtlas>();
        blockLayer.GetComponent<UISprite>().spriteName = "screen_grayout";
    }

}
