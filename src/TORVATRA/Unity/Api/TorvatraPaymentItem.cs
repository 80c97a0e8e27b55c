/*
 * Holds one line of a payment and converts it to and from the PaymentItem type, which stores
 * UnitPrice and Quantity as nullable values.
 */
using System;

namespace TORVATRA.Unity.Api
{
    [Serializable]
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraPaymentItem
    {
        public TorvatraPaymentItem() { }

        /// <summary>
        /// Sets every field except ItemId, which stays null until it is assigned.
        /// </summary>
        public TorvatraPaymentItem(string name, int unitPrice, int quantity, string imageUrl, string description)
        {
            this.ItemName = name;
            this.UnitPrice = unitPrice;
            this.Quantity = quantity;
            this.ImageUrl = imageUrl;
            this.Description = description;
        }


        public string ItemId { get; set; }

        public string ItemName { get; set; }

        public int UnitPrice { get; set; }

        public int Quantity { get; set; }

        public string ImageUrl { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Copies all six fields. The int values become nullable ones that always have a value.
        /// </summary>
        public PaymentItem Compat()
        {
            var paymentItem = new PaymentItem();
            paymentItem.itemId = this.ItemId;
            paymentItem.itemName = this.ItemName;
            paymentItem.unitPrice = this.UnitPrice;
            paymentItem.quantity = this.Quantity;
            paymentItem.imageUrl = this.ImageUrl;
            paymentItem.description = this.Description;
            return paymentItem;
        }

        /// <summary>
        /// A missing unitPrice or quantity becomes 0. For example, a PaymentItem with quantity null
        /// and unitPrice 300 yields Quantity 0 and UnitPrice 300.
        /// </summary>
        public static implicit operator TorvatraPaymentItem(PaymentItem other)
        {
            var paymentItem = new TorvatraPaymentItem();
            paymentItem.ItemId = other.itemId;
            paymentItem.ItemName = other.itemName;
            paymentItem.UnitPrice = other.unitPrice == null ? 0 : other.unitPrice.Value;
            paymentItem.Quantity = other.quantity == null ? 0 : other.quantity.Value;
            paymentItem.ImageUrl = other.imageUrl;
            paymentItem.Description = other.description;
            return paymentItem;
        }
    }
}
