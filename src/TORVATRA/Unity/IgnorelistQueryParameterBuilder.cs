/*
 * Builds Ignorelist request parameters by making the base builder's count and startIndex paging
 * values public; both pass straight through to the base, which holds them.
 */
namespace TORVATRA.Unity
{
	/// <summary>
	/// Parameter builder for Ignorelist REST API.
	/// </summary>
	public class IgnorelistQueryParameterBuilder : QueryParameterBuilder
	{
        /// <summary>
        /// Get or set max number of entries to retrieve.
        /// If not set, default value will be used.
        /// </summary>
        public int? count {
            get { return base.count; }
            set { base.count = value; }
        }

        /// <summary>
        /// Get or set the first entry's index to retrieve.
        /// If not set, default value will be used.
        /// </summary>
        public int? startIndex {
            get { return base.startIndex; }
            set { base.startIndex = value; }
        }
	}
}
