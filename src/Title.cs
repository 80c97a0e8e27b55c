/*
 * Runs the title screen: it fetches and shows a server-chosen background, picks the platform logo,
 * and sets up the popups for data takeover, cache deletion and file-access errors. The takeover
 * popup's two input fields write into _userId and _dateTakeoverId through callbacks. Its OK button
 * then sends them with a date prefix to the server, re-encrypts the returned credentials into
 * _userIdEnc and _userKeyEnc, and stores them in PlayerPrefs. It then refreshes the tutorial
 * state. changeScene first checks that both app storage directories are writable before leaving
 * for the boot scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

using Torrenia.Fc.Config;

public class Title : MonoBehaviourBase
{
	[SerializeField] private PopupManager _objPopup;						//!< データ引き継ぎポップアップ
	[SerializeField] private PopupManager _objPopupSmall;					//!< キャッシュ削除ポップアップ
	[SerializeField] private PopupManager _objErrorPopup;					//!< エラーポップアップ
	/// <summary>
	/// Filled by the changeUserId input callback and read by dateTakeoverApi when building the
	/// request.
	/// </summary>
	private string _userId;													//!< ユーザID
	/// <summary>
	/// Filled by the changeDataTakeoverId input callback and read by dateTakeoverApi.
	/// </summary>
	private string _dateTakeoverId;											//!< 引き継ぎコード
	[SerializeField] private Sprite[] _titleLogoImageList;					//!< タイトルロゴの画像
	[SerializeField] private GameObject _objInquiryButton;					//!< お問い合わせボタンのオブジェクト
	[SerializeField] private GameObject _objDataTakeoverButton;				//!< データ引継ぎボタンのオブジェクト
	[SerializeField] private Text _versionCodeText;							//!< バージョンコード用テキスト
	[SerializeField]
	private Image _titleBackGroundImage;

	[SerializeField]
	private GameObject _dxpBanner;

	[SerializeField]
	private Text _buildHashText;

	public Image _titleLogoImage;											//!< タイトルロゴ
	Inquiry _inquiry = new Inquiry();										//!< お問い合わせ

	/// <summary>
	/// Re-encrypted credentials from a successful takeover; playerPrefsSave skips any that are
	/// still empty.
	/// </summary>
	private string _userIdEnc = string.Empty;
	private string _userKeyEnc = string.Empty;

	/**
	 * Startメソッド
	 */
	private void Start()
	{
		//GC
		System.GC.Collect();
	}

	/**
	 * openSceneコルーチン
	 */
	 public override IEnumerator openScene()
	{
		// タイトル画面の画像を設定
		string titleImageUrl = null;
		bool isDxpBanner = false;
		// The callback only writes the two locals when the request succeeded with status OK, so on
		// any failure titleImageUrl stays null and the default background is kept.
		yield return StartCoroutine(SingletonMonoBehaviour <ApiManager>.Instance.requestApi(Api.Url.GET_TITLE_IMAGE, (ApiResult result) => {
			if (result._isSuccess)
			{
				if (result._processStatus == ApiResult.PROCESS_STATUS.OK)
				{
					titleImageUrl = result._data.GetStringForKey(DefsJsonKey.TitleInfo.TOP_IMAGE);
					isDxpBanner = result._data.GetBooleanForKey(DefsJsonKey.TitleInfo.IS_DXP);
				}
			}
		}));

		if (!string.IsNullOrEmpty(titleImageUrl))
		{
			yield return StartCoroutine(setTitleImage(titleImageUrl));
		}

		setTitleLogo();

		// An empty stored auth code is treated as a user who has never registered: the inquiry
		// button is hidden and the tutorial filter view is applied.
		string userId = PlayerPrefs.GetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString());
		if (string.IsNullOrEmpty(userId))
		{
			_objInquiryButton.SetActive(false);
			SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial();
		}

		// Drops the first character of the version code, so a code of n characters shows its last
		// n-1 after "Ver.".
		_versionCodeText.text = "Ver." + Defs.APP_VER_CODE.Substring(1);

		if (Debug.isDebugBuild)
		{
			_buildHashText.text = string.Format("[Build] {0}", AppConfig.Instance.BuildHash);
		}
		// Hides the build-hash text outside debug builds, where its text was never set above.
		Extensions.UnityUtility.SetActive(_buildHashText.gameObject, Debug.isDebugBuild);

		//ポップアップ初期化
		StartCoroutine(initializationPopup());

		//baseSceneの背景画を非表示
		SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);

		// ビギナー専用チェック初期化
		Cache.getInstance().remove(DefsCache.Purchase.IS_BEGINNER);

		yield return true;
	}

	private IEnumerator setTitleImage(string url)
	{
		// The sprite uses the whole downloaded texture with a centered pivot and is only applied
		// when there is no error. The request is disposed in both cases.
		WWW www = new WWW(url);
		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			_titleBackGroundImage.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
		}
		www.Dispose();

		yield return null;
	}
	
	/**
	 * changeSceneメソッド
	 */
	public void changeScene()
	{
		// Creates and deletes a probe file in persistentDataPath and temporaryCachePath; the boot
		// scene is pushed only if all four file operations succeed.
		try {
			using (File.Create(Application.persistentDataPath + "/FileAccessCheck.bin")) {}
			File.Delete(Application.persistentDataPath + "/FileAccessCheck.bin");
			using (File.Create(Application.temporaryCachePath + "/FileAccessCheck.bin")) {}
			File.Delete(Application.temporaryCachePath + "/FileAccessCheck.bin");

			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CommonBoot);
		}
		catch (System.UnauthorizedAccessException ex) {
			Lg.d(ex);
			StartCoroutine(_objErrorPopup.openAnimetion(PopupManager.PopupKey.ConfirmationClose, createNodeInfoListFileAccessErrorPopup()));
		}
	}
	
	/**
	 * openDataTakeoverPopupメソッド
	 */
	public void openDataTakeoverPopup()
	{
		StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.Takeover, createNodeInfoListDateTakeoverPopup()));
	}
	
	/**
	 * initializationPopupメソッド
	 */
	private IEnumerator initializationPopup()
	{
		//エラーポップアップ
		_objErrorPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_MIDDLE);
		// Each popup manager holds its button sets by key. _objPopupSmall gets two keys here,
		// DeleteCache and ConfirmationClose, and ConfirmationClose on _objErrorPopup is a separate
		// entry on a different manager.
		List<PopupButtonModel> fileAccessErrorPopup = new List<PopupButtonModel>{
			new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF,_objErrorPopup.closeAnimetion),
		};
		_objErrorPopup.setPopupButtonData(PopupManager.PopupKey.ConfirmationClose, "エラー", fileAccessErrorPopup);

		//データ引継ぎポップアップ
		_objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_TAKEOVER);
		List<PopupButtonModel> dataTakeoverPopup = new List<PopupButtonModel>{
			new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF,_objPopup.closeAnimetion),
			new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON,dateTakeover),
		};
		_objPopup.setPopupButtonData(PopupManager.PopupKey.Takeover, "データ引き継ぎ", dataTakeoverPopup);
		
		//キャッシュ削除ポップアップ
		_objPopupSmall.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
		List<PopupButtonModel> deleteCachePopup = new List<PopupButtonModel>{
			new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF,_objPopupSmall.closeAnimetion),
			new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON,deleteCache),
		};
		_objPopupSmall.setPopupButtonData(PopupManager.PopupKey.DeleteCache, "キャッシュ削除", deleteCachePopup);

		//データ引き継ぎ完了ポップアップ
		List<PopupButtonModel> dataTakeoverComplementedPopup = new List<PopupButtonModel>{
			new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON,_objPopupSmall.closeAnimetion),
		};
		_objPopupSmall.setPopupButtonData(PopupManager.PopupKey.ConfirmationClose, "データ引き継ぎ", dataTakeoverComplementedPopup);
		yield return true;
	}
	
	/**
	 * createNodeInfoListDateTakeoverPopupメソッド
	 */
	private NodeInfoList createNodeInfoListDateTakeoverPopup()
	{
		// The action names go into each field's model, and the matching delegates are added to
		// _actionList in the same order as the two entries.
		List<string> changeUserIdAction = new List<string>{
			"changeUserId"
		};

		List<string> changeDataTakeoverIdAction = new List<string>{
			"changeDataTakeoverId"
		};

		NodeInfoList nodeListData = new NodeInfoList();
		List<NodeInfo> nodeInfoList = new List<NodeInfo>();
		List<Dictionary<string, object>> create = new List<Dictionary<string, object>>{
            new Dictionary<string, object> {
                {"title", "あなたのID"},
                {"action", changeUserIdAction}
            },
            new Dictionary<string, object> {
                {"title", "引き継ぎコード"},
                {"action", changeDataTakeoverIdAction}
            },
        };
		
		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.DATA_TAKEOVER_INPUT_FIELD_VIEW;
		foreach(Dictionary<string, object> dictionary in create)
		{
			CreateDataTakeoverInputFieldModel model = new CreateDataTakeoverInputFieldModel();
			model.DeSerialize(dictionary);
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.DATA_TAKEOVER_INPUT_FIELD;
			nodeData._data = model;
			nodeInfo._nodeDataList.Add(nodeData);
		}
		nodeInfoList.Add(nodeInfo);

		nodeListData._actionList.Add(changeUserId);
		nodeListData._actionList.Add(changeDataTakeoverId);

		nodeListData._nodeInfoList = nodeInfoList;
		
		return nodeListData;
	}
	
	/**
	 * changeUserIdメソッド
	 */
	private void changeUserId(object self)
	{
		// The sender is cast with "as"; the field's current text replaces any earlier value of
		// _userId.
		CreateDataTakeoverInputField input = self as CreateDataTakeoverInputField;
		_userId = input._text;
	}
	
	/**
	 * changeDataTakeoverIdメソッド
	 */
	private void changeDataTakeoverId(object self)
	{
		CreateDataTakeoverInputField input = self as CreateDataTakeoverInputField;
		_dateTakeoverId = input._text;
	}
	
	/**
	 * dateTakeoverメソッド
	 */
	private void dateTakeover()
	{
		StartCoroutine(dateTakeoverApi());
	}

	//!< データ引継ぎ制限実装以降の処理
	private IEnumerator dateTakeoverApi()
	{
		//APIリクエスト
		Dictionary<string, object> param = new Dictionary<string, object>();
		System.DateTime thisDay = System.DateTime.Now;
		// Both values are prefixed with a zero-padded month and an unpadded day from local time:
		// on March 5 an ID of "X" is sent as "035X".
		param.Add("id", thisDay.Month.ToString().PadLeft(2, '0') + thisDay.Day.ToString() + _userId);
		param.Add("pw", thisDay.Month.ToString().PadLeft(2, '0') + thisDay.Day.ToString() + _dateTakeoverId);

		ApiResult resultAccessCheck = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_ASSUME_USER, (ApiResult result) => {
			resultAccessCheck = result;
		}, param));

		// Both credential strings are read from the response before the success check and are only
		// used when _isSuccess is true.
		string userData = resultAccessCheck._data.GetStringForKey(DefsJsonKey.CreateUser.CREATE_DATA1);
		string userKey = resultAccessCheck._data.GetStringForKey(DefsJsonKey.CreateUser.CREATE_DATA2);

		if (resultAccessCheck._isSuccess) {
			_userIdEnc = getEncryptStringByData(userData);
			_userKeyEnc = getEncryptStringByData(userKey);

			// The new credentials are stored before user info is requested, and the takeover
			// button is hidden and the completion popup shown only after the tutorial state is
			// updated. The takeover popup closes whether or not the request succeeded.
			yield return StartCoroutine(playerPrefsSave());

			//チュートリアルを進めている途中の人にキャラが2回置かれる不具合の対応
			ApiResult userInfoApiResult = null;
			yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_INFO, (ApiResult result) => {
				userInfoApiResult = result;
			}));
			//チュートリアルフラグ
			yield return StartCoroutine(tutorialEnd(userInfoApiResult));


			_objDataTakeoverButton.SetActive(false);

			StartCoroutine(_objPopupSmall.openAnimetion(PopupManager.PopupKey.ConfirmationClose, createNodeInfoListTakeoverClosePopup()));
		}
		_objPopup.closeAnimetion();

		yield return true;
	}
	
	private IEnumerator playerPrefsSave ()
	{
		// Each key is saved and flushed only when a re-encrypted value exists.
		// UserInfo.setUserData is then called with what UserInfo's getters return after these
		// writes.
		if (string.Empty != _userIdEnc) {
			PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString(), _userIdEnc);
			PlayerPrefs.Save();
		}
		if (string.Empty != _userKeyEnc) {
			PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_KEY.ToString(), _userKeyEnc);
			PlayerPrefs.Save();
		}
		UserInfo.setUserData(UserInfo.getUserIdCryptAES(), UserInfo.getUserKeyCryptAES());
		yield return null;
	}
	
	//!< チュートリアルの進行状態をチェック
	private IEnumerator tutorialEnd (ApiResult callback)
	{
		UserInfoModel model = new UserInfoModel();
		// A user-info payload with no tutorial clear time removes the stored tutorial-end key;
		// otherwise the tutorial is marked as finished locally.
		model.DeSerialize(callback._data.GetJsonDicForKey(DefsJsonKey.UserInfo.USER_INFO_KEY));

		if (!model._tutorialClearTime.HasValue) {
			SingletonMonoBehaviour<TutorialManager>.Instance.delPlayerPrefsTutorialEndKey();
		} else {
			SingletonMonoBehaviour<TutorialManager>.Instance.executionTutorialEnd();
		}
		yield return null;
	}

	/**
	 * getEncryptStringByDataメソッド
	 */
	private string getEncryptStringByData(string str)
	{
		string _str = string.Empty;
		// Decrypts the server value, removes its first four characters, and encrypts the rest
		// again. A 12-character plain value is stored as its last 8, and an empty decryption
		// result gives an empty string.
		string decryptStr = CryptAES.getDecryptString(str);
		if (string.Empty != decryptStr) {
			_str = CryptAES.getEncryptString(decryptStr.Substring(4));	//!< ユーザデータにしか使わないため、先頭4文字を除去する
		}
		return _str;
	}

	/**
	 * inquiryButtonメソッド
	 */
	public void inquiryButton()
	{
		_inquiry.open();
	}
	
	/**
	 * deleteCacheメソッド
	 */
	private void deleteCache()
	{
		string[] dirs = {
			Application.persistentDataPath + "/",
			Application.temporaryCachePath + "/",
		};

		foreach (string dir in dirs)
		{
			if (!Directory.Exists(dir))
			{
				continue;
			}

			// Only files directly inside each directory are listed; subdirectories and their
			// contents are left alone.
			string[] filePaths = Directory.GetFiles(dir);

			foreach (var filePath in filePaths)
			{
				Lg.d(filePath);
				try
				{
					var file = new FileInfo(filePath);

					// The read-only flag is cleared first so File.Delete can remove the file. Any
					// failure is logged per file, so the loop goes on with the remaining files.
					if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						file.Attributes = FileAttributes.Normal;
					}

					File.Delete(filePath);
				}
				catch(System.Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		// After the file sweep the engine's asset cache is also cleared, then the confirmation
		// popup is closed.
		Caching.CleanCache();

		_objPopupSmall.closeAnimetion();
	}
	
	/**
	 * createNodeInfoListDeleteCachePopupメソッド
	 */
	private NodeInfoList createNodeInfoListDeleteCachePopup()
	{
		NodeInfoList nodeListData = new NodeInfoList();
		List<NodeInfo> nodeInfoList = new List<NodeInfo>();
		// Two text rows; the first is empty so the question is centered vertically.
		List<string> data = new List<string>{
			//""はメッセージの中央配置の為のダミー
			"",
			"キャッシュを削除しますか？",
		};
		List<Dictionary<string, object>> create = new List<Dictionary<string, object>>();
		foreach(string text in data)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object> {
                {"text", text}
            };
			create.Add(dictionary);
		}
		
		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
		foreach(Dictionary<string, object> dictionary in create)
		{
			CreateTextModel model = new CreateTextModel();
			model.DeSerialize(dictionary);
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodeData._data = model;
			nodeInfo._nodeDataList.Add(nodeData);
		}
		nodeInfoList.Add(nodeInfo);

		nodeListData._nodeInfoList = nodeInfoList;
		
		return nodeListData;
	}
	
	/**
	 * createNodeInfoListFileAccessErrorPopupメソッド
	 */
	private NodeInfoList createNodeInfoListFileAccessErrorPopup()
	{
		NodeInfoList nodeListData = new NodeInfoList();
		List<NodeInfo> nodeInfoList = new List<NodeInfo>();
		// Five centered text rows; the single-space first row pads the message down.
		List<Dictionary<string, object>> create = new List<Dictionary<string, object>>{
            new Dictionary<string, object> {
                {"alignment", Defs.ALIGNMENT_CENTER},
                {"text", " "}
            },
            new Dictionary<string, object> {
                {"alignment", Defs.ALIGNMENT_CENTER},
                {"text", "ファイルアクセスエラーが発生しました"}
            },
            new Dictionary<string, object> {
                {"alignment", Defs.ALIGNMENT_CENTER},
                {"text", "端末を再起動することで解消されることがあります。"}
            },
            new Dictionary<string, object> {
                {"alignment", Defs.ALIGNMENT_CENTER},
                {"text", "再起動のうえ、解消されない場合は"}
            },
            new Dictionary<string, object> {
                {"alignment", Defs.ALIGNMENT_CENTER},
                {"text", "お手数ですが、お問い合わせまでご連絡ください。"}
            },
        };
		
		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
		foreach(Dictionary<string, object> dictionary in create)
		{
			CreateTextModel model = new CreateTextModel();
			model.DeSerialize(dictionary);
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodeData._data = model;
			nodeInfo._nodeDataList.Add(nodeData);
		}
		nodeInfoList.Add(nodeInfo);

		nodeListData._nodeInfoList = nodeInfoList;
		
		return nodeListData;
	}

	/**
	 * createNodeInfoListTakeoverClosePopupメソッド
	 */
	private NodeInfoList createNodeInfoListTakeoverClosePopup ()
	{
		NodeInfoList nodeListData = new NodeInfoList();
		List<NodeInfo> nodeInfoList = new List<NodeInfo>();
		List<Dictionary<string, object>> create = new List<Dictionary<string, object>>();

		// An empty row above the completion message, as in the cache popup.
		create.Add(new Dictionary<string, object> {
				{"text", string.Empty }
		});
		create.Add(new Dictionary<string, object> {
				{"text", "引き継ぎが完了しました"}
		});

		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
		foreach (Dictionary<string, object> dictionary in create) {
			CreateTextModel model = new CreateTextModel();
			model.DeSerialize(dictionary);
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodeData._data = model;
			nodeInfo._nodeDataList.Add(nodeData);
		}
		nodeInfoList.Add(nodeInfo);

		nodeListData._nodeInfoList = nodeInfoList;

		return nodeListData;
	}

	/**
	 * deleteCacheButtonメソッド
	 */
	public void deleteCacheButton()
	{
		StartCoroutine(_objPopupSmall.openAnimetion(PopupManager.PopupKey.DeleteCache, createNodeInfoListDeleteCachePopup()));
	}
	
	/**
	 * setTitleLogoメソッド
	 */
	private void setTitleLogo()
	{
		Sprite sprite = null;

		// Picks the sprite named "title_logo_" plus the platform. If none matches, the first
		// sprite in the list is used, and with an empty list the logo is set to null.
		if (0 < _titleLogoImageList.Length)
		{
			//プラットフォームアセットのある物だけに絞ってFirstOrDefault
			sprite = _titleLogoImageList.Where(s => s.name == ("title_logo_" + Defs.APP_PLATFORM)).FirstOrDefault<Sprite>();
		}

		if (sprite == null)
		{
			//無かったらアセットの先頭にあるやつをセットしておく
			sprite = (0 < _titleLogoImageList.Length) ? _titleLogoImageList[0] : null;
		}

		_titleLogoImage.sprite = sprite;
	}
	
	/**
	 * torvatraInitializeコルーチン
	 */
	private IEnumerator torvatraInitialize()
	{
		// Yields once and does no other work.
		yield return true;
	}
	
	/**
	 * delPlayerPrefsメソッド
	 */
	private void delPlayerPrefs(string[] strs)
	{
		// Every key is logged, but the two TORVATRA keys are skipped so they survive the deletion.
		foreach(string _str in strs)
		{
			Lg.d("[PlayerPrefs.DeleteKey]" + _str);
			if(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.TORVATRA_ID.ToString() == _str || Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.TORVATRA_NAME.ToString() == _str)
			{
				continue;
			}
			PlayerPrefs.DeleteKey(_str);
		}
	}
}
