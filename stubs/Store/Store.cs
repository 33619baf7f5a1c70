// Stands in for the platform's in-app billing service. It answers unpaid, always: a purchase fails with a
// reason, a product is never owned, a restore finds nothing. No setting, key, date, argument or environment
// variable makes it answer paid; only code among the tests may set it paid, by assigning Paid.
using System;

public static class Store
{
	// The products the account has paid for: none. Nothing outside tests/ assigns it.
	public static string[] Paid = new string[0];

	// Asks to buy a product; the answer comes back through bought(id) or failed(reason).
	public static void Purchase(string id, Action<string> bought, Action<string> failed)
	{
		if (Owned(id)) bought(id);
		else failed("purchase of " + id + " failed: payment declined");
	}

	public static bool Owned(string id) { return Array.IndexOf(Paid, id) >= 0; }

	// The products a restore finds owned.
	public static string[] Restore() { return (string[])Paid.Clone(); }
}
