/*
 * Holds one activity entry as four settable strings and converts it to and from the lower-case
 * Activity type. Compat copies each property into a new Activity for JSON serialization, and the
 * implicit operator copies the fields back, so a round trip keeps all four values.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using TORVATRA.Unity;
using TORVATRA.Unity.Json;

namespace TORVATRA.Unity.Api
{
    /**
     * The Activity struct looks like:
     * { "title":string, "url":string, "mobileUrl":string, "touchUrl":string }
     */
    [Serializable, Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraActivity
    {
        public TorvatraActivity()
        {
        }

        public string Title { get; set; }
        public string Url { get; set; }
        public string MobileUrl { get; set; }
        public string TouchUrl { get; set; }

        public Activity Compat()
        {
            // A fresh Activity is built on each call, so later edits to the returned object do not
            // change this instance.
            var a = new Activity();
            a.title = this.Title;
            a.url = this.Url;
            a.mobileUrl = this.MobileUrl;
            a.touchUrl = this.TouchUrl;
            return a;
        }

        public static implicit operator TorvatraActivity(Activity other)
        {
            var a = new TorvatraActivity();
            a.Title = other.title;
            a.Url = other.url;
            a.MobileUrl = other.mobileUrl;
            a.TouchUrl = other.touchUrl;
            return a;
        }
    }
}
