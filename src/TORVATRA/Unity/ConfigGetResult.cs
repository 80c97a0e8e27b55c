/*
 * Holds a config response as plain nested structs: a code string, and a result that groups the
 * site, page titles, web view pages, social API address parts, a portal rule and maintenance info.
 */
using UnityEngine;
using UniRx;

namespace TORVATRA.Unity
{
    public struct ConfigGetResult
    {
        /// <summary>
        /// Response code.
        /// </summary>
        public string code;
        /// <summary>
        /// Response result.
        /// </summary>
        public Result result;

        /// <summary>
        /// Every field is a struct or a string, so a section that is never set holds null strings
        /// and a zero flag.
        /// </summary>
        public struct Result
        {
            public string site;
            public Title title;
            public WebView webview;
            public SocialApi social_api;
            public PortalApp portalapp;
            public Mente mente;

            public struct Mente
            {
                public int flag;
                public string message;
            }

            public struct PortalApp
            {
                public string rule;
            }

            public struct SocialApi
            {
                public string scheme;
                public string host;
                public string endpoint;
            }

            /// <summary>
            /// Title carries a rule entry on top of the six page names that WebView also lists, in
            /// the same order.
            /// </summary>
            public struct Title
            {
                public string profile;
                public string setting;
                public string invite;
                public string inquiry;
                public string support;
                public string point;
                public string rule;
            }

            public struct WebView
            {
                public string profile;
                public string setting;
                public string invite;
                public string inquiry;
                public string support;
                public string point;
            }
        }
    }
}
