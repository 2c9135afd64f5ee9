/*
 * The player's coins, kept across runs.
 */
using UnityEngine;

public class CurrencyManager
{
	/// <summary>
	/// Key of the persisted coin count; with no saved value the count starts at 0.
	/// </summary>
	private const string COINS = "coins";

	public static int GetCurrentMoney()
	{
		return PersistedValue.getPersistedInt(COINS, 0).getValue();
	}

	public static void AddMoney(int amount)
	{
		// Reads the stored total and writes back the sum, so each call adds to what earlier runs
		// kept.
		PersistedValue.getPersistedInt(COINS, 0).setValue(GetCurrentMoney() + amount);
	}

	public static void SpendMoney(int amount)
	{
		PersistedValue.getPersistedInt(COINS, 0).setValue(GetCurrentMoney() - amount);
	}
}
