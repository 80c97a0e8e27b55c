/*
 * Carries the outcome of a sell: Response is filled from JSON by DeSerialize and the outer
 * constructor copies its two counts, so DeSerialize has to run first or both read 0.
 */
using UniRx;
using System.Collections.Generic;

namespace Torrenia.Fc.Present
{
    public class PresentSellInfo
    {
        public int SaleCount { get; private set; }
        public int TotalPrice { get; private set; }

        public PresentSellInfo(Response info)
        {
            SaleCount = info.sale_cnt;
            TotalPrice = info.total_price;
        }

        public class Response
        {
            public int sale_cnt { get; private set; }     //売却個数
            public int total_price { get; private set; }       //総売却額
            public void DeSerialize(System.Collections.Generic.Dictionary<string, object> jsonObj)
            {
                sale_cnt = JsonObject.GetIntegerForKey(jsonObj,"sale_cnt");
                total_price = JsonObject.GetIntegerForKey(jsonObj,"total_price");
            }
        }
    }
}
