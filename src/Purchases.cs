/*
 * Lists the two in-app products and runs their purchase through Billing. Purchase marks a product
 * pending, waits for Billing's answer, applies the product's effect if it was paid, and refreshes
 * the product's labels in either case.
 */
using System.Collections.Generic;

/// <summary>
/// The in-app products, bought through the store's billing service.
/// </summary>
public static class Purchases
{
	public enum Products
	{
		DoubleStars,
		Supporter
	}

	public static Dictionary<Products, Product> products = new Dictionary<Products, Product>
	{
		{ Products.DoubleStars, Listed(Products.DoubleStars, true) },
		{ Products.Supporter, Listed(Products.Supporter, false) }
	};

	private static Product Listed(Products _product, bool _permanent)
	{
		Product product = new Product();
		product.name = Localization.GetText(180 + (int)_product);
		product.permanent = _permanent;
		// initialized is false when Billing does not list the product's name.
		product.initialized = Billing.products.TryGetValue(_product.ToString(), out product.prize);
		return product;
	}

	/// <summary>
	/// Pending while billing answers; paid, the product takes effect.
	/// </summary>
	public static void Purchase(Products _product)
	{
		Product product = products[_product];
		product.pending = true;
		product.Changed();
		Billing.Purchase(_product.ToString(), paid =>
		{
			product.pending = false;
			if (paid)
			{
				// Only a permanent product stays marked purchased; Supporter can be bought again,
				// and each payment raises its saved count by one.
				product.purchased = product.permanent;
				if (_product == Products.DoubleStars)
				{
					Stats.doubleStars = true;
				}
				else
				{
					SPlayerPrefs.SetInt("supporter", GetSupporter() + 1);
					Stats.supporterBought = 1;
					Stats.noAds = true;
				}
				Stats.Save();
			}
			product.Changed();
		});
	}

	/// <summary>
	/// Supporter packs bought.
	/// </summary>
	public static int GetSupporter()
	{
		return SPlayerPrefs.GetInt("supporter", 0);
	}
}
