/*
 * Request for thumbnail URLs of one or more users. The path is thumbnail/AppId/comma-joined ids.
 * Size and the adjustVga flag stay in Parameters and go out as query pairs, since the method
 * remains GET.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraThumbnailRequest : TorvatraRequest<TorvatraThumbnailResponse>
    {
        public TorvatraThumbnailRequest(TorvatraApi api) : base(api)
        {
            AppId = "@app";
            Pid = new List<string>();
        }

        protected override void BuildEndpoint(System.UriBuilder uri)
        {
            // E.g. AppId "@app" and Pid ["p1","p2"] append the segments thumbnail, @app and p1,p2;
            // an empty Pid list appends an empty segment.
            uri.AppendEncodedPath("thumbnail");
            uri.AppendEncodedPath(AppId);
            uri.AppendEncodedPath(String.Join(",", Pid.ToArray()));
        }
        protected override TorvatraThumbnailResponse GetTorvatraResponse(RawResult response)
        {
            return new TorvatraThumbnailResponse(this, response);
        }

        public string AppId { get; set; }
        public IList<string> Pid { get; private set; }

        #region -- API Parameters --

        internal string Format
        {
            get
            {
                // Throws KeyNotFoundException if Format was never assigned.
                return (string)Parameters["format"];
            }
            set
            {
                Parameters["format"] = value;
            }
        }

        public ThumbnailSize Size
        {
            get
            {
                // Throws KeyNotFoundException if Size was never assigned; the stored enum is sent
                // by the request's ToString, which writes its member name.
                return (ThumbnailSize)(int)Parameters["size"];
            }
            set
            {
                Parameters["size"] = value;
            }
        }

        public bool IsAdjustVga
        {
            get
            {
                // True only for the exact string "on"; an absent key reads as false.
                return Parameters.ContainsKey("adjustVga") && (string)Parameters["adjustVga"] == "on";
            }
            set
            {
                // False removes the key, so no adjustVga query parameter is sent at all rather
                // than an "off" value.
                if (!value)
                {
                    Parameters.Remove("adjustVga");
                }
                else
                {
                    Parameters["adjustVga"] = "on";
                }
            }
        }

        #endregion
    }
}
