using System.Collections.Generic;

/// <summary>
/// A product of the store as the billing service lists it, and the labels that show it.
/// </summary>
public class Product
{
	public string name;

	/// <summary>
	/// The price text.
	/// </summary>
	public string prize;

	public bool initialized;

	public bool permanent;

	public bool purchased;

	public bool pending;

	private List<ProductLabel> labels = new List<ProductLabel>();

	public void Subscribe(ProductLabel _label)
	{
		labels.Add(_label);
	}

	public void Changed()
	{
		foreach (ProductLabel label in labels)
		{
			if (label)
			{
				label.Refresh();
			}
		}
	}
}
