/*
 * Turns the raw result of an inspection request into a read-only list of TorvatraUserText.
 * LoadJson parses UserText entries only when the request succeeded and casts each to
 * TorvatraUserText. On failure or a missing entry list it stores an empty collection, so UserTexts
 * is not null after loading.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraInspectionResponse : TorvatraResponse
    {
        public TorvatraInspectionResponse(TorvatraInspectionRequest request, RawResult response) : base(request, response) {
        }

        public ReadOnlyCollection<TorvatraUserText> UserTexts { get; private set; }

        protected override void LoadJson(RawResult response) {
            if (this.IsSuccess)
            {
                var result = LoadEntry<UserText>(response);

                if (result.GetEntry() != null)
                {
                    this.UserTexts = new ReadOnlyCollection<TorvatraUserText>(result.GetEntry().Select(x => (TorvatraUserText) x).ToList());
                }
                else
                {
                    this.UserTexts = new ReadOnlyCollection<TorvatraUserText>(new TorvatraUserText[0]);
                }
                
            }
            else
            {
                this.UserTexts = new ReadOnlyCollection<TorvatraUserText>(new TorvatraUserText[0]);
            }
        }
    }
}
