/*
 * Wraps message data for a send request: TorvatraMessage converts to and from the Message type,
 * TorvatraMessageRequest aims at messages/{Guid}/{MessageCollectionId} and serializes its Message
 * through Compat and JsonMapper, and TorvatraMessageResponse is built from the raw result without
 * reading any JSON fields. A caller sets Message on the request before sending it; with no Message
 * the request body is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORVATRA.Unity.Json;

namespace TORVATRA.Unity.Api
{
    [Serializable]
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraMessage
    {
        public TorvatraMessage()
        {
        }

        public string Title { get; set; }

        public string Body { get; set; }

        public List<string> Recipients { get; set; }

        public List<TorvatraUrl> Urls { get; set; }

        /// <summary>
        /// Builds the Message form used for JSON. Recipients is assigned by reference, so both
        /// objects share one list. Urls must be non-null, because Select throws
        /// ArgumentNullException on null.
        /// </summary>
        public Message Compat()
        {
            return new Message()
            {
                title = Title,
                body = Body,
                recipients = this.Recipients,
                urls = Urls.Select(x => x.Compat()).ToList()
            };
        }

        /// <summary>
        /// Reverse mapping of Compat. other.urls must be non-null for the same reason, and each
        /// item goes through the TorvatraUrl conversion.
        /// </summary>
        public static implicit operator TorvatraMessage(Message other)
        {
            return new TorvatraMessage()
            {
                Title = other.title,
                Body = other.body,
                Recipients = other.recipients,
                Urls = other.urls.Select(x => (TorvatraUrl)x).ToList(),
            };
        }
    }

    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraMessageRequest : TorvatraRequest<TorvatraMessageResponse>
    {
        public TorvatraMessageRequest(TorvatraApi api) : base(api)
        {
            this.Guid = "@me";
            this.MessageCollectionId = "@outbox";
        }

        public string Guid { get; set; }

        public string MessageCollectionId { get; set; }

        public TorvatraMessage Message { get; set; }

        protected override void BuildEndpoint(UriBuilder uri)
        {
            NetUtility.AppendEncodedPath(uri, "messages");
            NetUtility.AppendEncodedPath(uri, Guid);
            NetUtility.AppendEncodedPath(uri, MessageCollectionId);
        }
        protected override string GetJson()
        {
            if (Message != null)
                return JsonMapper.ToJson(Message.Compat());
            else
                return null;
        }

        protected override TorvatraMessageResponse GetTorvatraResponse(RawResult response)
        {
            return new TorvatraMessageResponse(this, response);
        }
    }

    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraMessageResponse : TorvatraResponse
    {
        public TorvatraMessageResponse(TorvatraMessageRequest torvatraMessageRequest, RawResult response)
            : base(torvatraMessageRequest, response)
        {
        }

        protected override void LoadJson(RawResult response)
        {
        }

    }
}
