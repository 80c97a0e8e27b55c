/*
 * Runs the main menu scene. openScene slides the menu in, registers the popup layouts, builds nine
 * icon buttons through _objCreateList and hooks the screen button to the command popup. It then
 * waits for command info to be fetched before initializing that popup. Each menu button carries an
 * action name list naming one of the four delegates passed in the same NodeInfoList: scene buttons
 * push a scene, and the rest open the system detail, the takeover popup or the return-to-title
 * popup. The small popup manager owns the SYSTEM, TAKOVER_CONFIRMATION and TITLE layouts, and the
 * large one owns TAKOVER. In the takeover flow, the large popup's issue button calls the ID API,
 * and a successful reply opens the small confirmation popup.
 */
using System.Collections.Generic;
using System.Collections;
using Modules.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Extensions;
using UniRx;
using Torrenia.Fc.Command;

/**
 *	メニュー画面
 */
namespace Game {
	public class Menu : MonoBehaviourBase {
		/// <summary>
		/// Popup layouts are registered and opened by these names through ToString, so each name
		/// must match between initPopup and every openAnimetion call.
		/// </summary>
		private enum PopupKey {
			SYSTEM,
			TAKOVER,
			TAKOVER_CONFIRMATION,
            TITLE
        };

		private enum CreateNodeModeTypeEnum {
			BUTTON	= 1,
			TEXT	= 2,
		}

		[SerializeField]
		private CreateNodeList				_objCreateList;
		[SerializeField]
		private PopupManager				_objPopupSmall;
		[SerializeField]
		private PopupManager				_objPopupLarge;
		[SerializeField]
		private	GameObject					_SystemDetailObject;
		[SerializeField]
		private	SlideItem					_objSlideItem;
        [SerializeField]
        private CommandPopup objCommandPopup;
        [SerializeField]
        private Button screenButton;

        CommandModel comModel;
        
		/// <summary>
		/// initPopup runs before the menu nodes are created, so every popup layout is registered by
		/// the time a button can open one.
		/// </summary>
		public override IEnumerator openScene() {
			SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu( true, true );

			initPopup();

			_objCreateList.create( createNodeInfoListInitialization() );

            // Each tap starts the command popup's open animation; this listener is attached before
            // the command data is fetched below.
            screenButton.onClick.AddListener(() =>
            {
                objCommandPopup.StartOpenAnimation();
            });

            comModel = new CommandModel();
            // ToYieldInstruction lets the coroutine wait on the fetch observable, so Initialize
            // receives comModel only after FetchCommandInfo has completed.
            yield return comModel.FetchCommandInfo().ToYieldInstruction();
            yield return objCommandPopup.Initialize(comModel);

            yield return true;
		}

		public override IEnumerator openAnimation() {
			_objSlideItem.animetionInSide();

			yield return true;
		}

		public override IEnumerator closeScene( SceneManager.Scenes nextScene ) {
			// animetionOutSide starts the slide-out and returns a duration in seconds; waiting
			// that long keeps the scene switch from cutting the animation short.
			yield return new WaitForSeconds( _objSlideItem.animetionOutSide() );
		}

