// The scene table's Shop page: its controller with the inspector's references, the page's buttons,
// and the scripts that the shop's missing prefabs carried.
using UnityEngine;

public static partial class Scenes
{
    // The page's three choices under Sprite-Background (the casual gacha's button is the banner that
    // alternates its picture, tagged "01") and the back button.
    static partial void ShopPage(MenuManageController mmc)
    {
        ShopManageController shmc = Page("Shop", typeof(ShopManageController)) as ShopManageController;
        shmc.menuObj = Add("Panel-Menu/CommonParts");
        shmc.shopBanner = Button("Shop/Sprite-Background/Button-GachaCasual", shmc.SelectGachaCasual);
        shmc.shopBanner.tag = "01";
        Button("Shop/Sprite-Background/Button-GachaClover", shmc.SelectGachaClover);
        Button("Shop/Sprite-Background/Button-CloverShop", shmc.SelectCloverShop);
        Button("Shop/Button-back", shmc.BackShopPage);
    }

    static partial void ShopPrefab(string path, GameObject prefab)
    {
        switch (path)
        {
            case "Prefabs/ShopGachaGetScreen":
                prefab.AddComponent<GachaManageController>();
                prefab.transform.Find("Label-Skip").gameObject.AddComponent<GachaSkipAction>();
                break;
            case "Prefabs/ShopGachaCloverBar":
                prefab.AddComponent<GachaCloverListAction>();
                break;
            case "Prefabs/ShopCloverIcon":
                prefab.AddComponent<CloverPurchaseAction>();
                break;
            case "SpriteStudioData/Gacha_No_Kakin/gacha_no_kakin":
            case "SpriteStudioData/Gacha_Kakin/gacha_kakin":
                prefab.AddComponent<SsTouchNextAnimation>().useScene = 1;
                break;
        }
    }
}
