/*
 * One static readonly key, read without an instance as ExchangeShop.SHOP_ID.
 */
namespace DefsCache
{
    class ExchangeShop
    {
        /// <summary>ShopId</summary>
        public static readonly string SHOP_ID = "ShopId";
    }
}
