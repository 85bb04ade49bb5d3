// The scene table's part for the Special page (serial code, presents, the encyclopedia, news, the
// logic puzzle list) and the two scenes it leads to: LogicPuzzle and Replay.
using UnityEngine;

public static partial class Scenes
{
    static partial void SpecialPage(MenuManageController mmc)
    {
        SpecialManageController spmc = Page("Special", typeof(SpecialManageController)) as SpecialManageController;
        Button("Special/Button-back", spmc.BackSpecialPage);
        mmc.spmc = spmc.gameObject;
    }

    // The logic puzzle: its controller, the four arrows and the fill (tag 1) and mark (tag 2) buttons.
    static partial void LogicPuzzle()
    {
        Add("GameDataManageController", typeof(GameSaveLoadManage));
        LogicManageController lmc = Add("LogicManageController", typeof(LogicManageController)).GetComponent<LogicManageController>();
        foreach (string arrow in new[] { "Up", "Down", "Left", "Right" })
            Add("Panel-basePanel/Button-" + arrow, typeof(LogicButtonAction)).tag = arrow.ToLower();
        Add("Panel-basePanel/Button-Fill", typeof(LogicCircleButtonAction)).tag = "1";
        Add("Panel-basePanel/Button-Mark", typeof(LogicCircleButtonAction)).tag = "2";
        Button("Panel-basePanel/Button-back", lmc.BackMenuScene);
    }

    // The encyclopedia's quest replay.
    static partial void Replay()
    {
        Add("GameDataManageController", typeof(GameSaveLoadManage));
        ReplayManageController rmc = Add("ReplayManageController", typeof(ReplayManageController)).GetComponent<ReplayManageController>();
        Button("Panel-basePanel/Button-back", rmc.BackSpecialPage);
    }

    static partial void SpecialPrefab(string path, GameObject prefab)
    {
        switch (path)
        {
            case "Prefabs/SpecialTop":
                // Shown only when the server says a serial code campaign runs.
                prefab.transform.Find("Button-SerialCode").gameObject.SetActive(false);
                break;
            case "Prefabs/SpecialSerial":
                UIInput input = prefab.transform.Find("Sprite-PreReg/Input").gameObject.AddComponent<UIInput>();
                input.label = prefab.transform.Find("Sprite-PreReg/Input/Label").gameObject.AddComponent<UILabel>();
                break;
            case "Prefabs/PopupSpecialSerial":
            case "Prefabs/PopupSpecialSerialSuccess":
                prefab.transform.Find("Button-Ok").gameObject.AddComponent<DestroyThisParent>();
                break;
            case "Prefabs/SpecialBediaSelect":
                string[] kinds = { "Equip", "Item", "Fashion", "Gamerus", "Npc", "Replay" };
                for (int i = 0; i < kinds.Length; i++)
                {
                    GameObject select = prefab.transform.Find("Button-Pedia" + kinds[i]).gameObject;
                    select.AddComponent<SpecialPediaSelectAction>();
                    select.tag = (i + 1).ToString();
                }
                break;
            // The equipment and fashion pages' tabs (their scripts, which the encyclopedia swaps
            // for its own, and their tags: the tab's number is the tag's seventh character).
            case "Prefabs/EquipChgTab":
                Tab(prefab, "Button-TabWeapon", "TabEqu2");
                Tab(prefab, "Button-TabArmor", "TabEqu3");
                break;
            case "Prefabs/FashionTab":
                string[] tabs = { "Face", "Hair", "Top", "Bottom", "Acc" };
                for (int i = 0; i < tabs.Length; i++) Tab(prefab, "Button-Tab" + tabs[i], "TabFas" + (i + 1));
                break;
            case "Prefabs/ReplayIcon":
                prefab.tag = "08";
                break;
            case "Prefabs/SpecialNewsInfo":
                prefab.AddComponent<NewsDetailAction>();
                break;
            case "Prefabs/LogicPuzzleIcon":
                prefab.AddComponent<SpecialLogicPuzzleAction>();
                break;
        }
    }

    // A tab under a prefab that another page's part may have made already: made if missing, tagged if untagged.
    static void Tab(GameObject prefab, string name, string tag)
    {
        GameObject tab = prefab.transform.Find(name).gameObject;
        if (tab.tag == "Untagged") tab.tag = tag;
    }
}
