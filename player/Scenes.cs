// The player's scene table: for each scene, the named objects that carry scripts, their tags, and
// where the missing scene's inspector references pointed. Only what nothing in the code creates or
// finds by itself: the scene's controllers, the scripts on objects the user taps and the per-scene
// GameDataManageController copy. Everything else comes from the code.
using System;
using UnityEngine;

public static class Scenes
{
    public static void Build(string scene)
    {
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
            default:
                Debug.LogError("the scene table has no scene " + scene);
                break;
        }
    }

    /// <summary>Makes the object at PATH (and the objects above it) and puts the scripts on it.</summary>
    static GameObject Add(string path, params Type[] scripts)
    {
        GameObject g = null;
        foreach (string part in path.Split('/'))
        {
            Transform existing = g == null ? Engine.FindPath(part) : g.transform.Find(part);
            GameObject next = existing != null ? existing.gameObject : new GameObject(part);
            if (g != null && next.transform.parent != g.transform) next.transform.SetParent(g.transform, false);
            g = next;
        }
        foreach (Type script in scripts) g.AddComponent(script);
        return g;
    }
}
