/*
 * Sends an HTTP request through Unity's WWW as a coroutine and records the parsed status code,
 * error text and response body in read-only properties. The request carries headers built from
 * several sources: the signed-in user's encrypted time-plus-id code and token, an encrypted
 * platform string, the app version, and the boot version held in the cache. Callers read the
 * properties only after the coroutine has finished.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class ServerWWW
{
	public ServerWWW() { }
	#region Prooperty
	public HttpStatusCode _status
	{
		get;
		private set;
	}
	public string _wwwStr
	{
		get;
		private set;
	}
	public string _errorStr
	{
		get;
		private set;
	}

	#endregion
	// auth code,auth token,app platform,app ver code,cache boot ver
	private Dictionary<string, string> getAuthHeaders()
	{
		string _xauthcode 	= string.Empty;
		string _xauthToken	= string.Empty;
		string _platform 	= string.Empty;
		string _appvercode	= string.Empty;
		
		int cachebootver = 0;
		
		// Auth code and token are filled in only when the user id is positive; otherwise both
		// headers are sent as empty strings.
		if (0 < UserInfo.getUserId())
		{
			DateTime now = System.DateTime.UtcNow;
			// The plain code is the UTC hour and minute followed by the id, so 09:05 with id 42
			// gives "090542". That value is encrypted once plainly and once with the user's key.
			string timeStr = now.ToString("HHmm");
			string plainXAuthCodeStr = timeStr + UserInfo.getUserId();
			_xauthcode =  CryptAES.getEncryptString(plainXAuthCodeStr);
			_xauthToken= CryptAES.getEncryptStringKey(plainXAuthCodeStr, UserInfo.getUserKey());
		}

		// platform
		_platform = CryptAES.getEncryptString(Defs.APP_PLATFORM);
		_appvercode = Defs.APP_VER_CODE;

		object obj = Cache.getInstance().get(DefsCache.CommonBoot.BOOT_VER);
		// A boot version missing from the cache is sent as "0".
		cachebootver = (obj == null) ? 0 : Convert.ToInt32(obj);

		return new Dictionary<string, string>() {
			{ Defs.API_HEADER_KEY_X_AUTH_CODE, _xauthcode },
			{ Defs.API_HEADER_KEY_X_AUTH_TOKEN, _xauthToken },
			{ Defs.API_HEADER_KEY_X_APP_PLATFORM, _platform },
			{ Defs.API_HEADER_KEY_X_APP_VERSION, _appvercode },
			{ Defs.API_HEADER_KEY_X_BOOT_VER, cachebootver.ToString()} };
	}

	public IEnumerator Access(string url, string postData = "")
	{
		var headers = getAuthHeaders();

		byte[] blankPost;
		if (string.IsNullOrEmpty(postData))
		{
			// With no postData, a single zero byte is sent as the body instead of nothing.
			blankPost = new byte[1];  // dummy
		}
		else
		{
			blankPost = System.Text.Encoding.UTF8.GetBytes(postData);
		}

		using (WWW www = new WWW(url, blankPost, headers))
		{
			// Polls once per frame until the request completes, so the caller must run this
			// through StartCoroutine or yield on it.
			while (!www.isDone)
			{
				yield return null;
			}

			string statusKey = "STATUS";
			// The status line is read from the "NULL" header when that key exists, otherwise from
			// "STATUS".
			if (www.responseHeaders.ContainsKey("NULL"))
			{
				statusKey = "NULL";
			}

			// status code
			if (www.responseHeaders.ContainsKey(statusKey))
			{
				Match m = Regex.Match(www.responseHeaders[statusKey], "HTTP\\/[0-9.]+ ([0-9]{3})");
				// The group is the three-digit code of any protocol version; with no match the
				// status stays unset, which the reply's reading takes as not OK.
				if (m.Success)
				{
					_status = (HttpStatusCode)Convert.ToInt32(m.Groups[1].Value);
				}
			}

			// Error and body are stored whether or not a status was parsed. When this instance is
			// reused, _status keeps the earlier call's value if nothing matched.
			_errorStr = www.error;
			_wwwStr = www.text;
		}
	}
}
