/// <summary>
/// Told by ShopWindow when it closes.
/// </summary>
public interface ShopWindow_listner
{
	void OnShopWindowClosed();
}
