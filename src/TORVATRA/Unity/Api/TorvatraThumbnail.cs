/*
 * Plain thumbnail record holding an id and URL, converted field by field to and from the Thumbnail
 * type.
 */
using System;

namespace TORVATRA.Unity.Api
{
    [Serializable]
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraThumbnail
    {
        public TorvatraThumbnail() { }
        public string Id { get; set; }
        public string Url { get; set; }

        #region For IEntry handling hack.
        public Thumbnail Compat()
        {
            Thumbnail o = new Thumbnail();
            o.id = Id;
            o.url = Url;
            return o;
        }

        /// <summary>
        /// TorvatraThumbnailResponse relies on this conversion to map each parsed entry.
        /// </summary>
        public static implicit operator TorvatraThumbnail(Thumbnail other)
        {
            TorvatraThumbnail o = new TorvatraThumbnail();
            o.Id = other.id;
            o.Url = other.url;
            return o;
        }
        #endregion
    }
}
