/*
 * Reports a web view outcome, kinds 1 to 3, along with a value list, a single value and a message.
 */
using System.Collections.Generic;

namespace TORVATRA.Unity
{
    public enum WebViewEventKind
    {
        Succeeded = 1,
        Failed = 2,
        Cancelled = 3,
    }

    public struct WebViewEvent
    {
        public WebViewEventKind kind;
        public List<string> values;
        public string value;
        public string message;
    }
}
