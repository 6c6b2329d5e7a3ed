// Stand-in for the Unibill in-app purchase plug-in: answers unpaid; items and prices come from Inventory.txt shipped beside the game.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id { get; private set; }
	public string localizedPriceString { get; private set; }

	internal PurchasableItem(string id, string localizedPriceString)
	{
		Id = id;
		this.localizedPriceString = localizedPriceString;
	}
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseRefunded;
	public static event Action<bool> onTransactionsRestored;

	static Dictionary<string, PurchasableItem> _items;
	static readonly Dictionary<string, int> _counts = new Dictionary<string, int>();

	static Unibiller()
	{
		EngineHost.OnReset += () =>
		{
			onBillerReady = null;
			onPurchaseComplete = onPurchaseCancelled = onPurchaseFailed = onPurchaseRefunded = null;
			onTransactionsRestored = null;
			_items = null;
			_counts.Clear();
		};
	}

	// The inventory: one item per line, "product id<TAB>localized price".
	public static string InventoryPath { get { return Path.Combine(AppContext.BaseDirectory, "Inventory.txt"); } }

	static Dictionary<string, PurchasableItem> ReadInventory(out bool hadErrors)
	{
		hadErrors = false;
		if (!File.Exists(InventoryPath)) return null;
		Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
		foreach (string line in File.ReadAllLines(InventoryPath))
		{
			if (line.Trim().Length == 0) continue;
			string[] parts = line.Split('\t');
			if (parts.Length != 2 || parts[0].Trim().Length == 0) { hadErrors = true; continue; }
			items[parts[0].Trim()] = new PurchasableItem(parts[0].Trim(), parts[1].Trim());
		}
		return items;
	}

	public static void Initialise()
	{
		if (_items != null) return;
		bool hadErrors;
		_items = ReadInventory(out hadErrors);
		if (_items == null) Debug.LogError("Unibill: inventory not found at " + InventoryPath);
		UnibillState state = _items == null ? UnibillState.CRITICAL_ERROR : hadErrors ? UnibillState.SUCCESS_WITH_ERRORS : UnibillState.SUCCESS;
		if (onBillerReady != null) onBillerReady(state);
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		PurchasableItem item;
		return _items != null && id != null && _items.TryGetValue(id, out item) ? item : null;
	}

	public static int GetPurchaseCount(string id)
	{
		int count;
		return id != null && _counts.TryGetValue(id, out count) ? count : 0;
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		return item == null ? 0 : GetPurchaseCount(item.Id);
	}

	public static void initiatePurchase(string purchasableId)
	{
		if (_items != null && GetPurchasableItemById(purchasableId) == null)
			Debug.LogWarning("Unable to purchase unknown item with id: " + purchasableId);
		initiatePurchase(GetPurchasableItemById(purchasableId));
	}

	// No payment can be made here: every purchase ends cancelled.
	public static void initiatePurchase(PurchasableItem item)
	{
		if (_items == null) { Debug.LogError("Unibill: not initialised"); return; }
		if (item == null) { Debug.LogError("Trying to purchase null PurchasableItem"); return; }
		if (onPurchaseCancelled != null) onPurchaseCancelled(item);
	}

	// Nothing was ever paid for, so a restore restores nothing and reports success.
	public static void restoreTransactions()
	{
		if (_items == null) { Debug.LogError("Unibill: not initialised"); return; }
		if (onTransactionsRestored != null) onTransactionsRestored(true);
	}

	// TEST-ONLY: a test's own call records one purchase of an inventory item (as if paid), then raises onPurchaseComplete.
	// Nothing in the game, no setting, key, start argument or date calls it.
	public static void RecordTestPurchase(string id)
	{
		bool hadErrors;
		Dictionary<string, PurchasableItem> items = _items ?? ReadInventory(out hadErrors);
		PurchasableItem item;
		if (items == null || id == null || !items.TryGetValue(id, out item))
			throw new ArgumentException("Not an inventory item: " + id);
		_counts[id] = GetPurchaseCount(id) + 1;
		if (onPurchaseComplete != null) onPurchaseComplete(item);
	}
}
