/*
 * Describes a request to the inspection endpoint. BuildEndpoint builds an inspection/AppId path
 * with an optional text id segment, and the text and format are kept in the shared Parameters
 * dictionary under data and format.
 */
using System;

namespace TORVATRA.Unity.Api
{
    /**
     * Request to handle inspection
     */
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraInspectionRequest : TorvatraRequest<TorvatraInspectionResponse>
    {
        public TorvatraInspectionRequest(TorvatraApi api) : base(api)
        {

            // Defaults to "@app"; the batch gateway's RequestUserText sets the same value again.
            this.AppId = "@app";
        }

        /**
         * Input the application ID that is created with the developer program vendor account.
         */
        public string AppId { get; set; }

        /** Specify the ID of the user-text for inspecting it. */
        public string TextId { get; set; }
        
        protected override void BuildEndpoint(UriBuilder uri) {
            NetUtility.AppendEncodedPath(uri, "inspection");
            NetUtility.AppendEncodedPath(uri, AppId);
            // Without a TextId the path stops at the application segment, as in inspection/@app.
            // With one it becomes inspection/@app/id.
            if (this.TextId != null) {
                NetUtility.AppendEncodedPath(uri, TextId);
            }
        }

        protected override TorvatraInspectionResponse GetTorvatraResponse(RawResult response) {
            return new TorvatraInspectionResponse(this, response);
        }

        internal string Format {
            get { return (string) this.Parameters["format"];  }
            set { this.Parameters["format"] = value; }
        }

        public string Text
        {
            get { return (string) this.Parameters["data"]; }
            set { this.Parameters["data"] = value; }
        }
    }
}
