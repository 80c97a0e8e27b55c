/// <summary>
/// One product banner of the purchase list: the product entry as the server lists it.
/// </summary>
public class CreatePurchaseItemBannerModel : PurchaseOpenModel
{
}
