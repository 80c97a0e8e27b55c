/*
 * Models a REST response. RestApiSimplexResult carries a status code, nullable paging counts and
 * one entry, and RestApiResult has the same shape with a List<T> entry. The implicit conversion
 * wraps the single entry in a one-item list, so a null entry becomes a list holding one null.
 */
using System.Linq;
using System.Collections.Generic;

namespace TORVATRA.Unity
{
	public class RestApiSimplexResult<T>
	{
		public RestApiSimplexResult () { }

		public int statusCode { get; set; }
		public int? totalResults { get; set; }
		public int? itemsPerPage { get; set; }
		public int? startIndex { get; set; }

		public T entry { get; set; }

		public static implicit operator RestApiResult<T> (RestApiSimplexResult<T> other)
		{
			var x = new RestApiResult<T>
			{
				statusCode = other.statusCode,
				totalResults = other.totalResults,
				itemsPerPage = other.itemsPerPage,
				startIndex = other.startIndex,
			};
			x.entry = new List<T>
			{
				other.entry
			};
			return x;
		}
	}

	public class RestApiResult<T> : RestApiSimplexResult<List<T>>
    {
        public RestApiResult() { }

        public IEnumerable<T> GetEntry()
        {
            return entry;
        }

        /// <summary>
        /// Returns default(T) when the list is null or empty, and otherwise the first element.
        /// </summary>
        public T GetFirstEntry()
        {
            if (entry == null)
            {
                return default(T);
            }

            return entry.FirstOrDefault();
        }

        /// <summary>
        /// Applies converter to each entry in order, so the output has as many entries as the
        /// input. A null list stays null rather than becoming empty.
        /// </summary>
        internal RestApiResult<U> Convert<U>(System.Func<T, U> converter)
        {
            var v = new RestApiResult<U>
            {
                statusCode = statusCode,
                totalResults = totalResults,
                itemsPerPage = itemsPerPage,
                startIndex = startIndex,
                entry = (entry == null ? null : entry.Select((x) => converter.Invoke(x)).ToList()),
            };
            return v;
        }
    }
}