		// ポップアップ初期化
		private void initPopup() {
			// Each manager gets its view prefab first; the button layouts registered below are
			// then picked by PopupKey name when a popup opens.
			_objPopupSmall.createPopupViewPrefab( DefsClient.PopupPrefabPaths.VIEW_SMALL );
			_objPopupLarge.createPopupViewPrefab( DefsClient.PopupPrefabPaths.VIEW_MIDDLE );

            // システム
            List<PopupButtonModel> systemButtonList = new List<PopupButtonModel>();
			// Close is wired to the closeAnimetion of the manager that hosts this layout; the
			// other button runs actionPopupButtonSystem, which also just closes the small popup.
			systemButtonList.Add( new PopupButtonModel( DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopupSmall.closeAnimetion ));
			systemButtonList.Add( new PopupButtonModel( "変更", DefsClient.CommonSpriteNames.BTN_ON, actionPopupButtonSystem ));
			PopupButtonModelList systemListModel = new PopupButtonModelList();
			systemListModel.setModel( PopupKey.SYSTEM.ToString(), "システム設定", systemButtonList );

            // 引き継ぎコード発行
            List<PopupButtonModel> takoverButtonList = new List<PopupButtonModel>();
			// Issuing a code goes through actionPopupButtonTakover, which starts the API coroutine
			// and closes this large popup.
			takoverButtonList.Add( new PopupButtonModel( DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopupLarge.closeAnimetion ));
			takoverButtonList.Add( new PopupButtonModel( "コード発行", DefsClient.CommonSpriteNames.BTN_ON, actionPopupButtonTakover ));
			PopupButtonModelList takoverListModel = new PopupButtonModelList();
			takoverListModel.setModel( PopupKey.TAKOVER.ToString(), "引き継ぎコード確認画面", takoverButtonList );

            // 確認ポップアップ
            List<PopupButtonModel> confirmationButtonList = new List<PopupButtonModel>();
			confirmationButtonList.Add( new PopupButtonModel( DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopupSmall.closeAnimetion ));
			PopupButtonModelList confirmationListModel = new PopupButtonModelList();
			confirmationListModel.setModel( PopupKey.TAKOVER_CONFIRMATION.ToString(), "データ引き継ぎ", confirmationButtonList );
            
			List<PopupButtonModel> titleButtonList = new List<PopupButtonModel>();
			titleButtonList.Add( new PopupButtonModel( DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopupSmall.closeAnimetion ));
			titleButtonList.Add( new PopupButtonModel( DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, actionPopupButtonTitle ));
			PopupButtonModelList titleListModel = new PopupButtonModelList();
			// The title is left empty; the question shown comes from the nodes built in
			// createNodeInfoListTitlePopup.
			titleListModel.setModel( PopupKey.TITLE.ToString(), string.Empty, titleButtonList );
            
            // Three layouts share the small manager and one lives in the large one, so a key must
            // be opened on the manager it was registered with: TAKOVER only on _objPopupLarge, the
            // rest only on _objPopupSmall.
            List<PopupButtonModelList> smallPopupModelList = new List<PopupButtonModelList>();
			smallPopupModelList.Add( systemListModel );
			smallPopupModelList.Add( confirmationListModel );
			smallPopupModelList.Add( titleListModel );

			List<PopupButtonModelList> largePopupModelList = new List<PopupButtonModelList>();
			largePopupModelList.Add( takoverListModel );

			_objPopupSmall.setButtonModelList( smallPopupModelList );
			_objPopupLarge.setButtonModelList( largePopupModelList );
		}

		/// <summary>
		/// Handler for the six buttons whose action list is changeScene. The sender is cast to
		/// CreateIconButton, and its _nextScene is passed to SceneManager.pushScene. A sender of
		/// another type makes the cast null, and the field access then throws.
		/// </summary>
		private void changeScene( object self ) {
			var button = self as CreateIconButton;
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene( button._nextScene );
		}

