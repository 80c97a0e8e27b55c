/*
 * Turns the raw result of an ignore-list request into counts and a read-only list of entries.
 * LoadJson parses the body only on success and converts each Ignorelist entry through its implicit
 * operator. On failure, or when the body has no entries, it stores an empty list, so Ignorelist is
 * not null after loading.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TORVATRA.Unity.Api {
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraIgnorelistResponse : TorvatraResponse
    {
        public TorvatraIgnorelistResponse(TorvatraIgnorelistRequest request, RawResult response) : base(request, response)
        {
        }

        /** The total number of results found. */
        public int TotalResults { get; private set; }

        /** The number of results returned in this response. */
        public int ItemsPerPage { get; private set; }

        /** The list of ignorelists returned. */
        public ReadOnlyCollection<TorvatraIgnorelistItem> Ignorelist { get; private set; }

        protected override void LoadJson(RawResult response)
        {
            if (this.IsSuccess)
            {
                var result = LoadEntry<Ignorelist>(response);
                // The counts are nullable in the parsed result and default to 0 when absent. On
                // failure they are never assigned and keep 0.
                TotalResults = result.totalResults ?? 0;
                ItemsPerPage = result.itemsPerPage ?? 0;

                if (result.GetEntry() != null)
                {
                    this.Ignorelist = new ReadOnlyCollection<TorvatraIgnorelistItem>(result.GetEntry().Select(x => (TorvatraIgnorelistItem) x).ToList());
                }
                else
                {
                    this.Ignorelist = new ReadOnlyCollection<TorvatraIgnorelistItem>(new TorvatraIgnorelistItem[0]);
                }
            }
            else
            {
                this.Ignorelist = new ReadOnlyCollection<TorvatraIgnorelistItem>(new TorvatraIgnorelistItem[0]);
            }
        }
    }
}
