using System.Collections.Generic;

/// <summary>
/// Told by GameStoreManager what its store answered.
/// </summary>
public interface GameStoreListner
{
	void PurchaseSuccessful(GooglePurchase purchase);
	void PurchaseSuccessful(AmazonReceipt purchase);
	void PurchaseSuccessfulWT(string product_id);
	void PurchaseOrRestoreFailed(string error);
	void OnAutomaticRestoreSuccessful(List<GooglePurchase> purchases);
	void OnProductListAvailable();
}
