/*
 * Checks the Status menu's equipment, fashion, item slot, item use and seal pages against saves
 * built for each test. Holding registers a player and appends extra weapons, armor, items, seals
 * and fashion to the saved inventories. It takes names and stats from the weapons and armor
 * tables, so the expected labels and sums can be worked out here. Each test opens its page from
 * Menu with scripted clicks and checks labels and shown paths. After Stop it reads the saved dcset
 * setting and status; some tests start Menu again to see the choice kept.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class StatusPagesTests
{
    // The master data of the pieces the saves below hold: name, attack or defence, cost, grade.
    static readonly Dictionary<int, (string name, int spec, int ec, int grade)> weapons = new()
    {
        [1] = ("Wooden Sword", 80, 2, 1), [2] = ("Bronze Sword", 110, 2, 2), [45] = ("Starlight Blade", 240, 3, 5),
    };
    static readonly Dictionary<int, (string name, int spec, int ec, int grade)> armor = new()
    {
        [1] = ("Cloth Vest", 60, 2, 1), [2] = ("Leather Vest", 85, 2, 2), [3] = ("Chain Vest", 120, 3, 3),
    };

    /// <summary>A registered player whose save also holds the given pieces (weapon or armor id, level, exp, next exp), items, seals and fashion.</summary>
    internal static void Holding(Play play, (int id, int lv, int exp, int next)[] weaponsHeld = null, (int id, int lv, int exp, int next)[] armorHeld = null,
        (int id, int count)[] items = null, int[] seals = null, int[] fashion = null)
    {
        play.Registered();
        var prefs = play.Saved();
        // Each call gives the next day after a fixed start, so entries grow newer in call order:
        // weapons, armor, items, seals, then fashion.
        int day = 1;
        string Date() { return new System.DateTime(2035, 1, 1).AddDays(day++).ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture); }
        // Each entry goes under the prefix plus the list's current count, so new keys continue
        // after the saved ones; every value is stored as a string.
        void Add(string key, string prefix, IEnumerable<Dictionary<string, string>> entries)
        {
            var list = JsonNode.Parse(prefs[key]).AsObject();
            foreach (var e in entries) list[prefix + list.Count] = new JsonObject(e.Select(kv => KeyValuePair.Create(kv.Key, (JsonNode)kv.Value)));
            prefs[key] = list.ToJsonString();
        }
        // Held weapons and armor get uniqueIds from 2 upward by position. Avatar names pad the id
        // to four digits, so weapon 45 becomes weapon_0045.
        Add("invWeapon", "weaponList_", (weaponsHeld ?? new (int, int, int, int)[0]).Select((w, i) => new Dictionary<string, string>
        {
            ["uniqueId"] = (i + 2).ToString(), ["weaponId"] = w.id.ToString(), ["wName"] = weapons[w.id].name, ["equipLv"] = w.lv.ToString(),
            ["grade"] = weapons[w.id].grade.ToString(), ["exp"] = w.exp.ToString(), ["nextExp"] = w.next.ToString(), ["atk"] = weapons[w.id].spec.ToString(),
            ["ec"] = weapons[w.id].ec.ToString(), ["avatarName"] = "weapon_" + w.id.ToString("0000"), ["avatarAtlasName"] = "WeaponAvatarAtlas", ["registDate"] = Date(),
        }));
        Add("invArmor", "armorList_", (armorHeld ?? new (int, int, int, int)[0]).Select((a, i) => new Dictionary<string, string>
        {
            ["uniqueId"] = (i + 2).ToString(), ["armorId"] = a.id.ToString(), ["aName"] = armor[a.id].name, ["equipLv"] = a.lv.ToString(),
            ["grade"] = armor[a.id].grade.ToString(), ["exp"] = a.exp.ToString(), ["nextExp"] = a.next.ToString(), ["def"] = armor[a.id].spec.ToString(),
            ["ec"] = armor[a.id].ec.ToString(), ["registDate"] = Date(),
        }));
        Add("invItem", "itemList_", (items ?? new (int, int)[0]).Select(it => new Dictionary<string, string>
            { ["itemId"] = it.id.ToString(), ["itemCount"] = it.count.ToString(), ["registDate"] = Date() }));
        Add("invSeal", "sealList_", (seals ?? new int[0]).Select(s => new Dictionary<string, string> { ["sealId"] = s.ToString(), ["ec"] = "0", ["registDate"] = Date() }));
        Add("invFashion", "fashionList_", (fashion ?? new int[0]).Select(f => new Dictionary<string, string> { ["fashionId"] = f.ToString(), ["registDate"] = Date() }));
        play.Save(prefs);
    }

    static string Setting(Play play) { return play.Saved()["dcset"]; }

    [Fact]
    public void EquipmentPagesSortsComparesAndEquipsWithinTheCost()
    {
        using var play = new Play();
        // One level 9 Bronze Sword, 39 level 1 Bronze Swords and two Starlight Blades give 42 held
        // weapons with uniqueIds 2 to 43. With the starting Wooden Sword that makes 43, split 40
        // and 3 over two pages.
        var held = new[] { (2, 9, 30, 33) }.Concat(Enumerable.Repeat((2, 1, 0, 12), 39)).Append((45, 1, 0, 85)).Append((45, 1, 0, 85)).ToArray();
        Holding(play, held, new[] { (3, 1, 0, 23), (2, 1, 0, 12) });
        play.Menu().Do("click Button-Equip", "wait 2.2");
        Assert.Equal("1/2", play.Label("Sprite-FramePage/Label-Page"));
        Assert.Equal("43", play.Label("EquipHasCount/Label-NowCount"));
        Assert.Equal(40, play.Do("show Grid-DispEquipIcon").Count(l => l.Contains("/Label-UniqueId label=")));
        play.Do("click Sprite-RightArrow", "click Sprite-RightArrow");
        Assert.Equal("2/2", play.Label("Sprite-FramePage/Label-Page"));
        Assert.Equal(3, play.Do("show Grid-DispEquipIcon").Count(l => l.Contains("/Label-UniqueId label=")));
        // Icon 042, the 43rd and last in newest-first order, is the starting Wooden Sword.
        Assert.Contains("Button-WeaponIcon042/Background sprite=:weapon_icon_0001", play.Do("show Button-WeaponIcon042")[2]);
        play.Do("click Sprite-LeftArrow");
        // Newest first, then attack, grade, level and name (descending): the first icon of each.
        var first = new List<string>();
        // The first icon is read before each press, and after five presses the sort is back to
        // button 1. Attack (240) and grade (5) put a Starlight Blade first, level puts the level 9
        // Bronze Sword first, and name descending puts the Wooden Sword first.
        for (int sort = 1; sort <= 5; sort++)
        {
            first.Add(play.Do("show Button-WeaponIcon000/Background")[1].Split(':').Last());
            play.Do("click EquipSort");
        }
        Assert.Equal(new[] { "weapon_icon_0045", "weapon_icon_0045", "weapon_icon_0045", "weapon_icon_0002", "weapon_icon_0001" }, first);
        Assert.EndsWith("sprite=:sort_button_1", play.Do("show EquipSort/Background")[1]);

        // Newest first, icon 001 is the blade with uniqueId 42. Against the equipped Wooden
        // Sword's 80 attack it shows +160, and its cost of 3 plus the Cloth Vest's 2 fills the
        // limit of 5.
        play.Do("click Button-WeaponIcon001");
        Assert.Equal("(+160)", play.Label("Sprite-PopupWeapon/Label-WeaponSpecDiff"));
        Assert.Equal("3", play.Label("Sprite-PopupWeapon/Label-Ec"));
        play.Do("click Sprite-PopupWeapon/Button-ActionButton", "wait 0.1");
        Assert.Equal("240", play.Label("Label-AtkLabel"));
        Assert.Equal("5/5", play.Label("Label-Cost"));
        Assert.Contains("Panel-Menu/Equip/CharacterAvatar/Sprite-Weapon sprite=WeaponAvatarAtlas:weapon_0045", play.Do("show CharacterAvatar"));
        Assert.Contains("Button-WeaponIcon001/Background/Sprite-equipIcon sprite=:", string.Join("\n", play.Do("show Button-WeaponIcon001")));
        // Icon 000, the other blade, shows ±0 against the equipped one, and icon 002, the level 9
        // Bronze Sword, shows 110 - 240 = -130.
        play.Do("click Button-WeaponIcon000");
        Assert.Equal("(±0)", play.Label("Sprite-PopupWeapon/Label-WeaponSpecDiff"));
        play.Do("click Sprite-PopupWeapon/Button-Quit", "wait 0.1", "click Button-WeaponIcon002");
        Assert.Equal("(-130)", play.Label("Sprite-PopupWeapon/Label-WeaponSpecDiff"));
        play.Do("click Sprite-PopupWeapon/Button-Quit", "wait 0.1");

        // Armor: the Chain Vest would pass the cost limit; the Leather Vest fits.
        play.Do("click Button-TabArmor", "click Button-ArmorIcon001");
        // The Chain Vest was added first, so newest first it is icon 001 and the Leather Vest
        // (uniqueId 3) is icon 000. The Chain Vest's cost of 3 plus the blade's 3 is 6, so defence
        // stays 60. The Leather Vest's 2 makes 5 and raises defence by 25 to 85.
        Assert.Equal("Chain Vest", play.Label("Sprite-PopupArmor/Label-ArmorName"));
        Assert.Equal("キャパシティが不足してます", play.Label("Sprite-PopupArmor/Button-ActionButton/Label"));
        play.Do("click Sprite-PopupArmor/Button-ActionButton", "wait 0.1");
        Assert.Equal("60", play.Label("Label-DefLabel"));
        play.Do("click Sprite-PopupArmor/Button-Quit", "wait 0.1", "click Button-ArmorIcon000");
        Assert.Equal("(+25)", play.Label("Sprite-PopupArmor/Label-ArmorSpecDiff"));
        play.Do("click Sprite-PopupArmor/Button-ActionButton", "wait 0.1");
        Assert.Equal("85", play.Label("Label-DefLabel"));
        play.Do("click Button-back", "wait 2.2");
        Assert.Equal("Starlight Blade", play.Label("Sprite-DispEquip/Label-Wep"));
        Assert.Equal("Leather Vest", play.Label("Sprite-DispEquip/Label-Amr"));
        play.Stop();
        // set_wep 42 and set_amr 3 are the uniqueIds of the equipped blade and vest, and the saved
        // status totals 240 attack, 85 defence and a cost of 5.
        Assert.Contains("\"set_wep\":42,\"set_amr\":3", Setting(play));
        Assert.Equal((240L, 85L, 5L), ((long)play.Status()["atk"], (long)play.Status()["def"], (long)play.Status()["ec"]));
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Fact]
    public void WithNoWeaponEquippedTheStatusPageStillShowsTheArmorAndTheItemSlot()
    {
        using var play = new Play();
        play.Registered();
        var prefs = play.Saved();
        // The Replace calls edit the setting text: no weapon, and item 34 once in slot index 1. If
        // the text lacks these exact pieces, nothing changes.
        prefs["dcset"] = prefs["dcset"].Replace("\"set_wep\":1", "\"set_wep\":0").Replace("id_1\":0", "id_1\":34").Replace("count_1\":0", "count_1\":1");
        play.Save(prefs);
        play.Menu();
        Assert.Equal(new[] { "なし", "Cloth Vest" }, new[] { play.Label("Sprite-DispEquip/Label-Wep"), play.Label("Sprite-DispEquip/Label-Amr") });
        Assert.Equal(new[] { "Panel-Menu/Status/SettingItem/Sprite-Slot2 sprite=:item_icon_0034" }, play.Do("show SettingItem").Skip(2));
        play.Stop();
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Fact]
    public void FashionTabsListTheirPartsAndWearingOneChangesTheAvatarAndLabels()
    {
        using var play = new Play();
        // Held fashion 3, 1001 and 4002 join the starting pieces 2, 1002, 2002, 3002 and 4001.
        Holding(play, fashion: new[] { 3, 1001, 4002 });
        play.Menu().Do("click Button-Fashion", "wait 2.2");
        string[] faces = play.Do("show Grid-DispFashionIcon");
        // The face tab lists pieces 2 and 3. Piece 2, worn since registration, carries the equip
        // mark, and clicking it opens no popup.
        Assert.Equal(new[] { "fashion_icon_0002", "fashion_icon_0003" }, faces.Where(l => l.Contains("/Background sprite=")).Select(l => l.Split(':').Last()));
        Assert.Contains(faces, l => l.EndsWith("Button-FashionIcon000/Background/Sprite-equipIcon sprite=:"));
        play.Do("click Button-FashionIcon000");
        Assert.Null(play.Label("Sprite-PopupFashion"));
        play.Do("click Button-FashionIcon001");
        Assert.Equal("Wink Face", play.Label("Sprite-PopupFashion/Label-FashionName"));
        play.Do("click Sprite-PopupFashion/Button-ActionButton", "wait 0.1");
        Assert.Contains("Panel-Menu/Fashion/CharacterAvatar/Sprite-Face sprite=AvatarAtlas:fashion_0003", play.Do("show CharacterAvatar"));
        Assert.Equal("Wink Face", play.Label("DispEquipFashion/Sprite-Face/Label"));
        // Here the ids fall into tabs by thousands: 1000s hair, 2000s top, 3000s bottom, 4000s
        // accessory, and faces below 1000.
        var tabs = new Dictionary<string, string> { ["Button-TabHair"] = "1001 1002", ["Button-TabTop"] = "2002", ["Button-TabBottom"] = "3002", ["Button-TabAcc"] = "4001 4002" };
        foreach (var tab in tabs)
            Assert.Equal(tab.Value, string.Join(" ", play.Do("click " + tab.Key, "show Grid-DispFashionIcon").Where(l => l.Contains("/FashionId label=")).Select(l => l.Split('"')[1])));
        // Counting the eight pieces in tab order, face 000 and 001, hair 002 and 003, top 004,
        // bottom 005, accessory 006 and 007, icon 007 is piece 4002.
        play.Do("click Button-FashionIcon007", "click Sprite-PopupFashion/Button-ActionButton", "wait 0.1");
        Assert.Contains("Panel-Menu/Fashion/CharacterAvatar/Sprite-Accessary sprite=AvatarAtlas:fashion_4002", play.Do("show CharacterAvatar"));
        Assert.Equal("Flower Pin", play.Label("DispEquipFashion/Sprite-Accessary/Label"));
        play.Do("click Button-back", "wait 2.2");
        Assert.Contains("Panel-Menu/Status/CharacterAvatar/Sprite-Face sprite=AvatarAtlas:fashion_0003", play.Do("show Status/CharacterAvatar"));
        play.Stop();
        Assert.Contains("\"set_face\":3,\"set_acc\":4002", Setting(play));
    }

    [Fact]
    public void ItemSlotsTakeAnItemUpToTheSlotMaximumAndLetItGoAndAFullPairSaysSo()
    {
        using var play = new Play();
        Holding(play);
        play.Menu().Do("click Button-ItemSet", "wait 2.2");
        Assert.Equal("2", play.Label("Sprite-ItemSlot/Label"));
        play.Do("click Button-ItemIcon000");
        Assert.Equal("Small Herb", play.Label("Sprite-PopupItem/Label-ItemName"));
        // Icon 000 fills the first slot and icon 004 the second, marked with number 2, so a third
        // item, icon 001, shows the slots-full label.
        play.Do("click Sprite-PopupItem/Button-ActionButton", "wait 0.1", "click Button-ItemIcon004", "click Sprite-PopupItem/Button-ActionButton", "wait 0.1");
        Assert.Contains("Panel-Menu/ItemSet/DispItemIcon/Scroll View/Grid-DispItemIcon/Button-ItemIcon004/Background/Sprite-setNum_02 sprite=:itemset_number_2", play.Do("show Button-ItemIcon004"));
        play.Do("click Button-ItemIcon001");
        Assert.Equal("アイテムスロットがいっぱいです", play.Label("Sprite-PopupItem/Button-ActionButton/Label"));
        play.Do("click Sprite-PopupItem/Button-ActionButton", "click Sprite-PopupItem/Button-Quit", "wait 0.1", "click Button-ItemIcon000");
        // Clicking an item already set offers removal instead; after removal icon 000 has no slot
        // number.
        Assert.Equal("はずす", play.Label("Sprite-PopupItem/Button-ActionButton/Label"));
        play.Do("click Sprite-PopupItem/Button-ActionButton", "wait 0.1");
        Assert.DoesNotContain(play.Do("show Button-ItemIcon000"), l => l.Contains("Sprite-setNum"));
        play.Do("click Button-back", "wait 2.2");
        Assert.Equal(new[] { "Panel-Menu/Status/SettingItem/Sprite-Slot2 sprite=:item_icon_0034" }, play.Do("show SettingItem").Skip(2));
        play.Stop();
        // Slot 0 is left empty, while slot 1 keeps item 34 with a count of 2, the whole starting
        // stock of item 34.
        Assert.Contains("\"set_item_id_0\":0,\"set_item_id_1\":34,\"set_item_count_0\":0,\"set_item_count_1\":2", Setting(play));

        // The next start charges the slot from the stock on the Status page.
        Assert.Equal(new[] { "Panel-Menu/Status/SettingItem/Sprite-Slot2 sprite=:item_icon_0034" }, play.Menu().Do("show SettingItem").Skip(2));
        play.Stop();
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Fact]
    public void UsingItemsAddsStaminaOrABoostWithItsHeaderIconOnceAndUsesUpTheStock()
    {
        using var play = new Play();
        Holding(play, items: new[] { (41, 2), (42, 2), (43, 1) });
        // Vitality is lowered by 8 first so the drinks can raise it; icon 005 is the Stamina
        // Drink.
        play.Menu().Do("send CharacterDataStatus ReduceVit 8", "click Button-ItemUse", "wait 2.2", "click Button-ItemIcon005");
        Assert.Equal("Stamina Drink", play.Label("Sprite-PopupItem/Label-ItemName"));
        play.Do("click Sprite-PopupItem/Button-ActionButton", "wait 0.1");
        // The first drink brings vitality to 07/10, and with one drink left the stock label is
        // absent. The second drink stops at the 10/10 maximum.
        Assert.Equal("07/10", play.Label("Label-Vit"));
        Assert.Null(play.Label("Button-ItemIcon005/Label-ItemStock"));
        play.Do("click Button-ItemIcon005", "click Sprite-PopupItem/Button-ActionButton", "wait 0.1");
        Assert.Equal("10/10", play.Label("Label-Vit"));
        // The second drink uses up item 41, so only 42 and 43 remain and icon 005 takes them in
        // turn: 42 twice, then 43.
        Assert.Equal(new[] { "42", "43" }, play.Do("show Grid-DispItemUseIcon").Where(l => l.Contains("/ItemId label=")).Select(l => l.Split('"')[1]));
        play.Do("click Button-ItemIcon005", "click Sprite-PopupItem/Button-ActionButton", "wait 0.6", "click Button-ItemIcon005", "click Sprite-PopupItem/Button-ActionButton",
            "wait 0.6", "click Button-ItemIcon005", "click Sprite-PopupItem/Button-ActionButton", "wait 0.6");
        Assert.Empty(play.Do("show Grid-DispItemUseIcon").Skip(2));
        string[] header = play.Do("show Sprite-Header");
        // Two uses of item 42 and one of 43 leave exactly two header icons, one per boost, and the
        // status keeps 1.5 for both exp and coin rises.
        Assert.Equal(new[] { "Panel-Menu/CommonParts/Sprite-Header/Sprite-ItemKeepIcon_01 sprite=:keep_effect_icon_1", "Panel-Menu/CommonParts/Sprite-Header/Sprite-ItemKeepIcon_02 sprite=:keep_effect_icon_2" },
            header.Where(l => l.Contains("ItemKeepIcon")));
        play.Stop();
        Assert.Equal((1.5, 1.5, 10L), (System.Convert.ToDouble(play.Status()["riseExp"]), System.Convert.ToDouble(play.Status()["riseCoin"]), (long)play.Status()["vit"]));
        Assert.DoesNotContain("\"itemId\":\"4", play.Saved()["invItem"]);

        // The next start shows the boosts in the header.
        Assert.Equal(2, play.Menu().Do("show Sprite-Header").Count(l => l.Contains("ItemKeepIcon")));
        play.Stop();
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Fact]
    public void SealsSetTheSkillAndCostWithinTheLimitAndUnsettingClearsThem()
    {
        using var play = new Play();
        Holding(play, seals: new[] { 2 });
        // Icon 000 is the held Leaf Seal. The starting Wooden Sword and Cloth Vest cost 2 each, 4
        // in all, so setting the seal reaching 5/5 means it costs 1.
        play.Menu().Do("click Button-Seal", "wait 2.2", "click Button-SealIcon000");
        Assert.Equal("Leaf Seal", play.Label("Sprite-PopupSeal/Label-SealName"));
        play.Do("click Sprite-PopupSeal/Button-ActionButton", "wait 0.1");
        Assert.Equal("スキル：First Aid", play.Label("SealSkillDisp/Label-Name"));
        Assert.Equal("5/5", play.Label("Sprite-Cost/Label"));
        // At 5/5 a second seal, icon 001, fails with PopupSealFailed; after Ok the popup closes
        // and First Aid stays.
        play.Do("click Button-SealIcon001", "click Sprite-PopupSeal/Button-ActionButton");
        Assert.Contains("Panel-Menu/Seal/DispSealIcon/Sprite-PopupSeal/PopupSealFailed/Button-Ok", play.Do("show Sprite-PopupSeal"));
        play.Do("click PopupSealFailed/Button-Ok", "wait 0.1");
        Assert.Null(play.Label("Sprite-PopupSeal"));
        Assert.Equal("スキル：First Aid", play.Label("SealSkillDisp/Label-Name"));
        // Pressing the action again on the set Leaf Seal unsets it, which clears the skill and
        // drops the cost back to 4/5.
        play.Do("click Button-SealIcon000", "click Sprite-PopupSeal/Button-ActionButton", "wait 0.1");
        Assert.Equal("スキル：なし", play.Label("SealSkillDisp/Label-Name"));
        Assert.Equal("4/5", play.Label("Sprite-Cost/Label"));
        // The seal is set once more before leaving, so the Status page and the saved setting show
        // First Aid at a cost of 5.
        play.Do("click Button-SealIcon000", "click Sprite-PopupSeal/Button-ActionButton", "wait 0.1", "click Button-back", "wait 2.2");
        Assert.Equal("スキル：First Aid", play.Label("Sprite-Skill/Label-Name"));
        Assert.Equal("5/5", play.Label("Sprite-Param/Label-Ec"));
        play.Stop();
        Assert.Contains("\"set_skill\":1,\"set_wep\":1,\"set_amr\":1,\"set_seal\":1", Setting(play));
        Assert.Equal(5L, play.Status()["ec"]);
    }
}
