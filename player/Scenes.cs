// The player's scene table: for each scene, the named objects that carry scripts, their tags, and
// where the missing scene's inspector references pointed. Only what nothing in the code creates or
// finds by itself: the scene's controllers, the scripts on objects the user taps and the per-scene
// GameDataManageController copy. Everything else comes from the code.
using System;
using UnityEngine;

public static partial class Scenes
{
    // The objects this scene's table made: a path's first part is looked up among them.
    static readonly System.Collections.Generic.List<GameObject> made = new System.Collections.Generic.List<GameObject>();

    public static void Build(string scene)
    {
        made.Clear();
        switch (scene)
        {
            case "Title":
                Add("GameDataManageController", typeof(GameSaveLoadManage));
                // Kept across scenes: its Start sets the flags' defaults here, before Menu loads the saved ones.
                Add("CharacterDataCommon", typeof(DataCharacterCommon));
                Add("TopManageController", typeof(TopManageController));
                Add("Panel-Title/Sprite-TitleScreen", typeof(TopScreenAction));
                Add("Panel-Title/Sprite-TitleScreen/Panel/Button-TestClover", typeof(TopTestAction)).tag = "01";
                Add("Panel-Title/Sprite-TitleScreen/Panel/Button-TestCoin", typeof(TopTestAction)).tag = "02";
                Add("Panel-Title/Sprite-TitleScreen/Panel/Button-TestVit", typeof(TopTestAction)).tag = "03";
                Add("Panel-Title/Sprite-TitleScreen/Panel/Button-TestLogic", typeof(TopTestAction)).tag = "04";
                break;
            case "Register":
                Add("GameDataManageController", typeof(GameSaveLoadManage));
                RegistManageController rmc = Add("RegistManageController", typeof(RegistManageController)).GetComponent<RegistManageController>();
                GameObject form = Add("Panel-Regist/Sprite-RegistBg/Scroll View");
                rmc.avatarObj = Add("Scroll View/Avatar");
                Add("Avatar/Sprite-Boy", typeof(RegistAvaSelectAction)).tag = "1";
                Add("Avatar/Sprite-Girl", typeof(RegistAvaSelectAction)).tag = "2";
                rmc.accountObj = Input("Scroll View/Account", rmc.SubmitInputAccount);
                rmc.pwObj = Input("Scroll View/Password", rmc.SubmitInputPass);
                rmc.nameObj = Input("Scroll View/Name", rmc.SubmitInputName);
                Button("Scroll View/Button-Confirm", rmc.DispConfirmRegistPopup);
                break;
            case "Tutorial":
                Add("GameDataManageController", typeof(GameSaveLoadManage));
                Add("TutorialBattleManageController", typeof(TutorialBattleManageController));
                Add("BattleSkillController", typeof(BattleSkillController));
                Add("Panel-basePanel", typeof(CameraScript2));
                Add("Panel-basePanel/PuzzleManageController", typeof(PuzzleManageController));
                Add("Panel-basePanel/ItemStock");
                Gauges();
                break;
            case "Menu":
                Menu();
                break;
            case "battle":
                Battle();
                break;
            case "LogicPuzzle":
                LogicPuzzle();
                break;
            case "Replay":
                Replay();
                break;
            default:
                Debug.LogError("the scene table has no scene " + scene);
                break;
        }
    }

