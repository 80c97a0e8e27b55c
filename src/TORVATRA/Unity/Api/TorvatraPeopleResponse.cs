/*
 * Reads a people response into paging counts and a read-only list of TorvatraPerson, converting
 * each parsed Person through its implicit operator.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraPeopleResponse : TorvatraResponse
    {
        public TorvatraPeopleResponse(ITorvatraRequest sourceRequest, RawResult response) : base(sourceRequest, response)
        {
        }

        public int TotalResults { get; private set; }

        public int ItemsPerPage { get; private set; }

        public ReadOnlyCollection<TorvatraPerson> Persons { get; private set; }

        protected override void LoadJson(RawResult response)
        {
            if (IsSuccess)
            {
                var result = LoadEntry<Person>(response);
                // Missing counts become 0. On failure they are never assigned and also stay 0.
                TotalResults = result.totalResults == null ? 0 : result.totalResults.Value;
                ItemsPerPage = result.itemsPerPage == null ? 0 : result.itemsPerPage.Value;
                if (result.GetEntry() != null)
                {
                    Persons = new ReadOnlyCollection<TorvatraPerson>(result.GetEntry().Select(x => (TorvatraPerson)x).ToList());
                }
                else
                {
                    // Persons is never left null. An empty collection stands in when no entry was
                    // parsed or the call failed.
                    Persons = new ReadOnlyCollection<TorvatraPerson>(new TorvatraPerson[] { });
                }

            }
            else
            {
                this.Persons = new ReadOnlyCollection<TorvatraPerson>(new TorvatraPerson[] { });
            }
        }
    }
}
