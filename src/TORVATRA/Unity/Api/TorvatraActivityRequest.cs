/*
 * Describes a request against the activities endpoint. The constructor presets the user and group
 * segments, BuildEndpoint turns the properties into URL path segments, GetJson serializes the
 * attached activity as the body, and GetTorvatraResponse wraps the raw result in a
 * TorvatraActivityResponse.
 */
using System;

namespace TORVATRA.Unity.Api
{
    /**
     * Request to handle activities
     */
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraActivityRequest : TorvatraRequest<TorvatraActivityResponse>
    {
        public TorvatraActivityRequest(TorvatraApi api) : base(api)
        {
            // These defaults point the request at the caller's own activities, and callers may
            // overwrite both before sending.
            this.Guid = "@me";
            this.Selector = "@self";
        }

        /** Target user of request. It must be non-null. */
        public string Guid { get; set; }

        /** Target group of request. It must be non-null. */
        public string Selector { get; set; }

        /** Target application of request. */
        public string AppId { get; set; }

        /** Organize Activity information needed. */
        public TorvatraActivity Activity { get; set; }

        protected override void BuildEndpoint(UriBuilder uri)
        {
            // Segments are appended in this order. With the defaults and AppId "@app" the path
            // becomes activities/@me/@self/@app, and with AppId null it ends at the selector.
            NetUtility.AppendEncodedPath(uri, "activities");
            NetUtility.AppendEncodedPath(uri, this.Guid);
            NetUtility.AppendEncodedPath(uri, this.Selector);
            if (this.AppId != null)
            {
                NetUtility.AppendEncodedPath(uri, this.AppId);
            }
        }

        protected override string GetJson()
        {
            if (this.Activity != null)
            {
                // Serializes the Compat form so the JSON carries Activity's lower-case field
                // names, and returns null when no Activity is set.
                return Json.JsonMapper.ToJson(this.Activity.Compat());
            }

            return null;
        }

        protected override TorvatraActivityResponse GetTorvatraResponse(RawResult response)
        {
            return new TorvatraActivityResponse(this, response);
        }
    }
}
