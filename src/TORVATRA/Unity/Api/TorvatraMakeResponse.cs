/*
 * Interprets a callback request's result in the constructor, reading IsSuccess and ErrorMessage
 * from the base. On success Code takes rc and Data takes the body. Otherwise Code stays 0 and Data
 * holds the error message, replaced by a fixed text when it contains INVALID_GADGET_TOKEN;
 * LoadJson parses nothing.
 */
using System;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraMakeResponse : TorvatraResponse
    {
        public TorvatraMakeResponse(TorvatraMakeRequest request, MakeRequestResult result, RawResult response) : base(request, response)
        {
            if (this.IsSuccess)
            {
                Code = result.rc;
                Data = result.body;
            }
            else
            { 
                // SignedRequestが正常なものじゃないとrenewGadgetTokenが返る
                // 10分の間にもう一度正常な署名でリクエストすると、responseにreGenerateが返ってくるが
                // responseのheaderもBodyRequestにheaderを振るのは面倒なためこちらで対応する
                if (ErrorMessage.IndexOf("INVALID_GADGET_TOKEN") >= 0)
                {
                    Data = "INVALID_GADGET_TOKEN セキュリティトークンが不正です";
                }
                else
                {
                    Data = ErrorMessage;
                }
            }
        }

        public int Code { get; set; }

        public string Data { get; private set; }

        protected override void LoadJson(RawResult response)
        {
        }
    }
}
