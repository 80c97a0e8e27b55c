using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// ApiManager against a loopback listener that records what the client sends.
[Collection("EngineLoop")]
public class ApiManagerTests : System.IDisposable
{
	readonly System.Net.HttpListener _listener = new System.Net.HttpListener();
	readonly System.Collections.Concurrent.ConcurrentQueue<(string url, string body, System.Collections.Specialized.NameValueCollection headers)> _requests = new System.Collections.Concurrent.ConcurrentQueue<(string, string, System.Collections.Specialized.NameValueCollection)>();
	readonly string _address;
	int _retries;

	public ApiManagerTests()
	{
		EngineLoop.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "core-api-tests-" + System.Guid.NewGuid().ToString("N"));
		var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		_address = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		_listener.Prefixes.Add(_address + "/");
		_listener.Start();
		new System.Threading.Thread(Serve) { IsBackground = true }.Start();
		Defs.SERVER = _address;
		new GameObject("Loading").AddComponent<Loading>();
		new GameObject("ApiManager").AddComponent<ApiManager>();
		EngineLoop.Step();
	}

	public void Dispose()
	{
		_listener.Close();
		EngineLoop.Reset();
	}

	void Serve()
	{
		while (_listener.IsListening)
		{
			System.Net.HttpListenerContext context;
			try { context = _listener.GetContext(); } catch (System.Exception) { return; }
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			_requests.Enqueue((context.Request.RawUrl, body, context.Request.Headers));
			string json = context.Request.RawUrl.StartsWith(Api.Url.CREATE_USER)
				? "{\"api_status\":0,\"result\":{\"process_status\":0,\"process_message\":\"\",\"data1\":\"" + CryptAES.getEncryptString("1218" + "4242") + "\",\"data2\":\"" + CryptAES.getEncryptString("1218" + "secret-key") + "\"}}"
				: "{\"api_status\":0,\"api_message\":\"\",\"accsess_time\":\"2026-12-18 10:00:00\",\"result\":{\"process_status\":0,\"process_message\":\"\"}}";
			if (System.Threading.Interlocked.Decrement(ref _retries) >= 0) json = json.Replace("\"api_status\":0", "\"api_status\":1");
			byte[] answer = System.Text.Encoding.UTF8.GetBytes(CryptAES.getEncryptString(json));
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}

	ApiResult Run(System.Collections.IEnumerator request, System.Func<ApiResult> result)
	{
		ApiManager.Instance.StartCoroutine(request);
		Assert.True(EngineLoop.RunUntil(() => result() != null, 300));
		return result();
	}

	static System.Collections.Generic.Dictionary<string, string> Query(string part)
	{
		var query = new System.Collections.Generic.Dictionary<string, string>();
		foreach (string pair in part.Split('&', System.StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			query[pair.Substring(0, eq)] = pair.Substring(eq + 1);
		}
		return query;
	}

	[Fact]
	public void RequestUrlCarriesTheEncryptedParametersAndTheTransactionId()
	{
		ApiResult result = null;
		var param = new System.Collections.Generic.Dictionary<string, object> { { "a", 5 }, { "b", new System.Collections.Generic.List<int> { 1, 2 } } };
		System.DateTime before = System.DateTime.UtcNow.AddSeconds(-1);

		Assert.True(Run(ApiManager.Instance.requestApi(Api.Url.GET_USER_CARD_LIST, r => result = r, param), () => result)._isSuccess);

		Assert.True(_requests.TryDequeue(out var request));
		Assert.StartsWith(Api.Url.GET_USER_CARD_LIST + "&param=", request.url);
		Assert.Equal(_address + request.url, ApiManager.Instance._historyUrl);
		var query = Query(request.url.Substring(Api.Url.GET_USER_CARD_LIST.Length));
		Assert.Equal("a:5,b:1_2", CryptAES.getDecryptString(query["param"]));
		System.DateTime sent = System.DateTime.ParseExact(query[Api.AddParamKey.TRANSACTION_ID], "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
		Assert.InRange(sent, before.AddTicks(-before.Ticks % System.TimeSpan.TicksPerSecond), System.DateTime.UtcNow);
	}

	[Fact]
	public void PostRequestSendsTheParametersInTheBodyNotTheUrl()
	{
		ApiResult result = null;
		var param = new System.Collections.Generic.Dictionary<string, object> { { "tutorial_id", 50100 } };

		Run(ApiManager.Instance.requestPostApi(Api.Url.TUTORIAL_CHECK_EXE, r => result = r, param), () => result);

		Assert.True(_requests.TryDequeue(out var request));
		Assert.Equal(Api.Url.TUTORIAL_CHECK_EXE, request.url);
		var query = Query(request.body);
		Assert.Equal("tutorial_id:50100", CryptAES.getDecryptString(query["param"]));
		Assert.Matches("^[0-9]{14}$", query[Api.AddParamKey.TRANSACTION_ID]);
	}

	[Fact]
	public void RetriedPostSendsTheSameBodyAgain()
	{
		_retries = 1;
		ApiResult result = null;
		var param = new System.Collections.Generic.Dictionary<string, object> { { "tutorial_id", 50100 } };

		Run(ApiManager.Instance.requestPostApi(Api.Url.TUTORIAL_CHECK_EXE, r => result = r, param), () => result);
		Assert.Equal(ApiResult.STATUS.RETRY, result._apiStatus);
		result = null;
		EngineLoop.Run(10);
		GameObject.Find(DefsStr.PopupButtonText.TO_RETRY).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Assert.True(Run(Empty(), () => result)._isSuccess);

		Assert.True(_requests.TryDequeue(out var first));
		Assert.True(_requests.TryDequeue(out var retry));
		Assert.Equal(Api.Url.TUTORIAL_CHECK_EXE, retry.url);
		Assert.Equal(first.body, retry.body);
	}

	static System.Collections.IEnumerator Empty() { yield break; }

	[Fact]
	public void EmptyListParameterIsSentAsAnEmptyValue()
	{
		ApiResult result = null;
		var param = new System.Collections.Generic.Dictionary<string, object> { { "ids", new System.Collections.Generic.List<int>() } };

		Assert.True(Run(ApiManager.Instance.requestApi(Api.Url.GET_USER_CARD_LIST, r => result = r, param), () => result)._isSuccess);

		Assert.True(_requests.TryDequeue(out var request));
		Assert.Equal("ids:", CryptAES.getDecryptString(Query(request.url.Substring(Api.Url.GET_USER_CARD_LIST.Length))["param"]));
	}

	[Fact]
	public void UserCreatedOnceIsSavedAndSignsTheNextRequests()
	{
		var create = new GameObject("CommonBoot").AddComponent<UserCreate>();
		bool done = false;
		System.Collections.IEnumerator Twice()
		{
			yield return create.StartCoroutine(create.createUserExec());
			yield return create.StartCoroutine(create.createUserExec());
			done = true;
		}
		create.StartCoroutine(Twice());
		Assert.True(EngineLoop.RunUntil(() => done, 300));

		Assert.Single(_requests);
		Assert.Equal(4242, UserInfo.getUserId());
		Assert.Equal("secret-key", UserInfo.getUserKey());
		Assert.Equal("4242", CryptAES.getDecryptString(PlayerPrefs.GetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString())));

		_requests.TryDequeue(out _);
		ApiResult result = null;
		Run(ApiManager.Instance.requestApi(Api.Url.GET_USER_INFO, r => result = r), () => result);
		Assert.True(_requests.TryDequeue(out var request));
		string code = CryptAES.getDecryptString(request.headers[Defs.API_HEADER_KEY_X_AUTH_CODE]);
		Assert.Equal("4242", code.Substring(4));
		Assert.Equal(CryptAES.getEncryptStringKey(code, "secret-key"), request.headers[Defs.API_HEADER_KEY_X_AUTH_TOKEN]);
	}
}
