/// <summary>
/// A product that the WildTangent store sells, as the inspector lists it.
/// </summary>
[System.Serializable]
public class GameStoreManagerWT_product
{
	public string m_ProductId;
	public string m_PriceString;
}
