/*
 * Base for typed replies. The constructor records the status code, keeps the raw body as
 * ErrorMessage when the status is not a success, and then calls the subclass LoadJson to fill
 * typed fields. LoadEntry is a shared parser for replies whose "entry" value is either an array or
 * a single object.
 */
using System;
using System.Text;
using System.Net;
using TORVATRA.Unity.Json;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public abstract class TorvatraResponse
    {
        public TorvatraResponse(ITorvatraRequest sourceRequest, RawResult response)
        {
            Api = sourceRequest.Api;
            SourceRequest = sourceRequest;
            ResponseCode = (HttpStatusCode)response.statusCode;
            // ResponseCode is assigned first so that both this check and LoadJson can use
            // IsSuccess.
            if (!IsSuccess)
                ErrorMessage = Encoding.UTF8.GetString(response.body);

            // Called from the base constructor, so it runs before any derived constructor body or
            // field initialiser that follows it.
            LoadJson(response);
        }

        protected abstract void LoadJson(RawResult response);

        #region For IEntry handling hack.
        protected static RestApiResult<T> LoadEntry<T>(RawResult response)
        {
            var data = Encoding.UTF8.GetString(response.body);
            var json = JsonMapper.ToObject(data);
            RestApiResult<T> result;

            // A missing "entry", or one that is neither array nor object, yields an empty result
            // that still carries the status code.
            if (json.Keys.Contains("entry"))
            {
                var entry = json["entry"];
                if (entry.IsArray)
                {
                    result = JsonMapper.ToObject<RestApiResult<T>>(data);
                }
                else if (entry.IsObject)
                {
                    // A single-object entry is parsed as the simplex form and cast back, so
                    // callers handle both shapes through one type.
                    result = (RestApiResult<T>)JsonMapper.ToObject<RestApiSimplexResult<T>>(data);
                }
                else
                {
                    result = new RestApiResult<T>();
                }
            }
            else
            {
                result = new RestApiResult<T>();
            }

            result.statusCode = response.statusCode;
            return result;
        }
        #endregion

        public TorvatraApi Api { get; set; }
        public ITorvatraRequest SourceRequest { get; private set; }

        /// <summary>
        /// Only 200, 201, 202, 203 and 204 count as success; e.g. 206 or any redirect gives false.
        /// </summary>
        public bool IsSuccess
        {
            get
            {
                switch (ResponseCode)
                {
                    case HttpStatusCode.OK:
                    case HttpStatusCode.Accepted:
                    case HttpStatusCode.Created:
                    case HttpStatusCode.NoContent:
                    case HttpStatusCode.NonAuthoritativeInformation:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public HttpStatusCode ResponseCode { get; private set; }
        public string ErrorMessage { get; private set; }
    }
}
