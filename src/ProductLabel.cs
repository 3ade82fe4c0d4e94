/*
 * Shows one in-app product from Purchases.products: its name, a status or description line, a
 * check when it is permanently owned, and its price while it can still be bought. Start subscribes
 * this label to its product, then draws it once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProductLabel : MonoBehaviour
{
	public Purchases.Products product;

	private void Start()
	{
		Purchases.products[product].Subscribe(this);

		Refresh();
	}

	public void Purchase()
	{
		Purchases.Purchase(product);
	}

	private string GetDescription()
	{
		if (product == Purchases.Products.DoubleStars)
		{
			return Localization.GetText(291);
		}

		return string.Empty;
	}

	public void Refresh()
	{
		Product _prod = Purchases.products[product];

		transform.Find("name").GetComponent<Text>().text = _prod.name;

		string _description = GetDescription();

		// The order matters: an uninitialized product shows text 170, but a pending purchase, or a
		// purchased non-permanent product, overrides it with text 171.
		if (!_prod.initialized)
		{
			_description = Localization.GetText(170);
		}

		if ((!_prod.permanent && _prod.purchased) || _prod.pending)
		{
			_description = Localization.GetText(171);
		}

		transform.Find("description").GetComponent<Text>().text = _description;

		transform.Find("check").gameObject.SetActive(_prod.permanent && _prod.purchased);

		if (product == Purchases.Products.Supporter)
		{
			if (_prod.permanent && _prod.purchased)
			{
				transform.Find("left").gameObject.SetActive(false);
			}
			else
			{
				transform.Find("left").gameObject.SetActive(true);

				int _count = Purchases.GetSupporter();

				// For the supporter product, the count from Purchases fills the {0} of text 266,
				// and the second argument picks the wording for a count other than one.
				transform.Find("left").GetComponent<Text>().text = Localization.GetText(266, _count != 1).Replace("{0}", _count.ToString());
			}
		}

		// The price tag shows only for initialized products that are neither purchased nor
		// pending, though the price text is written for any initialized product.
		transform.Find("temp").gameObject.SetActive(_prod.initialized && (!_prod.purchased) && (!_prod.pending));

		if (_prod.initialized)
		{
			transform.Find("temp/text").GetComponent<Text>().text = _prod.prize;
		}
	}
}
