// Stand-in for the Unibill in-app purchase plug-in and the app store behind it. The inventory
// comes from src/Resources/unibillInventory.json; currency balances are kept in PlayerPrefs and
// purchase counts in memory. The store answers every purchase unpaid (onPurchaseFailed); only a
// test's own call (CompletePurchase, internal) completes one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id { get; internal set; }
	public string name { get; internal set; }
	public string description { get; internal set; }
	public string localizedPriceString { get; internal set; }
	internal bool consumable;
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseComplete;

	static PurchasableItem[] items;
	static string[] currencies;
	static Dictionary<string, Dictionary<string, decimal>> awards;
	static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();

	static void Load()
	{
		if (items != null) return;
		TextAsset inventory = (TextAsset)Resources.Load("unibillInventory.json");
		using (JsonDocument doc = JsonDocument.Parse(inventory.text))
		{
			items = doc.RootElement.GetProperty("items").EnumerateArray().Select(i => new PurchasableItem
			{
				Id = i.GetProperty("id").GetString(),
				name = i.GetProperty("name").GetString(),
				description = i.GetProperty("description").GetString(),
				localizedPriceString = i.GetProperty("price").GetString(),
				consumable = i.GetProperty("consumable").GetBoolean()
			}).ToArray();
			awards = new Dictionary<string, Dictionary<string, decimal>>();
			foreach (JsonElement c in doc.RootElement.GetProperty("currencies").EnumerateArray())
				awards[c.GetProperty("id").GetString()] = c.GetProperty("awards").EnumerateObject().ToDictionary(p => p.Name, p => p.Value.GetDecimal());
			currencies = awards.Keys.ToArray();
		}
	}

	public static PurchasableItem[] AllPurchasableItems { get { Load(); return items; } }
	public static PurchasableItem[] AllConsumablePurchasableItems { get { Load(); return items.Where(i => i.consumable).ToArray(); } }
	public static string[] AllCurrencies { get { Load(); return currencies; } }

	public static void Initialise()
	{
		Load();
		// This reports SUCCESS at once from the local inventory. The real plug-in reports only
		// after reaching the store, and it can also report SUCCESS_WITH_ERRORS or CRITICAL_ERROR.
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(string purchasableId)
	{
		PurchasableItem item = AllPurchasableItems.FirstOrDefault(i => i.Id == purchasableId);
		if (item == null) { Debug.LogError("Unibill: unknown purchasable " + purchasableId); return; }
		initiatePurchase(item);
	}

	public static void initiatePurchase(PurchasableItem item)
	{
		Debug.Log("Store: purchase of " + item.Id + " not paid");
		if (onPurchaseFailed != null) onPurchaseFailed(item);
	}

	public static void restoreTransactions()
	{
		// Nothing is replayed here. The real plug-in asks the store and sends earlier
		// non-consumable purchases through onPurchaseComplete before it reports the restore.
		Debug.Log("Store: no purchases to restore");
		if (onTransactionsRestored != null) onTransactionsRestored(true);
	}

	public static int GetPurchaseCount(PurchasableItem item) { int count; return purchases.TryGetValue(item.Id, out count) ? count : 0; }

	public static decimal GetCurrencyBalance(string currencyId)
	{
		string saved = PlayerPrefs.GetString("Unibill.balance." + currencyId);
		return saved.Length == 0 ? 0m : decimal.Parse(saved, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static void CreditBalance(string currencyId, decimal amount)
	{
		PlayerPrefs.SetString("Unibill.balance." + currencyId, (GetCurrencyBalance(currencyId) + amount).ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	/// <summary>Takes the amount when the balance holds it; false otherwise.</summary>
	public static bool DebitBalance(string currencyId, decimal amount)
	{
		if (GetCurrencyBalance(currencyId) < amount) return false;
		CreditBalance(currencyId, -amount);
		return true;
	}

	/// <summary>What a paid purchase does: counts it, awards its currency and tells the listeners. Tests only.</summary>
	internal static void CompletePurchase(string purchasableId)
	{
		PurchasableItem item = AllPurchasableItems.First(i => i.Id == purchasableId);
		purchases[item.Id] = GetPurchaseCount(item) + 1;
		foreach (KeyValuePair<string, Dictionary<string, decimal>> currency in awards)
			if (currency.Value.ContainsKey(item.Id)) CreditBalance(currency.Key, currency.Value[item.Id]);
		PlayerPrefs.Save();
		if (onPurchaseComplete != null) onPurchaseComplete(item);
	}

	/// <summary>Forgets the listeners, the inventory and the purchases, as a fresh start of the program would. Tests only.</summary>
	internal static void Reset()
	{
		onBillerReady = null; onTransactionsRestored = null; onPurchaseCancelled = null; onPurchaseFailed = null; onPurchaseComplete = null;
		items = null; purchases.Clear();
	}
}
