/*
 * Sends server requests as coroutines and acts on each result. requestApi and requestPostApi start
 * request, which builds a URL or a post body from the api path, an encoded parameter string and a
 * UTC transaction id, and stores the address in _historyUrl. It then awaits ServerWWW and reads an
 * ApiResult. A maintenance status switches scenes and holds the coroutine; otherwise the caller's
 * callback runs and a status or process popup may open. The popup buttons registered in Start lead
 * back into this class, for example retry resends the stored address with the stored callback.
 */
using UnityEngine;
using System.Collections;
using Common;
using System.Collections.Generic;
using System;



public class ApiManager : SingletonMonoBehaviour<ApiManager> {

    /// <summary>
    /// Popup host whose button sets are registered once in Start and opened later for request
    /// results.
    /// </summary>
    [SerializeField]
    private PopupManager _objPopup;

    /// <summary>
    /// API成功時の後処理
    /// </summary>
    private Action<ApiResult> _accessCallback;

    /// <summary>
    /// 通信文書鍵
    /// </summary>
    private readonly string ERROR = "error";

    /// <summary>
    /// リトライ用
    /// </summary>
    private Coroutine _requestCoroutine;
    
    /// <summary>
    /// パラメータ候補の部分に埋め込むシンボル
    /// </summary>
    private static readonly string PARAMETER_PART_SYMBOL = ",";
    
    /// <summary>
    /// パラメータの候補のキーに埋め込むキー
    /// </summary>
    private static readonly string PARAMETER_KEY_SYMBOL = ":";

    /// <summary>
    /// パラメータ候補に1つの値に複数の変数がある場合に埋め込むシンボル
    /// </summary>
    private static readonly string PARAMETER_LIST_SYMBOL = "_";


    /// <summary>
    /// APIステータスの対応するポップアップキー
    /// </summary>
    private readonly Dictionary<ApiResult.STATUS, PopupManager.PopupKey> _popupKeyByApiResultStatusKey = new Dictionary<ApiResult.STATUS, PopupManager.PopupKey>()
    {
        {ApiResult.STATUS.RETRY, PopupManager.PopupKey.ApiRetry},
        {ApiResult.STATUS.FATAL, PopupManager.PopupKey.ApiFatal},
        {ApiResult.STATUS.DATE_CHANGE, PopupManager.PopupKey.ApiDateChange},
        {ApiResult.STATUS.APP_VER_UP, PopupManager.PopupKey.ApiAppVerUp},
        {ApiResult.STATUS.REBOOT, PopupManager.PopupKey.ApiReboot},
    };

	/// <summary>
	/// APIの履歴保持用
	/// </summary>
	public string _historyUrl { get; private set; }

    /// <summary>
    /// 直前のPOST本文（GET時はnull）
    /// </summary>
    private string _historyPost;

    /// <summary>
    /// 強制アップデート時のストアURL
    /// </summary>
    private string _appStoreUrl = string.Empty;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    override public void Awake()
    {
        base.Awake();
    }
    
    /// <summary>
    /// Start 呼び出し時初期化を行う
    /// やることは
    /// - ポップアップの初期化
    /// </summary>
    void Start()
    {
        // Registers every popup's buttons here once, so popups opened by later results already
        // have their buttons.
        initializationPopup();
    }

