/*
 * Runs the friend screen under the scene object "Friend". It has a top menu, a friend list, a
 * request list, a detail panel and confirmation popups, each built from a Resources prefab and
 * found again later by its child name. Opening a list sends a post through WwwManageController,
 * giving it this GameObject and a receiver method name, and the list is built only when that
 * Receive method runs with the reply string. nowPage tracks the visible screen (1 top, 2 friend
 * list, 3 request list, 4 detail) so BackFriendPage knows what to tear down. gridFriend points at
 * the grid of the last list built; the Decide and Detail handlers find rows in it by index, and
 * the Exec handlers read the target id from the "TargetFriend" copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// フレンド管理を制御するコントローラ

public class FriendManageController : MonoBehaviour {
    /// <summary>
    /// Source of the player's own unique id, sent as the user field of every post.
    /// </summary>
    DataCharacterStatus charaStatus;
    /// <summary>
    /// The "Friend" scene object. Every screen and popup is parented here and later found by its
    /// child name, so those names are lookup keys across methods.
    /// </summary>
    GameObject rootObj;
    /// <summary>
    /// Grid of the most recently built list, set only by ReceiveFriendManageList and
    /// ReceiveFriendRequestList. It is null until one of them has run, so the Decide, Detail and
    /// CloseCancelConfirmPopup handlers rely on a list having been built first.
    /// </summary>
    GameObject gridFriend;
    /// <summary>
    /// Maps equipment ids to atlas names when avatar icons are built for each row.
    /// </summary>
    LoadXmlData loadXmlObj;
    /// <summary>
    /// Footer whose "NoticeMark_3" child marks pending friend requests; DestroyNoticeMark(3) is
    /// used here to clear it.
    /// </summary>
    MenuFooter mft;

    /// <summary>
    /// Screen state read by BackFriendPage: 1 top menu, 2 friend list, 3 request list, 4 detail
    /// panel.
    /// </summary>
    int nowPage;

    // Use this for initialization
    void Start () {
        // Each lookup uses a fixed scene object name; GameObject.Find returns null when none is
        // active, and the chained GetComponent call then throws.
        mft = GameObject.Find("Sprite-Footer").gameObject.GetComponent<MenuFooter>();
        charaStatus = GameObject.Find("CharacterDataStatus").gameObject.GetComponent<DataCharacterStatus>();
        loadXmlObj = GameObject.Find("AllDataList").gameObject.GetComponent<LoadXmlData>();

        rootObj = GameObject.Find("Friend").gameObject;
        // The header back button is hidden on the top menu and shown again only once a list has
        // finished building.
        rootObj.transform.FindChild("Sprite-TitleFriend").gameObject.transform.FindChild("Button-back").gameObject.SetActive(false);

        // The top menu is built before nowPage is set, so during this call nowPage still holds its
        // default of 0.
        DispFriendTop();
        nowPage = 1;
    }

    // フレンドメインメニューを表示
    void DispFriendTop()
    {
        // Removes any earlier top menu first, so calling this again replaces the menu instead of
        // stacking a second copy.
        if(null != rootObj.transform.FindChild("FriendTopObj"))
        {
            Destroy(rootObj.transform.FindChild("FriendTopObj").gameObject);
        }
        // The shared title sprite is swapped per screen; each Disp method sets its own sprite
        // name.
        rootObj.transform.FindChild("Sprite-TitleFriend").gameObject.GetComponent<UISprite>().spriteName = "title_friend";

        // フレンドメイン画面の取得
        GameObject friObj = (GameObject)Instantiate(Resources.Load("Prefabs/FriendTop"),new Vector3(1, 1, 1),Quaternion.identity);
        // Reparenting keeps the world transform, so the scale and position are reset after it to
        // put the menu at the root's origin at unit scale.
        friObj.transform.parent = rootObj.transform;
        friObj.transform.localScale = new Vector3(1, 1, 1);
        friObj.transform.localPosition = new Vector3(0, 0, 0);
        // Other methods find and destroy the menu by this name.
        friObj.name = "FriendTopObj";

        // 通知ボタンのイベント登録
        UIButton uib = friObj.transform.FindChild("Button-FriPermit").gameObject.GetComponent("UIButton") as UIButton;
        // EventDelegate.Set replaces any callbacks already on the button, so rebuilding the menu
        // does not add duplicate handlers.
        EventDelegate.Set(uib.onClick, new EventDelegate.Callback(DispFriendRequestList));
        UIButton uic = friObj.transform.FindChild("Button-FriCheck").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(uic.onClick, new EventDelegate.Callback(DispFriendManageList));

        // 通知 リクエスト通知マークの表示
        if(null!=rootObj.transform.FindChild("FriendTopObj/Button-FriPermit/Background/Notice3"))
        {
            // Drops a stale notice copy before deciding again below whether one is needed.
            Destroy(rootObj.transform.FindChild("FriendTopObj/Button-FriPermit/Background/Notice3").gameObject);
        }
        // The request button shows a notice only while the footer has its NoticeMark_3, so the two
        // marks stay in step.
        if (null != GameObject.Find("Sprite-Footer").gameObject.transform.FindChild("NoticeMark_3"))
        {
            GameObject ntcObj = (GameObject)Instantiate(Resources.Load("Prefabs/FooterNotice"),
               new Vector3(1, 1, 1), Quaternion.identity);
            // The mark is attached to the button's Background, so it is destroyed along with the
            // top menu.
            ntcObj.transform.parent = friObj.transform.FindChild("Button-FriPermit/Background").gameObject.transform;
            // Scale 2 and offset (220, 180) place the enlarged mark at the button's upper right.
            ntcObj.transform.localScale = new Vector3(2, 2, 1);
            ntcObj.transform.localPosition = new Vector3(220, 180, 0);
            ntcObj.name = "Notice3";
            // The added tween rocks the mark about z between -20 and 20 degrees, with each swing
            // taking 0.3 seconds and PingPong reversing it without end.
            TweenRotation twr = ntcObj.AddComponent<TweenRotation>();
            twr.from.z = -20;
            twr.to.z = 20;
            twr.duration = 0.3f;
            twr.style = UITweener.Style.PingPong;
        }
    }
    /** フレンド管理リストを表示する */
    public void DispFriendManageList()
    {
        // nowPage switches to 2 as soon as the request is sent, before any reply has built the
        // list.
        nowPage = 2;
        if(null != rootObj.transform.FindChild("FriendTopObj"))
        {
            Destroy(rootObj.transform.FindChild("FriendTopObj").gameObject);
        }
        // Removes a friend list left from an earlier visit so the reply does not create a second
        // "FriendList".
        if(null !=rootObj.transform.FindChild("FriendList"))
        {
            Destroy(rootObj.transform.FindChild("FriendList").gameObject);
        }
        rootObj.transform.FindChild("Sprite-TitleFriend").gameObject.GetComponent<UISprite>().spriteName = "title_friend_kanri";

        // フレンド管理リストをサーバから取得する
        WwwManageController wwwObj = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        // The post carries a type code, an action of "sel" and the player's own id; these are the
        // only fields sent.
        Dictionary<string, string> postObj = new Dictionary<string, string>();
        postObj.Add("type", "1001");
        postObj.Add("act_type", "sel");
        postObj.Add("user_id", charaStatus.GetUniqueId().ToString());
        // The receiver is given as this GameObject plus a method name string, so the string here
        // must stay in step with the name of ReceiveFriendManageList below.
        wwwObj.RegisterReceiveObject(this.gameObject);
        wwwObj.RegisterReceiveFunc("ReceiveFriendManageList");
        // Nothing is drawn until the reply arrives; the screen shows only the title until then.
        wwwObj.PostParam("http://203.0.113.10/app", postObj);
    }
    /// <summary>
    /// フレンドリクエスト一覧を表示する
    /// </summary>
    public void DispFriendRequestList()
    {
        // Same flow as DispFriendManageList, but for incoming requests, with a different type code
        // and the reply routed to ReceiveFriendRequestList.
        nowPage = 3;
        if (null != rootObj.transform.FindChild("FriendTopObj"))
        {
            Destroy(rootObj.transform.FindChild("FriendTopObj").gameObject);
        }
        if (null != rootObj.transform.FindChild("FriendReqList"))
        {
            // Clears a previous request list so only one "FriendReqList" exists under the root.
            Destroy(rootObj.transform.FindChild("FriendReqList").gameObject);
        }
        rootObj.transform.FindChild("Sprite-TitleFriend").gameObject.GetComponent<UISprite>().spriteName = "title_friend_request";

        // フレンドリクエストリストをサーバから取得する
        WwwManageController wwwObj = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        Dictionary<string, string> postObj = new Dictionary<string, string>();
        postObj.Add("type", "1002");
        postObj.Add("act_type", "sel");
        // Only the player's own id is sent; the server's reply decides which requests are listed.
        postObj.Add("user_id", charaStatus.GetUniqueId().ToString());
        wwwObj.RegisterReceiveObject(this.gameObject);
        // Kept in step with the name of ReceiveFriendRequestList.
        wwwObj.RegisterReceiveFunc("ReceiveFriendRequestList");
        wwwObj.PostParam("http://203.0.113.10/app", postObj);
    }
    /** ヘッダの戻るキー押下時に呼ばれる */
    public void BackFriendPage()
    {
        // Page 1 is the top menu, where the back button is hidden, so nothing is done.
        if (nowPage == 1)
        {
            // トップページでは何もしない
        }
        else if (nowPage == 2)
        {
            // フレンド管理中ページを戻る
            Destroy(rootObj.transform.FindChild("FriendList").gameObject);
            // nowPage is reset before InitProgressPage, which rebuilds the top menu for page 1.
            nowPage = 1;
            InitProgressPage(nowPage);
        }
        else if (nowPage == 3)
        {
            // リクエスト一覧ページを戻る
            Destroy(rootObj.transform.FindChild("FriendReqList").gameObject);
            nowPage = 1;
            // Same as page 2 but for the request list.
            InitProgressPage(nowPage);
        }
        else if (nowPage == 4)
        {
            // 詳細ページを削除
            Destroy(rootObj.transform.FindChild("FriendDetail").gameObject);
            // 戻り先ページを復帰
            if (null != rootObj.transform.FindChild("FriendList"))
            {
                // The detail panel hid the list with SetActive(false) instead of destroying it, so
                // here it is reactivated as it was.
                rootObj.transform.FindChild("FriendList").gameObject.SetActive(true);
                nowPage = 2;
            }
            // Both checks run; if both lists exist this one runs last, so nowPage ends at 3.
            if(null != rootObj.transform.FindChild("FriendReqList"))
            {
                rootObj.transform.FindChild("FriendReqList").gameObject.SetActive(true);
                nowPage = 3;
            }
        }
    }
    /// <summary>
    /// 表示ページの初期化、登録処理を行う
    /// </summary>
    /// <param name="p"></param>
    public void InitProgressPage(int p)
    {
        // Looks up "Friend" again instead of relying on the stored field.
        rootObj = GameObject.Find("Friend").gameObject;

        // Only page 1 is handled; any other value leaves the screen unchanged.
        if (p==1)
        {
            // トップページの初期化
            rootObj.transform.FindChild("Sprite-TitleFriend").gameObject.transform.FindChild("Button-back").gameObject.SetActive(false);

            // フレンドステータスの削除
            if (null != rootObj.transform.FindChild("FriendDetail"))
            {
                // A detail panel opened from a list is removed here, since DispFriendTop clears
                // only the old top menu.
                Destroy(rootObj.transform.FindChild("FriendDetail").gameObject);
            }
            DispFriendTop();
        }
    }
    /// <summary>
    /// キャンセル確認ポップアップを全削除する
    /// </summary>
    public void CloseCancelConfirmPopup()
    {
        // Undoes a Decide handler: shows the grid again, removes the "TargetFriend" copy along
        // with its child popup, and restores the back button. The Ng button of all three
        // confirmation popups calls this.
        gridFriend.SetActive(true);
        Destroy(rootObj.transform.FindChild("TargetFriend").gameObject);
        rootObj.transform.FindChild("Sprite-TitleFriend").gameObject.transform.FindChild("Button-back").gameObject.SetActive(true);
    }
    /// <summary>
    /// 「解除」承諾
    /// </summary>
    public void ExecCancelFriend()
    {
        // The id comes from the Label-UniqueId text of the copied row, which holds friend_user_id
        // from the list reply; int.Parse throws if that text is not an integer.
        int uniqueId = int.Parse(rootObj.transform.FindChild("TargetFriend").gameObject.transform.FindChild("Label-UniqueId").GetComponent<UILabel>().text);

        WwwManageController wwwObj = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        Dictionary<string, string> postObj = new Dictionary<string, string>();
        // Removal post: a type code, an action of "del", the player's own id and the friend's id.
        postObj.Add("type", "1101");
        postObj.Add("act_type", "del");
        postObj.Add("user_id", charaStatus.GetUniqueId().ToString());
        postObj.Add("friend_id", uniqueId.ToString());
        wwwObj.RegisterReceiveObject(this.gameObject);
        // The reply goes to ReceiveDeleteFriendResponse, which returns the screen to the top menu.
        wwwObj.RegisterReceiveFunc("ReceiveDeleteFriendResponse");
        wwwObj.PostParam("http://203.0.113.10/app", postObj);
    }
    /// <summary>
    /// 「拒否」承諾
    /// </summary>
    public void ExecRejectFriend()
    {
        // Here the copied row holds send_user_id from the request list, that is, the player who
        // sent the request.
        int uniqueId = int.Parse(rootObj.transform.FindChild("TargetFriend").gameObject.transform.FindChild("Label-UniqueId").GetComponent<UILabel>().text);

        WwwManageController wwwObj = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        Dictionary<string, string> postObj = new Dictionary<string, string>();
        postObj.Add("type", "1102");
        postObj.Add("act_type", "del");
        // The player is the receiver and the row's user is the sender, which is the reverse of how
        // the request list labels them.
        postObj.Add("recv_user_id", charaStatus.GetUniqueId().ToString());
        postObj.Add("send_user_id", uniqueId.ToString());
        wwwObj.RegisterReceiveObject(this.gameObject);
        // The reply goes to ReceiveDeleteFriendReqResponse.
        wwwObj.RegisterReceiveFunc("ReceiveDeleteFriendReqResponse");
        wwwObj.PostParam("http://203.0.113.10/app", postObj);
    }
    /// <summary>
    /// 「承認」承諾
    /// </summary>
    public void ExecAgreeFriend()
    {
        // Same id source as ExecRejectFriend; the action is "ins" instead of "del".
        int uniqueId = int.Parse(rootObj.transform.FindChild("TargetFriend").gameObject.transform.FindChild("Label-UniqueId").GetComponent<UILabel>().text);

        WwwManageController wwwObj = GameObject.Find("WwwManageController").GetComponent<WwwManageController>();
        Dictionary<string, string> postObj = new Dictionary<string, string>();
        postObj.Add("type", "1201");
        postObj.Add("act_type", "ins");
        postObj.Add("recv_user_id", charaStatus.GetUniqueId().ToString());
        postObj.Add("send_user_id", uniqueId.ToString());
        wwwObj.RegisterReceiveObject(this.gameObject);
        // The reply goes to ReceiveInsertFriendResponse, which is the only Receive handler here
        // that reads the reply string.
        wwwObj.RegisterReceiveFunc("ReceiveInsertFriendResponse");
        wwwObj.PostParam("http://203.0.113.10/app", postObj);
    }
    /// <summary>
    /// Takes no reply argument, so the outcome is not checked; the popup and the friend list are
    /// removed and the top menu is rebuilt.
    /// </summary>
    public void ReceiveDeleteFriendResponse()
    {
        Debug.Log("recv delete");
        // キャンセルポップアップ消す
        Destroy(rootObj.transform.FindChild("TargetFriend").gameObject);

        // フレンド一覧を消してから再表示する
        Destroy(rootObj.transform.FindChild("FriendList").gameObject);
        // nowPage is reset along with the rebuild so BackFriendPage sees the top page.
        nowPage = 1;
        InitProgressPage(1);

    }

    /// <summary>
    /// Like ReceiveDeleteFriendResponse but for the request list. It also clears the footer request
    /// mark.
    /// </summary>
    public void ReceiveDeleteFriendReqResponse()
    {
        Debug.Log("recv request delete");
        // キャンセルポップアップを消す
        Destroy(rootObj.transform.FindChild("TargetFriend").gameObject);

        // 申請中一覧を消してから再表示する
        Destroy(rootObj.transform.FindChild("FriendReqList").gameObject);

        // 通知マーク削除
        if (null != GameObject.Find("Sprite-Footer").gameObject.transform.FindChild("NoticeMark_3"))
        {
            // DestroyNoticeMark(3) removes the footer mark that DispFriendTop mirrors, so the
            // rebuilt top menu shows no notice on its request button.
            mft.DestroyNoticeMark(3);
        }

        // The top menu is rebuilt only after the footer mark is handled, so it reads the updated
        // footer.
        nowPage = 1;
        InitProgressPage(1);
    }

    /// <summary>
    /// The reply is decoded into a list of dictionaries. The last entry holding "status" and the
    /// last holding "err" are kept and used to pick the message.
    /// </summary>
    public void ReceiveInsertFriendResponse(string retStr)
    {
        Debug.Log("recv insert friend :" + retStr);
        JsonManage js = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        IList response = js.GetJsonDecode(retStr);

        IDictionary resF = null;
        IDictionary resE = null;

        // Entries are not assumed to be in any order; one entry may set both resF and resE.
        foreach (IDictionary dic in response)
        {
            if (dic.Contains("status"))
            {
                resF = dic;
            }
            if (dic.Contains("err"))
            {
                resE = dic;
            }
        }

        // 成功・失敗の表示を行う
        if ("OK" == resF["status"].ToString())
        {
            // Reached only when status is exactly "OK"; the popup's title and text are then
            // replaced with a success message.
            GameObject successPUPObj = (GameObject)Instantiate(Resources.Load("Prefabs/PopupFriendError"),
                new Vector3(1, 1, 1), Quaternion.identity);
            successPUPObj.transform.parent = rootObj.transform;
            successPUPObj.transform.localScale = new Vector3(1, 1, 1);
            successPUPObj.transform.localPosition = new Vector3(0, 0, 0);
            // The popup's name here differs from the error branch's, though both come from one
            // prefab.
            successPUPObj.name = "PopupFriendSuccess";
            successPUPObj.transform.FindChild("Label-Title").gameObject.GetComponent<UILabel>().text = "確認";
            successPUPObj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "フレンド登録が成功しました！";

            // A granted request clears the footer request mark, the same way a rejection does.
            if (null != GameObject.Find("Sprite-Footer").gameObject.transform.FindChild("NoticeMark_3"))
            {
                mft.DestroyNoticeMark(3);
            }
        }
        else
        {
            // Any status other than "OK" takes this branch.
            GameObject errorPUPObj = (GameObject)Instantiate(Resources.Load("Prefabs/PopupFriendError"),
                    new Vector3(1, 1, 1), Quaternion.identity);
            errorPUPObj.transform.parent = rootObj.transform;
            errorPUPObj.transform.localScale = new Vector3(1, 1, 1);
            errorPUPObj.transform.localPosition = new Vector3(0, 0, 0);
            // This popup keeps the prefab's own text unless the err code below matches.
            errorPUPObj.name = "PopupFriendError";

            // Only err code "1" has its own message, which is shown when the other player's friend
            // count is at its limit; other codes leave the prefab text unchanged.
            if ("1" == resE["err"].ToString())
            {
                errorPUPObj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text = "相手プレイヤーのフレンド数がMAXの為、フレンド登録に失敗しました";
            }
        }

        // ポップアップを消す
        Destroy(rootObj.transform.FindChild("TargetFriend").gameObject);
        // Unlike the other Receive handlers, this neither rebuilds the top menu nor changes
        // nowPage, so nowPage stays 3 while the result popup sits on the root.
        Destroy(rootObj.transform.FindChild("FriendReqList").gameObject);
    }
    /// <summary>
    /// フレンド一覧データを受信する
    /// </summary>
    public void ReceiveFriendManageList(string retStr)
    {
        // Builds the friend list from the reply of DispFriendManageList.
        Debug.Log("recv fri mng list");
        GameObject listObj = (GameObject)Instantiate(Resources.Load("Prefabs/FriendList"),
                new Vector3(1, 1, 1), Quaternion.identity);
        listObj.transform.parent = rootObj.transform;
        listObj.transform.localScale = new Vector3(1, 1, 1);
        listObj.transform.localPosition = new Vector3(0, 0, 0);
        // This name is the key BackFriendPage, ReceiveFriendDetail and ReceiveDeleteFriendResponse
        // use to find the list.
        listObj.name = "FriendList";
        // Stores the grid so the Decide and Detail handlers can find rows by index later.
        gridFriend = listObj.transform.FindChild("Scroll View").gameObject.transform.FindChild("Grid-DispFriendList").gameObject;

        #region フレンド一覧の作成
        JsonManage js = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        IList response = js.GetJsonDecode(retStr);
        // On an undecodable reply the empty list frame stays and the back button is not
        // re-enabled, because the code at the end of this method is skipped.
        if (null == response)
        {
            Debug.Log("Ilist null");
            return;
        }
        // The count frame is shown only when there is at least one friend; for an empty list it
        // stays as the prefab left it.
        if (0 < response.Count)
        {
            // 件数を表示する
            GameObject cntObj = listObj.transform.FindChild("Sprite-CountFrame").gameObject;
            cntObj.SetActive(true);
            cntObj.transform.FindChild("Label-CountNow").gameObject.GetComponent<UILabel>().text = response.Count.ToString();
        }
        // Row counter used only to build unique row names.
        int cnt = 0;
        foreach (IDictionary dic in response)
        {
            GameObject friListObj = (GameObject)Instantiate(Resources.Load("Prefabs/FriendListFrame"),
                    new Vector3(1, 1, 1), Quaternion.identity);
            friListObj.transform.parent = gridFriend.transform;
            friListObj.transform.localScale = new Vector3(1, 1, 1);
            friListObj.transform.localPosition = new Vector3(0, 0, 0);
            // Rows are named with a 1-based index padded to two digits: the first is
            // "Button-FriendData_01" and the 12th is "Button-FriendData_12". The Decide and Detail
            // handlers rebuild this name from tarIdx, so tarIdx is 1-based.
            friListObj.name = "Button-FriendData_" + string.Format("{0:D2}",(cnt + 1));

            Debug.Log("decode_name:" + dic["name"].ToString());
            friListObj.transform.FindChild("Label-CallCnt").gameObject.GetComponent<UILabel>().text = dic["call_count"].ToString();
            // The name is passed through Common.DecodeHtmlChars before display, while the other
            // fields are shown as received.
            friListObj.transform.FindChild("Label-Name").gameObject.GetComponent<UILabel>().text = Common.DecodeHtmlChars(dic["name"].ToString());
            friListObj.transform.FindChild("Label-Atk").gameObject.GetComponent<UILabel>().text = dic["atk"].ToString();
            friListObj.transform.FindChild("Label-Level").gameObject.GetComponent<UILabel>().text = dic["level"].ToString();
            // Stores friend_user_id in a label so ExecCancelFriend can read it back from the
            // copied row.
            friListObj.transform.FindChild("Label-UniqueId").gameObject.GetComponent<UILabel>().text = dic["friend_user_id"].ToString();
            // 休憩中のフレンドはグレー表示にする
            if ("" != dic["u_time"].ToString())
            {
                // A non-empty u_time marks a resting friend. The row then shows the remaining time
                // and is tinted grey with black labels.
                friListObj.transform.FindChild("Sprite-LastLogin/Label-Login").gameObject.GetComponent<UILabel>().text = "休憩中   あと " + dic["u_time"].ToString();
                friListObj.transform.FindChild("Sprite-LastLogin/Label-Login").gameObject.GetComponent<UILabel>().color = Color.white;;
                friListObj.transform.FindChild("Sprite-LastLogin").gameObject.GetComponent<UISprite>().color = Color.black;
                friListObj.GetComponent<UISprite>().color = Color.gray;

                friListObj.transform.FindChild("Label-CallCnt").gameObject.GetComponent<UILabel>().color = Color.black;
                friListObj.transform.FindChild("Label-Name").gameObject.GetComponent<UILabel>().color = Color.black;
                friListObj.transform.FindChild("Label-Level").gameObject.GetComponent<UILabel>().color = Color.black;
                friListObj.transform.FindChild("Label-Atk").gameObject.GetComponent<UILabel>().color = Color.black;
            }
            else
            {
                // Active friends show their last login text and keep the prefab colours.
                friListObj.transform.FindChild("Sprite-LastLogin/Label-Login").gameObject.GetComponent<UILabel>().text = "最終ログイン " + dic["login_text"].ToString();
            }

            // キャラクター情報のアトラスを設定する
            string headName = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dic["head_id"].ToString()));
            // GetAvatarAtlasName returns the atlas for each part. The five fashion parts share one
            // first argument and the weapon uses another.
            string faceName = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dic["face_id"].ToString()));
            string accName = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dic["accessary_id"].ToString()));
            string topName = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dic["top_id"].ToString()));
            string botName = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dic["bottom_id"].ToString()));
            string wepName = loadXmlObj.GetAvatarAtlasName(2, uint.Parse(dic["weapon_id"].ToString()));
            GameObject friCIObj = friListObj.transform.FindChild("TrimView").transform.FindChild("FriendCharaIcon").gameObject;
            // Atlases are loaded by name from Resources/Atlas; if the name matches no prefab, the
            // load yields null and the next line throws.
            GameObject atlasObj01 = Resources.Load("Atlas/" + headName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Hair").gameObject.GetComponent<UISprite>().atlas = atlasObj01.GetComponent<UIAtlas>();
            // The sprite name is the id padded to four digits, so a head_id of 12 gives
            // "fashion_0012".
            friCIObj.transform.FindChild("Sprite-Hair").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(dic["head_id"].ToString()));
            GameObject atlasObj02 = Resources.Load("Atlas/" + accName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Accessary").gameObject.GetComponent<UISprite>().atlas = atlasObj02.GetComponent<UIAtlas>();
            friCIObj.transform.FindChild("Sprite-Accessary").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(dic["accessary_id"].ToString()));

            GameObject atlasObj03 = Resources.Load("Atlas/" + faceName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Face").gameObject.GetComponent<UISprite>().atlas = atlasObj03.GetComponent<UIAtlas>();
            friCIObj.transform.FindChild("Sprite-Face").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(dic["face_id"].ToString()));

            GameObject atlasObj04 = Resources.Load("Atlas/" + topName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Top").gameObject.GetComponent<UISprite>().atlas = atlasObj04.GetComponent<UIAtlas>();
            friCIObj.transform.FindChild("Sprite-Top").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(dic["top_id"].ToString()));
            GameObject atlasObj05 = Resources.Load("Atlas/" + botName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Bottom").gameObject.GetComponent<UISprite>().atlas = atlasObj05.GetComponent<UIAtlas>();
            friCIObj.transform.FindChild("Sprite-Bottom").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(dic["bottom_id"].ToString()));
            GameObject atlasObj06 = Resources.Load("Atlas/" + wepName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Weapon").gameObject.GetComponent<UISprite>().atlas = atlasObj06.GetComponent<UIAtlas>();
            // Weapons use the "weapon_" prefix with the same four-digit padding.
            friCIObj.transform.FindChild("Sprite-Weapon").gameObject.GetComponent<UISprite>().spriteName = "weapon_" + string.Format("{0:D4}", int.Parse(dic["weapon_id"].ToString()));

            // Resting friends also have every icon part greyed, including Sprite-Body, which keeps
            // its prefab atlas.
            if ("" != dic["u_time"].ToString())
            {
                friCIObj.transform.FindChild("Sprite-Weapon").gameObject.GetComponent<UISprite>().color = Color.gray;
                friCIObj.transform.FindChild("Sprite-Face").gameObject.GetComponent<UISprite>().color = Color.gray;
                friCIObj.transform.FindChild("Sprite-Hair").gameObject.GetComponent<UISprite>().color = Color.gray;
                friCIObj.transform.FindChild("Sprite-Body").gameObject.GetComponent<UISprite>().color = Color.gray;
                friCIObj.transform.FindChild("Sprite-Top").gameObject.GetComponent<UISprite>().color = Color.gray;
                friCIObj.transform.FindChild("Sprite-Bottom").gameObject.GetComponent<UISprite>().color = Color.gray;
                friCIObj.transform.FindChild("Sprite-Accessary").gameObject.GetComponent<UISprite>().color = Color.gray;
            }

            // タッチ処理を登録する
            friListObj.AddComponent<FriendListTouchAction>();
            // Friend rows keep the remove button and hide the request controls; the request list
            // does the reverse.
            friListObj.transform.FindChild("Sprite-Reject").gameObject.SetActive(false);
            friListObj.transform.FindChild("Sprite-Agree").gameObject.SetActive(false);
            // Increments only after a row is complete, so names run 01, 02 and so on with no gaps.
            cnt++;
        }
        // グリッド（一覧）の再配置
        gridFriend.transform.GetComponent<UIGrid>().repositionNow = true;
        #endregion
        // The back button is shown again only after the list is fully built.
        rootObj.transform.FindChild("Sprite-TitleFriend").gameObject.transform.FindChild("Button-back").gameObject.SetActive(true);
    }
    /// <summary>
    /// フレンドリクエスト一覧データを受信する
    /// </summary>
    public void ReceiveFriendRequestList(string retStr)
    {
        // Builds the incoming request list from the reply of DispFriendRequestList, using the same
        // prefab as the friend list under a different name.
        Debug.Log("recv req list");
        GameObject listObj = (GameObject)Instantiate(Resources.Load("Prefabs/FriendList"),
                new Vector3(1, 1, 1), Quaternion.identity);
        listObj.transform.parent = rootObj.transform;
        listObj.transform.localScale = new Vector3(1, 1, 1);
        listObj.transform.localPosition = new Vector3(0, 0, 0);
        // This name is what BackFriendPage, ReceiveFriendDetail and the request Receive handlers
        // look for.
        listObj.name = "FriendReqList";
        gridFriend = listObj.transform.FindChild("Scroll View").gameObject.transform.FindChild("Grid-DispFriendList").gameObject;
        // Only the request list changes the grid's row spacing, to 260.
        gridFriend.GetComponent<UIGrid>().cellHeight = 260;

        #region フレンド一覧の作成
        JsonManage js = GameObject.Find("JsonManageController").GetComponent<JsonManage>();
        IList response = js.GetJsonDecode(retStr);
        // As in the friend list, an undecodable reply leaves an empty frame and the back button
        // hidden.
        if (null == response)
        {
            Debug.Log("Ilist null");
            return;
        }
        int cnt = 0;
        foreach (IDictionary dic in response)
        {
            GameObject friListObj = (GameObject)Instantiate(Resources.Load("Prefabs/FriendListFrame"),
                    new Vector3(1, 1, 1), Quaternion.identity);
            friListObj.transform.parent = gridFriend.transform;
            friListObj.transform.localScale = new Vector3(1, 1, 1);
            friListObj.transform.localPosition = new Vector3(0, 0, 0);
            friListObj.name = "Button-FriendData_" + string.Format("{0:D2}", (cnt + 1));

            // Request rows have no call count, so a fixed "0" fills the label.
            friListObj.transform.FindChild("Label-CallCnt").gameObject.GetComponent<UILabel>().text = "0"; // リクエスト一覧はコール回数なし
            friListObj.transform.FindChild("Label-Name").gameObject.GetComponent<UILabel>().text = dic["name"].ToString();
            friListObj.transform.FindChild("Label-Atk").gameObject.GetComponent<UILabel>().text = dic["atk"].ToString();
            friListObj.transform.FindChild("Label-Level").gameObject.GetComponent<UILabel>().text = dic["level"].ToString();
            // Stores send_user_id so ExecRejectFriend and ExecAgreeFriend can send it back as the
            // sender.
            friListObj.transform.FindChild("Label-UniqueId").gameObject.GetComponent<UILabel>().text = dic["send_user_id"].ToString();

            // キャラクター情報のアトラスを設定する
            string headName = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dic["head_id"].ToString()));
            string faceName = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dic["face_id"].ToString()));
            string accName = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dic["accessary_id"].ToString()));
            string topName = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dic["top_id"].ToString()));
            string botName = loadXmlObj.GetAvatarAtlasName(5, uint.Parse(dic["bottom_id"].ToString()));
            string wepName = loadXmlObj.GetAvatarAtlasName(2, uint.Parse(dic["weapon_id"].ToString()));
            // There is no resting check here; every request row shows the login text and keeps
            // normal colours.
            friListObj.transform.FindChild("Sprite-LastLogin/Label-Login").gameObject.GetComponent<UILabel>().text = "最終ログイン  " + dic["login_text"].ToString();

            GameObject friCIObj = friListObj.transform.FindChild("TrimView").transform.FindChild("FriendCharaIcon").gameObject;
            GameObject atlasObj01 = Resources.Load("Atlas/" + headName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Hair").gameObject.GetComponent<UISprite>().atlas = atlasObj01.GetComponent<UIAtlas>();
            // The icon setup matches the friend list: each id picks both the atlas and a
            // four-digit sprite name.
            friCIObj.transform.FindChild("Sprite-Hair").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(dic["head_id"].ToString()));
            GameObject atlasObj02 = Resources.Load("Atlas/" + accName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Accessary").gameObject.GetComponent<UISprite>().atlas = atlasObj02.GetComponent<UIAtlas>();
            friCIObj.transform.FindChild("Sprite-Accessary").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(dic["accessary_id"].ToString()));

            GameObject atlasObj03 = Resources.Load("Atlas/" + faceName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Face").gameObject.GetComponent<UISprite>().atlas = atlasObj03.GetComponent<UIAtlas>();
            friCIObj.transform.FindChild("Sprite-Face").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(dic["face_id"].ToString()));

            GameObject atlasObj04 = Resources.Load("Atlas/" + topName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Top").gameObject.GetComponent<UISprite>().atlas = atlasObj04.GetComponent<UIAtlas>();
            friCIObj.transform.FindChild("Sprite-Top").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(dic["top_id"].ToString()));
            GameObject atlasObj05 = Resources.Load("Atlas/" + botName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Bottom").gameObject.GetComponent<UISprite>().atlas = atlasObj05.GetComponent<UIAtlas>();
            friCIObj.transform.FindChild("Sprite-Bottom").gameObject.GetComponent<UISprite>().spriteName = "fashion_" + string.Format("{0:D4}", int.Parse(dic["bottom_id"].ToString()));
            GameObject atlasObj06 = Resources.Load("Atlas/" + wepName, typeof(GameObject)) as GameObject;
            friCIObj.transform.FindChild("Sprite-Weapon").gameObject.GetComponent<UISprite>().atlas = atlasObj06.GetComponent<UIAtlas>();
            friCIObj.transform.FindChild("Sprite-Weapon").gameObject.GetComponent<UISprite>().spriteName = "weapon_" + string.Format("{0:D4}", int.Parse(dic["weapon_id"].ToString()));


            // タッチ処理を登録する
            friListObj.transform.FindChild("Sprite-RemoveBtn").gameObject.SetActive(false);
            // The touch action is added after the remove button is hidden. These rows keep the
            // Reject and Agree sprites that the friend list hides.
            friListObj.AddComponent<FriendListTouchAction>();
            cnt++;
        }
        // グリッド（一覧）の再配置
        gridFriend.transform.GetComponent<UIGrid>().repositionNow = true;
        #endregion
        // Shown only once the request list is fully built, as in ReceiveFriendManageList.
        rootObj.transform.FindChild("Sprite-TitleFriend").gameObject.transform.FindChild("Button-back").gameObject.SetActive(true);
    }
    /** 解除ポップアップを表示する */
    public void ReceiveDecideCancelAction(int tarIdx)
    {
        // tarIdx is 1-based to match the row names, so 3 finds "Button-FriendData_03". A row that
        // does not exist makes FindChild return null and the chained .gameObject throw.
        GameObject tarFriObj = gridFriend.transform.FindChild("Button-FriendData_" + string.Format("{0:D2}", tarIdx)).gameObject;
        Debug.Log("n:" + tarFriObj.name);
        // The whole row is copied, labels included, so ExecCancelFriend reads the id from this
        // copy instead of from the grid.
        GameObject nowFriObj = (GameObject)Instantiate(tarFriObj,
                new Vector3(1, 1, 1), Quaternion.identity);
        nowFriObj.transform.parent = rootObj.transform;
        nowFriObj.transform.localScale = new Vector3(1, 1, 1);
        nowFriObj.transform.localPosition = new Vector3(0, 250, 0);
        // "TargetFriend" is the key that CloseCancelConfirmPopup, the Exec handlers and the
        // Receive handlers use to find and remove the copy.
        nowFriObj.name = "TargetFriend";

        // SPRITE消す
        Destroy(nowFriObj.transform.FindChild("Sprite-RemoveBtn").gameObject);

        // グリッド消す
        gridFriend.SetActive(false);

        // 確認ポップアップを表示する
        GameObject popupObj = (GameObject)Instantiate(Resources.Load("Prefabs/PopupFriendConfirm"),
                new Vector3(1, 1, 1), Quaternion.identity);
        // The popup is a child of the copy, so destroying "TargetFriend" removes the popup too.
        popupObj.transform.parent = nowFriObj.transform;
        popupObj.transform.localScale = new Vector3(1, 1, 1);
        popupObj.transform.localPosition = new Vector3(0, -300, 0);
        // Each Decide handler gives the popup its own name; all three share one prefab.
        popupObj.name = "PopupFriendCancel";
        popupObj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text
            = "フレンドを解除します\nよろしいですか？";

        // ボタンのイベント登録
        UIButton uiNg = popupObj.transform.Find("Button-Ng").gameObject.GetComponent("UIButton") as UIButton;
        // Ng closes the popup and Ok sends the removal post; Set clears any earlier callbacks on
        // the prefab's buttons.
        EventDelegate.Set(uiNg.onClick, new EventDelegate.Callback(CloseCancelConfirmPopup));
        UIButton uiOk = popupObj.transform.Find("Button-Ok").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(uiOk.onClick, new EventDelegate.Callback(ExecCancelFriend));
        // Hides the back button while the popup is open; CloseCancelConfirmPopup shows it again.
        rootObj.transform.FindChild("Sprite-TitleFriend").gameObject.transform.FindChild("Button-back").gameObject.SetActive(false);
    }
    /// <summary>
    /// Same steps as ReceiveDecideCancelAction, for rejecting a request. The copy loses its Reject
    /// and Agree sprites instead of the remove button.
    /// </summary>
    public void ReceiveDecideRejectAction(int tarIdx)
    {
        GameObject tarFriObj = gridFriend.transform.FindChild("Button-FriendData_" + string.Format("{0:D2}", tarIdx)).gameObject;
        Debug.Log("n:" + tarFriObj.name);
        GameObject nowFriObj = (GameObject)Instantiate(tarFriObj,
                new Vector3(1, 1, 1), Quaternion.identity);
        nowFriObj.transform.parent = rootObj.transform;
        nowFriObj.transform.localScale = new Vector3(1, 1, 1);
        nowFriObj.transform.localPosition = new Vector3(0, 250, 0);
        nowFriObj.name = "TargetFriend";

        // SPRITE消す
        Destroy(nowFriObj.transform.FindChild("Sprite-Reject").gameObject);
        // Both request controls are removed so the copy shown above the popup cannot be tapped
        // again.
        Destroy(nowFriObj.transform.FindChild("Sprite-Agree").gameObject);

        // グリッド消す
        gridFriend.SetActive(false);

        // 確認ポップアップを表示する
        GameObject popupObj = (GameObject)Instantiate(Resources.Load("Prefabs/PopupFriendConfirm"),
                new Vector3(1, 1, 1), Quaternion.identity);
        popupObj.transform.parent = nowFriObj.transform;
        popupObj.transform.localScale = new Vector3(1, 1, 1);
        popupObj.transform.localPosition = new Vector3(0, -300, 0);
        // Named apart from the cancel and agree popups, though all come from one prefab.
        popupObj.name = "PopupFriendReject";
        popupObj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text
            = "フレンド申請を断ります\nよろしいですか？";

        // ボタンのイベント登録
        UIButton uiNg = popupObj.transform.Find("Button-Ng").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(uiNg.onClick, new EventDelegate.Callback(CloseCancelConfirmPopup));
        UIButton uiOk = popupObj.transform.Find("Button-Ok").gameObject.GetComponent("UIButton") as UIButton;
        // Ok sends the rejection through ExecRejectFriend.
        EventDelegate.Set(uiOk.onClick, new EventDelegate.Callback(ExecRejectFriend));
        rootObj.transform.FindChild("Sprite-TitleFriend").gameObject.transform.FindChild("Button-back").gameObject.SetActive(false);
    }
    /// <summary>
    /// Same steps as ReceiveDecideRejectAction, except the Ok button accepts the request. There is
    /// no debug log here, unlike the other two handlers.
    /// </summary>
    public void ReceiveDecideAgreeAction(int tarIdx)
    {
        GameObject tarFriObj = gridFriend.transform.FindChild("Button-FriendData_" + string.Format("{0:D2}", tarIdx)).gameObject;
        GameObject nowFriObj = (GameObject)Instantiate(tarFriObj,
                new Vector3(1, 1, 1), Quaternion.identity);
        nowFriObj.transform.parent = rootObj.transform;
        nowFriObj.transform.localScale = new Vector3(1, 1, 1);
        nowFriObj.transform.localPosition = new Vector3(0, 250, 0);
        nowFriObj.name = "TargetFriend";

        // SPRITE消す
        Destroy(nowFriObj.transform.FindChild("Sprite-Reject").gameObject);
        // As with rejection, the copy has no Reject or Agree sprites left.
        Destroy(nowFriObj.transform.FindChild("Sprite-Agree").gameObject);

        // グリッド消す
        gridFriend.SetActive(false);

        // 確認ポップアップを表示する
        GameObject popupObj = (GameObject)Instantiate(Resources.Load("Prefabs/PopupFriendConfirm"),
                new Vector3(1, 1, 1), Quaternion.identity);
        popupObj.transform.parent = nowFriObj.transform;
        popupObj.transform.localScale = new Vector3(1, 1, 1);
        popupObj.transform.localPosition = new Vector3(0, -300, 0);
        // The popup name marks this as the accept popup.
        popupObj.name = "PopupFriendAgree";
        popupObj.transform.FindChild("Label-ConfirmText").gameObject.GetComponent<UILabel>().text
            = "このフレンドを承認します\nよろしいですか？";

        // ボタンのイベント登録
        UIButton uiNg = popupObj.transform.Find("Button-Ng").gameObject.GetComponent("UIButton") as UIButton;
        EventDelegate.Set(uiNg.onClick, new EventDelegate.Callback(CloseCancelConfirmPopup));
        UIButton uiOk = popupObj.transform.Find("Button-Ok").gameObject.GetComponent("UIButton") as UIButton;
        // Ok sends the acceptance through ExecAgreeFriend, whose reply shows a success or error
        // popup.
        EventDelegate.Set(uiOk.onClick, new EventDelegate.Callback(ExecAgreeFriend));
        rootObj.transform.FindChild("Sprite-TitleFriend").gameObject.transform.FindChild("Button-back").gameObject.SetActive(false);
    }
    /// <summary>
    /// Opens a detail panel for row tarIdx of the current grid and sets nowPage to 4. callStr is
    /// shown as the call count in place of the row's label.
    /// </summary>
    public void ReceiveFriendDetail(int tarIdx, string callStr)
    {
        nowPage = 4;
        // Found with the same 1-based naming as the Decide handlers.
        GameObject tarFriObj = gridFriend.transform.FindChild("Button-FriendData_" + string.Format("{0:D2}", tarIdx)).gameObject;

        // 詳細ページ
        GameObject detailObj = (GameObject)Instantiate(Resources.Load("Prefabs/PopupSupportDetail"),
                new Vector3(1, 1, 1), Quaternion.identity);
        // The panel is parented to the root, so InitProgressPage and BackFriendPage can find it as
        // "FriendDetail".
        detailObj.transform.parent = rootObj.transform;
        detailObj.transform.localScale = new Vector3(1, 1, 1);
        detailObj.transform.localPosition = new Vector3(0, -100, 0);
        // BackFriendPage destroys this panel by name.
        detailObj.name = "FriendDetail";

        // 吹き出し削除
        Destroy(detailObj.transform.FindChild("Sprite-MessageFrame").gameObject);

        // サポート詳細用のスクリプトを削除
        Destroy(detailObj.transform.FindChild("Sprite-DetailSupport").gameObject.GetComponent<QuestSupportDetailDestroy>());

        // 表示情報を入れ替える
        detailObj.transform.FindChild("Sprite-DetailSupport/Label-CallCnt").gameObject.GetComponent<UILabel>().text = callStr;
        // The text fields are copied from the row's labels, not fetched again, so the panel shows
        // the same values as the list.
        detailObj.transform.FindChild("Sprite-DetailSupport/Label-Name").gameObject.GetComponent<UILabel>().text = tarFriObj.transform.FindChild("Label-Name").gameObject.GetComponent<UILabel>().text;
        detailObj.transform.FindChild("Sprite-DetailSupport/Label-Atk").gameObject.GetComponent<UILabel>().text = tarFriObj.transform.FindChild("Label-Atk").gameObject.GetComponent<UILabel>().text;
        detailObj.transform.FindChild("Sprite-DetailSupport/Label-Level").gameObject.GetComponent<UILabel>().text = tarFriObj.transform.FindChild("Label-Level").gameObject.GetComponent<UILabel>().text;
        detailObj.transform.FindChild("Sprite-DetailSupport/Label-UniqueId").gameObject.GetComponent<UILabel>().text = tarFriObj.transform.FindChild("Label-UniqueId").gameObject.GetComponent<UILabel>().text;

        // Atlas and sprite names are copied for each part, but colours are not, so a resting
        // friend's grey tint does not appear here.
        GameObject friCIObj = detailObj.transform.FindChild("Sprite-DetailSupport/FriendCharaIcon").gameObject;
        // Each part copies its atlas before its sprite name, so the name is looked up in the atlas
        // just set.
        friCIObj.transform.FindChild("Sprite-Hair").gameObject.GetComponent<UISprite>().atlas = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Hair").gameObject.GetComponent<UISprite>().atlas;
        friCIObj.transform.FindChild("Sprite-Hair").gameObject.GetComponent<UISprite>().spriteName = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Hair").gameObject.GetComponent<UISprite>().spriteName;
        friCIObj.transform.FindChild("Sprite-Accessary").gameObject.GetComponent<UISprite>().atlas = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Accessary").gameObject.GetComponent<UISprite>().atlas;
        friCIObj.transform.FindChild("Sprite-Accessary").gameObject.GetComponent<UISprite>().spriteName = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Accessary").gameObject.GetComponent<UISprite>().spriteName;
        friCIObj.transform.FindChild("Sprite-Top").gameObject.GetComponent<UISprite>().atlas = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Top").gameObject.GetComponent<UISprite>().atlas;
        friCIObj.transform.FindChild("Sprite-Top").gameObject.GetComponent<UISprite>().spriteName = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Top").gameObject.GetComponent<UISprite>().spriteName;
        friCIObj.transform.FindChild("Sprite-Bottom").gameObject.GetComponent<UISprite>().atlas = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Bottom").gameObject.GetComponent<UISprite>().atlas;
        friCIObj.transform.FindChild("Sprite-Bottom").gameObject.GetComponent<UISprite>().spriteName = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Bottom").gameObject.GetComponent<UISprite>().spriteName;
        friCIObj.transform.FindChild("Sprite-Face").gameObject.GetComponent<UISprite>().atlas = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Face").gameObject.GetComponent<UISprite>().atlas;
        friCIObj.transform.FindChild("Sprite-Face").gameObject.GetComponent<UISprite>().spriteName = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Face").gameObject.GetComponent<UISprite>().spriteName;
        friCIObj.transform.FindChild("Sprite-Weapon").gameObject.GetComponent<UISprite>().atlas = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Weapon").gameObject.GetComponent<UISprite>().atlas;
        friCIObj.transform.FindChild("Sprite-Weapon").gameObject.GetComponent<UISprite>().spriteName = tarFriObj.transform.FindChild("TrimView/FriendCharaIcon/Sprite-Weapon").gameObject.GetComponent<UISprite>().spriteName;

        // 一覧を消す
        if(null != rootObj.transform.FindChild("FriendList"))
        {
            // The lists are hidden instead of destroyed, so BackFriendPage can reactivate them
            // with their rows and scroll state as they were.
            rootObj.transform.FindChild("FriendList").gameObject.SetActive(false);
        }
        if (null != rootObj.transform.FindChild("FriendReqList"))
        {
            // Both lists are checked, since the panel may be opened from either.
            rootObj.transform.FindChild("FriendReqList").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Returns to the top menu. InitProgressPage(1) removes only FriendDetail and the old top menu,
    /// so other children of the root are left as they are.
    /// </summary>
    public void ReceiveReloadTopPage()
    {
        nowPage = 1;
        InitProgressPage(1);
    }
    /// <summary>
    /// Same steps as ReceiveReloadTopPage; it removes no popup itself despite its name.
    /// </summary>
    public void ReceiveErrorDestroyPopup()
    {
        nowPage = 1;
        InitProgressPage(1);
    }
}
