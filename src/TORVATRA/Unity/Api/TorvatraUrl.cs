/*
 * URL value tagged with a kind, converted to and from the Url type, which stores the kind as a
 * lower-case string.
 */
using System;
    
namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraUrl
    {
        public TorvatraUrl(){}

        public TorvatraUrl(UrlType type, string value)
        {
            Type = type;
            Value = value;
        }

        public string Value
        {
            get;
            set;
        }

        public UrlType Type
        {
            get;
            set;
        }

        #region For IEntry handling hack.
        /// <summary>
        /// Any UrlType not listed here leaves type null in the produced Url.
        /// </summary>
        public Url Compat()
        {
            String type = null;
            switch (Type)
            {
                case UrlType.Mobile:
                    type = "mobile";
                    break;
                case UrlType.Touch:
                    type = "touch";
                    break;
                case UrlType.Canvas:
                    type = "canvas";
                    break;
                default:
                    break;
            }
            Url o = new Url();
            o.type = type;
            o.value = Value;
            return o;
        }

        /// <summary>
        /// Matching is exact and case-sensitive: "touch" and "canvas" map to their kinds, while
        /// "mobile", null, "Touch" and any other string all become Mobile. An unknown kind
        /// therefore comes back as Mobile after a round trip.
        /// </summary>
        public static implicit operator TorvatraUrl(Url other)
        {
            UrlType type = UrlType.Mobile;
            switch (other.type)
            {
                case "touch":
                    type = UrlType.Touch;
                    break;
                case "canvas":
                    type = UrlType.Canvas;
                    break;
                default:
                    break;
            }
            TorvatraUrl o = new TorvatraUrl();
            o.Type = type;
            o.Value = other.value;
            return o;
        }
        #endregion
    }
}
