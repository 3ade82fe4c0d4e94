// Stand-in for the store's billing service: it lists the products with their price texts and
// answers every purchase unpaid. Only a test's own call, Billing.SetPaying(true), makes it pay.
using System;
using System.Collections.Generic;

public static class Billing
{
	public static readonly Dictionary<string, string> products = new Dictionary<string, string>
	{
		{ "DoubleStars", "1.99 €" },
		{ "Supporter", "0.99 €" }
	};

	private static bool paying;

	public static void SetPaying(bool _paying)
	{
		paying = _paying;
	}

	public static void Purchase(string _product, Action<bool> _answer)
	{
		_answer(paying);
	}

	internal static void Reset()
	{
		paying = false;
	}
}
