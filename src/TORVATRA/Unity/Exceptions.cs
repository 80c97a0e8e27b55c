using System;
using System.Net;

namespace TORVATRA.Unity
{
	/// <summary>
	/// SDK Initialization Exception
	/// </summary>
	public class InitializationException : Exception
	{
		/// <summary>
		/// Standard constructor set for SDK initialization failures; adds no state.
		/// </summary>
		public InitializationException() : base()
		{
		}

		public InitializationException(string message) : base(message)
		{
		}

		public InitializationException(string message, Exception innerException) : base(
			/* message */ message,
			/* innerException */ innerException)
		{
		}
	}

	/// <summary>
	/// HTTP Exception
	/// </summary>
    public class HttpException : WebException
    {
        /// <summary>
        /// Raw result (statusCode, body).
        /// </summary>
		public RawResult result { get; private set; }

        /// <summary>
        /// Requires an HttpWebResponse; otherwise it throws ArgumentException, so pass only
        /// protocol errors carrying responses.
        /// </summary>
        public HttpException(WebException innerException)
            : base(/* message */ innerException.Message,
                   /* innerException */ innerException,
                   /* status */ innerException.Status,
                   /* response */ null)
        {
			// Disposes the wrapped response after reading, so innerException.Response cannot be
			// read again afterward.
			using (var res = (innerException.Response as HttpWebResponse)) {
				if (res == null) {
					throw new System.ArgumentException("innerException must have HttpWebResponse");
				}

				// Status code.
				var rawResult = new RawResult();
				// Status and body are copied out before disposal, so result stays usable after the
				// response closes.
				rawResult.statusCode = (int)res.StatusCode;

				// Read the response stream.
				using (var stream = res.GetResponseStream()) {
					// ContentLength may be -1 when unknown; ToBytesFromStream receives it
					// unchanged.
					rawResult.body = CoreApi.ToBytesFromStream(stream, res.ContentLength);
				}

				// Store
				result = rawResult;
			}
		}
    }
}