    /// <summary>
    /// ポップアップの初期化
    /// </summary>
    void initializationPopup()
    {
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

        // The retry popup offers two choices: back to the title, or resend the last request
        // through retryApi.
        List<PopupButtonModel> retryButtonArr = new List<PopupButtonModel> {
    		new PopupButtonModel(DefsStr.PopupButtonText.TO_TITLE,DefsClient.CommonSpriteNames.BTN_OFF,moveTitle),
            new PopupButtonModel(DefsStr.PopupButtonText.TO_RETRY,DefsClient.CommonSpriteNames.BTN_ON,retryApi),
    	};

        List<PopupButtonModel> fatalButtonArr = new List<PopupButtonModel> {
    		new PopupButtonModel(DefsStr.PopupButtonText.TO_TITLE,DefsClient.CommonSpriteNames.BTN_ON,moveTitle),
    	};

        List<PopupButtonModel> dateChangeButtonArr = new List<PopupButtonModel> {
    		new PopupButtonModel(DefsStr.PopupButtonText.TO_TITLE,DefsClient.CommonSpriteNames.BTN_ON, moveTitle),
    	};

        List<PopupButtonModel> rebootButtonArr = new List<PopupButtonModel> {
    		new PopupButtonModel(DefsStr.PopupButtonText.TO_TITLE,DefsClient.CommonSpriteNames.BTN_ON, moveTitle),
    	};

        List<PopupButtonModel> appVerUpButtonArr = new List<PopupButtonModel> {
    		new PopupButtonModel(DefsStr.PopupButtonText.OK,DefsClient.CommonSpriteNames.BTN_ON, goStore),
    	};

        // The OK process popup only closes itself; the NG one goes through processNgPopup, which
        // also stops the pending request.
        List<PopupButtonModel> processOkButtonArr = new List<PopupButtonModel> {
    		new PopupButtonModel(DefsStr.PopupButtonText.OK,DefsClient.CommonSpriteNames.BTN_ON, _objPopup.closeAnimetion),
    	};

        List<PopupButtonModel> processNgButtonArr = new List<PopupButtonModel> {
            new PopupButtonModel(DefsStr.PopupButtonText.OK,DefsClient.CommonSpriteNames.BTN_ON, processNgPopup),
    	};


        // Each key pairs a title with its buttons; the retry, fatal, date change, reboot and
        // update keys are the ones the status map in request picks from.
        _objPopup.setPopupButtonData(PopupManager.PopupKey.ApiRetry, DefsStr.PopupTitle.TO_RETR, retryButtonArr);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.ApiFatal, DefsStr.PopupTitle.COMMUNICATION_ERROR, fatalButtonArr);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.ApiDateChange, DefsStr.PopupTitle.DATE_CHANGE, dateChangeButtonArr);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.ApiReboot, DefsStr.PopupTitle.DATA_DOWNLOAD, rebootButtonArr);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.ApiAppVerUp, DefsStr.PopupTitle.VERSIONUP, appVerUpButtonArr);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.ApiProcessOk, DefsStr.PopupTitle.CHECK, processOkButtonArr);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.ApiProcessNg, DefsStr.PopupTitle.CHECK, processNgButtonArr);

    }

    /// <summary>
    /// NodeInfoを生成する(テキストのみの配列のほうが分かりやすいけど)
    /// </summary>
    /// <param name="text">Text.</param>
    private NodeInfoList createPopupNodeInfoList(string text)
    {
        List<string> retStrArr = new List<string>();

        // Messages of three lines or fewer get a leading empty line; for example, two lines give
        // three text nodes (empty, first, second), while four lines give exactly four.
        if (StringRelation.splitLineFeedCode(text).Length <= 3)
            retStrArr.Add(string.Empty);

        string[] arr = StringRelation.splitLineFeedCode(text);

        foreach (string str in arr)
            retStrArr.Add(str);

        var retList = new NodeInfoList();

        foreach (string arrVal in retStrArr)
        {

            CreateTextModel textModel = new CreateTextModel();
            // Each line becomes its own centered text node holding a single text data entry.
            textModel.DeSerialize(CreateText.createPopupText(arrVal, Defs.ALIGNMENT_CENTER));

            NodeInfo textNodeInfo = new NodeInfo();
            textNodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_API_TEXT_VIEW;

            NodeInfo.NodeData node = new NodeInfo.NodeData();
            node._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
            node._data = textModel;
            textNodeInfo._nodeDataList.Add(node);


            retList._nodeInfoList.Add(textNodeInfo);
        }

        return retList;

    }

    /// <summary>
    /// タイトルへの戻り
    /// </summary>
    void moveTitle()
    {
        // The main menu slides out and the popup closes before the title scene is pushed.
        SceneManager.Instance.slideOutMainMenu(true, true);
        _objPopup.closeAnimetion();
        SceneManager.Instance.pushScene(SceneManager.Scenes.Title);
    }


    /// <summary>
    /// ストアページへ移動
    /// </summary>
    void goStore()
    {
        // With an empty store URL no page opens, but the popup still closes and the startup scene
        // is pushed.
        if (!string.IsNullOrEmpty(_appStoreUrl))
        {
            Lg.d(_appStoreUrl);
            Application.OpenURL(_appStoreUrl);
        }

        _objPopup.closeAnimetion();

        SceneManager.Instance.pushScene(SceneManager.Scenes.GameStartup);

    }

    /// <summary>
    /// APIのリトライ
    /// </summary>
    void retryApi()
    {
        // An empty api with isRetry set makes request reuse _historyUrl, and the stored callback
        // receives the new result.
        _requestCoroutine = StartCoroutine(request(string.Empty, _accessCallback, null, true, _historyPost != null));
    }


    /// <summary>
    /// 決定時に動いてほしいプロセスが終了していた時の処理
    /// </summary>
    void processNgPopup()
    {
        // The NG branch of request leaves its coroutine in the wait loop, so it is stopped here
        // before leaving for the previous scene.
        StopCoroutine(_requestCoroutine);
        SceneManager.Instance.slideOutMainMenu(true, true);
        _objPopup.closeAnimetion();
        SceneManager.Instance.pushSceneByBackScene();
    }


    /// <summary>
    /// APIアクセス用
    /// 成功時はステータスCALLの項目が格納されている
    /// </summary>
    /// <returns>The API.</returns>
    /// <param name="api">API.</param>
    public IEnumerator requestApi(string api,Action<ApiResult> callback)
    {
        // An empty dictionary gives no param part, so the URL carries only the api path and the
        // transaction id.
        return requestApi(api, callback, new Dictionary<string, object>());
    }

    /// <summary>
    /// APIアクセス用
    /// 成功時はステータスCALLの項目が格納されている
    /// </summary>
    /// <returns>The API.</returns>
    /// <param name="api">API.</param>
    /// <param name="callback">成功時に呼ばれるメソッド</param>
    public IEnumerator requestApi(string api, Action<ApiResult> callback, Dictionary<string, object> param)
    {
        // Keeping the coroutine lets processNgPopup stop it; yielding it makes the caller wait
        // until the request ends.
        _requestCoroutine = StartCoroutine(request(api, callback, param, false));
        yield return _requestCoroutine;
    }

    /// <summary>
    /// Requests the post API.
    /// </summary>
    /// <returns>The post API.</returns>
    /// <param name="param">Parameter.</param>
    public IEnumerator requestPostApi(string api, Action<ApiResult> callback, Dictionary<string, object> param)
    {
        // Same flow, but isPost sends the parameters and transaction id in the body instead of the
        // URL.
        _requestCoroutine = StartCoroutine(request(api, callback, param, false, true));
        yield return _requestCoroutine;
    }

    /// <summary>
    /// トランザクションIDの追加
    /// フォーマット：yyyyMMddHHmmss
    /// </summary>
    /// <returns>Create add transaction identifier string.</returns>
    private string createAddTransactionIdParamStr()
    {
        // The id has a one-second resolution, so two requests made in the same second carry the
        // same value.
        string paramData = "&" + Api.AddParamKey.TRANSACTION_ID + "=" + DateTime.UtcNow.ToString("yyyyMMddHHmmss");
        return paramData;
    }

    /// <summary>
    /// パラメータの追加
    /// </summary>
    /// <returns>The get add parameter string.</returns>
    /// <param name="param">Parameter.</param>
    private string getAddParamString(Dictionary<string, object> param, string api)
    {       
        // Builds ",key:value" for each entry, then drops the first comma; for example {a:5,
        // b:List<int>{1,2}} gives ",a:5,b:1_2" and then "a:5,b:1_2".
        string retString = string.Empty;
        if (null != param)
        {
            foreach (KeyValuePair<string, object> kvp in param)
            {
                string listItems = string.Empty;
                // The values of int and string lists are joined with underscores; any other value
                // is concatenated as text, so a null value becomes an empty value.
                if (kvp.Value is List<int>)
                {
                    foreach (int t in (List<int>)kvp.Value)
                        listItems = listItems + ApiManager.PARAMETER_LIST_SYMBOL + t.ToString();
                }
                else if (kvp.Value is List<string>)
                {
                    foreach (string t in (List<string>)kvp.Value)
                        listItems = listItems + ApiManager.PARAMETER_LIST_SYMBOL + t;
                }
                else
                {
                    listItems = ApiManager.PARAMETER_LIST_SYMBOL + kvp.Value;
                }

                retString = retString + ApiManager.PARAMETER_PART_SYMBOL + kvp.Key;
                // Remove(0, 1) drops the leading underscore from the joined values.
                retString = retString + ApiManager.PARAMETER_KEY_SYMBOL + (listItems.Length > 0 ? listItems.Remove(0, 1) : listItems);
            }
        }

        if (string.Empty != retString)
        {
            string paramData = retString.Remove(0, 1);
            // Payment charge requests keep their parameters as plain text; all other requests are
            // encrypted with CryptAES.
            if (api.IndexOf(Api.Url.SHOP_PAYMENT_CHARGE) == -1)
            {
                paramData = CryptAES.getEncryptString(paramData);
            }
            // The result starts with "&", so it can follow the api path in a URL or begin a post
            // body.
            return "&param=" + paramData;
        }
        return string.Empty;
    }

    /// <summary>
    /// Chks the add parameter.
    /// </summary>
    /// <returns><c>true</c>, if add parameter was chked, <c>false</c> otherwise.</returns>
    /// <param name="list">List.</param>
    private bool chkAddParam(object list)
    {
        return (list is List<string> || list is List<int>);
    }

    /// <summary>
    /// APIのURL生成
    /// </summary>
    /// <returns>The call URL.</returns>
    /// <param name="apiString">API string.</param>
    /// <param name="paramString">Parameter string.</param>
    /// <param name="transactionIdString">Transaction identifier string.</param>
    private string throwRequestUrl(string apiString, string paramString, string transactionIdString)
    {
        // The base address depends on UserInfo._isUser, so requests made before a user exists go
        // to a different server base.
        string returnString = (UserInfo._isUser) ? Defs.SERVER : Defs.SERVER_BEFORE_USER_CREATE;
        returnString += apiString;

        if (0 < paramString.Length)
            returnString += paramString;

        if (0 < transactionIdString.Length)
            returnString += transactionIdString;

        return returnString;
    }

    /// <summary>
    /// 通信処理
    /// </summary>
    /// <returns>The API.</returns>
    /// <param name="api">API.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="callback">リクエスト成功時に呼ばれるメソッド</param>
    private IEnumerator request(string api, Action<ApiResult> callback, Dictionary<string, object> param, bool isRetry, bool isPost = false)
    {
		//Loadingでカバーした後に表示領域を初期化する　
		Loading.Instance._getApiLoading.startLoading();

        // The callback is stored on every call, and retryApi passes it back in.
        _accessCallback = callback;
        
        ApiResult apiResult = new ApiResult();
        ServerWWW serverWWW = new ServerWWW();

        // Retries start from the last built address and, for posts, the last body, because the
        // branches below run only on first sends.
        var url = _historyUrl;
        var post = isRetry && isPost ? _historyPost : string.Empty;

        if (!isPost)
        {
            if (!isRetry)
            {
                // An api string that already contains the server access key is taken as a full URL
                // and sent as it is, with no parameters or transaction id.
                url = api.IndexOf(Defs.SERVER_ACCESS_KEY) != -1 ? api : throwRequestUrl(api, getAddParamString(param,api), createAddTransactionIdParamStr());
                _historyUrl = url;
                _historyPost = null;
            }
        }
        else
        {
            if (!isRetry)
            {
                // POST always uses Defs.SERVER whatever the user state, and the body begins with
                // "&" from the parameter or transaction id part.
                url = Defs.SERVER + api;
                post = getAddParamString(param, api) + createAddTransactionIdParamStr();
                _historyPost = post;
                _historyUrl = url;
            }
        }

        yield return StartCoroutine(serverWWW.Access(url,post));
        // The result is read only after the network access coroutine has finished.
        apiResult.DeSerialize(serverWWW);

        // メンテナンス判定
        if (apiResult._apiStatus == ApiResult.STATUS.MAINTENANCE)
        {
            Cache.getInstance().set(DefsCache.ApiResultData.GET_MANTENANCE_MESSAGE, apiResult._apiMessage);
            SceneManager.Instance.pushScene(SceneManager.Scenes.Maintenance);
            Loading.Instance._getApiLoading.endLoading();
            // After the switch to the maintenance scene the coroutine stays here, so the callback
            // and the popups never run for this result.
            while (true) { yield return null; }
        }
        
        // The callback runs before any popup, so it also receives error statuses.
        if (null != callback)
            callback(apiResult);

        Lg.d("[URL] : " + url);
        Lg.d(apiResult._json);

        // Stays true when a popup's buttons must decide what happens next, which keeps the loop
        // below running.
        bool isWait = true;

        if (apiResult.isPopupOpenApiStatus() == true)
        {
            // Popup statuses that are missing from the map fall back to the fatal popup.
            PopupManager.PopupKey popupKey = !_popupKeyByApiResultStatusKey.ContainsKey(apiResult._apiStatus) ? PopupManager.PopupKey.ApiFatal : _popupKeyByApiResultStatusKey[apiResult._apiStatus];

            string popupMsg = apiResult._apiMessage;

            // For forced updates the message field holds the store URL, which is kept for goStore,
            // and the text shown comes from the status instead.
            if(apiResult._apiStatus == ApiResult.STATUS.APP_VER_UP)
            {
                _appStoreUrl = apiResult._apiMessage;
                popupMsg = apiResult.getPopupMessageByApiStatus();
            }
            else if (string.IsNullOrEmpty(apiResult._apiMessage))
            {
                popupMsg = apiResult.getPopupMessageByApiStatus();
            }

            yield return StartCoroutine(_objPopup.openAnimetion(popupKey,createPopupNodeInfoList(popupMsg)));
            Loading.Instance._getApiLoading.endLoading();
        }
        else if (apiResult.isProcessMessage() == true)
        {
        	// On NG the wait loop stays active until processNgPopup stops the coroutine; OK opens
        	// its popup without waiting; any other process status just finishes.
        	if(apiResult._processStatus == ApiResult.PROCESS_STATUS.NG)
        	{
        		yield return StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.ApiProcessNg,createPopupNodeInfoList(apiResult._processMessage)));
            	Loading.Instance._getApiLoading.endLoading();
        	}
        	else if(apiResult._processStatus == ApiResult.PROCESS_STATUS.OK)
        	{ 		     	 
            	isWait = false;
            	yield return StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.ApiProcessOk,createPopupNodeInfoList(apiResult._processMessage)));
        	}
        	else
        	{
        		isWait = false;
        	}
        }
        else
        {
            isWait = false;
        }
        
       
        // This loop ends only when the coroutine is stopped from outside, as processNgPopup does.
        while (isWait == true)
        {
            yield return null;
        }

        // Ends loading for the paths that have not ended it yet, such as the OK process popup and
        // plain results.
        Loading.Instance._getApiLoading.endLoading();
    
	}
}
