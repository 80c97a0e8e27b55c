/*
 * Turns a payment response into a read-only list of TorvatraPayment, converting each parsed
 * Payment through its implicit operator.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraPaymentResponse : TorvatraResponse
    {
        public TorvatraPaymentResponse(TorvatraPaymentRequest request, RawResult response) : base(request, response)
        {
        }

        public ReadOnlyCollection<TorvatraPayment> Payments { get; private set; }

        /// <summary>
        /// Every branch assigns Payments. It gets an empty collection when the call failed or no
        /// entry was parsed, so once LoadJson has run readers need no null check.
        /// </summary>
        protected override void LoadJson(RawResult response)
        {
            if (IsSuccess)
            {
                var result = LoadEntry<Payment>(response);
                if (result.GetEntry() != null)
                {
                    Payments = new ReadOnlyCollection<TorvatraPayment>(result.GetEntry().Select(x => (TorvatraPayment)x).ToList());
                }
                else
                {
                    Payments = new ReadOnlyCollection<TorvatraPayment>(new TorvatraPayment[] { });
                }

            }
            else
            {
                Payments = new ReadOnlyCollection<TorvatraPayment>(new TorvatraPayment[] { });
            }
        }
    }
}
