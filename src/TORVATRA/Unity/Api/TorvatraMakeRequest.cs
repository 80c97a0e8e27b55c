/*
 * Posts PostData to CallbackUrl through RestApiHelper.Batch.PostMakeRequest rather than through
 * base-class URL building, so GetBaseUri returns null and BuildEndpoint is empty. Execute blocks
 * for the result, and ExecuteAsync reports through callbacks. Both apply the base Timeout in
 * milliseconds and turn an HttpException into an ordinary result holding its status code and UTF-8
 * body. The private GetTorvatraResponse then rebuilds a RawResult from that result.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Collections.Generic;
using UniRx;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraMakeRequest : TorvatraRequest<TorvatraMakeResponse>
    {
        public string CallbackUrl;

        public Dictionary<string, string> PostData;

        public TorvatraMakeRequest(TorvatraApi api) : base(api)
        {
        }

        protected override UriBuilder GetBaseUri()
        {
            return null;
        }
        
        public TorvatraMakeResponse Execute()
        {
            // Wait blocks the calling thread until the sequence ends. It rethrows any error that
            // Catch does not turn into a result, such as the TimeoutException raised by Timeout.
            return RestApiHelper.Batch.PostMakeRequest(CallbackUrl, PostData)
                .Timeout(TimeSpan.FromMilliseconds(Timeout))
                .Catch((HttpException ex) => Observable.Create<MakeRequestResult>(observer =>
                {
                    if (ex.result.statusCode == (int)HttpStatusCode.MethodNotAllowed)
                    {
                        // ゲストログイン状態ならアップグレードを促す
                        Torvatra.OpenUpgradeDialogForGuest();
                    }

                    var result = new MakeRequestResult();
                    result.statusCode = ex.result.statusCode;
                    result.body = Encoding.UTF8.GetString(ex.result.body);
                    observer.OnNext(result);
                    observer.OnCompleted();
                    return Disposable.Empty;

                }))
                .Select(x => GetTorvatraResponse(x))
                .Wait();
        }

        public void ExecuteAsync(Action<TorvatraMakeResponse> success, Action<Exception> error, Action complete)
        {
            if (success == null)
            {
                throw new ArgumentNullException("success");
            }
            
            // Results are delivered on the main thread and success receives the converted
            // response. Complete runs once, after either success or error, and Subscribe is what
            // starts the call.
            RestApiHelper.Batch.PostMakeRequest(CallbackUrl, PostData)
                .Timeout(TimeSpan.FromMilliseconds(Timeout))
                .Catch((HttpException ex) => Observable.Create<MakeRequestResult>(observer =>
                {
                    if (ex.result.statusCode == (int) HttpStatusCode.MethodNotAllowed)
                    {
                        // ゲストログイン状態ならアップグレードを促す
                        Torvatra.OpenUpgradeDialogForGuest();
                    }
                    var result = new MakeRequestResult();
                    result.statusCode = ex.result.statusCode;
                    result.body = Encoding.UTF8.GetString(ex.result.body);
                    observer.OnNext(result);
                    observer.OnCompleted();
                    return Disposable.Empty;
                }))
                .ObserveOnMainThread()
                .Do(x => success(GetTorvatraResponse(x)))
                .CatchIgnore((Exception ex) => {
                    // CatchIgnore sits after Do, so an exception thrown by the success callback
                    // also ends up here. The exception is swallowed and passed on only when error
                    // is non-null.
                    if (error != null)
                    {
                        error(ex);
                    }}
                )
                .Finally(() => { if (complete != null) complete();})
                .Subscribe();
        }

        protected override void BuildEndpoint(UriBuilder uri)
        {
        }

        /// <summary>
        /// Throws because responses here come from a MakeRequestResult. The Select lambdas pass
        /// that type, so overload resolution picks the private method below.
        /// </summary>
        protected override TorvatraMakeResponse GetTorvatraResponse(RawResult result)
        {
            throw new NotSupportedException();
        }

        private TorvatraMakeResponse GetTorvatraResponse(MakeRequestResult result)
        {
            var httpResult = new RawResult();
            httpResult.statusCode = result.statusCode;
            // Re-encodes the body that the Catch path decoded, so the base response receives
            // bytes; a null body makes GetBytes throw ArgumentNullException.
            httpResult.body = Encoding.UTF8.GetBytes(result.body);
            return new TorvatraMakeResponse(this, result, httpResult);
        }
    }
}
