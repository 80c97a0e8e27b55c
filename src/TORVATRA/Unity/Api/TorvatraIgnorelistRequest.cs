using System;
using System.Collections.Generic;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraIgnorelistRequest : TorvatraRequest<TorvatraIgnorelistResponse>
    {
        public TorvatraIgnorelistRequest(TorvatraApi api) : base(api)
        {
            this.Selector = "@all";
        }

        /** Target user of request */
        public string Guid { get; set; }

        /** Target group of request */
        public string Selector { get; set; }

        /** If pid is specified in request URL path, perform check process of pid included in ignore list of own pid. */
        public string Pid { get; set; }

        protected override void BuildEndpoint(UriBuilder uri)
        {
            NetUtility.AppendEncodedPath(uri, "ignorelist");
            NetUtility.AppendEncodedPath(uri, this.Guid);
            NetUtility.AppendEncodedPath(uri, this.Selector);
            if (this.Pid != null)
            {
                NetUtility.AppendEncodedPath(uri, this.Pid);
            }
        }
        protected override TorvatraIgnorelistResponse GetTorvatraResponse(RawResult response)
        {
            return new TorvatraIgnorelistResponse(this, response);
        }

        /** Appended in query string (always json) */
        internal string Format
        {
            get { return (string) Parameters["format"];  }
            set { Parameters["format"] = value; }
        }

        /** Indicates which fields to return. Please, specify comma-separated fields (use names defined in schema) */
        internal IList<string> Fields
        {
            get { return (IList<string>) Parameters["fields"];  }
            set { Parameters["fields"] = value; }
        }

        /** Maximum number of entries to be returned. Should be non-negative. */
        public int Count
        {
            get { return GetParameter("count", 0); }
            set { Parameters["count"] = value; }
        }

        /** Zero-origin index into list of entries that should be return. Should be non-negative. */
        public int StartIndex
        {
            get { return GetParameter("startIndex", 0); }
            set { Parameters["startIndex"] = value; }
        }
    }
}
