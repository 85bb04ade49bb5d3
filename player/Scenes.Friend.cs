// The scene table's Friend page: its controller, the title's back key, and what the Friend
// prefabs carried (the request rows' reject mark, the result popup's close button).
using UnityEngine;

public static partial class Scenes
{
    static partial void FriendPage(MenuManageController mmc)
    {
        FriendManageController frmc = Page("Friend", typeof(FriendManageController)) as FriendManageController;
        Button("Friend/Sprite-TitleFriend/Button-back", frmc.BackFriendPage);
        mmc.frmc = frmc.gameObject;
    }

    static partial void FriendPrefab(string path, GameObject prefab)
    {
        switch (path)
        {
            case "Prefabs/FriendListFrame":
                prefab.transform.Find("Sprite-Reject").gameObject.AddComponent<FriendRejectAction>();
                break;
            case "Prefabs/PopupFriendError":
                // OK closes the popup and tells the page, which goes back to its top.
                GameObject ok = prefab.transform.Find("Button-Ok").gameObject;
                ok.AddComponent<DestroyThisParent>();
                EventDelegate.Set(ok.AddComponent<UIButton>().onClick,
                    () => GameObject.Find("FriendManageController").SendMessage("ReceiveErrorDestroyPopup"));
                break;
        }
    }
}