    // The menu's shell: the pages under Panel-Menu (all hidden until the shell shows one), the
    // header and footer, and each page's controller with the references its inspector held.
    static void Menu()
    {
        Add("GameDataManageController", typeof(GameSaveLoadManage));
        MenuManageController mmc = Add("MenuManageController", typeof(MenuManageController)).GetComponent<MenuManageController>();
        foreach (string page in new[] { "Status", "Quest", "Shop", "Friend", "Special", "System", "Equip", "Synthesis", "Seal", "Fashion", "ItemUse", "ItemSet" })
            Add("Panel-Menu/" + page).SetActive(false);
        MenuHeader header = Add("Panel-Menu/CommonParts/Sprite-Header", typeof(MenuHeader)).GetComponent<MenuHeader>();
        header.remainLabel = Add("Sprite-Header/Label-RemainTime", typeof(UILabel)).GetComponent<UILabel>();
        Refs(Add("CommonParts/Sprite-Footer", typeof(MenuFooter)).GetComponent<MenuFooter>());
        Add("Camera", typeof(Camera), typeof(NGUIFallThroughCatcher));

        StatusManageController smc = Page("Status", typeof(StatusManageController)) as StatusManageController;
        smc.paramObject = Add("Status/Sprite-Param");
        smc.skillDetail = Add("Status/Sprite-Skill");
        string[] buttons = { "Equip", "Synthesis", "Seal", "Fashion", "ItemUse", "ItemSet" };
        for (int i = 0; i < buttons.Length; i++)
            Add("Status/Button-" + buttons[i], typeof(StatusBtnAction)).tag = "status" + (11 + i);
        mmc.smc = smc.gameObject;
        mmc.ecmc = Page("Equip", typeof(EquipChgManageController)).gameObject;
        mmc.snmc = Page("Synthesis", typeof(SynthesisManageController)).gameObject;
        mmc.slmc = Page("Seal", typeof(SealSetManageController)).gameObject;
        mmc.fsmc = Page("Fashion", typeof(FashionSetManageController)).gameObject;
        mmc.iumc = Page("ItemUse", typeof(ItemUseManageController)).gameObject;
        mmc.ismc = Page("ItemSet", typeof(ItemSetManageController)).gameObject;

        SystemManageController symc = Page("System", typeof(SystemManageController)) as SystemManageController;
        Button("System/Button-back", symc.BackSystemPage);
        mmc.symc = symc.gameObject;
        StatusPages(mmc);
        QuestPage(mmc);
        ShopPage(mmc);
        FriendPage(mmc);
        SpecialPage(mmc);
    }

    // The scenes and menu pages that the later parts of the game add, each in its own file.
    static partial void Battle();
    static partial void LogicPuzzle();
    static partial void Replay();
    static partial void StatusPages(MenuManageController mmc);
    static partial void QuestPage(MenuManageController mmc);
    static partial void ShopPage(MenuManageController mmc);
    static partial void FriendPage(MenuManageController mmc);
    static partial void SpecialPage(MenuManageController mmc);
    static partial void QuestPrefab(string path, GameObject prefab);
    static partial void BattlePrefab(string path, GameObject prefab);
    static partial void StatusPagesPrefab(string path, GameObject prefab);
    static partial void ShopPrefab(string path, GameObject prefab);
    static partial void FriendPrefab(string path, GameObject prefab);
    static partial void SpecialPrefab(string path, GameObject prefab);

    // A page's controller, on an object of its name under the page.
    static MonoBehaviour Page(string page, Type controller)
    {
        return Refs((MonoBehaviour)Add("Panel-Menu/" + page + "/" + controller.Name, controller).GetComponent(controller));
    }

    // The references to the shared objects that the inspector held, by the fields' names.
    static MonoBehaviour Refs(MonoBehaviour script)
    {
        var shared = new System.Collections.Generic.Dictionary<string, string>
        {
            ["mmc"] = "MenuManageController", ["cimc"] = "CharacterInventryManageController", ["cds"] = "CharacterDataSetting",
            ["adl"] = "AllDataList", ["gdmc"] = "GameDataManageController",
        };
        foreach (var field in shared)
        {
            System.Reflection.FieldInfo f = script.GetType().GetField(field.Key);
            if (f != null && f.FieldType == typeof(GameObject)) f.SetValue(script, GameObject.Find(field.Value).gameObject);
        }
        return script;
    }

    /// <summary>The battle's gauges, whose parts the controllers look for by name.</summary>
    static void Gauges()
    {
        Add("Panel-basePanel/EnemyActionMeter/Sprite-full", typeof(UISprite));
        Add("Panel-basePanel/CharaScoreMeter/Sprite-CharaScoreFull", typeof(UISprite));
        Add("CharaScoreMeter/Label-ScorePercent", typeof(UILabel));
        Add("Panel-basePanel/CharaHpMeter/Sprite-CharaHpFull", typeof(UISprite));
        Add("CharaHpMeter/Label-CharaHp", typeof(UILabel));
        Add("Panel-basePanel/EnemyHpMeter/Sprite-HpMeterFull", typeof(UISprite));
    }

