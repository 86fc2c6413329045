// Stand-in for Unibill's PurchasableItem; not the library. An item knows its id, a title made from the id
// and a fixed localized price; it is never bought (see Unibiller).
public class PurchasableItem
{
	internal PurchasableItem(string id)
	{
		Id = id;
		localizedTitle = id.Substring(id.LastIndexOf('.') + 1);
		localizedPriceString = "$0.99";
	}

	public string Id { get; private set; }
	public string localizedTitle { get; private set; }
	public string localizedPriceString { get; private set; }
}
