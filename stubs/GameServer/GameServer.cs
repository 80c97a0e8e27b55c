// Stands in for the game's API server and its asset-bundle host (shared/DESIGN.md): a plain HTTP server on loopback.
// An API request is answered with the payload kept for its Api.Url name in data/<NAME>.json, inside the envelope
// ApiResult reads, encrypted with the game's CryptAES; a name without a payload answers api_status FATAL.
// "{server}" in a payload becomes this server's address; a "$user" value becomes the calling user's user_info.
// Each folder data/bundles/<name>/ is served as the zip bundles/<name>.zip, or bundles/<name> (the engine stand-in's AssetBundle;
// a file in a subfolder keeps its path there, as a bundle's asset names carry their folders);
// a file under data/resources/ (a scenario table) is served as it is at its path.
// A payload (or a method's answer) that holds api_status/api_message gives them to the envelope. While the file
// maintenance.txt lies beside the state file, every request answers api_status 6 (maintenance) with its text.
// Users: those in data/users.json, plus those it creates (kept in the state file, so a later run knows them); each
// user's user_info as the jobs left it (wallet, stamina, limits...) is kept there too.
// Where an answer depends on what the client sent or did before, a method named after the Api.Url name (in a
// GameServer.<part>.cs file) gets the payload, the request's parameters and the user, and returns the answer;
// what it changes it keeps in the state file's sections (Kept), so the next answer shows it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using JObject = System.Text.Json.Nodes.JsonObject;
using System.Threading;

public partial class GameServer : IDisposable
{
	/// <summary>Api.Url name of the user creation request.</summary>
	public const string CreateUserApi = "CREATE_USER";
	/// <summary>Api.Url name of the account recovery (data takeover) request.</summary>
	public const string AssumeUserApi = "EXE_ASSUME_USER";
	/// <summary>The file that, beside the state file, puts the server in maintenance (its text is the message).</summary>
	public const string MaintenanceFile = "maintenance.txt";

	readonly string _dataDir;
	readonly string _stateFile;
	readonly HttpListener _listener = new HttpListener();
	readonly Dictionary<string, string> _apiNames = new Dictionary<string, string>();
	readonly Dictionary<string, byte[]> _bundles = new Dictionary<string, byte[]>();
	readonly JsonArray _users;
	readonly JsonArray _createdUsers;
	readonly JObject _state;
	Thread _thread;

	/// <summary>The base address (no "/" at the end), as Defs.SERVER takes it.</summary>
	public string Address { get; private set; }

