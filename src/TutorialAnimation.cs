/*
 * Shows one tutorial step over a tutorial battle: a character sprite, a talk balloon and an
 * optional pointing arrow, advancing one message per tap. Start takes the current tutorial number
 * from TutorialBattleManageController, removes any leftover TutorialTitleLabel, loads that
 * tutorial's messages, lays out the sprites for the tutorial number and shows message 1. Each
 * later message can move the arrow and balloon through its arrow event. After the last message the
 * object destroys itself and calls FinishTutorialAnimation on the controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialAnimation : MonoBehaviour
{
    private LoadXmlData loadXmlObj ;
    private List<DataTutorialMessage> tuMesList;
    private TutorialBattleManageController tbmc;

    private GameObject rootObj;

    private GameObject burikiObj;
    private GameObject baloonObj;
    private GameObject arrowObj;

    private int nowTutoNo;
    private int nowMesNo;

    void Awake() {
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();
    }

    void Start() {
        this.rootObj = GameObject.Find("Panel-basePanel").gameObject;
        this.tbmc = GameObject.Find("TutorialBattleManageController").gameObject.GetComponent<TutorialBattleManageController>();
        this.nowTutoNo = tbmc.GetNowTutorial();
        this.nowMesNo = 1;

        this.burikiObj = this.gameObject.transform.FindChild("Sprite-Buriki").gameObject;
        this.arrowObj = this.gameObject.transform.FindChild("Sprite-Arrow").gameObject;
        this.baloonObj = this.gameObject.transform.FindChild("Sprite-Talk").gameObject;

        // effect title
        if (null != rootObj.transform.FindChild("TutorialTitleLabel")) {
            Destroy(rootObj.transform.FindChild("TutorialTitleLabel").gameObject);
        }

        tuMesList = loadXmlObj.GetTutorialMessagesMultiInfoByTutoNo(this.nowTutoNo);

        // SettingBurikiDirect needs the three child references found above.
        SettingBurikiDirect();
        DispBaloonText();
    }

    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            // Ends when the message number reaches the list's count, so with four messages taps 1
            // to 3 show messages 2 to 4 and tap 4 finishes; messages are matched by their own
            // number, not by list position.
            if (this.nowMesNo >= tuMesList.Count) {
                Destroy(this.gameObject);
                tbmc.FinishTutorialAnimation();
                return;
            }

            SoundManager.Instance.PlaySE(25);
            this.nowMesNo++;
            UpdateBaloonText();
        }
    }

    /// <summary>
    /// Shows the text of the message whose number equals nowMesNo; with no match the label is
    /// cleared.
    /// </summary>
    private void DispBaloonText() {
        string label = string.Empty;
        foreach (DataTutorialMessage tu_obj in tuMesList) {
            if (tu_obj.GetMesNo() == this.nowMesNo) {
                label = tu_obj.GetText();
                break;
            }
        }

        this.baloonObj.transform.FindChild("Label-TalkText").gameObject.GetComponent<UILabel>().text = label;
    }

    private void UpdateBaloonText() {
        string label = string.Empty;
        int arrow_event = 0;
        foreach (DataTutorialMessage tu_obj in tuMesList) {
            if (tu_obj.GetMesNo() == this.nowMesNo) {
                label = tu_obj.GetText();
                arrow_event = tu_obj.GetArrowEvent();
                break;
            }
        }

        // A missing message number leaves the previous text, arrow and layout untouched.
        if (string.IsNullOrEmpty(label)) {
            return;
        }

        this.baloonObj.transform.FindChild("Label-TalkText").gameObject.GetComponent<UILabel>().text = label;

        // Event 0 hides the arrow; events 1, 2, 5 and 6 show and place it, and any other nonzero
        // event shows it where it last was.
        if (arrow_event != 0) {
            // event arrow
            this.arrowObj.SetActive(true);
            if (arrow_event == 1) {
                // Rotating the arrow 180 degrees about Y mirrors it, and the Label-Check child is
                // turned back by the same amount so its text reads normally.
                this.arrowObj.transform.rotation = Quaternion.Euler(0, 180, 0);
                this.arrowObj.transform.localPosition = new Vector3(100, -50, 0);
                this.arrowObj.transform.FindChild("Label-Check").gameObject.transform.localRotation = Quaternion.Euler(0, 180, 0);

                this.baloonObj.transform.localPosition = new Vector3(0, 250, 0);
            } else if (arrow_event == 2) {
                // Event 2 undoes the flipped top layout: the balloon and its text return to zero
                // rotation, the balloon moves to the centre and the character to the bottom with
                // the buriki1 sprite.
                this.arrowObj.transform.rotation = Quaternion.Euler(180, 180, 0);
                this.arrowObj.transform.localPosition = new Vector3(100, 300, 0);
                this.arrowObj.transform.FindChild("Label-Check").gameObject.transform.localRotation = Quaternion.Euler(0, 180, 0);

                this.baloonObj.transform.rotation = Quaternion.Euler(0, 0, 0);
                this.baloonObj.transform.localPosition = new Vector3(0, 0, 0);

                this.baloonObj.transform.FindChild("Label-TalkText").gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                this.baloonObj.transform.FindChild("Label-TalkText").gameObject.transform.localPosition = new Vector3(-280, 120, 0);

                this.burikiObj.transform.localPosition = new Vector3(-20, -365, 0);
                this.burikiObj.GetComponent<UISprite>().spriteName = "buriki1";
            } else if (arrow_event == 5) {
                // Event 5 only resets the arrow's rotation and moves it near the bottom; the
                // balloon stays where it was.
                this.arrowObj.transform.rotation = Quaternion.Euler(0, 0, 0);
                this.arrowObj.transform.localPosition = new Vector3(-70, -380, 0);
            } else if (arrow_event == 6) {
                this.arrowObj.transform.rotation = Quaternion.Euler(180, 180, 0);
                this.arrowObj.transform.localPosition = new Vector3(100, 400, 0);
                this.arrowObj.transform.FindChild("Label-Check").gameObject.transform.localRotation = Quaternion.Euler(0, 180, 0);

                this.baloonObj.transform.localPosition = new Vector3(0, 150, 0);
            }
        } else {
            this.arrowObj.SetActive(false);
        }
    }

    /// <summary>
    /// Arranges the starting layout by tutorial number. Numbers 1, 3, 5, 8 and 9 only choose
    /// buriki1; 2, 4 and 7 move the character to the top at y 365, flip the balloon about X,
    /// counter-flip its text and use buriki2; 6 keeps buriki1 but drops the balloon below and shows
    /// the arrow.
    /// </summary>
    private void SettingBurikiDirect() {
        string spriteName = string.Empty;

        switch (this.nowTutoNo) {
        case 1: spriteName = "buriki1";
            break;
        case 2:
            this.burikiObj.transform.rotation = Quaternion.Euler(0, 0, 0);
            this.burikiObj.transform.localPosition = new Vector3(-20, 365, 0);

            // The balloon's 180 degree X rotation turns it upside down, and the text label gets
            // the same local rotation so the two cancel and it stays readable.
            this.baloonObj.transform.rotation = Quaternion.Euler(180, 0, 0);
            this.baloonObj.transform.localPosition = new Vector3(0, 250, 0);

            this.baloonObj.transform.FindChild("Label-TalkText").gameObject.transform.localRotation = Quaternion.Euler(180, 0, 0);
            this.baloonObj.transform.FindChild("Label-TalkText").gameObject.transform.localPosition = new Vector3(-280, -30, 0);

            this.arrowObj.transform.rotation = Quaternion.Euler(0, 180, 0);
            this.arrowObj.transform.localPosition = new Vector3(100, -50, 0);
            this.arrowObj.transform.FindChild("Label-Check").gameObject.transform.localRotation = Quaternion.Euler(0, 180, 0);

            spriteName = "buriki2";
            break;
        case 3: spriteName = "buriki1";
            break;
        case 4:
            this.burikiObj.transform.rotation = Quaternion.Euler(0, 0, 0);
            this.burikiObj.transform.localPosition = new Vector3(-20, 365, 0);

            this.baloonObj.transform.rotation = Quaternion.Euler(180, 0, 0);
            this.baloonObj.transform.localPosition = new Vector3(0, 200, 0);

            this.baloonObj.transform.FindChild("Label-TalkText").gameObject.transform.localRotation = Quaternion.Euler(180, 0, 0);
            this.baloonObj.transform.FindChild("Label-TalkText").gameObject.transform.localPosition = new Vector3(-280, -30, 0);

            this.arrowObj.transform.rotation = Quaternion.Euler(180, 180, 0);
            this.arrowObj.transform.localPosition = new Vector3(100, -170, 0);
            this.arrowObj.transform.FindChild("Label-Check").gameObject.transform.localRotation = Quaternion.Euler(0, 180, 0);

            // Tutorial 4 also shows the arrow straight away and pauses all meters on the
            // controller.
            this.arrowObj.SetActive(true);

            tbmc.PauseAllMeter();

            spriteName = "buriki2";
            break;
        case 5: spriteName = "buriki1";
            break;
        case 6:
            this.baloonObj.transform.rotation = Quaternion.Euler(0, 0, 0);
            this.baloonObj.transform.localPosition = new Vector3(0, -150, 0);
            this.arrowObj.transform.localPosition = new Vector3(-100, 250, 0);
            this.arrowObj.SetActive(true);
            spriteName = "buriki1";
            break;
        case 7:
            this.burikiObj.transform.rotation = Quaternion.Euler(0, 0, 0);
            this.burikiObj.transform.localPosition = new Vector3(-20, 365, 0);

            this.baloonObj.transform.rotation = Quaternion.Euler(180, 0, 0);
            this.baloonObj.transform.localPosition = new Vector3(0, 250, 0);

            this.baloonObj.transform.FindChild("Label-TalkText").gameObject.transform.localRotation = Quaternion.Euler(180, 0, 0);
            this.baloonObj.transform.FindChild("Label-TalkText").gameObject.transform.localPosition = new Vector3(-280, -30, 0);

            spriteName = "buriki2";
            break;
        case 8: spriteName = "buriki1";
            break;
        case 9: spriteName = "buriki1";
            break;
        default: break;
        }

        // Any other tutorial number skips every layout change.
        this.burikiObj.GetComponent<UISprite>().spriteName = spriteName;
    }
}
