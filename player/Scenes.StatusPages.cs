// The Status page's sub-pages (Equip, Synthesis, Seal, Fashion, ItemUse, ItemSet): the objects each
// page's code reaches through their parents (grids under their scroll views), the pagers' arrows
// and the back buttons the user taps, and the scripts and tags the icon and tab prefabs carried.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The six controllers come from mmc's fields, which Menu fills before calling this, so this
    /// call must come after those assignments. Each path's first word resolves to the page object
    /// under Panel-Menu.
    /// </summary>
    static partial void StatusPages(MenuManageController mmc)
    {
        EquipChgManageController ecmc = mmc.ecmc.GetComponent<EquipChgManageController>();
        Add("Equip/DispEquipIcon/Scroll View", typeof(UIScrollView));
        Add("Equip/DispEquipIcon/Scroll View/Grid-DispEquipIcon", typeof(UIGrid));
        // Both arrows carry the same EquipPageAction and differ only by name.
        Add("Equip/Sprite-FramePage/Sprite-LeftArrow", typeof(EquipPageAction));
        Add("Equip/Sprite-FramePage/Sprite-RightArrow", typeof(EquipPageAction));
        Button("Equip/Button-back", ecmc.BackStatusPage);

        FashionSetManageController fsmc = mmc.fsmc.GetComponent<FashionSetManageController>();
        // Added with no script, these only make sure the objects exist.
        Add("Fashion/FashionBackGround");
        Add("Fashion/DispEquipFashion");
        Add("Fashion/DispFashionIcon/Scroll View", typeof(UIScrollView));
        Add("Fashion/DispFashionIcon/Scroll View/Grid-DispFashionIcon", typeof(UIGrid));
        Button("Fashion/Button-back", fsmc.BackStatusPage);

        // ItemSet, ItemUse and Seal give their scroll views no script. The full grid path still
        // makes every object above the grid.
        ItemSetManageController ismc = mmc.ismc.GetComponent<ItemSetManageController>();
        Add("ItemSet/DispItemIcon/Scroll View/Grid-DispItemIcon", typeof(UIGrid));
        Button("ItemSet/Button-back", ismc.BackStatusPage);

        ItemUseManageController iumc = mmc.iumc.GetComponent<ItemUseManageController>();
        Add("ItemUse/DispItemIcon/Scroll View/Grid-DispItemUseIcon", typeof(UIGrid));
        Button("ItemUse/Button-back", iumc.BackStatusPage);

        SealSetManageController slmc = mmc.slmc.GetComponent<SealSetManageController>();
        Add("Seal/DispSealIcon/Scroll View/Grid-DispSealIcon", typeof(UIGrid));
        Button("Seal/Button-back", slmc.BackStatusPage);

        // Synthesis: the base list, and the material list and its pager, hidden until step 3.
        SynthesisManageController snmc = mmc.snmc.GetComponent<SynthesisManageController>();
        Add("Synthesis/DispSynEquipIcon/Scroll View", typeof(UIScrollView));
        Add("Synthesis/DispSynEquipIcon/Scroll View/Grid-DispSynthesisIcon", typeof(UIGrid));
        Add("Synthesis/Sprite-FramePage/Sprite-LeftArrow", typeof(SynthesisPageAction));
        Add("Synthesis/Sprite-FramePage/Sprite-RightArrow", typeof(SynthesisPageAction));
        Add("Synthesis/DispSynMaterialIcon/Scroll View-Mat", typeof(UIScrollView));
        Add("Synthesis/DispSynMaterialIcon/Scroll View-Mat/Grid-DispSynthesisMatIcon", typeof(UIGrid));
        // Add returns the DispSynMaterialIcon object already made along with its scroll view, so
        // the whole material list is hidden after its children exist.
        Add("Synthesis/DispSynMaterialIcon").SetActive(false);
        Add("Synthesis/Sprite-FramePageMat/Sprite-LeftArrow", typeof(SynthesisMatPageAction));
        Add("Synthesis/Sprite-FramePageMat/Sprite-RightArrow", typeof(SynthesisMatPageAction));
        // The pager's arrows are made first, then the pager frame above them is hidden.
        Add("Synthesis/Sprite-FramePageMat").SetActive(false);
        Button("Synthesis/Button-back", snmc.BackStatusPage);
    }

    static partial void StatusPagesPrefab(string path, GameObject prefab)
    {
        switch (path)
        {
            // Weapon and armor icons share one script.
            case "Prefabs/WeaponIcon":
            case "Prefabs/ArmorIcon":
                prefab.AddComponent<EquipChgAction>();
                break;
            case "Prefabs/EquipChgTab":
                // BuildPrefab calls StatusPagesPrefab before SpecialPrefab. So the Special part's
                // Tab, which tags only untagged tabs, keeps "equip_2" and "equip_3".
                Tab(prefab, "Button-TabWeapon", typeof(EquipTabAction), "equip_2");
                Tab(prefab, "Button-TabArmor", typeof(EquipTabAction), "equip_3");
                break;
            case "Prefabs/EquipSynChgTab":
                // These follow the same shape as the equip tabs, with the synthesis script and
                // "synth_" tags.
                Tab(prefab, "Button-TabWeapon", typeof(SynthesisTabAction), "synth_2");
                Tab(prefab, "Button-TabArmor", typeof(SynthesisTabAction), "synth_3");
                break;
            case "Prefabs/FashionTab":
                string[] tabs = { "Button-TabFace", "Button-TabHair", "Button-TabTop", "Button-TabBottom", "Button-TabAcc" };
                // Counting i from 0 gives ftype_1 for Face through ftype_5 for Acc.
                for (int i = 0; i < tabs.Length; i++) Tab(prefab, tabs[i], typeof(FashionTabAction), "ftype_" + (i + 1));
                break;
            case "Prefabs/FashionIcon":
                prefab.AddComponent<FashionSetAction>();
                break;
            case "Prefabs/ItemIcon":
                prefab.AddComponent<ItemSetAction>();
                break;
            case "Prefabs/ItemUseIcon":
                prefab.AddComponent<ItemUseAction>();
                break;
            case "Prefabs/SealIcon":
                prefab.AddComponent<SealSetAction>();
                break;
            case "Prefabs/PopupGrayLayer":
                prefab.AddComponent<PopupLayerAction>();
                break;
            case "Prefabs/PopupSynResultEvol":
            case "Prefabs/PopupSynResultNone":
                // Both synthesis result popups give their OK button the same completion action.
                prefab.transform.Find("Button-Ok").gameObject.AddComponent<SynthesisCompleteAction>();
                break;
        }
    }

    // A tab of a tab prefab: its script, and the tag whose seventh character is the tab's number.
    static void Tab(GameObject prefab, string name, System.Type script, string tag)
    {
        GameObject tab = prefab.transform.Find(name).gameObject;
        // Unlike the three-argument Tab, this one always adds the script and overwrites whatever
        // tag the tab had.
        tab.AddComponent(script);
        tab.tag = tag;
    }
}
