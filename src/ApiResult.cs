/*
 * Turns one encrypted server response into status fields and a payload. DeSerialize must run
 * first: it decrypts the body, parses it with MiniJSON, derives the API and process statuses, and
 * forwards any Adjust token found in the result. The public query methods only read what it
 * stored. A failure while parsing sets FATAL, and a missing response or an error string sets
 * RETRY.
 */
using System.Collections.Generic;
using System;
using System.Net;
using Extensions;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// サーバーからAPIの結果をラップするクラス
/// </summary>
public class ApiResult
{
	public enum PROCESS_STATUS {
		//  値が0の場合は処理成功
		OK = 0,

		//  値が1の場合は処理失敗のためAPI利用不可
		NG = 1,
	}
	public enum STATUS {
		//  正常
		OK = 0,

		//  値が1の場合はリトライ
		RETRY = 1,

		//  値が2の場合はその処理は失敗
		FATAL = 2,

		//  値が3の場合は日付変更のためリブートしてください
		DATE_CHANGE = 3,

		//  データバージョンは最新です。アプリバージョンが古いのでバージョンアップしてください
		APP_VER_UP = 4,

		//  データバージョンは古いです。リブートしてください
		REBOOT = 5,
		
		// メンテナンス中の為、APIにつなげれませんでした
		MAINTENANCE = 6,
	}
	public HttpStatusCode _httpStatus{ get; private set; }
	public STATUS _apiStatus{ get; private set; }
	public string _apiMessage{ get; private set; }
	public string _json{ get; private set; }
	public Dictionary<string, object> _requestJsonObj{ get; private set; }
	public Dictionary<string, object> _data{ get; private set; }
	public PROCESS_STATUS _processStatus{ get; private set; }
	public string _processMessage{ get; private set; }
	public DateTime? _serverTime{ get; private set; }
	public DateTime _clientTime{ get; private set; }
	public bool _isSuccess{ get; private set; }

	/// <summary>
	/// ApiResultクラスが生成された際に呼び出されます。
	/// 送ってきたJSONデータを逆シリアライズを行い、Dictionaryに格納します。
	/// </summary>
	/// <param name="www">WWW.</param>
	public void DeSerialize(ServerWWW www)
	{
		// A missing response or a transport error string skips parsing and only sets RETRY, so on
		// a fresh instance _isSuccess stays false and _processMessage stays null.
		if (www != null && string.IsNullOrEmpty(www._errorStr) ) {
			try {
				string _getDecryptString = www._wwwStr;
				// The body is decrypted before parsing, and _json keeps the decrypted text.
				_getDecryptString = CryptAES.getDecryptString(www._wwwStr);

				_httpStatus	= www._status;
				_json 		= _getDecryptString;

				_requestJsonObj = MiniJSON.Json.Deserialize( _json ) as Dictionary<string, object>;
				_apiMessage		= JsonObject.GetStringForKey( _requestJsonObj , DefsJsonKey.Api.API_MESSAGE );
				_apiStatus		= getSetApiStatus( _requestJsonObj, _httpStatus );

				_data = JsonObject.GetJsonDicForKey( _requestJsonObj , DefsJsonKey.Api.RESULT );
				// Enum.Parse accepts a member name or a number, so "0" gives OK; a null string or
				// an unknown name throws ArgumentException, which the catch turns into FATAL.
				_processStatus	= (PROCESS_STATUS)Enum.Parse(typeof(PROCESS_STATUS),JsonObject.GetStringForKey( _data , DefsJsonKey.Api.PROCESS_STATUS ));
				_processMessage	= JsonObject.GetStringForKey( _data , DefsJsonKey.Api.PROCESS_MESSAGE );

				_serverTime		= CommonConvert.getConvertDateTimeFromString(JsonObject.GetStringForKey( _requestJsonObj , DefsJsonKey.Api.ACCSESS_TIME ));
				_clientTime		= System.DateTime.Now;
				// Set only here, from the server status; setApiStatusFatal and setApiStatusRetry
				// do not change it.
				_isSuccess		= _apiStatus == STATUS.OK ? true:false;

				// Last step, so if the Adjust call throws, every field parsed above stays set and
				// the catch changes only _apiStatus.
				sendDataAdjust(_data);

			} catch(ArgumentException e){
				// All four catches do the same thing: log the exception and set FATAL, keeping any
				// field assigned before the throw.
				setApiStatusFatal( e );
			} catch(NullReferenceException e){
				setApiStatusFatal( e );
			} catch(InvalidCastException e){
				setApiStatusFatal( e );
			} catch(Exception e){
				setApiStatusFatal( e );
			}

		} else {
			setApiStatusRetry();
		}

	}

	/// <summary>
	/// 更新内容(Dictionary)をメンバ変数として予め定義したクラスに格納します。
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="key">キー.</param>
	public T getResult<T>(string key){
		// Round-trips the entry through JSON text so JsonFx can build a typed T from MiniJSON's
		// untyped dictionaries and lists.
		var v = MiniJSON.Json.Serialize( _data.GetValueOrDefault(key) );

		return JsonFx.Json.JsonReader.Deserialize<T>(v);
	}

