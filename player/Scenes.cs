// The player's scene table: for each scene, the named objects that carry scripts, their tags, and
// where the missing scene's inspector references pointed. Only what nothing in the code creates or
// finds by itself: the scene's controllers, the scripts on objects the user taps and the per-scene
// GameDataManageController copy. Everything else comes from the code.
using System;
using UnityEngine;

public static class Scenes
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
            default:
                Debug.LogError("the scene table has no scene " + scene);
                break;
        }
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
        switch (path)
        {
            case "Prefabs/TutorialAnimation":
                prefab.AddComponent<TutorialAnimation>();
                break;
            case "Prefabs/TutorialBattleItem":
            case "Prefabs/BattleItem":
                Wire(prefab, prefab.AddComponent<BattleItemController>(), "OnThisClick");
                break;
            case "Prefabs/PopupBattle":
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
