/*
 * Parses a thumbnail reply into a read-only list. On success the entry payload is read through
 * LoadEntry and each Thumbnail is converted with TorvatraThumbnail's implicit operator. On failure
 * or a null entry list the list is empty, so Thumbnails is never null once the response is
 * constructed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraThumbnailResponse : TorvatraResponse
    {
        public TorvatraThumbnailResponse(TorvatraThumbnailRequest request, RawResult response) : base(request, response) { }
        public ReadOnlyCollection<TorvatraThumbnail> Thumbnails { get; private set; }


        /// <summary>
        /// Runs inside the base constructor, after ResponseCode is set, which is why it can test
        /// IsSuccess here.
        /// </summary>
        protected override void LoadJson(RawResult response)
        {
            if (IsSuccess)
            {
                var output = LoadEntry<Thumbnail>(response);
                if (output.GetEntry() != null) // Entry may be empty array. Then, RestApiResult can get List<T>, can't get T
                {
                    // The cast invokes TorvatraThumbnail's implicit operator, copying id and url
                    // into a new object per entry.
                    Thumbnails = new ReadOnlyCollection<TorvatraThumbnail>(output.GetEntry().Select(x => (TorvatraThumbnail)x).ToList());
                }
                else
                {
                    Thumbnails = new ReadOnlyCollection<TorvatraThumbnail>(new TorvatraThumbnail[0]);
                }
            }
            else
            {
                Thumbnails = new ReadOnlyCollection<TorvatraThumbnail>(new TorvatraThumbnail[0]);
            }
        }
    }
}
