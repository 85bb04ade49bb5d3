// The scene table's battle scene (loaded as "battle"), and the scripts of the battle's prefabs.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The battle controller is made first, because the reward controller field and both buttons
    /// hang off bmc.
    /// </summary>
    static partial void Battle()
    {
        Add("GameDataManageController", typeof(GameSaveLoadManage));
        BattleManageController bmc = Add("BattleManageController", typeof(BattleManageController)).GetComponent<BattleManageController>();
        bmc.battleRewardController = Add("BattleRewardController", typeof(BattleRewardController));
        Add("BattleSkillController", typeof(BattleSkillController));
        Add("Panel-basePanel", typeof(CameraScript2));
        Add("Panel-basePanel/PuzzleManageController", typeof(PuzzleManageController));
        Add("Panel-basePanel/ItemStock");
        // Gauges is shared with the Tutorial scene.
        Gauges();
        Button("Panel-basePanel/Button-Pass", bmc.ReloadPanel);
        // Button returns the object, which is kept as bmc.pauseBtn.
        bmc.pauseBtn = Button("Panel-basePanel/Button-Pause", bmc.DispPausePopup);
    }

    static partial void BattlePrefab(string path, GameObject prefab)
    {
        // The prefix test sits outside the switch, so every quest_animation_ prefab gets
        // SsQuestAnimation, whatever its exact path.
        if (path.StartsWith("SpriteStudioData/quest_animation_"))
            prefab.AddComponent<SsQuestAnimation>();
        switch (path)
        {
            case "Prefabs/BattleRewardPopup":
                // i runs from 1 to 3, so Sprite-Icon1, Sprite-Icon2 and Sprite-Icon3 each get the
                // detail action.
                for (int i = 1; i <= 3; i++)
                    prefab.transform.Find("ItemIcon/Sprite-Icon" + i).gameObject.AddComponent<BattleRewardDetailAction>();
                break;
            case "Prefabs/BattleFriendRequest":
                prefab.transform.Find("Sprite-Frame/Button-Ok").gameObject.AddComponent<BattleFriendReqAction>();
                prefab.transform.Find("Sprite-Frame/Button-Ng").gameObject.AddComponent<BattleFriendReqAction>();
                break;
            case "Prefabs/PopupBattleSkillMini":
                // The count of attacks left before the skill.
                prefab.transform.Find("Label-Count").gameObject.AddComponent<UILabel>();
                break;
            case "Prefabs/FriendListFrame":
                // The friend mark shows only on friends' rows.
                prefab.transform.Find("Sprite-Linked").gameObject.SetActive(false);
                break;
        }
    }
}
