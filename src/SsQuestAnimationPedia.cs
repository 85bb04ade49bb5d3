/*
 * Replays a quest's story animations from the encyclopedia list, one talk-balloon message per tap.
 * questNo is public and Start never sets it, so it has to be assigned before Start runs; Start
 * uses it to rename this object and to load the messages for animation 1. The black block layer is
 * created before the balloon because the balloon attaches to it by name. Update advances the
 * message and animation counters until the animation total is passed, then destroys this object
 * and the layer and reactivates the list view.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Encyclopedia copy of the quest animation player: same tap flow, but when it ends it shows the
/// replay list and its back button again, and the backdrop is solid black.
/// </summary>
public class SsQuestAnimationPedia : MonoBehaviour {
    // basePanel
    public UnityEngine.GameObject  rootObj;
    private Script_SpriteStudio_PartsRoot ssSpObj;
    private LoadXmlData loadXmlObj;
    private List<DataQuestMessage> qMesList;
    private GameObject spmc;

    private GameObject talkBaloon;
    private GameObject blockLayer;

    public int questNo;
    private int nowAnimeNo;
    private int nowMesNo;

	void Awake() {
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
	}
	
	void Start() {
        rootObj = GameObject.Find("Panel-basePanel").gameObject;

        nowAnimeNo = 1;
        nowMesNo = 1;

        ssSpObj = this.gameObject.transform.FindChild("root").GetComponent<Script_SpriteStudio_PartsRoot>();

        // The name carries the quest number, so questNo 4 gives pedia_quest_animation_4.
        this.gameObject.name = "pedia_quest_animation_" + questNo;

        Debug.Log("qId:" + (questNo));
        qMesList = loadXmlObj.GetQuestMessagesMultiInfoByAnimNo(questNo, nowAnimeNo);
        // An animation number without messages makes this index throw, here and at each later
        // read.
        Debug.Log("mes:" + qMesList[nowMesNo-1].GetText());

        CreateBlockLayer();
        DispTalkBaloon();
        UpdateTalkBaloon(qMesList[nowMesNo - 1].GetDirection(), qMesList[nowMesNo - 1].GetText());
	}
	
	void Update() {
        if (Input.GetMouseButtonDown(0)) {
            SoundManager.Instance.PlaySE(25);
            // Tapping after the last animation ends this view and shows the list again.
            if (nowAnimeNo > ssSpObj.GetAnimationTotalCount()) {
                Debug.Log("end anim:");
                ssSpObj.AnimationStop();
                Destroy(this.gameObject);
                Destroy(blockLayer);
                // PediaList and Button-back are looked up under rootObj, so both must be children
                // of Panel-basePanel.
                rootObj.transform.FindChild("PediaList").gameObject.SetActive(true);
                rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);
                return;
            }

            // Within one animation each tap shows the next message until the list's count is
            // reached; the tap after that moves to the next animation.
            if (nowMesNo < qMesList.Count) {
                nowMesNo++;
                UpdateTalkBaloon(qMesList[nowMesNo - 1].GetDirection(), qMesList[nowMesNo - 1].GetText());
            } else {
                // anime_(n+1) plays only while another animation exists; after the last one the
                // counter just moves past the total and the check below ends the replay on that
                // same tap.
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
                    rootObj.transform.FindChild("PediaList").gameObject.SetActive(true);
                    rootObj.transform.FindChild("Button-back").gameObject.SetActive(true);
                    return;
                }

                // The new animation's list replaces the old one and its message 1 is shown.
                qMesList = loadXmlObj.GetQuestMessagesMultiInfoByAnimNo(questNo, nowAnimeNo);
                UpdateTalkBaloon(qMesList[nowMesNo - 1].GetDirection(), qMesList[nowMesNo - 1].GetText());
            }
        }
	}

    private void DispTalkBaloon() {
        GameObject talkBaloonPrefab = Resources.Load("Prefabs/QuestTalkBaloon") as GameObject;
        talkBaloon = (GameObject)Instantiate(talkBaloonPrefab, new Vector3(1f, 1f, 1f), Quaternion.identity);
        // The parent is found by the name CreateBlockLayer gives its instance, so CreateBlockLayer
        // must run first.
        talkBaloon.transform.parent = this.rootObj.transform.FindChild("SpriteStudioBlockLayer").gameObject.transform;
        talkBaloon.transform.localScale = new Vector3(1f, 1f, 1f);
        talkBaloon.transform.localPosition = new Vector3(0f, 120f, 0f);

        talkBaloon.name = "TalkBaloon";
    }

    private void UpdateTalkBaloon(string d, string t) {
        // Directions other than left and right leave the previous sprite in place; the text is set
        // in every case.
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
        blockLayer.name = "SpriteStudioBlockLayer";
        blockLayer.transform.parent = this.rootObj.transform;
        blockLayer.transform.localScale = new Vector3(1f, 1f, 1f);
        blockLayer.transform.localPosition = new Vector3(0f, 0f, 0f);

        // blockLayer
        GameObject atlasCommonRes = Resources.Load("Atlas/CommonAtlas", typeof(GameObject)) as GameObject;
        blockLayer.GetComponent<UISprite>().atlas = atlasCommonRes.GetComponent<UIAtlas>();
        // The layer uses the black_out sprite and is tinted with opaque Color.black.
        blockLayer.GetComponent<UISprite>().spriteName = "black_out";
        blockLayer.GetComponent<UISprite>().color = Color.black;
    }

}
