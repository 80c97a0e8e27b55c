/*
 * Holds an HTTP status code together with the raw, undecoded response body bytes.
 */
using TORVATRA.Unity;
using UnityEngine;

namespace TORVATRA.Unity
{
    /// <summary>
    /// HttpWebResponseの結果格納構造体
    /// </summary>
    public struct RawResult
    {
        public int statusCode;
        public byte[] body;
    }
}
