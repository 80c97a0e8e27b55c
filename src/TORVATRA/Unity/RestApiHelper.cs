/*
 * Wraps the RestApi observable calls for people, activities, messages, payments, text inspection,
 * ignore lists, thumbnails and make-request posts behind two public nested classes, Batch and
 * Request, each of which fixes one OAuthKind. The outer static methods are private, so callers
 * reach them only through those nested classes. Each outer method fills in fixed selectors,
 * RestApi.AppId.App or RestApi.Guid.Me, turns a query builder into its built form or null, and
 * passes the RestApi observable to AppendHelperSettings. That extension adds a timeout and retries
 * on WebException and TimeoutException using the shared static retryCount and timeoutSeconds,
 * which are read each time a helper method builds its observable.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using UniRx;

namespace TORVATRA.Unity
{
	public static class RestApiHelper
	{
        /// <summary>
        /// Shared by every helper call: AppendHelperSettings passes it as the limit to both
        /// OnErrorRetry stages. Because it is read when an observable is built, changing it affects
        /// only observables built afterwards.
        /// </summary>
        public static int retryCount { get; set; }
        /// <summary>
        /// Converted with TimeSpan.FromSeconds when an observable is built. Because Timeout sits
        /// inside the retry stages, its window starts again on each resubscription.
        /// </summary>
        public static double timeoutSeconds { get; set; }

		/// <summary>
		/// Sets the defaults of 3 retries and 15 seconds before any member of the class is first
		/// used, so helpers never build with zero values unless a caller assigns them.
		/// </summary>
		static RestApiHelper()
		{
			retryCount = 3;
			timeoutSeconds = 15;
		}

		#region People

		/// <summary>
		/// Uses the Self selector with no extra id, so only the given user is requested. A null
		/// builder is passed on as null rather than built.
		/// </summary>
		static IObservable<RestApiResult<Person>> GetProfile(string userId, PeopleQueryParameterBuilder queryParams, OAuthKind oauthKind)
		{
			return RestApi.GetPeopleAsObservable(userId, RestApi.Selector.Self, null,
			                                     (queryParams == null ? null : queryParams.Build()), oauthKind)
                .AppendHelperSettings();
		}

		/// <summary>
		/// Same request as GetProfile but with the Friends selector and no friend id.
		/// </summary>
		static IObservable<RestApiResult<Person>> GetFriends(string userId, PeopleQueryParameterBuilder queryParams, OAuthKind oauthKind)
		{
			return RestApi.GetPeopleAsObservable(userId, RestApi.Selector.Friends, null,
			                                     (queryParams == null ? null : queryParams.Build()), oauthKind)
                .AppendHelperSettings();
		}

		/// <summary>
		/// Passes friendUserId as the extra argument, narrowing the Friends request to that one
		/// user.
		/// </summary>
		static IObservable<RestApiResult<Person>> GetFriend(string userId, string friendUserId, PeopleQueryParameterBuilder queryParams, OAuthKind oauthKind)
		{
			return RestApi.GetPeopleAsObservable(userId, RestApi.Selector.Friends, friendUserId,
			                                     (queryParams == null ? null : queryParams.Build()), oauthKind)
                .AppendHelperSettings();
		}

		/// <summary>
		/// This and the next two methods substitute RestApi.Guid.Me for the user id, and only
		/// Request exposes them.
		/// </summary>
		static IObservable<RestApiResult<Person>> GetMyProfile(PeopleQueryParameterBuilder queryParams, OAuthKind oauthKind)
		{
			return GetProfile(RestApi.Guid.Me, queryParams, oauthKind);
		}

		static IObservable<RestApiResult<Person>> GetMyFriends(PeopleQueryParameterBuilder queryParams, OAuthKind oauthKind)
		{
			return GetFriends(RestApi.Guid.Me, queryParams, oauthKind);
		}

		static IObservable<RestApiResult<Person>> GetMyFriend(string friendUserId, PeopleQueryParameterBuilder queryParams, OAuthKind oauthKind)
		{
			return GetFriend(RestApi.Guid.Me, friendUserId, queryParams, oauthKind);
		}

		#endregion

		#region Activity

		/// <summary>
		/// Always posts for RestApi.Guid.Me under the Self selector and RestApi.AppId.App. The
		/// result is typed Unit, so callers see only status and paging fields.
		/// </summary>
		static IObservable<RestApiResult<Unit>> PostActivity(Activity activity, OAuthKind oauthKind)
		{
			return RestApi.PostActivityAsObservable(RestApi.Guid.Me, RestApi.Selector.Self, RestApi.AppId.App, null, activity, oauthKind)
                .AppendHelperSettings();
		}

		#endregion

		#region Messages

		/// <summary>
		/// Always sends from RestApi.Guid.Me into the Outbox collection, so there is no way to pick
		/// a sender.
		/// </summary>
		static IObservable<RestApiResult<Unit>> PostMessage(Message message, OAuthKind oauthKind)
		{
			return RestApi.PostMessageAsObservable(RestApi.Guid.Me, RestApi.MsgCollId.Outbox, null, message, oauthKind)
                .AppendHelperSettings();
		}

		#endregion

		#region Payment

		/// <summary>
		/// Unlike PostPayment, this takes the user id from the caller, and paymentId picks a single
		/// payment under RestApi.AppId.App.
		/// </summary>
		static IObservable<RestApiResult<Payment>> GetPayment(string userId, string paymentId, PaymentQueryParameterBuilder queryParams, OAuthKind oauthKind)
        {
            return RestApi.GetPaymentAsObservable(userId, RestApi.Selector.Self, RestApi.AppId.App, paymentId, (queryParams == null ? null : queryParams.Build()), oauthKind)
                .AppendHelperSettings();
        }

        /// <summary>
        /// Posts for RestApi.Guid.Me with no payment id. Only Request calls this, so it always runs
        /// with ThreeLegged.
        /// </summary>
        static IObservable<RestApiResult<Payment>> PostPayment(Payment payment, PaymentQueryParameterBuilder queryParams, OAuthKind oauthKind)
        {
            return RestApi.PostPaymentAsObservable(RestApi.Guid.Me, RestApi.Selector.Self, RestApi.AppId.App, null, (queryParams == null ? null : queryParams.Build()), payment, oauthKind)
                .AppendHelperSettings();
        }

		#endregion

		#region Inspection

		/// <summary>
		/// Both checks throw synchronously at call time, before any observable exists, so the
		/// caller sees the exception directly rather than through OnError. The sequence is
		/// enumerated twice, first by Count and then by ToArray.
		/// </summary>
		static IObservable<RestApiResult<UserText>> GetInspection(IEnumerable<string> textIds, InspectionQueryParameterBuilder queryParams, OAuthKind oauthKind)
		{
			if (textIds == null)
			{
				throw new ArgumentNullException("textIds");
			}

			if (textIds.Count() == 0)
			{
				throw new ArgumentException("textIds.Count must be > 0");
			}

			// Ids are joined with commas, so {"a","b"} becomes "a,b" in a single request.
			string joinedTextIds = string.Join(",", textIds.ToArray());
			
			return RestApi.GetInspectionAsObservable(RestApi.AppId.App, joinedTextIds, (queryParams == null ? null : queryParams.Build()), oauthKind)
                .AppendHelperSettings();
		}

		/// <summary>
		/// Only text is checked; textId is passed through as given. The text travels as the request
		/// body wrapped in Postdata&lt;string&gt;.
		/// </summary>
		static IObservable<RestApiResult<Unit>> PutInspection(string textId, string text, OAuthKind oauthKind)
		{
			if (string.IsNullOrEmpty(text))
			{
				throw new ArgumentException("text must not be Null or Empty");
			}
			
			return RestApi.PutInspectionAsObservable(RestApi.AppId.App, textId, null, new Postdata<string>(text), oauthKind)
                .AppendHelperSettings();
		}

		/// <summary>
		/// Same empty-text check as PutInspection, but no text id is sent, and the result is typed
		/// UserText instead of Unit.
		/// </summary>
		static IObservable<RestApiResult<UserText>> PostInspection(string text, InspectionQueryParameterBuilder queryParams, OAuthKind oauthKind)
		{
			if (string.IsNullOrEmpty(text))
			{
				throw new ArgumentException("text must not be Null or Empty");
			}
			
			return RestApi.PostInspectionAsObservable(RestApi.AppId.App, null, (queryParams == null ? null : queryParams.Build()), new Postdata<string>(text), oauthKind)
                .AppendHelperSettings();
		}

        /// <summary>
        /// Single-id form with no argument check; textId goes into the request as given.
        /// </summary>
        static IObservable<RestApiResult<Unit>> DeleteInspection(string textId, OAuthKind oauthKind)
        {
            return RestApi.DeleteInspectionAsObservable(RestApi.AppId.App, textId, null, oauthKind)
                .AppendHelperSettings();
        }

        /// <summary>
        /// Uses the same validation and comma joining as GetInspection. Both
        /// Request.DeleteInspection overloads end here, so a params call with no arguments fails
        /// with ArgumentException.
        /// </summary>
        static IObservable<RestApiResult<Unit>> DeleteInspection(IEnumerable<string> textIds, OAuthKind oauthKind)
        {
			if (textIds == null)
			{
				throw new ArgumentNullException("textIds");
			}

			if (textIds.Count() == 0)
			{
				throw new ArgumentException("textIds.Count must be > 0");
			}

            return RestApi.DeleteInspectionAsObservable(RestApi.AppId.App, string.Join(",", textIds.ToArray()), null, oauthKind)
                .AppendHelperSettings();
        }

		#endregion

		#region Ignorelist

		/// <summary>
		/// Uses the All selector with no target id.
		/// </summary>
		static IObservable<RestApiResult<Ignorelist>> GetIgnorelist(string userId, IgnorelistQueryParameterBuilder queryParams, OAuthKind oauthKind)
		{
			return RestApi.GetIgnorelistAsObservable(userId, RestApi.Selector.All, null,
			                                         (queryParams == null ? null : queryParams.Build()), oauthKind)
                .AppendHelperSettings();
		}

		static IObservable<RestApiResult<bool>> ExistsInIgnorelist(string userId, string targetUserId, OAuthKind oauthKind)
		{
            // Passes targetUserId as the extra argument to ask about that one user. The Select
            // sits before AppendHelperSettings, so a retry repeats the request and the mapping
            // together.
            return RestApi.GetIgnorelistAsObservable(userId, RestApi.Selector.All, targetUserId,
			                                         null, oauthKind)
                .Select((x) =>
                {
                    // Computed once per result and captured by the converter, so every converted
                    // entry gets the same value, which depends only on the first entry. For
                    // example, two returned entries map to [true, true] or [false, false].
                    var v = x.GetFirstEntry();
                    // The result is true only when an entry came back and its ignorelistId equals
                    // targetUserId; an empty or missing entry list gives false.
                    // Convert keeps the status and paging fields, and its entry list has one bool
                    // per entry returned, or is null when the server sent none.
                    return x.Convert((w) => v != null && v.ignorelistId == targetUserId);
                })
                .AppendHelperSettings();
		}

		/// <summary>
		/// Substitutes RestApi.Guid.Me for the user id.
		/// </summary>
		static IObservable<RestApiResult<Ignorelist>> GetMyIgnorelist(IgnorelistQueryParameterBuilder queryParams, OAuthKind oauthKind)
		{
			return GetIgnorelist(RestApi.Guid.Me, queryParams, oauthKind);
		}

        /// <summary>
        /// Substitutes RestApi.Guid.Me for the user id.
        /// </summary>
        static IObservable<RestApiResult<bool>> ExistsInMyIgnorelist(string targetUserId, OAuthKind oauthKind)
		{
            return ExistsInIgnorelist(RestApi.Guid.Me, targetUserId, oauthKind);
		}


		#endregion

		#region Thumbnail

		/// <summary>
		/// A null or empty userIds becomes a null id string rather than an exception, unlike the
		/// inspection methods. The ids "u1" and "u2" become "u1,u2".
		/// </summary>
		static IObservable<RestApiResult<Thumbnail>> GetThumbnail(IEnumerable<string> userIds, ThumbnailQueryParameterBuilder queryParams, OAuthKind oauthKind)
		{
			var ids = (userIds == null || (userIds.Count () <= 0) ? null : string.Join (",", userIds.ToArray ()));
			return RestApi.GetThumbnailAsObservable(RestApi.AppId.App, ids,
			                                        (queryParams == null ? null : queryParams.Build()), oauthKind)
                .AppendHelperSettings();
		}

		#endregion

		#region Internal

		/// <summary>
		/// Forwards to the named overload with string.Empty as the name.
		/// </summary>
		static IObservable<MakeRequestResult> PostMakeRequest(
			string callbackUrl,
			IEnumerable<KeyValuePair<string, string>> postData,
			OAuthKind oauthKind)
		{
			return PostMakeRequest(string.Empty, callbackUrl, postData, oauthKind);
		}

		static IObservable<MakeRequestResult> PostMakeRequest(
			string name,
			string callbackUrl,
			IEnumerable<KeyValuePair<string, string>> postData,
			OAuthKind oauthKind)
		{
			return
				RestApi.PostMakeRequestAsObservable(name, callbackUrl, postData, null, oauthKind)
				.AppendHelperSettings();
		}

        /// <summary>
        /// Timeout is innermost, so each attempt gets its own window, and an expiry reaches the
        /// retry stages as TimeoutException. The TimeoutException stage wraps the WebException
        /// stage, so a timeout resubscribes the whole chain and starts the WebException retries
        /// over. Other exception types pass straight through without retry, and the empty handlers
        /// discard the caught errors.
        /// </summary>
        static IObservable<T> AppendHelperSettings<T>(this IObservable<T> source)
        {
            return source
                .Timeout(TimeSpan.FromSeconds(timeoutSeconds))
                .OnErrorRetry((WebException ex) => {}, retryCount)
                .OnErrorRetry((TimeoutException ex) => {}, retryCount);
        }

		#endregion

		/// <summary>
		/// Fixes OAuthKind.TwoLegged for every call. Its methods take explicit user ids and forward
		/// one-for-one to the outer helpers.
		/// </summary>
		public static class Batch
		{
            static readonly OAuthKind OAuthKind = OAuthKind.TwoLegged;

			#region People
			
			public static IObservable<RestApiResult<Person>> GetProfile(string userId, PeopleQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetProfile(userId, queryParams, OAuthKind);
			}
			
			public static IObservable<RestApiResult<Person>> GetFriends(string userId, PeopleQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetFriends(userId, queryParams, OAuthKind);
			}
			
			public static IObservable<RestApiResult<Person>> GetFriend(string userId, string friendUserId, PeopleQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetFriend(userId, friendUserId, queryParams, OAuthKind);
			}

			#endregion

			#region Message

			public static IObservable<RestApiResult<Unit>> PostMessage(Message message)
			{
				return RestApiHelper.PostMessage(message, OAuthKind);
			}

			#endregion

			#region Payment

			public static IObservable<RestApiResult<Payment>> GetPayment(string userId, string paymentId, PaymentQueryParameterBuilder queryParams = null)
            {
                return RestApiHelper.GetPayment(userId, paymentId, queryParams, OAuthKind);
            }

			#endregion

            #region Inspection

			public static IObservable<RestApiResult<UserText>> GetInspection(IEnumerable<string> textIds, InspectionQueryParameterBuilder queryParams = null)
            {
				return RestApiHelper.GetInspection(textIds, queryParams, OAuthKind);
            }

			/// <summary>
			/// A params call with no ids yields an empty array, which GetInspection rejects with
			/// ArgumentException.
			/// </summary>
			public static IObservable<RestApiResult<UserText>> GetInspection(params string[] textIds)
            {
				return RestApiHelper.GetInspection(textIds, null, OAuthKind);
            }

            #endregion

            #region Ignorelist

			public static IObservable<RestApiResult<Ignorelist>> GetIgnorelist(string userId, IgnorelistQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetIgnorelist(userId, queryParams, OAuthKind);
			}

			public static IObservable<RestApiResult<bool>> ExistsInIgnorelist(string userId, string targetUserId)
			{
				return RestApiHelper.ExistsInIgnorelist(userId, targetUserId, OAuthKind);
			}

			#endregion

			#region Thumbnail

			public static IObservable<RestApiResult<Thumbnail>> GetThumbnail(IEnumerable<string> userIds, ThumbnailQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetThumbnail(userIds, queryParams, OAuthKind);
			}

			/// <summary>
			/// With no ids this passes an empty array, which GetThumbnail turns into a null id
			/// string.
			/// </summary>
			public static IObservable<RestApiResult<Thumbnail>> GetThumbnail(params string[] userIds)
			{
				return RestApiHelper.GetThumbnail(userIds, null, OAuthKind);
			}

			#endregion

			#region MakeRequest

			public static IObservable<MakeRequestResult> PostMakeRequest(
				string callbackUrl,
				IEnumerable<KeyValuePair<string, string>> postData)
			{
				return RestApiHelper.PostMakeRequest(callbackUrl, postData, OAuthKind);
			}
			
			public static IObservable<MakeRequestResult> PostMakeRequest(
				string name,
				string callbackUrl,
				IEnumerable<KeyValuePair<string, string>> postData)
			{
				return RestApiHelper.PostMakeRequest(name, callbackUrl, postData, OAuthKind);
			}

			#endregion
		}

		/// <summary>
		/// Fixes OAuthKind.ThreeLegged. Besides the methods Batch has, it offers the
		/// RestApi.Guid.Me shortcuts, activity and payment posting, and inspection writes and
		/// deletes.
		/// </summary>
		public static class Request
		{
            static readonly OAuthKind OAuthKind = OAuthKind.ThreeLegged;
			
			#region People
			
			public static IObservable<RestApiResult<Person>> GetProfile(string userId, PeopleQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetProfile(userId, queryParams, OAuthKind);
			}
			
			public static IObservable<RestApiResult<Person>> GetFriends(string userId, PeopleQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetFriends(userId, queryParams, OAuthKind);
			}
			
			public static IObservable<RestApiResult<Person>> GetFriend(string userId, string friendUserId, PeopleQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetFriend(userId, friendUserId, queryParams, OAuthKind);
			}
			
			public static IObservable<RestApiResult<Person>> GetMyProfile(PeopleQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetMyProfile(queryParams, OAuthKind);
			}
			
			public static IObservable<RestApiResult<Person>> GetMyFriends(PeopleQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetMyFriends(queryParams, OAuthKind);
			}
			
			public static IObservable<RestApiResult<Person>> GetMyFriend(string friendUserId, PeopleQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetMyFriend(friendUserId, queryParams, OAuthKind);
			}
			
			#endregion

			#region Activity
			
			public static IObservable<RestApiResult<Unit>> PostActivity(Activity activity)
			{
				return RestApiHelper.PostActivity(activity, OAuthKind);
			}
			
			#endregion

			#region Message

			public static IObservable<RestApiResult<Unit>> PostMessage(Message message)
			{
				return RestApiHelper.PostMessage(message, OAuthKind);
			}

			#endregion

			#region Payment

            public static IObservable<RestApiResult<Payment>> PostPayment(Payment payment, PaymentQueryParameterBuilder queryParams = null)
            {
                return RestApiHelper.PostPayment(payment, queryParams, OAuthKind);
            }

			#endregion

            #region Inspection

            public static IObservable<RestApiResult<UserText>> GetInspection(IEnumerable<string> textIds, InspectionQueryParameterBuilder queryParams = null)
            {
				return RestApiHelper.GetInspection(textIds, queryParams, OAuthKind);
            }

            public static IObservable<RestApiResult<UserText>> GetInspection(params string[] textIds)
            {
				// An empty params call reaches the same ArgumentException as the IEnumerable
				// overload.
				return RestApiHelper.GetInspection(textIds, null, OAuthKind);
            }

            public static IObservable<RestApiResult<Unit>> PutInspection(string textId, string text)
            {
                return RestApiHelper.PutInspection(textId, text, OAuthKind);
            }

            public static IObservable<RestApiResult<UserText>> PostInspection(string text, InspectionQueryParameterBuilder queryParams = null)
            {
                return RestApiHelper.PostInspection(text, queryParams, OAuthKind);
            }

            public static IObservable<RestApiResult<Unit>> DeleteInspection(IEnumerable<string> textIds)
            {
                return RestApiHelper.DeleteInspection(textIds, OAuthKind);
            }

            /// <summary>
            /// A string[] argument binds here rather than to the IEnumerable overload because the
            /// array type is more specific. Both overloads reach the same helper.
            /// </summary>
            public static IObservable<RestApiResult<Unit>> DeleteInspection(params string[] textIds)
            {
                return RestApiHelper.DeleteInspection(textIds, OAuthKind);
            }

            #endregion

            #region Ignorelist
            
            public static IObservable<RestApiResult<Ignorelist>> GetIgnorelist(string userId, IgnorelistQueryParameterBuilder queryParams = null)
            {
                return RestApiHelper.GetIgnorelist(userId, queryParams, OAuthKind);
            }
            
            public static IObservable<RestApiResult<bool>> ExistsInIgnorelist(string userId, string targetUserId)
            {
                return RestApiHelper.ExistsInIgnorelist(userId, targetUserId, OAuthKind);
            }
            
            public static IObservable<RestApiResult<Ignorelist>> GetMyIgnorelist(IgnorelistQueryParameterBuilder queryParams = null)
            {
                return RestApiHelper.GetMyIgnorelist(queryParams, OAuthKind);
            }

            public static IObservable<RestApiResult<bool>> ExistsInMyIgnorelist(string targetUserId)
            {
                return RestApiHelper.ExistsInMyIgnorelist(targetUserId, OAuthKind);
            }

            #endregion

			#region Thumbnail
			
			public static IObservable<RestApiResult<Thumbnail>> GetThumbnail(IEnumerable<string> userIds, ThumbnailQueryParameterBuilder queryParams = null)
			{
				return RestApiHelper.GetThumbnail(userIds, queryParams, OAuthKind);
			}
			
			public static IObservable<RestApiResult<Thumbnail>> GetThumbnail(params string[] userIds)
			{
				// With no ids this passes an empty array, which GetThumbnail turns into a null id
				// string.
				return RestApiHelper.GetThumbnail(userIds, null, OAuthKind);
			}
			
			#endregion
		}
	}
}
