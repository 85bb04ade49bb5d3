// The scene table's Quest page: the stage and quest lists, and the scripts of the quest prefabs.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Add looks up a path's first part among the objects already made, so "Quest/..." lands under
    /// Panel-Menu/Quest. SelectStage must be made before "SelectStage/Scroll View", or a new
    /// top-level SelectStage would appear.
    /// </summary>
    static partial void QuestPage(MenuManageController mmc)
    {
        QuestManageController qmc = Page("Quest", typeof(QuestManageController)) as QuestManageController;
        qmc.selectStage = Add("Quest/SelectStage");
        qmc.questScroll = Add("SelectStage/Scroll View");
        // The grid goes under the scroll view just kept as qmc.questScroll.
        Add("SelectStage/Scroll View/Grid", typeof(UIGrid));
        qmc.selectQuest = Add("Quest/SelectQuest");
        Button("SelectQuest/Button-back", qmc.BackStageList);
    }

    static partial void QuestPrefab(string path, GameObject prefab)
    {
        switch (path)
        {
            case "Prefabs/QuestStage":
                // Stage and quest rows get their script on the prefab's root, not on a child.
                prefab.AddComponent<QuestStageAction>();
                break;
            case "Prefabs/QuestQuest":
                prefab.AddComponent<QuestQuestAction>();
                break;
            case "Prefabs/PopupQuest":
                // OK and Ng get the same popup action.
                prefab.transform.Find("Button-Ok").gameObject.AddComponent<QuestPopupAction>();
                prefab.transform.Find("Button-Ng").gameObject.AddComponent<QuestPopupAction>();
                break;
            case "Prefabs/PopupQuestFailed":
                prefab.transform.Find("Button-Ok").gameObject.AddComponent<QuestPopupDestroyAction>();
                break;
            case "Prefabs/PopupSupportDetail":
                prefab.transform.Find("Sprite-DetailSupport").gameObject.AddComponent<QuestSupportDetailDestroy>();
                break;
        }
    }
}
