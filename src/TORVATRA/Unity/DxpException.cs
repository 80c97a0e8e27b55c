using System;

namespace TORVATRA.Unity
{
    /// <summary>
    /// DXP Exception
    /// </summary>
    public class DxpException : Exception
    {
        /// <summary>
        /// The error code.
        /// </summary>
        public string ErrorCode { get; private set; }

        /// <summary>
        /// Message is formatted as "message(code)"; for example, "Timeout" with code "E01" gives
        /// "Timeout(E01)".
        /// </summary>
        public DxpException(string message, string code)
            : base(String.Format("{0}({1})", message, code))
        {
            this.ErrorCode = code;
        }
    }
}
