using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Torrenia.Fc;
using Torrenia.Fc.BoardGameGacha;
using Xunit;

public class JsonTests
{
	const string Envelope = "{\"api_status\":0,\"api_message\":\"\",\"accsess_time\":\"2026-12-18 10:20:30\",\"result\":{\"process_status\":0,\"process_message\":\"done\",%RESULT%}}";

	/// <summary>Answers one request on loopback with the body encrypted as the game server does, reads it with ServerWWW and ApiResult.</summary>
	static ApiResult Request(string json, HttpStatusCode status = HttpStatusCode.OK, string statusLine = null)
	{
		var port = new TcpListener(IPAddress.Loopback, 0);
		port.Start();
		var prefix = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
		port.Stop();
		using (var listener = new HttpListener()) {
			listener.Prefixes.Add(prefix);
			listener.Start();
			var serve = listener.GetContextAsync().ContinueWith(t => {
				var body = Encoding.UTF8.GetBytes(CryptAES.getEncryptString(json));
				t.Result.Response.StatusCode = (int)status;
				if (statusLine != null) t.Result.Response.Headers.Add("NULL", statusLine);
				t.Result.Response.OutputStream.Write(body, 0, body.Length);
				t.Result.Response.Close();
			});
			var www = new ServerWWW();
			var access = www.Access(prefix + "api?");
			while (access.MoveNext()) Thread.Sleep(1);
			serve.Wait();
			var result = new ApiResult();
			result.DeSerialize(www);
			return result;
		}
	}

	[Fact]
	public void ApiResultReadsTheServerEnvelope()
	{
		var result = Request(Envelope.Replace(",%RESULT%", ",\"ranking\":3"));
		Assert.Equal(ApiResult.STATUS.OK, result._apiStatus);
		Assert.True(result._isSuccess);
		Assert.Equal(ApiResult.PROCESS_STATUS.OK, result._processStatus);
		Assert.Equal("done", result._processMessage);
		Assert.Equal(new System.DateTime(2026, 12, 18, 10, 20, 30), result._serverTime);
		Assert.Equal(3L, result._data["ranking"]);
	}

	[Fact]
	public void GetResultMapsANestedListOntoTheTypedModel()
	{
		var result = Request(Envelope.Replace("%RESULT%", "\"data\":{\"sugoroku_magnification\":2,\"sugoroku_popup_list\":[{\"title\":\"Lv1\",\"is_get\":1,\"reward\":[{\"item_type\":\"E\",\"item_id\":9,\"item_name\":\"sword\"}]}]}"));
		var info = new BoardGameModel.SugorokuGachaResultInfo(result.getResult<BoardGameModel.SugorokuGachaResultInfoResponse>("data"));
		Assert.Equal(2, info.Magnification);
		Assert.Equal("Lv1", info.PopupList[0].Title);
		Assert.True(info.PopupList[0].IsGet);
		Assert.Equal(ItemType.Equipment, info.PopupList[0].Rewards[0].Type);
		Assert.Equal(9, info.PopupList[0].Rewards[0].ItemId);
	}

	[Fact]
	public void GetResultOfAMissingKeyIsTheDefault()
	{
		var result = Request(Envelope.Replace(",%RESULT%", ""));
		Assert.Null(result.getResult<BoardGameModel.SugorokuGachaResultInfoResponse>("data"));
		Assert.Equal(0, result.getResult<int>("ranking"));
	}

	[Fact]
	public void AMissingProcessStatusMakesTheReplyFatal()
	{
		var result = Request("{\"api_status\":0,\"accsess_time\":\"2026-12-18 10:20:30\",\"result\":{}}");
		Assert.Equal(ApiResult.STATUS.FATAL, result._apiStatus);
		Assert.False(result._isSuccess);
	}

	[Fact]
	public void AnHttpErrorAsksForARetry()
	{
		var result = Request(Envelope.Replace(",%RESULT%", ""), HttpStatusCode.InternalServerError);
		Assert.Equal(ApiResult.STATUS.RETRY, result._apiStatus);
	}

	// the status line as some platforms give it, under "NULL", of a newer protocol version
	[Fact]
	public void AStatusLineOfANewerProtocolStillGivesTheReply()
	{
		var result = Request(Envelope.Replace(",%RESULT%", ""), HttpStatusCode.OK, "HTTP/2 200");
		Assert.True(result._isSuccess);
	}
}
