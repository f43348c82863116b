// Stand-in for the Unibill billing plug-in (no store here). It answers unpaid: no purchase goes
// through and a restore finds nothing; only a test's own call to RecordPurchase records one.
using System;
using System.Collections.Generic;
using Unibill;

namespace Unibill
{
	public enum UnibillState { SUCCESS }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();

	public static void Initialise()
	{
		Console.WriteLine("billing: ready");
		if (onBillerReady != null) { onBillerReady(UnibillState.SUCCESS); }
	}

	public static int GetPurchaseCount(string item) { return purchases.TryGetValue(item, out int n) ? n : 0; }

	public static void initiatePurchase(string item, string payload) { Console.WriteLine("billing: purchase of " + item + " not paid"); }

	public static void restoreTransactions() { Console.WriteLine("billing: restore found nothing"); }

	/// <summary>For tests only: nothing in the game or the example calls it.</summary>
	public static void RecordPurchase(string item) { purchases[item] = GetPurchaseCount(item) + 1; }
}
