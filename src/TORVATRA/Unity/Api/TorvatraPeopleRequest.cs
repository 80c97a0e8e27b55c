/*
 * Builds a people request with the path people/{Guid}/{Selector}, plus Pid when it is set. Its
 * query options live in the base Parameters collection: format, fields, count, startIndex and
 * three filter entries. HasApp is a shortcut that writes or clears the filter entries as a set.
 * Responses are wrapped in TorvatraPeopleResponse.
 */
using System;
using System.Collections.Generic;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraPeopleRequest : TorvatraRequest<TorvatraPeopleResponse>
    {
        /// <summary>
        /// Backing flag for HasApp. The filter entries it sets are stored separately in Parameters.
        /// </summary>
        private bool hasApp;

        public TorvatraPeopleRequest(TorvatraApi api) : base(api)
        {
            // Seeds fields with an empty list, so the Fields getter has a list to cast and callers
            // can add to it.
            this.Parameters["fields"] = new List<string>();
        }

        public string Guid { get; set; }

        public string Selector { get; set; }

        public string Pid { get; set; }

        protected override void BuildEndpoint(UriBuilder uri)
        {
            NetUtility.AppendEncodedPath(uri, "people");
            NetUtility.AppendEncodedPath(uri, Guid);
            NetUtility.AppendEncodedPath(uri, Selector);
            if (Pid != null)
            {
                NetUtility.AppendEncodedPath(uri, Pid);
            }
        }

        protected override TorvatraPeopleResponse GetTorvatraResponse(RawResult response)
        {
            return new TorvatraPeopleResponse(this, response);
        }

        internal String Format
        {
            get { return (String)Parameters["format"]; }
            set { this.Parameters["format"] = value; }
        }

        internal IList<string> Fields
        {
            get { return (IList<string>)this.Parameters["fields"]; }
            set { this.Parameters["fields"] = value; }
        }

        /// <summary>
        /// Reads fall back to 0 through GetParameter when count has not been set; StartIndex below
        /// does the same with startIndex.
        /// </summary>
        public int Count
        {
            get { return GetParameter("count", 0); }
            set { this.Parameters["count"] = value; }
        }

        public int StartIndex
        {
            get { return GetParameter("startIndex", 0); }
            set { this.Parameters["startIndex"] = value; }
        }

        internal String FilterBy
        {
            get { return (String)this.Parameters["filterBy"]; }
            set { this.Parameters["filterBy"] = value; }
        }
        internal String FilterOp
        {
            get { return (String)this.Parameters["filterOp"]; }
            set { this.Parameters["filterOp"] = value; }
        }
        internal String FilterValue
        {
            get { return (String)this.Parameters["filterValue"]; }
            set { this.Parameters["filterValue"] = value; }
        }

        public bool HasApp
        {
            get { return hasApp; }
            // True writes filterBy=hasApp, filterOp=equals and filterValue=true. False stores null
            // in all three entries rather than removing them. Setting the filter properties
            // directly afterwards does not update hasApp.
            set
            {
                hasApp = value;
                if(hasApp)
                {
                    this.FilterBy = "hasApp";
                    this.FilterOp = "equals";
                    this.FilterValue = "true";
                }
                else
                {
                    this.FilterBy = null;
                    this.FilterOp = null;
                    this.FilterValue = null;
                }

            }
        }

    }

}
