// The game server stand-in's shop requests: the clover products (seed.json "clover_products"), the
// free casual draw used, and the purchases the billing stand-in reported, registered once per order.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

public sealed partial class GameServer
{
    public sealed partial class User
    {
        // The user's registered purchases: order id and product id.
        public readonly List<string[]> purchases = new List<string[]>();
    }

    partial void ShopHandlers()
    {
        handlers["1"] = CloverProducts;
        handlers["1213"] = FreeGachaUsed;
        handlers["1222"] = f => RegisterPurchase(Caller(f), f.GetValueOrDefault("order_id", ""), f.GetValueOrDefault("sku", ""), f.GetValueOrDefault("token", ""));
        handlers["1221"] = RegisterReceipt;
    }

    // 1: the products of the clover shop, one entry each: product_id, yen, clover.
    object CloverProducts(Dictionary<string, string> f)
    {
        return seed["clover_products"].AsArray().Select(p => new Dictionary<string, object>
        {
            ["product_id"] = (string)p["product_id"], ["yen"] = (int)p["yen"], ["clover"] = (int)p["clover"],
        }).ToList();
    }

    // 1213 (act_type "ins"): the user has used the free casual draw; the notices' gacha flag follows.
    object FreeGachaUsed(Dictionary<string, string> f)
    {
        if (f.GetValueOrDefault("act_type") != "ins") return null;
        Caller(f).freeGachaUsed = true;
        return List(new Dictionary<string, object> { ["status"] = "OK" });
    }

    // 1221: an App Store receipt, read as the store would verify it: its transaction_id and product_id.
    object RegisterReceipt(Dictionary<string, string> f)
    {
        User user = Caller(f);
        string receipt = f.GetValueOrDefault("receipt", "");
        if (receipt.Length == 0) return RegisterPurchase(user, "", "", "");
        try
        {
            JsonNode r = JsonNode.Parse(receipt);
            string order = (string)r?["transaction_id"] ?? "", product = (string)r?["product_id"] ?? "";
            return RegisterPurchase(user, order, product, receipt);
        }
        catch (System.Exception e) when (e is JsonException || e is System.InvalidOperationException)
        {
            return PurchaseError(1);
        }
    }

    // A purchase reported by the store: [{status "OK", clover, yen}] grants the product's clovers;
    // [{status "DUPLI"}] for an order registered before; [{status "NG", error}]: 1 a product the shop
    // does not sell, 2 the order, product or token missing.
    object RegisterPurchase(User user, string order, string sku, string token)
    {
        if (order.Length == 0 || sku.Length == 0 || token.Length == 0) return PurchaseError(2);
        JsonNode product = seed["clover_products"].AsArray().FirstOrDefault(p => (string)p["product_id"] == sku);
        if (product == null) return PurchaseError(1);
        if (Users.Any(u => u.purchases.Any(p => p[0] == order))) return List(new Dictionary<string, object> { ["status"] = "DUPLI" });
        user.purchases.Add(new[] { order, sku });
        return List(new Dictionary<string, object> { ["status"] = "OK", ["clover"] = (int)product["clover"], ["yen"] = (int)product["yen"] });
    }

    static object PurchaseError(int error)
    {
        return List(new Dictionary<string, object> { ["status"] = "NG", ["error"] = error });
    }
}
