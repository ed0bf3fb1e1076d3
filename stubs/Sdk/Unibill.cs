// Stand-in for the Unibill in-app billing plugin: reads its items from Resources/unibillInventory.json
// and answers as a store where nothing is paid; only a test may mark an item paid.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using Unibill.Impl;

namespace Unibill.Impl
{
	/// <summary>
	/// Only two states exist here. The real UnibillState also has SUCCESS_WITH_ERRORS, which this
	/// stub never reports.
	/// </summary>
	public enum UnibillState { SUCCESS, CRITICAL_ERROR }
	public enum UnibillError { UNIBILL_MISSING_INVENTORY, UNIBILL_BILLING_UNAVAILABLE, UNIBILL_BILLING_RESTRICTED }
	public enum PurchaseFailureReason { PAYMENT_DECLINED, UNIBILL_BILLING_RESTRICTED }
}

namespace Unibill
{
	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem { get; internal set; }
		public string Receipt { get; internal set; }
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem { get; internal set; }
		public PurchaseFailureReason Reason { get; internal set; }
	}

	public class PurchasableItem
	{
		public string Id { get; internal set; }
		public string name { get; internal set; }
		public string isoCurrencySymbol { get; internal set; }
		public decimal priceInLocalCurrency { get; internal set; }
	}

	public static class Unibiller
	{
		// Setting for the host and tests: the billing service is unavailable.
		public static bool FailInitialise;

		public static event Action<UnibillState> onBillerReady;
		public static event Action<bool> onTransactionsRestored;
		public static event Action<PurchaseFailedEvent> onPurchaseFailed;
		public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
		/// <summary>
		/// Nothing in this stub raises onPurchaseDeferred. The real biller raises it for purchases
		/// that wait for approval, such as iOS Ask to Buy.
		/// </summary>
		public static event Action<PurchasableItem> onPurchaseDeferred;

		public static UnibillError[] Errors { get; private set; } = new UnibillError[0];

		static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
		static readonly Dictionary<string, int> counts = new Dictionary<string, int>();
		static readonly HashSet<string> paid = new HashSet<string>();
		static bool ready;
		// The store answers a purchase or restore a moment later, as a real one does after its own dialog.
		const float AnswerDelay = 1f;
		static readonly List<(float due, Action answer)> answers = new List<(float, Action)>();
		static Store store;

		class Store : MonoBehaviour
		{
			void Update()
			{
				foreach (var a in answers.ToArray())
					if (a.due <= Time.realtimeSinceStartup) { answers.Remove(a); a.answer(); }
			}
		}

		static void Later(Action answer)
		{
			if (store == null)
			{
				answers.Clear();
				GameObject go = new GameObject("~Unibill");
				UnityEngine.Object.DontDestroyOnLoad(go);
				store = go.AddComponent<Store>();
			}
			answers.Add((Time.realtimeSinceStartup + AnswerDelay, answer));
		}

		public static void MarkPaidForTest(string id) { paid.Add(id); }
		public static void ResetForTest() { paid.Clear(); counts.Clear(); answers.Clear(); }

		public static void Initialise()
		{
			items.Clear();
			List<UnibillError> errors = new List<UnibillError>();
			TextAsset inventory = Resources.Load<TextAsset>("unibillInventory");
			if (inventory == null) errors.Add(UnibillError.UNIBILL_MISSING_INVENTORY);
			else
				foreach (JsonElement e in JsonDocument.Parse(inventory.text).RootElement.GetProperty("items").EnumerateArray())
				{
					PurchasableItem item = new PurchasableItem
					{
						Id = e.GetProperty("id").GetString(),
						name = e.GetProperty("name").GetString(),
						isoCurrencySymbol = e.GetProperty("currency").GetString(),
						priceInLocalCurrency = e.GetProperty("price").GetDecimal()
					};
					items[item.Id] = item;
				}
			if (FailInitialise) errors.Add(UnibillError.UNIBILL_BILLING_UNAVAILABLE);
			Errors = errors.ToArray();
			ready = inventory != null && !FailInitialise;
			UnibillState state = ready ? UnibillState.SUCCESS : UnibillState.CRITICAL_ERROR;
			EngineHost.Print("unibill: initialised, " + items.Count + " items, " + state);
			onBillerReady?.Invoke(state);
		}

		public static void initiatePurchase(string id)
		{
			PurchasableItem item;
			if (!ready || !items.TryGetValue(id, out item)) { EngineHost.Print("unibill: cannot purchase " + id + (ready ? ": unknown item" : ": biller not ready")); return; }
			EngineHost.Print("unibill: purchase of " + id + " asked");
			Later(() => Answer(item));
		}

		static void Answer(PurchasableItem item)
		{
			string id = item.Id;
			if (!paid.Contains(id))
			{
				PurchaseFailureReason reason = PurchaseFailureReason.PAYMENT_DECLINED;
				EngineHost.Print("unibill: purchase of " + id + " failed: " + reason);
				onPurchaseFailed?.Invoke(new PurchaseFailedEvent { PurchasedItem = item, Reason = reason });
				return;
			}
			Complete(item, "purchase");
		}

		public static void restoreTransactions()
		{
			EngineHost.Print("unibill: restore asked");
			Later(Restore);
		}

		static void Restore()
		{
			if (ready) foreach (string id in paid) if (items.ContainsKey(id)) Complete(items[id], "restore");
			EngineHost.Print("unibill: restore " + (ready ? "finished" : "failed"));
			onTransactionsRestored?.Invoke(ready);
		}

		static void Complete(PurchasableItem item, string how)
		{
			counts.TryGetValue(item.Id, out int n);
			counts[item.Id] = how == "restore" ? Math.Max(n, 1) : n + 1;
			EngineHost.Print("unibill: " + how + " of " + item.Id + " completed (" + item.priceInLocalCurrency + " " + item.isoCurrencySymbol + ")");
			// The receipt here is a made-up string such as "purchase:id:2" or "restore:id:1", not
			// a store receipt as the real biller gives.
			onPurchaseCompleteEvent?.Invoke(new PurchaseEvent { PurchasedItem = item, Receipt = how + ":" + item.Id + ":" + counts[item.Id] });
		}

		public static int GetPurchaseCount(PurchasableItem item)
		{
			counts.TryGetValue(item.Id, out int n);
			return n;
		}
	}
}
