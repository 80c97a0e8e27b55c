/*
 * Builds a payment request whose path is payment/{Guid}/{Selector}/{AppId}, plus PaymentId when it
 * is set. The body is the Compat form of Payment, serialized by JsonMapper. Responses are wrapped
 * in TorvatraPaymentResponse.
 */
using System;
using TORVATRA.Unity.Json;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraPaymentRequest : TorvatraRequest<TorvatraPaymentResponse>
    {
        public TorvatraPaymentRequest(TorvatraApi api) : base(api)
        {
            this.Selector = "@self";
            this.AppId = "@app";
        }

        public string Guid { get; set; }

        public string Selector { get; set; }

        public string AppId { get; set; }

        public string PaymentId { get; set; }

        public TorvatraPayment Payment { get; set; }

        protected override void BuildEndpoint(UriBuilder uri)
        {
            NetUtility.AppendEncodedPath(uri, "payment");
            NetUtility.AppendEncodedPath(uri, Guid);
            NetUtility.AppendEncodedPath(uri, Selector);
            NetUtility.AppendEncodedPath(uri, AppId);
            if (PaymentId != null)
            {
                NetUtility.AppendEncodedPath(uri, PaymentId);
            }
        }

        /// <summary>
        /// Without a Payment, the body comes from the base class.
        /// </summary>
        protected override string GetJson()
        {
            if(Payment != null)
                return JsonMapper.ToJson(Payment.Compat());
            return base.GetJson();
        }

        protected override TorvatraPaymentResponse GetTorvatraResponse(RawResult response)
        {
            return new TorvatraPaymentResponse(this, response);
        }

        /// <summary>
        /// Reads and writes the format entry of the shared Parameters collection, cast to String.
        /// </summary>
        internal String getFormat()
        {
            return (String)Parameters["format"];
        }

        internal void setFormat(String format)
        {
            Parameters["format"] = format;
        }
    }
}
