/*
 * Builds and sends one REST call for a typed request, with the subclass supplying the path through
 * BuildEndpoint and turning the raw reply into its response type through GetTorvatraResponse. The
 * base holds the HTTP method, timeout, parameters and OAuth credentials. Execute and ExecuteAsync
 * run the same pipeline. They read the consumer keys and access token from SdkPlugin and build the
 * URI from socialApiPath plus the subclass path. They send Parameters as a JSON body for POST and
 * PUT and as query pairs otherwise, and turn HTTP error results into ordinary responses. Execute
 * blocks for the result, while ExecuteAsync reports through callbacks on the main thread.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UniRx;
using TORVATRA.Unity.Json;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public abstract class TorvatraRequest<T> : ITorvatraRequest where T : TorvatraResponse
    {
        /// <summary>
        /// Kept upper-case by the Method setter, so the POST/PUT checks in Execute and ExecuteAsync
        /// can use plain string comparison.
        /// </summary>
        private string _method;

        /// <summary>
        /// A new request starts as GET with TorvatraApi.DefaultTimeout and an empty parameter set;
        /// factory methods on the API then override what they need.
        /// </summary>
        internal TorvatraRequest(TorvatraApi api)
        {
            _method = "GET";

            Api = api;
            Timeout = TorvatraApi.DefaultTimeout;
            Parameters = new Dictionary<string, object>();
        }

        /// <summary>
        /// Runs on every execution against a fresh builder from GetBaseUri, appending path segments
        /// after socialApiPath.endpoint.
        /// </summary>
        protected abstract void BuildEndpoint(UriBuilder uri);
        protected abstract T GetTorvatraResponse(RawResult result);

        #region #### Properties ####

        /// <summary>
        /// Milliseconds; passed to the Rx Timeout operator, so a slow call fails with
        /// TimeoutException instead of producing a response.
        /// </summary>
        public int Timeout { get; set; }

        public string ContentType
        {
            get
            {
                // Only sent as a header when a body is sent, that is for POST and PUT.
                return "application/json";
            }
        }

        /// <summary>
        /// Compared with 3 when sending: 3 selects three-legged OAuth, and any other value selects
        /// two-legged.
        /// </summary>
        public int AuthLegged
        {
            get
            {
                return Api.AuthLegged;
            }
        }

        public TorvatraApi Api { get; private set; }

        public string Method
        {
            get
            {
                return _method;
            }
            set
            {
                // Null or empty throws; anything else is upper-cased, e.g. "put" becomes "PUT" and
                // so gets a JSON body.
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentException();

                _method = value.ToUpper();
            }
        }

        /// <summary>
        /// One dictionary serves both transports: query pairs for GET/DELETE, a JSON object for
        /// POST/PUT.
        /// </summary>
        public IDictionary<string, object> Parameters { get; private set; }

        #endregion
        #region #### Implementation ####

        protected virtual UriBuilder GetBaseUri()
        {
            var builder = new UriBuilder();

            builder.Scheme = SdkPlugin.socialApiPath.scheme;
            builder.Host = SdkPlugin.socialApiPath.host;
            builder.Path = SdkPlugin.socialApiPath.endpoint;

            return builder;
        }

        protected virtual string GetJson()
        {
            // Null rather than "{}" for no parameters; the senders substitute "{}" themselves, so
            // an empty POST still has a body.
            if (Parameters.Count == 0)
                return null;

            return JsonMapper.ToJson(Parameters);
        }

        /// <summary>
        /// A missing key or a stored null both yield def; any other value is cast, which throws
        /// InvalidCastException when the stored type differs, e.g. a boxed int read as string.
        /// </summary>
        protected internal TV GetParameter<TV>(string key, TV def)
        {
            object output;
            if (Parameters.TryGetValue(key, out output))
            {
                return output == null ? def : (TV)output;
            }

            return def;
        }

        /// <summary>
        /// Blocks the calling thread on Wait until the reply or a failure arrives; timeouts and
        /// non-HTTP failures surface as exceptions from Wait, while HTTP error statuses come back
        /// as a response whose IsSuccess is false.
        /// </summary>
        public T Execute()
        {
            var settings = SdkPlugin.settings;
            var info = SdkPlugin.loginInfo;
            var accessKey = info.accessToken;
			// Credentials are read at call time, so a request built before login and run after it
			// uses the current access token.
			OAuthParams oAuthParams = default(OAuthParams);
            oAuthParams.consumerKey = settings.consumerKey;
            oAuthParams.consumerSecret = settings.consumerSecret;
            oAuthParams.accessToken = accessKey;
            var uriBuilder = GetBaseUri();

            BuildEndpoint(uriBuilder);

            // Relies on Method being upper-case; GET and DELETE both fall to the query-string
            // path.
            bool isPost = Method == "POST" || Method == "PUT";
            byte[] payload = isPost ? Encoding.UTF8.GetBytes(GetJson() ?? "{}") : null;
            Dictionary<string, string> additionalParameters = null;
            // Only this one key is forwarded from Api.AdditionalParameters; other entries there
            // are not sent.
            if (Api.AdditionalParameters.ContainsKey("xoauth_requestor_id"))
            {
                additionalParameters = new Dictionary<string, string>();
                additionalParameters.Add("xoauth_requestor_id", Api.AdditionalParameters["xoauth_requestor_id"]);
            }

            // Query pairs are null when a body is sent, and the Content-Type header dictionary
            // exists only when there is a payload.
            return CoreApi.RawRequestAsObservable(
                    Method,
                    uriBuilder.Uri.ToString(),
                    isPost ? null : Parameters.Select(x => new KeyValuePair<string, string>(x.Key, ToString(x.Value))),
                    payload == null ? null : new Dictionary<string, string> { { "Content-Type", ContentType } },
                    payload,
                    AuthLegged == 3 ? OAuthKind.ThreeLegged : OAuthKind.TwoLegged,
                    oAuthParams,
                    additionalParameters
                )
                .Timeout(TimeSpan.FromMilliseconds(Timeout))
                .Catch<RawResult, HttpException>(ex =>
                        Observable.Create<RawResult>(observer =>
                        {
                            // A 405 reply opens the guest upgrade dialog, but the result is still
                            // passed on below like any other error status.
                            if(ex.result.statusCode == (int)HttpStatusCode.MethodNotAllowed){
                                SdkPlugin.OpenUpgradeDialogForGuest();
                            }
                            // Emitting the error result as a normal value lets GetTorvatraResponse
                            // build a response carrying the status code and ErrorMessage instead
                            // of ending the stream with HttpException.
                            observer.OnNext(ex.result);
                            observer.OnCompleted();
                            return Disposable.Empty;
                        }))
                .Select(x => GetTorvatraResponse(x))
                .Wait();
        }

        public void ExecuteAsync(Action<T> success)
        {
            ExecuteAsync(success, null, null);
        }

        public void ExecuteAsync(Action<T> success, Action<Exception> error)
        {
            ExecuteAsync(success, error, null);
        }

        /// <summary>
        /// The error callback also receives exceptions thrown by success or by GetTorvatraResponse,
        /// because Do sits before CatchIgnore. It receives timeouts and transport failures too.
        /// complete runs through Finally after either outcome.
        /// </summary>
        public void ExecuteAsync(Action<T> success, Action<Exception> error, Action complete)
        {
            // Only success is required; error and complete may be null and are then skipped.
            if(success == null) throw new ArgumentNullException("success");

            var settings = SdkPlugin.settings;
            var info = SdkPlugin.loginInfo;
            var accessKey = info.accessToken;
            OAuthParams oAuthParams = default(OAuthParams);
            oAuthParams.consumerKey = settings.consumerKey;
            oAuthParams.consumerSecret = settings.consumerSecret;
            oAuthParams.accessToken = accessKey;
            var uriBuilder = GetBaseUri();

            BuildEndpoint(uriBuilder);

            bool isPost = Method == "POST" || Method == "PUT";
            byte[] payload = isPost ? Encoding.UTF8.GetBytes(GetJson() ?? "{}") : null;
            Dictionary<string, string> additionalParameters = null;
            if (Api.AdditionalParameters.ContainsKey("xoauth_requestor_id"))
            {
                additionalParameters = new Dictionary<string, string>();
                additionalParameters.Add("xoauth_requestor_id", Api.AdditionalParameters["xoauth_requestor_id"]);
            }

            CoreApi.RawRequestAsObservable(
                    Method,
                    uriBuilder.Uri.ToString(),
                    isPost ? null : Parameters.Select(x => new KeyValuePair<string, string>(x.Key, ToString(x.Value))),
                    payload == null ? null : new Dictionary<string, string> { { "Content-Type", ContentType } },
                    payload,
                    AuthLegged == 3 ? OAuthKind.ThreeLegged : OAuthKind.TwoLegged,
                    oAuthParams,
                    additionalParameters
                )
                .Timeout(TimeSpan.FromMilliseconds(Timeout))
                .Catch<RawResult, HttpException>(ex =>
                        Observable.Create<RawResult>(observer =>
                        {
                            if (ex.result.statusCode == (int)HttpStatusCode.MethodNotAllowed)
                            {
                                SdkPlugin.OpenUpgradeDialogForGuest();
                            }
                            observer.OnNext(ex.result);
                            observer.OnCompleted();
                            return Disposable.Empty;
                        }))
                .ObserveOnMainThread()
                .Do(x => success(GetTorvatraResponse(x)))
                .CatchIgnore((Exception ex) =>
                {
                    if (error != null)
                        error(ex);
                })
                .Finally(() =>
                {
                    if (complete != null)
                        complete();
                })
                .Subscribe();
        }
        #endregion
        #region #### Private Methods ####

        /// <summary>
        /// Converts one parameter value to query text: null stays null, strings pass through, and
        /// sequences are comma-joined with each element converted recursively, e.g. object[] {1,
        /// "a", null} gives "1,a," because String.Join writes null as empty.
        /// </summary>
        private static string ToString(object value)
        {
            if (value == null)
                return null;

            if (value is string)
                return value as string;

            // Strings are tested first; a string is not an IEnumerable<string>, so it would
            // otherwise reach the object branch or ToString.
            if (value is IEnumerable<string>)
                return JoinValues(value as IEnumerable<string>);

            if (value is IEnumerable<object>)
                return JoinValues(value as IEnumerable<object>);

            return value.ToString();
        }

        private static string JoinValues(IEnumerable<string> values)
        {
            return String.Join(",", values.ToArray());
        }

        private static string JoinValues(IEnumerable<object> values)
        {
            return JoinValues(values.Select(x => ToString(x)));
        }
        #endregion
    }
}
