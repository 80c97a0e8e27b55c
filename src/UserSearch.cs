/*
 * Runs the scene for sending a friend request by screen ID. On open it fetches the player's own
 * info to show their screen ID, listens for the search field's end-edit, registers two popups and
 * slides in the main menu. startSearch looks up the entered ID. If a member is found, a
 * confirmation popup opens whose OK sends REG_FRIEND; otherwise a popup with only a close button
 * explains that the ID is missing or the user does not exist. _selectScreenId, _selectMid and
 * _targetUserName carry the search result to textApplication and decisionApi.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Extensions;
using UnityEngine.UI;

public class UserSearch : MonoBehaviourBase
{
	[SerializeField]
	private Text
		_myScreenId;
		
	[SerializeField]
	private InputField
		_searchField;
		
	[SerializeField]
	private PopupManager
		_objPopup;

	[SerializeField]
	private SlideItem
		_objSlideItem;


	/// <summary>
	/// Only updated when editing ends, so a search uses the last committed field text.
	/// </summary>
	private string
		_selectScreenId;
		
	/// <summary>
	/// A value of 0 or below means there is no target to send a request to.
	/// </summary>
	private int
		_selectMid;
	
	private string 
	    _targetUserName = string.Empty;
	
	/// <summary>
	/// シーン開いた時、UserSearchSceneがModelViewへ返す。
	/// </summary>
	public override IEnumerator openScene ()
	{
		ApiResult apiresult = null;
		
		yield return StartCoroutine ( ApiManager.Instance.requestApi ( Api.Url.GET_USER_INFO, resutl =>
		                                                              {
			apiresult = resutl;
		} ) );

		var jsonObj = JsonObject.GetJsonDicForKey ( apiresult._data , "user_info" );
		// Shows the player's own screen ID, read from the "user_info" object of the response.
		_myScreenId.text = JsonObject.GetStringForKey ( jsonObj , "screen_id" );
		
		_searchField.onEndEdit.AddListener ( changeSearchField );

		initializationPopup ( );

		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu ( true , true );

		yield return true;
	}

	public override IEnumerator openAnimation () 
	{
		_objSlideItem.animetionInSide ();
		yield return true;
	}

	/// <summary>
	/// シーン閉じる時、UserSearchSceneがModelViewへ返す。
	/// </summary>
	public override IEnumerator closeScene ( SceneManager.Scenes nextScene )
	{
		yield return new WaitForSeconds ( _objSlideItem.animetionOutSide () );
	}

	/// <summary>
	/// 同意・拒否確認のポップアップ
	/// </summary>
	private void initializationPopup ( )
	{
		_objPopup.createPopupViewPrefab ( DefsClient.PopupPrefabPaths.VIEW_SMALL );

		List< PopupButtonModel > confirmationButtons = new List< PopupButtonModel > ( )
		{
			new PopupButtonModel ( DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion ),
			new PopupButtonModel ( DefsStr.PopupButtonText.OK    , DefsClient.CommonSpriteNames.BTN_ON , startDecision )
		};

		// The ConfirmationClose popup has a single button that only closes it.
		List< PopupButtonModel > closeButtons = new List< PopupButtonModel > ( )
		{
			new PopupButtonModel ( DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF , _objPopup.closeAnimetion ),
		};

		_objPopup.setPopupButtonData ( PopupManager.PopupKey.Confirmation    , "フレンド申請確認"     , confirmationButtons );
		_objPopup.setPopupButtonData ( PopupManager.PopupKey.ConfirmationClose, "フレンド申請確認"     , closeButtons );
	}
	
	/// <summary>
	/// プレイヤーIDフィールドが値を代入時に動く。
	/// </summary>
	/// <param name="changeText">代入した文字列</param>
	private void changeSearchField ( string changeText )
	{
		_selectScreenId = changeText;
	}

	public void startSearch ( ) 
	{
		StartCoroutine ( searchApi ( ) );
	}
	private IEnumerator searchApi ( )
	{
		// An empty ID skips the request and resets _selectMid to 0, which leads to the close-only
		// popup.
		if ( !string.IsNullOrEmpty ( _selectScreenId ) )
		{
			var param = new Dictionary<string, object> ()
			{
				{  "screen_id"          ,  _selectScreenId },
			};

			ApiResult apiresult = null;
			yield return StartCoroutine ( ApiManager.Instance.requestApi ( Api.Url.GET_USER_INFO, resutl =>
			                                                               {
				apiresult = resutl;
			} , param ) );
			// If the lookup fails, no popup opens and _selectMid keeps its value from the previous
			// search.
			if ( apiresult._apiStatus != ApiResult.STATUS.OK )
			{
				yield break;
			}

			UserInfoModel model = new UserInfoModel ( );
			model.DeSerialize ( JsonObject.GetJsonDicForKey ( apiresult._data, DefsJsonKey.UserInfo.USER_INFO_KEY ) );
			_selectMid = model._memberId;
			_targetUserName = model._nickname;
		}
		else
		{
			_selectMid = 0;
		}
		// A positive member id opens the popup with OK; anything else opens the close-only popup
		// with the explanatory text.
		if ( 0 < _selectMid )
		{
			StartCoroutine ( _objPopup.openAnimetion ( PopupManager.PopupKey.Confirmation, textApplication ( ) ) );
		}
		else
		{
			StartCoroutine ( _objPopup.openAnimetion ( PopupManager.PopupKey.ConfirmationClose, textApplication ( ) ) );
		}
		
	}
	private void startDecision ( )
	{
		StartCoroutine ( decisionApi ( ) );
	}
	/// <summary>
	/// 検索してた項目の決定のAPI
	/// </summary>
	private IEnumerator decisionApi ( )
	{
		// Sends the member id found by the last search as "to_mid".
		var param = new Dictionary<string, object> ()
		{
			{ "to_mid"          ,  _selectMid },
		};

		ApiResult apiresult = null;
		yield return StartCoroutine ( ApiManager.Instance.requestApi ( Api.Url.REG_FRIEND, resutl =>
		{
			apiresult = resutl;
		} , param ) );
		// The popup closes whether the request succeeds or fails; failure just ends the coroutine
		// early.
		if ( apiresult._apiStatus != ApiResult.STATUS.OK )
		{
			_objPopup.closeAnimetion ( );
			yield break;
		}

		_objPopup.closeAnimetion ( );
	}

	/// <summary>
	/// Starts from an empty line, the quoted name and the request question. The empty-ID check
	/// comes first, so an empty _selectScreenId gives "" and "IDがありません" even if _selectMid is also
	/// 0. A non-empty ID with no member gives the not-found line. Each line becomes a centered
	/// default-size text node in one NodeInfo.
	/// </summary>
	public NodeInfoList textApplication ( )
	{
		NodeInfoList result = new NodeInfoList ();

		List< string > divTextlist = new List< string > ();
			divTextlist.Add ( string.Empty );
			divTextlist.Add( "「" + _targetUserName + "」さん" );
			divTextlist.Add("にフレンド申請をしますか？" );

		if ( string.IsNullOrEmpty ( _selectScreenId ) )
		{
			divTextlist.Clear ();
			divTextlist.Add ( string.Empty );
			divTextlist.Add ( "IDがありません" );
		}
		else if ( _selectMid <= 0 )
		{
			divTextlist.Clear ();
			divTextlist.Add ( string.Empty );
			divTextlist.Add ( DefsStr.ConceptName.PLAYER_OTHER + "が存在しません" );
		}

		var textJsonList = new List<Dictionary<string, object>> ();
		foreach ( var textInfo in divTextlist )
		{
			var textJson = new Dictionary<string, object> ()
			{
				{ "alignment"   ,  Defs.ALIGNMENT_CENTER},
				{ "fontSize"    ,  Defs.DEFAULT_FONT_SIZE },
				{ "text"        ,  textInfo },
			};

			textJsonList.Add ( textJson );
		}

		NodeInfo info = new NodeInfo ();
		info._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
		foreach ( var textJson in textJsonList )
		{
			CreateTextModel model = new CreateTextModel ( );
			model.DeSerialize ( textJson );

			var nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodeData._data = model;
			info._nodeDataList.Add ( nodeData );
		}
		result._nodeInfoList.Add ( info );
		return result;
	}

	/// <summary>
	/// Builds a single left-aligned text node at font size 50 from the "apply_message" field of the
	/// result data.
	/// </summary>
	public NodeInfoList resultText ( ApiResult result )
	{
		NodeInfoList resultData = new NodeInfoList ();
		var textJson = new Dictionary<string, object> ()
		{
			{ "alignment"   ,  Defs.ALIGNMENT_LEFT},
			{ "fontSize"    ,  50 },
			{ "text"        ,  JsonObject.GetStringForKey ( result._data , "apply_message" ) },
		};

		NodeInfo info = new NodeInfo ();
		info._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;

		CreateTextModel model = new CreateTextModel ( );
		model.DeSerialize ( textJson );

		var nodeData = new NodeInfo.NodeData();
		nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
		nodeData._data = model;
		info._nodeDataList.Add ( nodeData );
		resultData._nodeInfoList.Add ( info );
		return resultData;
	}
}