	/// <summary>
	/// serverに接続して帰ってきたレスポンスコードがAPIに適合しているか取得して、ApiStatusを設定する
	/// </summary>
	private STATUS getSetApiStatus( Dictionary<string , object> jsonObj , HttpStatusCode status ){
		//200以外の場合は以下のように処理を行う
		STATUS _setApiStatus = STATUS.FATAL;
		// Stays FATAL unless the body is non-null, has an API status key and arrived with HTTP
		// 200; then "6" becomes MAINTENANCE, and an unparsable value throws and ends as FATAL in
		// DeSerialize.
		if(jsonObj != null){
			if(jsonObj.ContainsKey(DefsJsonKey.Api.API_STATUS) ){
				if( status == HttpStatusCode.OK ) {
					_setApiStatus = (STATUS)Enum.Parse(typeof(STATUS), JsonObject.GetStringForKey( jsonObj , DefsJsonKey.Api.API_STATUS ) );
				} 
			}
		}
		return _setApiStatus;
	}

	/// <summary>
	/// ApiStatus のデフォマジ
	/// </summary>
	private void setApiStatusFatal( object e ){
		// Takes object so each catch clause can pass its exception; the color tag only styles the
		// log text.
		Lg.d( "API Status Fatal : <color='red'>"+e+"</color>" );
		_apiStatus	= STATUS.FATAL;
	}
	private void setApiStatusRetry(){
		Lg.d( "API Status Retry : " );
		_apiStatus	= STATUS.RETRY;
	}

	/// <summary>
	/// public isProcessMessage は ProcessMessageに表示するデータがあったらTrueを返す
	/// </summary>
	public bool isProcessMessage(){
		// Returns false when _processMessage is null, which is the case after a RETRY or a failure before
		// it was read.
		return _processMessage != null && 0 < _processMessage.Length ? true : false;
	}

	/// <summary>
	/// public isPopupOpenApiStatus は　特定のApiErrorだったらTrueを返す
	/// </summary>
	public bool isPopupOpenApiStatus(){
		bool _isPopupOnStatus = false;
		// OK and MAINTENANCE are the statuses that return false.
		switch( _apiStatus ){
			case STATUS.RETRY:
			case STATUS.FATAL:
			case STATUS.DATE_CHANGE:
			case STATUS.APP_VER_UP:
			case STATUS.REBOOT:
				_isPopupOnStatus = true;
				break;
		}
		return _isPopupOnStatus;
	}

	/// <summary>
	/// public getPopupMessageByApiStatus は　ApiErrorのメッセージを表示する
	/// </summary>
	public string getPopupMessageByApiStatus(){
		string _message = string.Empty;
		// OK and MAINTENANCE fall to the default and show the server's own message, which is null
		// after a RETRY caused by a missing response.
		switch( _apiStatus ){
			case STATUS.FATAL:
				_message = DefsStr.PopupText.COMMUNICATION_ERROR_FATAL;
				break;
			case STATUS.RETRY:
				_message = DefsStr.PopupText.COMMUNICATION_ERROR_RETRY;
				break;
			case STATUS.REBOOT:
				_message = DefsStr.PopupText.DATA_UPDATE;
				break;
			case STATUS.APP_VER_UP:
				_message = DefsStr.PopupText.VERSIONUP;
				break;
			case STATUS.DATE_CHANGE:
				_message = DefsStr.PopupText.DATE_CHANGE;
				break;
			default:
				//  サーバからのメッセージを表示
				_message = _apiMessage;
				break;
		}
		return _message;
	}
	
	//********************************************
	//	応急処理用
	//********************************************
	#region 調整前応急処理
	/// <summary>
	/// Adjustにデータを格納する
	/// </summary>
	void sendDataAdjust( string value , int price ){
		var adjustEvent = new com.adjust.sdk.AdjustEvent(value);

		// Revenue is attached in yen only for a positive price; zero or a negative amount still
		// tracks the event, without revenue.
		if( 0 < price ){
			adjustEvent.setRevenue( price, "JPY" ); // 金額とISO4217通貨指定 price : int , "JPY" : ISO4217
		}
		com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		
		Lg.d("[Adjust]" + value + "/" + price );
	}
	
	/// <param name="data">API結果の辞書型のデータ</param>
	void sendDataAdjust( Dictionary<string , object> data){

		Dictionary<string , object> jsonD2CR = JsonObject.GetJsonDicForKey( data , DefsJsonKey.Api.ADHUST_D2CR );
		string token = JsonObject.GetStringForKey( jsonD2CR , DefsJsonKey.Api.ADHUST_D2CR_TOKEN);
		int amount = JsonObject.GetIntegerForKey(jsonD2CR, DefsJsonKey.Api.ADHUST_D2CR_AMOUNT);
		
		// An event is sent only when the ADHUST_D2CR entry has a non-empty token; for example,
		// amount 480 sends 480 JPY, and amount 0 sends the event alone.
		if (!string.IsNullOrEmpty(token)) {
			sendDataAdjust(token, amount);

		}
	}
	#endregion
}
