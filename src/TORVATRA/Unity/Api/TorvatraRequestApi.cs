/*
 * Factory for the request objects. Each method creates a request bound to this API, sets its fixed
 * path fields and often its HTTP method, and returns it unsent so the caller runs Execute or
 * ExecuteAsync. Methods that do not set Method keep the request's GET default.
 */
using System;
using System.Collections.Generic;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraRequestApi : TorvatraApi
    {
        internal TorvatraRequestApi()
        {
            // Read once at construction, so later changes to Torvatra.Settings.UserId do not reach
            // this instance; the request pipeline forwards this entry on every call made through
            // it.
            AdditionalParameters["xoauth_requestor_id"] = Torvatra.Settings.UserId;
        }

        public TorvatraPeopleRequest RequestPerson(string pid)
        {
            var request = new TorvatraPeopleRequest(this);
            request.Guid = "@me";
            request.Selector = "@friends";
            request.Pid = pid;
            return request;
        }

        public TorvatraPeopleRequest RequestProfile()
        {
            // Retrieve the person executing the app.

            var request = new TorvatraPeopleRequest(this);
            request.Guid = "@me";
            request.Selector = "@self";
            return request;
        }

        public TorvatraPeopleRequest RequestFriends()
        {
            var request = new TorvatraPeopleRequest(this);
            request.Guid = "@me";
            request.Selector = "@friends";
            return request;
        }

        /// <summary>
        /// Wraps the four strings into a TorvatraActivity and defers to the overload below, so both
        /// paths get the same method and AppId.
        /// </summary>
        public TorvatraActivityRequest PostActivity(string title, string url, string mobileUrl, string touchUrl)
        {
            TorvatraActivity a = new TorvatraActivity();
            a.Title = title;
            a.Url = url;
            a.MobileUrl = mobileUrl;
            a.TouchUrl = touchUrl;
            return PostActivity(a);
        }
        public TorvatraActivityRequest PostActivity(TorvatraActivity activity)
        {
            var request = new TorvatraActivityRequest(this);
            request.Method = "POST";
            request.Activity = activity;
            request.AppId = Torvatra.Settings.AppId;
            return request;
        }

        /// <summary>
        /// POST, so whatever the message request puts into Parameters is sent as a JSON body.
        /// </summary>
        public TorvatraMessageRequest PostMessage(string title, string body, List<string> recipients, List<TorvatraUrl> urls)
        {
            var request = new TorvatraMessageRequest(this);
            request.Method = "POST";
            var message = new TorvatraMessage();
            message.Body = body;
            message.Title = title;
            message.Recipients = recipients;
            message.Urls = urls;
            request.Message = message;
            return request;
        }

        public TorvatraPaymentRequest PostPayment(TorvatraPayment payment)
        {
            var request = new TorvatraPaymentRequest(this);
            request.Method = "POST";
            request.Guid = "@me";
            request.Selector = "@self";
            request.AppId = "@app";
            request.Payment = payment;

            return request;
        }

        public TorvatraIgnorelistRequest RequestIgnorelist(int startIndex, int count)
        {
            var request = new TorvatraIgnorelistRequest(this);
            request.Guid = "@me";
            request.Selector = "@all";
            request.StartIndex = startIndex;
            request.Count = count;
            request.Method = "GET";
            return request;
        }

        /// <summary>
        /// Same path as RequestIgnorelist but looks up one target through Pid instead of paging.
        /// </summary>
        public TorvatraIgnorelistRequest CheckIgnoredUser(string target)
        {
            var request = new TorvatraIgnorelistRequest(this);
            request.Guid = "@me";
            request.Selector = "@all";
            request.Pid = target;
            request.Method = "GET";
            return request;
        }

        public TorvatraInspectionRequest RequestUserText(string userTextId)
        {
            var request = new TorvatraInspectionRequest(this);
            request.Method = "GET";
            request.TextId = userTextId;
            request.AppId = "@app";
            return request;
        }

        /// <summary>
        /// PUT counts as a body method in the request pipeline, so parameters travel as JSON rather
        /// than in the query.
        /// </summary>
        public TorvatraInspectionRequest UpdateUserText(string userTextId, string data)
        {
            var request = new TorvatraInspectionRequest(this);
            request.Method = "PUT";
            request.AppId = "@app";
            request.Text = data;
            request.TextId = userTextId;
            return request;
        }

        /// <summary>
        /// No TextId is set, unlike the read, update and delete variants.
        /// </summary>
        public TorvatraInspectionRequest PostUserText(string data)
        {
            var request = new TorvatraInspectionRequest(this);
            request.Method = "POST";
            request.AppId = "@app";
            request.Text = data;

            return request;
        }

        /// <summary>
        /// DELETE carries no body; any parameters this request holds go into the query string.
        /// </summary>
        public TorvatraInspectionRequest DeleteUserText(string userTextId)
        {
            var request = new TorvatraInspectionRequest(this);
            request.Method = "DELETE";
            request.TextId = userTextId;
            request.AppId = "@app";
            return request;
        }

        /// <summary>
        /// The Pid list is created empty by the request's constructor, so one pid here yields a
        /// single id path segment; AppId repeats the constructor's default.
        /// </summary>
        public TorvatraThumbnailRequest RequestThumbnail(string pid, ThumbnailSize size, bool isAdjustVga)
        {
            var request = new TorvatraThumbnailRequest(this);
            request.AppId = "@app";
            request.Pid.Add(pid);
            request.Size = size;
            request.IsAdjustVga = isAdjustVga;

            return request;
        }

        public TorvatraIgnorelistRequest RequestIgnorelist(string pid, int startIndex, int count)
        {
            var request = new TorvatraIgnorelistRequest(this);
            request.Method = "GET";
            request.Guid = pid;
            request.Selector = "@all";
            request.StartIndex = startIndex;
            request.Count = count;
            return request;
        }

        public TorvatraMakeRequest PostMakeRequest(string callBackUrl, Dictionary<string, string> postData)
        {
            var request = new TorvatraMakeRequest(this);
            request.Method = "POST";

            request.CallbackUrl = callBackUrl;
            request.PostData = postData;

            return request;
        }
    }
}
