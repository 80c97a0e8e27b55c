// Stands in for the TORVATRA SDK's HTTP core (CoreApi, NetUtility): a plain HTTP request made with
// HttpClient. OAuth signing belongs to the sign-in service, which is not rebuilt: requests go
// unsigned. Every reply, error statuses included, comes back as a RawResult; a failed connection
// ends the stream with a WebException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UniRx;

namespace TORVATRA.Unity
{
	public static class CoreApi
	{
		static readonly HttpClient client = new HttpClient();

		public static IObservable<RawResult> RawRequestAsObservable(
			string method,
			string url,
			IEnumerable<KeyValuePair<string, string>> queryParams = null,
			IDictionary<string, string> headers = null,
			byte[] payload = null,
			OAuthKind oauthKind = OAuthKind.None,
			OAuthParams oauthParams = default(OAuthParams),
			IDictionary<string, string> additionalParameters = null)
		{
			return Observable.Create<RawResult>(observer => {
				var query = (queryParams ?? new KeyValuePair<string, string>[0]).Concat(additionalParameters ?? new Dictionary<string, string>())
					.Where(x => x.Value != null)
					.Select(x => Uri.EscapeDataString(x.Key) + "=" + Uri.EscapeDataString(x.Value));
				var uri = new UriBuilder(url) { Query = string.Join("&", query.ToArray()) };
				var request = new HttpRequestMessage(new HttpMethod(method), uri.Uri);
				if (payload != null) request.Content = new ByteArrayContent(payload);
				foreach (var header in headers ?? new Dictionary<string, string>()) {
					if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
						request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
				client.SendAsync(request).ContinueWith(task => {
					if (task.IsFaulted) {
						observer.OnError(new WebException(task.Exception.GetBaseException().Message, WebExceptionStatus.ConnectFailure));
						return;
					}
					observer.OnNext(new RawResult { statusCode = (int)task.Result.StatusCode, body = task.Result.Content.ReadAsByteArrayAsync().Result });
					observer.OnCompleted();
				});
				return Disposable.Empty;
			});
		}

		public static byte[] ToBytesFromStream(Stream stream, long contentLength)
		{
			var memory = new MemoryStream();
			stream.CopyTo(memory);
			return memory.ToArray();
		}
	}

	public static class NetUtility
	{
		/// <summary>Appends one URL-encoded path segment.</summary>
		public static void AppendEncodedPath(this UriBuilder uri, string segment)
		{
			uri.Path = uri.Path.TrimEnd('/') + "/" + Uri.EscapeDataString(segment ?? string.Empty);
		}
	}
}
