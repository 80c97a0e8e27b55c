/*
 * Wraps the result of an activity request; its LoadJson parses nothing, so only state kept by the
 * TorvatraResponse base is available.
 */
using System;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraActivityResponse : TorvatraResponse
    {
        public TorvatraActivityResponse(TorvatraActivityRequest request, RawResult response) : base(request, response)
        {
        }

        protected override void LoadJson(RawResult response)
        {
        }
    }
}
