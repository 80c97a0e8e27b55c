/*
 * Holds one payment order and maps it field by field to and from the Payment type used for JSON.
 * Compat produces the outgoing form, and the implicit conversion from Payment builds this class
 * from parsed results. OpenTransactionDialog hands TransactionUrl to Torvatra.OpenWebView with
 * WebViewPage.Payment. PaymentItems starts as an empty list, so Compat works on a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TORVATRA.Unity.Api
{
    [Serializable]
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraPayment
    {
        public TorvatraPayment()
        {
            this.PaymentItems = new List<TorvatraPaymentItem>();
        }

        public string PaymentId { get; set; }

        public string AppId { get; set; }

        public string UserId { get; set; }

        public PaymentStatus Status { get; set; }

        public string CallbackUrl { get; set; }

        public string FinishPageUrl { get; set; }

        public string TransactionUrl { get; set; }

        public string Message { get; set; }

        public IList<TorvatraPaymentItem> PaymentItems { get; set; }

        [TypeConverter(typeof(TorvatraDateTimeConverter))]
        public DateTime? OrderedTime { get; set; }

        [TypeConverter(typeof(TorvatraDateTimeConverter))]
        public DateTime? ExecutedTime { get; set; }

        /// <summary>
        /// Throws InvalidOperationException when TransactionUrl is null or empty, before any web
        /// view is opened.
        /// </summary>
        public void OpenTransactionDialog()
        {
            if(string.IsNullOrEmpty(this.TransactionUrl))
            {
                throw new InvalidOperationException("TransactionUrl property must be specified.");
            }
            Torvatra.OpenWebView(WebViewPage.Payment, this.TransactionUrl);
        }

        /// <summary>
        /// Status is written as its integer value, and each item goes through
        /// TorvatraPaymentItem.Compat. PaymentItems must not be set to null, or Select throws
        /// ArgumentNullException.
        /// </summary>
        public Payment Compat()
        {
            var payment = new Payment();
            payment.paymentId = this.PaymentId;
            payment.appId = this.AppId;
            payment.userId = this.UserId;
            payment.status = (int)this.Status;
            payment.callbackUrl = this.CallbackUrl;
            payment.finishPageUrl = this.FinishPageUrl;
            payment.transactionUrl = this.TransactionUrl;
            payment.message = this.Message;
            payment.paymentItems = this.PaymentItems.Select(x => x.Compat()).ToList();
            payment.orderedTime = this.OrderedTime;
            payment.executedTime = this.ExecutedTime;
            return payment;
        }

        /// <summary>
        /// other.status must have a value, because Nullable.Value throws InvalidOperationException
        /// otherwise. Its integer is cast back to PaymentStatus without a range check.
        /// other.paymentItems must be non-null.
        /// </summary>
        public static implicit operator TorvatraPayment(Payment other)
        {
            var payment = new TorvatraPayment();
            payment.PaymentId = other.paymentId;
            payment.AppId = other.appId;
            payment.UserId = other.userId;
            payment.Status = (PaymentStatus)other.status.Value;
            payment.CallbackUrl = other.callbackUrl;
            payment.FinishPageUrl = other.finishPageUrl;
            payment.TransactionUrl = other.transactionUrl;
            payment.Message = other.message;
            payment.PaymentItems = other.paymentItems.Select(x => (TorvatraPaymentItem)x).ToList();
            payment.OrderedTime = other.orderedTime;
            payment.ExecutedTime = other.executedTime;
            return payment;
        }
    }
}