		/// <summary>
		/// The callback stores the response in result; the code after the yield runs only once
		/// requestApi's coroutine has finished.
		/// </summary>
		private IEnumerator dateTakeoverApi() {
            // 数字のパスワードを獲得
            ApiResult result = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_TAKEOVER_ID,
                (ApiResult res) =>
                {
                    result = res;
                }));
            // Only a successful reply opens the confirmation popup; otherwise nothing more is
            // shown from here. The id and pw strings are read from the response data by key.
            if( true == result._isSuccess) {
                NodeInfoList nodeInfoList = new NodeInfoList();

                // テキスト生成用モデルデータ取得
                List<Dictionary<string, object>> createTextModelList = new List<Dictionary<string, object>>();
                createTextModelList.Add( CreateText.createPopupText( "あなたのID : " + JsonObject.GetStringForKey( result._data, "id" ), Defs.ALIGNMENT_CENTER ));
                createTextModelList.Add( CreateText.createPopupText( "引き継ぎコード : " + JsonObject.GetStringForKey( result._data, "pw" ), Defs.ALIGNMENT_CENTER ));

                // Both lines go into one NodeInfo, so the ID and the code appear together in a
                // single POPUP_TEXT_VIEW inside the TAKOVER_CONFIRMATION layout.
                NodeInfo ni = new NodeInfo();
                ni._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;

                foreach( var textModel in createTextModelList ) {
                    // テキスト生成用モデルデータ取得
                    CreateTextModel ctm = new CreateTextModel();
                    ctm.DeSerialize( textModel );

                    // ノードビューデータ取得
                    NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
                    nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
                    nodeData._data = ctm;

                    // ノードをリストに格納
                    ni._nodeDataList.Add( nodeData );
                }
                nodeInfoList._nodeInfoList.Add( ni );

                // ポップアップ表示
                yield return StartCoroutine( _objPopupSmall.openAnimetion( PopupKey.TAKOVER_CONFIRMATION.ToString(), nodeInfoList, false ) );
            }
		}

		private void actionButtonSystem( object self ) {
			// The system button shows the SystemDetail component on _SystemDetailObject instead of
			// opening the SYSTEM popup.
			_SystemDetailObject.GetComponent<SystemDetail>().openSystemDetail();
		}

		private void actionButtonTitle( object self ) {
			// Touch protection on the small manager is turned on before the open coroutine starts;
			// the body nodes are rebuilt on every tap.
			_objPopupSmall.setTouchProtection( true );
            StartCoroutine(_objPopupSmall.openAnimetion(PopupKey.TITLE.ToString(), createNodeInfoListTitlePopup(), false));
		}

		private void actionButtonTakover( object self ) {
			_objPopupLarge.setTouchProtection( true );
            // The large popup's body is rebuilt from the takeover text asset on every tap.
            StartCoroutine(_objPopupLarge.openAnimetion(PopupKey.TAKOVER.ToString(), createNodeInfoListTakoverPopup(), false));
		}

		private void actionPopupButtonSystem() {
			_objPopupSmall.closeAnimetion();
		}

		private void actionPopupButtonTakover() {
			// データ引継ぎ実行
            StartCoroutine(dateTakeoverApi());
			// The large popup starts closing without waiting for the reply; the confirmation later
			// opens on the small manager.
			_objPopupLarge.closeAnimetion();
		}

		private void actionPopupButtonTitle() {
            // OK in the TITLE popup pushes the Title scene; its Close button only closes the
            // popup.
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Title);
		}

		private void actionSettingButtonTitle( object self ) {
			var button = self as CreateWidthLongButton;
			// Only the key "sound_on" resumes BGM and SE; any other key pauses both.
			if( button._key == "sound_on" ) {
				SingletonMonoBehaviour<SoundManager>.Instance.restartBGM();
				SingletonMonoBehaviour<SoundManager>.Instance.restartSE();
				Debug.Log( "サウンド設定がオンになりました" );
			}
			else {
				SingletonMonoBehaviour<SoundManager>.Instance.pauseBGM();
				SingletonMonoBehaviour<SoundManager>.Instance.pauseSE();
				Debug.Log( "サウンド設定がオフになりました" );
			}
		}

		/// <summary>
		/// Builds the dictionary handed to CreateIconButtonModel.DeSerialize. The scene is stored
		/// as the enum's name string, and one action list instance is shared by every button that
		/// passes it.
		/// </summary>
		private Dictionary<string, object> createMenuButtonData( string text, string image, SceneManager.Scenes nextScene, List<string> actionList ) {
			Dictionary<string, object> buttonData = new Dictionary<string, object>();
			buttonData.Add( "text", text );
			buttonData.Add( "image", image );
			buttonData.Add( "scene", nextScene.ToString() );
			buttonData.Add( "action", actionList );
			return buttonData;
		}

		/**
		 *	初期化画面の情報
		 */
		private NodeInfoList createNodeInfoListInitialization() {
            // ノードデータ取得用
            NodeInfoList nodeInfoList = new NodeInfoList();

			// ノード構成情報初期化
			List<NodeInfo> createModelList = new List<NodeInfo>();

			// アクションデリゲートを作成
			List<UnityAction<object>> actionList = new List<UnityAction<object>>();
			// The action name strings below refer to these four delegates, so a new button action
			// needs both a delegate here and a matching name in its list.
			actionList.Add( actionButtonSystem );
			actionList.Add( actionButtonTakover );
			actionList.Add( actionButtonTitle );
			actionList.Add( changeScene );

			// パラメーター作成
			List<string> nextSceneActionList					= new List<string>() { "changeScene" };
			List<string> systemDetailActionList					= new List<string>() { "actionButtonSystem" };
			List<string> inheritanceInformationActionList		= new List<string>() { "actionButtonTakover" };
			List<string> setDefaultActionList					= new List<string>() { "actionButtonTitle" };

			// モデルデータ取得
			List<Dictionary<string, object>> createIconButtonModelList = new List<Dictionary<string, object>>();
			createIconButtonModelList.Add( createMenuButtonData( "ショップ",		"menu_shop",		SceneManager.Scenes.Shop,			nextSceneActionList ));
			createIconButtonModelList.Add( createMenuButtonData( "アイテム",		"menu_item",		SceneManager.Scenes.Item,			nextSceneActionList ));
			createIconButtonModelList.Add( createMenuButtonData( "アルバム",		"none",				SceneManager.Scenes.CardBook,		nextSceneActionList ));
			createIconButtonModelList.Add( createMenuButtonData( "プロフィール",	"menu_profile",		SceneManager.Scenes.Profile,		nextSceneActionList ));
			createIconButtonModelList.Add( createMenuButtonData( "サポート",		"menu_support",		SceneManager.Scenes.Support,		nextSceneActionList ));
			createIconButtonModelList.Add( createMenuButtonData( "ヘルプ",			"menu_help",		SceneManager.Scenes.HelpDetail,		nextSceneActionList ));
			// Buttons that open something in place use Scenes.None and name a handler other than
			// changeScene.
			createIconButtonModelList.Add( createMenuButtonData( "システム",		"menu_system",		SceneManager.Scenes.None,			systemDetailActionList ));
			createIconButtonModelList.Add( createMenuButtonData( "データ引き継ぎ",	"menu_data",		SceneManager.Scenes.None,			inheritanceInformationActionList ));
			createIconButtonModelList.Add( createMenuButtonData( "タイトルへ戻る",	"menu_title",		SceneManager.Scenes.None,			setDefaultActionList ));

            // All nine buttons share this one NodeInfo. They are laid out by a single
            // LeftIconButton02MenuView prefab, each as a LEFT_ICON_BUTTON01 node.
            NodeInfo ni = new NodeInfo();
            ni._viewPrefabName = "NodeObject/Views/LeftIconButton02MenuView";

			foreach( var buttonModel in createIconButtonModelList ) {
				// モデルデータ取得
                CreateIconButtonModel cibm = new CreateIconButtonModel();
				cibm.DeSerialize( buttonModel );

				// ノードビューデータ取得
				NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
                nodeData._prfabName = DefsClient.NodeDataPrefabPaths.LEFT_ICON_BUTTON01;
                nodeData._data = cibm;

                // ノードをリストに格納
                ni._nodeDataList.Add( nodeData );
            }

            createModelList.Add( ni );
			// The list is assigned rather than appended, so it replaces whatever _nodeInfoList the
			// new NodeInfoList started with.
			nodeInfoList._nodeInfoList = createModelList;
			
			nodeInfoList._actionList = actionList;

			return nodeInfoList;
		}

		private NodeInfoList createNodeInfoListTitlePopup() {

            // ノードデータ取得用
            NodeInfoList nodeInfoList = new NodeInfoList();

			// モデルデータ取得
			List<Dictionary<string, object>> createTextModelList = new List<Dictionary<string, object>>();
			// Each string becomes a centered text node in one shared POPUP_TEXT_VIEW; the
			// dictionaries are built by hand here rather than through CreateText.createPopupText.
			List<string> textList = new List<string>() { "", "タイトルへ戻りますか？" };
			foreach( string text in textList ) {
				Dictionary<string, object> data = new Dictionary<string, object>();
				data.Add( "text", text );
				data.Add( "alignment", "center" );
				createTextModelList.Add( data );
			}

            NodeInfo ni = new NodeInfo();
            ni._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
            
			foreach( var textModel in createTextModelList ) {
                // テキスト生成用モデルデータ取得
                CreateTextModel ctm = new CreateTextModel();
                ctm.DeSerialize( textModel );

                // ノードビューデータ取得
                NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
                nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
                nodeData._data = ctm;

                // ノードをリストに格納
                ni._nodeDataList.Add( nodeData );
			}

            nodeInfoList._nodeInfoList.Add( ni );

            return nodeInfoList;
		}

		private NodeInfoList createNodeInfoListTakoverPopup() {
            // Reads the takeover text from the asset bundle, splits it into lines and wraps each
            // line at Defs.StringWidthMaxSize.CreateText. Each wrapped piece gets its own
            // NodeInfo: two lines where the first wraps into three pieces yield four NodeInfo
            // entries, each with one text node.
            TextAsset textAsset = AssetBundleManager.getTextAsset(Defs.AssetBundleCsvName.kishuhencode);
            string[] takoverTextList = Common.StringRelation.splitLineFeedCode(textAsset.text);

            // ノードデータ取得用
            NodeInfoList nodeInfoList = new NodeInfoList();
			// モデルデータ取得
            foreach( var takoverText in takoverTextList ) {
                // 指定した幅以上の文字列を複数に分割する
                List<string> splitString = Common.StringRelation.substringAtCount( takoverText, Defs.StringWidthMaxSize.CreateText );
                foreach( string text in splitString ) {
                    // テキスト生成用モデルデータ取得
                    CreateTextModel ctm = new CreateTextModel();
                    ctm.DeSerialize( CreateText.createPopupText( text ) );

                    // ノードビューデータ取得
                    NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
                    nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
                    nodeData._data = ctm;

                    NodeInfo ni = new NodeInfo();
                    ni._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_LARGE_TEXT_VIEW;
                    ni._nodeDataList.Add( nodeData );

                    // ノードをリストに格納
                    nodeInfoList._nodeInfoList.Add( ni );
                }
            }

			return nodeInfoList;
		}
	}
}
