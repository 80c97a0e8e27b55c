/*
 * Drives the quest screen's popups through one shared PopupManager. init stores a callback and
 * registers button sets for four popup keys. Each public opener then turns on touch protection and
 * plays the open animation for its key, using text content built fresh each time. Button handlers
 * close the popup and then do one of three things: run the stored callback, push the quest scene,
 * or start QuestAnimUI's follow coroutine. init has to run first, because initializationPopup is
 * where the buttons for those keys are attached.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class QuestAnimPopUpManager : SingletonMonoBehaviour<QuestAnimPopUpManager>
{
	/// <summary>
	/// Assigned through the Unity inspector; every popup created, opened and closed here goes
	/// through this single instance.
	/// </summary>
	[SerializeField]
	private PopupManager _objPopup;
	/// <summary>
	/// Set by init and run when the player presses the next-quest button; it may be null, which
	/// actionPopupButtonPlayData checks before calling it.
	/// </summary>
	private UnityAction _executionPlayQuestApisByPopup;

	public bool _isCreatePlayData;

	public void init(UnityAction action)
	{		
		// Calling init again replaces the stored callback and repeats the whole popup view and
		// button setup.
		this._executionPlayQuestApisByPopup	= action;

		initializationPopup();
	}

	/// <summary>
	/// レイドボス進行ポップアップ開く.
	/// </summary>
	public void RaidBossDisappearPopUp()
	{
		// Opens the QuestFullPlayContinuation popup; its OK button runs FollowQuest and Cancel
		// only closes it.
		actionButtondata();
	}

	/// <summary>
	/// クエスト進行ポップアップ開く.
	/// </summary>
	public void playDataPopUp()
	{
		actionButtonPlayData();
	}

	/// <summary>
	/// クエスト応援Pポップアップ開く.
	/// </summary>
	/// <param name="msg">表示メッセージ</param>
	public void helpPopUp(string msg = "")
	{
		// With the default empty msg, both text nodes of the help popup are empty.
		actionButtonHelp(msg);
	}

	/// <summary>
	/// 終了時間ポップアップ開く.
	/// </summary>
	public void endTimePopUp()
	{
		actionButtonEndTime();
	}

	/// <summary>
	/// 各ポップアップデータの初期化.
	/// </summary>
	public void initializationPopup()
	{
		_objPopup.createPopupViewPrefab (DefsClient.PopupPrefabPaths.VIEW_SMALL);
		
		// 所持ポイントMAX.
		List<PopupButtonModel> pointMaxButtons = new List<PopupButtonModel>();
		// Continuation popup: the off-sprite button returns to the quest scene, and the on-sprite
		// button continues through actionPopupButtonPlayData.
		pointMaxButtons.Add( new PopupButtonModel(DefsStr.PopupButtonText.RETURN_QUEST, DefsClient.CommonSpriteNames.BTN_OFF, returnQuest ));
		pointMaxButtons.Add( new PopupButtonModel("次のクエストへ", DefsClient.CommonSpriteNames.BTN_ON, actionPopupButtonPlayData ));
		
		// 閉じるのみのボタンデータ.
		List<PopupButtonModel> closeButtons = new List<PopupButtonModel>();
		closeButtons.Add( new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion ));
		
		// レイドボスデータ用.
		List<PopupButtonModel> questOkCancelButtons = new List<PopupButtonModel>();
		// The end-time popup gets a single button, which returns to the quest scene and resets the
		// raid boss lose cache value.
		questOkCancelButtons.Add( new PopupButtonModel(DefsStr.PopupButtonText.RETURN_QUEST, DefsClient.CommonSpriteNames.BTN_OFF, returnQuest ));
		
		// レイドボスデータ用.
		List<PopupButtonModel> questFollowOkCancelButtons = new List<PopupButtonModel>();
		// Cancel only closes the popup; OK runs FollowQuest, which closes it and then starts the
		// follow coroutine.
		questFollowOkCancelButtons.Add( new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion ));
		questFollowOkCancelButtons.Add( new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, FollowQuest ));
		
		// 各ポップアップメッセージのセット.
		_objPopup.setPopupButtonData( PopupManager.PopupKey.QuestPlayContinuation , "クエスト継続確認", pointMaxButtons );
		// Each key gets a title and one of the button lists above, and the open methods below show
		// their popup by the same key.
		_objPopup.setPopupButtonData( PopupManager.PopupKey.QuestHelp , "応援依頼", closeButtons );
		_objPopup.setPopupButtonData( PopupManager.PopupKey.EndTime , "残り時間終了", questOkCancelButtons );
		_objPopup.setPopupButtonData( PopupManager.PopupKey.QuestFullPlayContinuation, "ライバル出現中です！", questFollowOkCancelButtons);
	}

	/// <summary>
	/// クエスト報酬表示系ポップ.
	/// </summary>
	private NodeInfoList createNodeInfoPlayData()
	{
		// Builds one NodeInfo holding one text node per string. It is rebuilt on every open, so
		// nothing is cached between popups.
		NodeInfoList nodeInfoList = new NodeInfoList();
		List<NodeInfo> nodeInfos  = new List<NodeInfo>();
		
		// 所持プレイトピック
		List<string> playDatePopUp			= new List<string>(){ string.Empty,"クエストをこのまま続けますか？"};
		// Two nodes: an empty string first, then the question, each centred at font size 25.
		List<Dictionary<string,object>> playDatePopUpNodes = new List<Dictionary<string, object>>();
		foreach (string texts in playDatePopUp)
		{
			Dictionary<string, object> pointMaxNodeViewParams = new Dictionary<string, object>();
			pointMaxNodeViewParams.Add("text", texts );
			pointMaxNodeViewParams.Add("alignment", "center");
			pointMaxNodeViewParams.Add("fontSize", 25);
			playDatePopUpNodes.Add( pointMaxNodeViewParams );
		}
		
		NodeInfo pointMaxPopUpInfo			= new NodeInfo ();
		// This popup uses the POPUP_TEXT_VIEW layout, while the help and end-time popups use
		// VIEW_NODE.
		pointMaxPopUpInfo._viewPrefabName 	= DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
		
		// Each parameter dictionary is deserialized into a CreateTextModel and wrapped, in list
		// order, in a NodeData with the TEXT prefab.
		foreach( Dictionary<string,object> node in playDatePopUpNodes )
		{
			var msg = new CreateTextModel ();
			msg.DeSerialize (node);
			var nodes = new NodeInfo.NodeData ();
			nodes._prfabName	= DefsClient.NodeDataPrefabPaths.TEXT;
			nodes._data			= msg;
			pointMaxPopUpInfo._nodeDataList.Add( nodes );
		}
		nodeInfos.Add( pointMaxPopUpInfo );
		nodeInfoList._nodeInfoList = nodeInfos;
		
		return nodeInfoList;
	}

	/// <summary>
	/// クエスト継続確認ポップアップ開く.
	/// </summary>
	private void actionButtonPlayData()
	{
		// Touch protection is enabled first. The open animation then runs as a coroutine on this
		// MonoBehaviour, so it stops if this object is disabled or destroyed.
		_objPopup.setTouchProtection(true);
		StartCoroutine( _objPopup.openAnimetion(PopupManager.PopupKey.QuestPlayContinuation, createNodeInfoPlayData()));
		// Slides the main menu in while asking; actionPopupButtonPlayData slides it back out after
		// continuing.
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, false);
	}
	
	
	/// <summary>
	/// クエスト全力進行ポップ
	/// </summary>
	private NodeInfoList FollowingQuestPopUp()
	{
		NodeInfoList nodeInfoList		= new NodeInfoList();
		List<NodeInfo> nodeInfos		= new List<NodeInfo>();
		
		List<Dictionary<string,object>> FollowingQuestPopNodes = new List<Dictionary<string, object>>();
		// Three text nodes: an empty first one, then two message lines, all at font size 25.
		List<string> followingQuestPopup			= new List<string>(){ string.Empty, "ライバルが既に出現しています", "全力進行を行ってもよろしいですか？"};
		foreach (string texts in followingQuestPopup)
		{
			Dictionary<string, object> pointMaxNodeViewParams = new Dictionary<string, object>();
			pointMaxNodeViewParams.Add("text", texts );
			pointMaxNodeViewParams.Add("alignment", "center");
			pointMaxNodeViewParams.Add("fontSize", 25);
			FollowingQuestPopNodes.Add( pointMaxNodeViewParams );
		}
		
		NodeInfo InfoPopUp				= new NodeInfo ();
		InfoPopUp._viewPrefabName 		= DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
		
		foreach( Dictionary<string,object> node in FollowingQuestPopNodes )
		{
			var msg = new CreateTextModel ();
			msg.DeSerialize (node);
			var nodes = new NodeInfo.NodeData ();
			nodes._prfabName	= DefsClient.NodeDataPrefabPaths.TEXT;
			nodes._data			= msg;
			InfoPopUp._nodeDataList.Add( nodes );
		}
		
		nodeInfos.Add( InfoPopUp );
		nodeInfoList._nodeInfoList = nodeInfos;
		return nodeInfoList;
	}


	/// <summary>
	/// レイドボス復活.
	/// </summary>
	private void actionButtondata()
	{
		_objPopup.setTouchProtection(true);
		StartCoroutine( _objPopup.openAnimetion(PopupManager.PopupKey.QuestFullPlayContinuation, FollowingQuestPopUp() ));
	}
	
	/// <summary>
	/// クエスト全力.
	/// </summary>
	private void FollowQuest()
	{
		// The popup closes first. QuestAnimUI's FollowingQuest then runs as a coroutine owned by
		// this object, not by QuestAnimUI.
		_objPopup.closeAnimetion();

		StartCoroutine(SingletonMonoBehaviour<QuestAnimUI>.Instance.FollowingQuest());
	}
	
	/// <summary>
	/// ヘルプポップアップ
	/// </summary>
	/// <param name="helpMsg">ポップアップに飛ばしたいメッセージ</param>
	private NodeInfoList createNodeInfoHelp(string helpMsg = "")
	{
		NodeInfoList nodeInfoList    	  = new NodeInfoList();
		List<NodeInfo> nodeInfos     	  = new List<NodeInfo>();

		// 応援ポイントについての説明.
		List<string> helpMessage 		  = new List<string>(){ string.Empty, helpMsg};
		// helpMsg becomes the second node after an empty one; font size is 30 here, larger than in
		// the continuation popups.
		List<Dictionary<string,object>> helpDataPopUpNodes = new List<Dictionary<string, object>>();
		foreach (string texts in helpMessage)
		{
			Dictionary<string, object> pointMaxNodeViewParams = new Dictionary<string, object>();
			pointMaxNodeViewParams.Add("text", texts );
			pointMaxNodeViewParams.Add("alignment", "center");
			pointMaxNodeViewParams.Add("fontSize", 30);
			helpDataPopUpNodes.Add( pointMaxNodeViewParams );
		}

		NodeInfo pointMaxPopUpInfo 		  = new NodeInfo ();
		pointMaxPopUpInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
		
		foreach( Dictionary<string,object> node in helpDataPopUpNodes )
		{
			var msg = new CreateTextModel ();
			msg.DeSerialize (node);
			var nodes = new NodeInfo.NodeData ();
			nodes._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodes._data = msg;
			pointMaxPopUpInfo._nodeDataList.Add( nodes );
		}
		nodeInfos.Add( pointMaxPopUpInfo );
		nodeInfoList._nodeInfoList = nodeInfos;

		return nodeInfoList;
	}

	/// <summary>
	/// ヘルプポップアップ開く.
	/// </summary>
	private void actionButtonHelp(string msg)
	{
		_objPopup.setTouchProtection(true);
		// The help text is built into the node list at open time, so each call can show a
		// different message.
		StartCoroutine( _objPopup.openAnimetion(PopupManager.PopupKey.QuestHelp, createNodeInfoHelp(msg)));
	}

	/// <summary>
	/// 残り時間終了ポップアップ
	/// </summary>
	private NodeInfoList createNodeInfoEndTime()
	{
		NodeInfoList nodeInfoList    	  = new NodeInfoList();
		List<NodeInfo> nodeInfos     	  = new List<NodeInfo>();

		List<string> endtimePopup 		  = new List<string>(){ string.Empty, "レイドボス時間切れ"};
		// A fixed timeout message follows an empty first node, at font size 30.
		List<Dictionary<string,object>> endTimePopUpNodes = new List<Dictionary<string, object>>();
		foreach (string texts in endtimePopup)
		{
			Dictionary<string, object> pointMaxNodeViewParams = new Dictionary<string, object>();
			pointMaxNodeViewParams.Add("text", texts );
			pointMaxNodeViewParams.Add("alignment", "center");
			pointMaxNodeViewParams.Add("fontSize", 30);
			endTimePopUpNodes.Add( pointMaxNodeViewParams );
		}
		
		NodeInfo pointMaxPopUpInfo = new NodeInfo ();
		pointMaxPopUpInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
		
		foreach( Dictionary<string,object> node in endTimePopUpNodes )
		{
			var msg = new CreateTextModel ();
			msg.DeSerialize (node);
			var nodes = new NodeInfo.NodeData ();
			nodes._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodes._data = msg;
			pointMaxPopUpInfo._nodeDataList.Add( nodes );
		}
		nodeInfos.Add( pointMaxPopUpInfo );
		nodeInfoList._nodeInfoList = nodeInfos;

		return nodeInfoList;
	}

	/// <summary>
	/// 残り時間終了ポップアップ開く.
	/// </summary>
	private void actionButtonEndTime()
	{
		_objPopup.setTouchProtection(true);
		StartCoroutine( _objPopup.openAnimetion(PopupManager.PopupKey.EndTime, createNodeInfoEndTime()));
	}
	
	/// <summary>
	/// クエスト進めるボタン
	/// </summary>
	private void actionPopupButtonPlayData()
	{
		// If no callback was set, the popup still closes and the main menu still slides out.
		_objPopup.closeAnimetion();
		if (_executionPlayQuestApisByPopup != null)
		{
			_executionPlayQuestApisByPopup();
		}
		SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);
	}
	
	/// <summary>
	/// ホームに戻る
	/// </summary>
	private void returnHome()
	{
		_objPopup.closeAnimetion();
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Home);
		Cache.getInstance().set (DefsCache.QuestAnim.SELECT_RAIDBOSS_LOSE, 0);
	}
	
	/// <summary>
	/// クエストに戻る
	/// </summary>
	private void returnQuest()
	{
		// Shared by the continuation and end-time popups. Besides pushing the quest scene, it
		// writes 0 to the SELECT_RAIDBOSS_LOSE cache entry, so that value is reset whenever the
		// player leaves through these buttons.
		_objPopup.closeAnimetion();
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Quest);
		Cache.getInstance().set (DefsCache.QuestAnim.SELECT_RAIDBOSS_LOSE, 0);
	}
}
