// Stands in for the TORVATRA SDK's portal REST API (RestApi, QueryParameterBuilder, Postdata).
// Text moderation (inspection) is answered here: a posted text gets an entry with a new text id and
// stays readable, editable and deletable by that id. Every other call needs a signed-in user or a
// payment, services not rebuilt here, and is answered 401 with no entry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using UniRx;

namespace TORVATRA.Unity
{
	public static class RestApi
	{
		public static class Guid { public const string Me = "@me"; }
		public static class Selector { public const string Self = "@self"; public const string Friends = "@friends"; public const string All = "@all"; }
		public static class AppId { public const string App = "@app"; }
		public static class MsgCollId { public const string Outbox = "@outbox"; }

		/// <summary>The moderation service's texts by text id.</summary>
		static readonly Dictionary<string, UserText> userTexts = new Dictionary<string, UserText>();

		static IObservable<RestApiResult<T>> Answer<T>(HttpStatusCode status, IEnumerable<T> entry)
		{
			return Observable.Return(new RestApiResult<T> { statusCode = (int)status, entry = entry == null ? null : entry.ToList() });
		}

		static IObservable<RestApiResult<T>> NotSignedIn<T>()
		{
			return Answer<T>(HttpStatusCode.Unauthorized, null);
		}

		public static IObservable<RestApiResult<Person>> GetPeopleAsObservable(string userId, string selector, string pid, IDictionary<string, string> queryParams, OAuthKind oauthKind)
		{
			return NotSignedIn<Person>();
		}

		public static IObservable<RestApiResult<Unit>> PostActivityAsObservable(string userId, string selector, string appId, IDictionary<string, string> queryParams, Activity activity, OAuthKind oauthKind)
		{
			return NotSignedIn<Unit>();
		}

		public static IObservable<RestApiResult<Unit>> PostMessageAsObservable(string userId, string msgCollId, IDictionary<string, string> queryParams, Message message, OAuthKind oauthKind)
		{
			return NotSignedIn<Unit>();
		}

		public static IObservable<RestApiResult<Payment>> GetPaymentAsObservable(string userId, string selector, string appId, string paymentId, IDictionary<string, string> queryParams, OAuthKind oauthKind)
		{
			return NotSignedIn<Payment>();
		}

		public static IObservable<RestApiResult<Payment>> PostPaymentAsObservable(string userId, string selector, string appId, string paymentId, IDictionary<string, string> queryParams, Payment payment, OAuthKind oauthKind)
		{
			return NotSignedIn<Payment>();
		}

		public static IObservable<RestApiResult<Ignorelist>> GetIgnorelistAsObservable(string userId, string selector, string pid, IDictionary<string, string> queryParams, OAuthKind oauthKind)
		{
			return NotSignedIn<Ignorelist>();
		}

		public static IObservable<RestApiResult<Thumbnail>> GetThumbnailAsObservable(string appId, string userIds, IDictionary<string, string> queryParams, OAuthKind oauthKind)
		{
			return NotSignedIn<Thumbnail>();
		}

		public static IObservable<MakeRequestResult> PostMakeRequestAsObservable(string name, string callbackUrl, IEnumerable<KeyValuePair<string, string>> postData, IDictionary<string, string> queryParams, OAuthKind oauthKind)
		{
			return Observable.Return(new MakeRequestResult { statusCode = (int)HttpStatusCode.Unauthorized, body = string.Empty });
		}

		/// <summary>Posts a text for moderation; the answer's entry holds its new text id, pending review.</summary>
		public static IObservable<RestApiResult<UserText>> PostInspectionAsObservable(string appId, string textId, IDictionary<string, string> queryParams, Postdata<string> postdata, OAuthKind oauthKind)
		{
			var now = DateTime.Now;
			var userText = new UserText { textId = System.Guid.NewGuid().ToString("N"), appId = SdkPlugin.settings.appId, authorId = SdkPlugin.loginInfo.userId, ownerId = SdkPlugin.loginInfo.userId, data = postdata.data, status = (int)Api.UserTextStatus.Pending, ctime = now, mtime = now };
			userTexts[userText.textId] = userText;
			return Answer(HttpStatusCode.Created, new[] { userText });
		}

		/// <summary>textIds: comma-separated; unknown ids give no entry.</summary>
		public static IObservable<RestApiResult<UserText>> GetInspectionAsObservable(string appId, string textIds, IDictionary<string, string> queryParams, OAuthKind oauthKind)
		{
			return Answer(HttpStatusCode.OK, textIds.Split(',').Where(userTexts.ContainsKey).Select(x => userTexts[x]));
		}

		public static IObservable<RestApiResult<Unit>> PutInspectionAsObservable(string appId, string textId, IDictionary<string, string> queryParams, Postdata<string> postdata, OAuthKind oauthKind)
		{
			UserText userText;
			if (!userTexts.TryGetValue(textId, out userText)) return Answer<Unit>(HttpStatusCode.NotFound, null);
			userText.data = postdata.data;
			userText.status = (int)Api.UserTextStatus.Pending;
			userText.mtime = DateTime.Now;
			return Answer<Unit>(HttpStatusCode.OK, null);
		}

		public static IObservable<RestApiResult<Unit>> DeleteInspectionAsObservable(string appId, string textIds, IDictionary<string, string> queryParams, OAuthKind oauthKind)
		{
			foreach (var id in textIds.Split(',').Where(userTexts.ContainsKey)) userTexts[id].status = (int)Api.UserTextStatus.Deleted;
			return Answer<Unit>(HttpStatusCode.OK, null);
		}
	}

	public class Postdata<T>
	{
		public T data;

		public Postdata(T data) { this.data = data; }
	}

	/// <summary>Base of the REST API query builders: the parameters they set, as query values.</summary>
	public class QueryParameterBuilder
	{
		protected Dictionary<string, string> _parameters = new Dictionary<string, string>();
		protected List<string> fields { get; set; }
		protected int? count { get; set; }
		protected int? startIndex { get; set; }
		protected string filterBy { get; set; }
		protected string filterOp { get; set; }
		protected string filterValue { get; set; }

		public IDictionary<string, string> Build()
		{
			var query = new Dictionary<string, string>(_parameters);
			if (fields != null) query["fields"] = string.Join(",", fields.ToArray());
			if (count != null) query["count"] = count.ToString();
			if (startIndex != null) query["startIndex"] = startIndex.ToString();
			if (filterBy != null) {
				query["filterBy"] = filterBy;
				query["filterOp"] = filterOp;
				query["filterValue"] = filterValue;
			}
			return query;
		}
	}
}
