// Stand-in for UnityEngine.WWW (Unity engine): real HTTP through HttpClient (file:// reads the file).
// As in Unity, a request is not done when first asked (a coroutine waits a frame); it completes by the next time it is
// asked, so runs stay frame-deterministic.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
		readonly Task task;
		byte[] body = new byte[0];
		string failure;
		Dictionary<string, string> headers = new Dictionary<string, string>();
		AssetBundle bundle;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			task = Fetch(url, postData, headers);
		}

		async Task Fetch(string address, byte[] postData, Dictionary<string, string> requestHeaders)
		{
			try
			{
				if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					body = File.ReadAllBytes(new Uri(address).LocalPath);
					headers["STATUS"] = "HTTP/1.1 200 OK";
					return;
				}
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (requestHeaders != null)
					foreach (var h in requestHeaders)
					{
						if (h.Value == null) continue;
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
						{
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				using (var response = await client.SendAsync(request).ConfigureAwait(false))
				{
					body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					var all = new Dictionary<string, string>();
					all["STATUS"] = "HTTP/" + response.Version.ToString(2) + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (var h in response.Headers.Concat(response.Content.Headers))
						all[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					headers = all;
					if ((int)response.StatusCode >= 400) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e is TaskCanceledException ? "Request timeout" : e.Message;
			}
		}

		bool Finished
		{
			get
			{
				try { task.Wait(); } catch (AggregateException) { }
				return true;
			}
		}

		bool asked;
		bool Answered
		{
			get
			{
				if (!asked) { asked = true; return false; }
				return Finished;
			}
		}

		string url { get; }
		public bool isDone => Answered;
		public override bool keepWaiting => !Answered;
		public float progress => Finished ? 1f : 0f;
		public string error => Finished ? failure : null;
		public byte[] bytes => Finished ? body : new byte[0];
		public string text => Finished ? Encoding.UTF8.GetString(body) : "";
		public Dictionary<string, string> responseHeaders => Finished ? headers : new Dictionary<string, string>();
		Texture2D image;
		public Texture2D texture
		{
			get
			{
				if (image != null) return image;
				image = new Texture2D(8, 8) { name = Path.GetFileName(url) };
				image.LoadImage(bytes);
				return image;
			}
		}
		public Texture2D textureNonReadable => texture;
		public AssetBundle assetBundle => bundle ?? (bundle = failure == null ? AssetBundle.LoadFromMemory(bytes) : null);

		public void Dispose() { }

		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
		public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
		// as Unity: form encoding, spaces as '+'
		public static string EscapeURL(string s, Encoding e) => s == null ? null : System.Web.HttpUtility.UrlEncode(s, e);
	}
}
