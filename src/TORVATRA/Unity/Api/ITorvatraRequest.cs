using System;

namespace TORVATRA.Unity.Api
{
    /// <summary>
    /// use TORVATRA.Unity.RestApiHelper
    /// </summary>
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public interface ITorvatraRequest
    {
        /// <summary>
        /// Gets the TORVATRA API.
        /// </summary>
        /// <value>
        /// The API.
        /// </value>
        TorvatraApi Api { get; }
    }
}