	public GameServer(string dataDir, string stateFile)
	{
		_dataDir = dataDir;
		_stateFile = stateFile;
		foreach (FieldInfo f in typeof(Api.Url).GetFields(BindingFlags.Public | BindingFlags.Static))
			if (f.FieldType == typeof(string))
				_apiNames[(string)f.GetValue(null)] = f.Name;
		string bundleDir = Path.Combine(dataDir, "bundles");
		if (Directory.Exists(bundleDir))
			foreach (string dir in Directory.GetDirectories(bundleDir))
			{
				var zip = new MemoryStream();
				using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
					foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
						archive.CreateEntryFromFile(file, Path.GetRelativePath(dir, file).Replace('\\', '/'));
				_bundles[Path.GetFileName(dir) + ".zip"] = zip.ToArray();
			}
		_users = (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "users.json")));
		_state = stateFile != null && File.Exists(stateFile) ? (JObject)JsonNode.Parse(File.ReadAllText(stateFile)) : new JObject();
		_createdUsers = (JsonArray)(_state["created"] ??= new JsonArray());
		foreach (var kept in Kept("users"))
			if (FindUser(u => (string)u["id"] == kept.Key) is JObject user) user["user_info"] = kept.Value.DeepClone();
	}

	/// <summary>Listens on the given base address (a phone's runs reach the server at the same one), else on a free loopback port; returns the base address.</summary>
	public string Start(string address = null)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Address = address ?? "http://127.0.0.1:" + port;
		_listener.Prefixes.Add(Address + "/");
		_listener.Start();
		_thread = new Thread(Serve) { IsBackground = true };
		_thread.Start();
		return Address;
	}

	public void Dispose()
	{
		_listener.Close();
	}

	void Serve()
	{
		while (_listener.IsListening)
		{
			HttpListenerContext context;
			try { context = _listener.GetContext(); }
			catch (Exception) { return; }
			try { Answer(context); }
			catch (Exception e) { Console.Error.WriteLine("[GameServer] " + e); context.Response.StatusCode = 500; }
			context.Response.Close();
		}
	}

	void Answer(HttpListenerContext context)
	{
		string raw = context.Request.RawUrl;
		byte[] body;
		if (raw.StartsWith("/bundles/"))
		{
			string name = raw.Substring("/bundles/".Length).Split('?')[0];
			// a bundle's URL may end in its name alone, as the game's bundle cache keys it
			if (!_bundles.TryGetValue(name, out body) && !_bundles.TryGetValue(name + ".zip", out body)) { context.Response.StatusCode = 404; return; }
		}
		else if (raw.StartsWith("/resources/"))
		{
			string file = Path.Combine(_dataDir, Uri.UnescapeDataString(raw.Substring(1).Split('?')[0]));
			if (!File.Exists(file)) { context.Response.StatusCode = 404; return; }
			body = File.ReadAllBytes(file);
		}
		else
		{
			string post = new StreamReader(context.Request.InputStream).ReadToEnd();
			int cut = raw.IndexOf("&param=");
			if (cut < 0) cut = raw.IndexOf("&" + Api.AddParamKey.TRANSACTION_ID + "=");
			string api = cut < 0 ? raw : raw.Substring(0, cut);
			string query = cut < 0 ? post : raw.Substring(cut);
			string name;
			_apiNames.TryGetValue(api, out name);
			Console.Error.WriteLine("[GameServer] " + (name ?? api));
			JObject result;
			lock (_users) result = Result(name, Params(query), User(context.Request.Headers[Defs.API_HEADER_KEY_X_AUTH_CODE]));
			body = Encoding.UTF8.GetBytes(CryptAES.getEncryptString(Envelope(result).ToJsonString()));
		}
		context.Response.StatusCode = 200;
		context.Response.OutputStream.Write(body, 0, body.Length);
	}

	/// <summary>The envelope ApiResult reads; a null result answers FATAL; a result that holds api_status/api_message gives them.</summary>
	static JObject Envelope(JObject result)
	{
		var envelope = new JObject
		{
			[DefsJsonKey.Api.API_STATUS] = result == null ? (int)ApiResult.STATUS.FATAL : (int?)result[DefsJsonKey.Api.API_STATUS] ?? (int)ApiResult.STATUS.OK,
			[DefsJsonKey.Api.API_MESSAGE] = (string)result?[DefsJsonKey.Api.API_MESSAGE] ?? "",
			[DefsJsonKey.Api.ACCSESS_TIME] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
			[DefsJsonKey.Api.RESULT] = result ?? new JObject(),
		};
		JObject r = (JObject)envelope[DefsJsonKey.Api.RESULT];
		if (!r.ContainsKey(DefsJsonKey.Api.PROCESS_STATUS)) r[DefsJsonKey.Api.PROCESS_STATUS] = (int)ApiResult.PROCESS_STATUS.OK;
		if (!r.ContainsKey(DefsJsonKey.Api.PROCESS_MESSAGE)) r[DefsJsonKey.Api.PROCESS_MESSAGE] = "";
		return envelope;
	}

	/// <summary>The "param" part: "key:value,key:value" encrypted.</summary>
	static Dictionary<string, string> Params(string query)
	{
		var dic = new Dictionary<string, string>();
		foreach (string part in query.Split('&'))
			if (part.StartsWith("param="))
				foreach (string pair in CryptAES.getDecryptString(part.Substring(6)).Split(','))
				{
					int colon = pair.IndexOf(':');
					if (colon > 0) dic[pair.Substring(0, colon)] = pair.Substring(colon + 1);
				}
		return dic;
	}

	/// <summary>The user whose id the auth code carries (UTC "HHmm" then the id, encrypted).</summary>
	JObject User(string authCode)
	{
		if (string.IsNullOrEmpty(authCode)) return null;
		string plain = CryptAES.getDecryptString(authCode);
		if (plain.Length <= 4) return null;
		return FindUser(u => (string)u["id"] == plain.Substring(4));
	}

	JObject FindUser(Func<JsonNode, bool> match)
	{
		return (JObject)(_users.FirstOrDefault(match) ?? _createdUsers.FirstOrDefault(match));
	}

	JObject Result(string name, Dictionary<string, string> param, JObject user)
	{
		// while the maintenance file lies beside the state file, every request answers maintenance with its text
		string maintenance = _stateFile == null ? null : Path.Combine(Path.GetDirectoryName(_stateFile), MaintenanceFile);
		if (maintenance != null && File.Exists(maintenance))
			return new JObject { [DefsJsonKey.Api.API_STATUS] = (int)ApiResult.STATUS.MAINTENANCE, [DefsJsonKey.Api.API_MESSAGE] = File.ReadAllText(maintenance).Trim() };
		if (name == CreateUserApi)
		{
			// A new user starts from data/new_user.json with the next free id and a random key.
			int id = 1000000 + _users.Count + _createdUsers.Count + 1;
			user = new JObject
			{
				["id"] = id.ToString(),
				["key"] = Guid.NewGuid().ToString("N"),
				["user_info"] = Payload("new_user"),
			};
			user["user_info"]["user_id"] = id;
			user["user_info"]["mid"] = id;
			user["user_info"]["screen_id"] = id.ToString();
			_createdUsers.Add(user);
			Save();
			return Credentials(user);
		}
		if (name == AssumeUserApi)
		{
			// Title sends the ID and password typed in, each after the month (two digits) and the day.
			DateTime now = DateTime.Now;
			string prefix = now.Month.ToString().PadLeft(2, '0') + now.Day.ToString();
			string id = param.GetValueOrDefault("id", "");
			string pw = param.GetValueOrDefault("pw", "");
			id = id.StartsWith(prefix) ? id.Substring(prefix.Length) : id;
			pw = pw.StartsWith(prefix) ? pw.Substring(prefix.Length) : pw;
			JObject found = FindUser(u => (string)u["takeover_id"] == id && (string)u["takeover_pw"] == pw);
			return found == null ? null : Credentials(found);
		}
		string file = name == null ? null : Path.Combine(_dataDir, name + ".json");
		JObject answer = null;
		if (file != null && File.Exists(file))
		{
			string text = File.ReadAllText(file).Replace("{server}", Address);
			text = text.Replace("\"$user\"", user == null ? "null" : Counted(user["user_info"]).ToJsonString());
			answer = (JObject)JsonNode.Parse(text);
		}
		MethodInfo handler = name == null ? null : GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
		return handler == null ? answer : (JObject)handler.Invoke(this, new object[] { answer, param, user });
	}

	/// <summary>The user_info as answered: the kept stamina and BP stand as counted now (the stand-in recovers none over time),
	/// so the header's countdown starts from the answer, not from a fixed past time.</summary>
	static JsonNode Counted(JsonNode info)
	{
		JsonNode answered = info.DeepClone();
		string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		foreach (string key in new[] { "action_time", "battle_time" })
			if (answered[key] != null) answered[key] = now;
		return answered;
	}

	/// <summary>A section of the kept state (made on first use); Save writes it.</summary>
	JObject Kept(string section)
	{
		return (JObject)(_state[section] ??= new JObject());
	}

	/// <summary>The user's entry in a kept state section, made by first on first use.</summary>
	T KeptFor<T>(string section, JObject user, Func<T> first) where T : JsonNode
	{
		return (T)(Kept(section)[(string)user["id"]] ??= first());
	}

	/// <summary>The user's entry in a kept state section (an empty one on first use).</summary>
	JObject KeptFor(string section, JObject user)
	{
		return KeptFor(section, user, () => new JObject());
	}

	/// <summary>The payload of a path (or another data file), as that path's answer starts from it.</summary>
	JObject Payload(string name)
	{
		return (JObject)JsonNode.Parse(File.ReadAllText(Path.Combine(_dataDir, name + ".json")).Replace("{server}", Address));
	}

	void Save()
	{
		foreach (JsonNode u in _users) Kept("users")[(string)u["id"]] = u["user_info"].DeepClone();
		if (_stateFile == null) return;
		File.WriteAllText(_stateFile + ".tmp", _state.ToJsonString());
		File.Move(_stateFile + ".tmp", _stateFile, true);
	}

	/// <summary>data1/data2 (DefsJsonKey.CreateUser): the user's id and key, each after four characters, encrypted (Title cuts the four off).</summary>
	static JObject Credentials(JObject user)
	{
		string stamp = DateTime.UtcNow.ToString("HHmm");
		return new JObject
		{
			["data1"] = CryptAES.getEncryptString(stamp + (string)user["id"]),
			["data2"] = CryptAES.getEncryptString(stamp + (string)user["key"]),
		};
	}
}
