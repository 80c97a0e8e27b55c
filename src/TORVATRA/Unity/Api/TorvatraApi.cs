/*
 * Provides the abstract base for API gateways and a batch gateway whose methods build
 * preconfigured request objects without sending them. The static constructor runs once, before the
 * first use of either class, and sets process-wide state: JSON importers between string and int,
 * the default timeout and, in sandbox mode, a certificate validation callback. Each instance
 * starts with its own empty AdditionalParameters dictionary.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using TORVATRA.Unity;
using TORVATRA.Unity.Json;

namespace TORVATRA.Unity.Api 
{
    
    /**
     * This is a gateway class to TORVATRA SDK API functionality, allowing clients
     * access to request builders for individual service requests.
     */
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public abstract class TorvatraApi 
    {
        internal IDictionary<string, string> AdditionalParameters { get; set; }

        protected TorvatraApi()
        {
            AdditionalParameters = new Dictionary<string, string>();
        }

        static TorvatraApi()
        {
            // Lets JSON values that arrive as strings fill int fields, so "42" becomes 42;
            // int.Parse throws FormatException on text that is not an integer.
            JsonMapper.RegisterImporter<string, int>((input) => {
                return int.Parse(input);
            });

            // The reverse mapping lets int values fill string fields, so 42 becomes "42".
            JsonMapper.RegisterImporter<int, string>((input) => {
                return input.ToString();
            });

            // REST APIはHTTPSで実装されているが、サンドボックス環境では証明書が信頼されていないため
            // 通信できるようにREST APIのホストに限り証明書チェックを行わないようにする
            if (SdkPlugin.settings.IsSandbox())
            {
                // ServicePointManager is process-wide, so this callback applies to every
                // HttpWebRequest in the process. A certificate passes when it has no policy
                // errors, or when the sender is an HttpWebRequest whose host equals the configured
                // REST API host.
                ServicePointManager.ServerCertificateValidationCallback = delegate (
                    System.Object sender,
                    X509Certificate certificate,
                    X509Chain chain,
                    SslPolicyErrors sslPolicyErrors
                )
                {
                    return sslPolicyErrors == SslPolicyErrors.None || (sender is HttpWebRequest && ((HttpWebRequest)sender).RequestUri.Host == SdkPlugin.socialApiPath.host);
                };
            }

            // This is thirty seconds in milliseconds. The static constructor runs before any
            // setter call, so a value that callers assign later replaces it.
            DefaultTimeout = 30 * 1000;
        }

        /**
         * Sets the HTTP read timeout used by all Requests
         */
        public static int DefaultTimeout { get; set; }

        /**
         * Determines whether authentication is required to use this application.
         */
        public virtual int AuthLegged
        {
            get { return 3; }
        }
    }

    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraBatchApi : TorvatraApi
    {

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create the batch gateway.
        /// </summary>
        internal TorvatraBatchApi()
        {
        }

        public TorvatraPeopleRequest RequestPerson(string pid)
        {
            // Each factory returns an unsent request. Here the selector "@self" targets the given
            // user, while RequestFriends uses "@friends" for the same user.
            var r = new TorvatraPeopleRequest(this);
            r.Guid = pid;
            r.Selector = "@self";
            return r;
        }

        public TorvatraPeopleRequest RequestFriends(string pid)
        {
            var r = new TorvatraPeopleRequest(this);
            r.Guid = pid;
            r.Selector = "@friends";
            return r;
        }

        public TorvatraPaymentRequest RequestPayment(string pid, string paymentId)
        {
            var r = new TorvatraPaymentRequest(this);
            r.Method = "GET";
            r.Guid = pid;
            r.Selector = "@self";
            r.AppId = "@app";
            r.PaymentId = paymentId;
            return r;
        }

        public TorvatraInspectionRequest RequestUserText(string userTextId)
        {
            var r = new TorvatraInspectionRequest(this);
            r.Method = "GET";
            r.TextId = userTextId;
            r.AppId = "@app";
            return r;
        }

        /// <summary>
        /// Both paging values are stored in the request's Parameters, under startIndex and count.
        /// </summary>
        public TorvatraIgnorelistRequest RequestIgnorelist(string pid, int startIndex, int count)
        {
            var r = new TorvatraIgnorelistRequest(this);
            r.Method = "GET";
            r.Guid = pid;
            r.Selector = "@all";
            r.StartIndex = startIndex;
            r.Count = count;
            return r;
        }

        public TorvatraIgnorelistRequest CheckIgnoredUserBy(string pid, string target)
        {
            var r = new TorvatraIgnorelistRequest(this);
            r.Method = "GET";
            r.Guid = pid;
            r.Selector = "@all";
            // Setting Pid makes BuildEndpoint append the target as a fourth path segment, giving
            // ignorelist/pid/@all/target.
            r.Pid = target;
            return r;
        }

        public TorvatraThumbnailRequest RequestThumbnail(string pid, ThumbnailSize size, bool isAdjustVga)
        {
            var r = new TorvatraThumbnailRequest(this);
            r.AppId = "@app";
            // Pid is a collection here, so the single user is added to it rather than assigned.
            r.Pid.Add(pid);
            r.Size = size;
            r.IsAdjustVga = isAdjustVga;
            return r;
        }

        public TorvatraMessageRequest PostMessage(string title, string body, List<string> recipients, List<TorvatraUrl> urls)
        {
            var r = new TorvatraMessageRequest(this);
            r.Method = "POST";
            var message = new TorvatraMessage();
            message.Body = body;
            message.Title = title;
            message.Recipients = recipients;
            message.Urls = urls;
            r.Message = message;
            return r;
        }

        public override int AuthLegged
        {
            get { return 2; }
        }
    }
}