    /// <summary>The scripts that the missing prefabs carried, by Resources path.</summary>
    public static void BuildPrefab(string path, GameObject prefab)
    {
        QuestPrefab(path, prefab);
        BattlePrefab(path, prefab);
        StatusPagesPrefab(path, prefab);
        ShopPrefab(path, prefab);
        FriendPrefab(path, prefab);
        SpecialPrefab(path, prefab);
        switch (path)
        {
            case "Prefabs/TutorialAnimation":
                prefab.AddComponent<TutorialAnimation>();
                break;
            case "Prefabs/TutorialBattleItem":
            case "Prefabs/BattleItem":
                Wire(prefab, prefab.AddComponent<BattleItemController>(), "OnThisClick");
                break;
            case "Prefabs/SystemTop":
                foreach (string button in new[] { "Button-Howto", "Button-Credit", "Button-Option" })
                    prefab.transform.Find(button).gameObject.AddComponent<SystemTopPageAction>();
                break;
            case "Prefabs/SystemOption":
                prefab.transform.Find("Sprite-Bgm/Button-OnOff").gameObject.AddComponent<SystemOptionSoundOnOff>();
                prefab.transform.Find("Sprite-Sound/Button-OnOff").gameObject.AddComponent<SystemOptionSoundOnOff>();
                break;
            case "Prefabs/SystemHelp":
                for (int id = 1; id <= 5; id++)
                {
                    GameObject help = prefab.transform.Find("Scroll View/Grid/Button-Help" + id).gameObject;
                    help.AddComponent<SystemHelpAction>();
                    help.tag = id.ToString();
                }
                break;
            case "Prefabs/PopupBattle":
                prefab.tag = "pu_1";
                foreach (string button in new[] { "Button-PopupBtnLeft", "Button-PopupBtnRight" })
                {
                    GameObject b = prefab.transform.Find(button).gameObject;
                    Wire(b, b.AddComponent<BattlePopupAction>(), "OnClickThis");
                    b.transform.Find("Label").gameObject.AddComponent<UILabel>();
                }
                break;
        }
    }

    // A button whose onClick the prefab wired to a script's method.
    static void Wire(GameObject g, MonoBehaviour script, string method)
    {
        g.AddComponent<UIButton>().onClick.Add(new EventDelegate(script, method));
    }

    /// <summary>An NGUI input under PATH/Input, its label at PATH/Input/Label, its submit wired to a method.</summary>
    static GameObject Input(string path, EventDelegate.Callback submit)
    {
        UIInput input = Add(path + "/Input", typeof(UIInput)).GetComponent<UIInput>();
        input.label = Add(path + "/Input/Label", typeof(UILabel)).GetComponent<UILabel>();
        EventDelegate.Set(input.onSubmit, submit);
        return Add(path);
    }

    /// <summary>A button whose onClick the missing scene wired to a method.</summary>
    static GameObject Button(string path, EventDelegate.Callback click)
    {
        GameObject g = Add(path, typeof(UIButton));
        EventDelegate.Set(g.GetComponent<UIButton>().onClick, click);
        return g;
    }

    /// <summary>Makes the object at PATH (and the objects above it) and puts the scripts on it.</summary>
    static GameObject Add(string path, params Type[] scripts)
    {
        GameObject g = null;
        foreach (string part in path.Split('/'))
        {
            GameObject next = g == null ? made.Find(m => m.name == part) : g.transform.Find(part) != null ? g.transform.Find(part).gameObject : null;
            if (next == null) made.Add(next = new GameObject(part));
            if (g != null && next.transform.parent != g.transform) next.transform.SetParent(g.transform, false);
            g = next;
        }
        foreach (Type script in scripts) g.AddComponent(script);
        return g;
    }
}
