/*
 * Plays one scenario on the ADV engine. openScene reads the scenario type, number, versioned TSV
 * URL and resource directory from the shared cache and gives the URLs to the engine starter. It
 * then initializes the engine, starts the "Start" label and holds the loading display until
 * receivedMessageChangeWindow sets _isSetUpScenario. While the scenario runs, its by-name commands
 * land in waitForClick and nextScenario to pause and resume on a fade button tap, in
 * receivedMessageChangeWindow to switch the diary window look, and in receivedMessage, which
 * rewires the fade button to changeScene and posts the result. closeScene runs the "End" label and
 * destroys the engine object, and destroying this component deletes the temporary cache folder.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Utage;
using Torrenia.Fc.Scenario;

////////////////////////////////////////////////////
/// <summary>
/// シナリオ実行画面
/// </summary>
////////////////////////////////////////////////////
[AddComponentMenu("Utage/ADV/Examples/SendMessageByName")]
public class ScenarioExecution : MonoBehaviourBase
{
	#region const

		/// <summary>
		/// The numeric values are sent as the "type" parameter of the result API, so they must stay
		/// 1, 2 and 3.
		/// </summary>
		public enum ScenarioType
		{
		CHARACTER 	= 1,
		QUEST 		= 2,
		EVENT		= 3
	};

	#endregion

    #region Variable

		// シナリオURL
		private string _scenarioUrl		= Defs.RESOURCE_DOMAIN + "/resources/Scenario/001/event001/001/Boot.tsv";
		// リソースURL
		private string _resourceUrl 	= Defs.RESOURCE_DOMAIN + "/resources/Scenario/001/event001/001/";

		#region Instance

        /// <summary>
        /// The root engine object, destroyed by both closeScene and endUtageScene.
        /// </summary>
        [SerializeField]
        private GameObject _utage;

		// ADVエンジン
		[SerializeField]
		private AdvEngine _engine;

		// AdvEngineスタート
		[SerializeField]
		private AdvEngineStarter _engineStarter;

		// ファイルマネージャ
		[SerializeField]
		private AssetFileManager _assetManager;

		// メッセージウィンドウ
		[SerializeField]
		private AdvUguiMessageWindow _messageWindow;

		// フェードのアニメーター
		[SerializeField]
		private Animator _fadeAnimator;

		// フェードイメージ
		[SerializeField]
		private Image _fadeImage;

		// フェードボタン
		[SerializeField]
		private Button _fadeButton;

		// ウインドウイメージ
		[SerializeField]
		private Image _windowImage;

		// ネームテキスト
		[SerializeField]
		private Text _nameText;

		// メニュー
		[SerializeField]
		private ScenarioExecutionMenu _menu;

		#endregion

		#region private

		// バージョン
		private string _version;

		// 現在表示しているページ
		private AdvPage _page;

		// キャラクターID
		private int _characterId;

		// シナリオID
		private int _scenarioId;

		// イベントID
		private int _eventId;

		// シナリオタイプ
		private ScenarioType _type;

		// シナリオのセットアップが終わったかどうか
		private bool _isSetUpScenario;

		#endregion

		#region Command

        /// <summary>
        /// Holds the command paused by waitForClick so that nextScenario can release the same
        /// command.
        /// </summary>
        private AdvCommandSendMessageByName _sendMessageByNameCommand;

		#endregion

    #endregion

    #region MonoBehaviour methodr

		#region openScene

		/// <summary>
		/// 開始時処理
		/// </summary>
		/// <returns>コールバック</returns>
		public override IEnumerator openScene()
		{
			// The cached URL must contain "?v=", since the second split part is read as the
			// version; for example "a/Boot.tsv?v=3" gives the TSV URL "a/Boot.tsv" and the version
			// "3".
			SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu();
			// タイプの取得
			_type = (ScenarioType)Cache.getInstance().get(DefsCache.ScenarioExecution.TYPE);
			// シナリオ番号を取得
			_scenarioId = (int)Cache.getInstance().get(DefsCache.ScenarioSelect.NO);
			// メニューの初期化
			_menu.initialize();

			#region TSVURLとリソースURLの取得

				// URLの取得
				string urlAndVersion = (string)Cache.getInstance().get(DefsCache.ScenarioSelect.URL);
				// バージョンURL
				string[] textCommand = urlAndVersion.Split(new string[] {"?v="}, System.StringSplitOptions.None);
				// tsv取得のURLを指定
				_scenarioUrl = textCommand[0];
				// バージョンの取得
				SingletonMonoBehaviour<ScenarioCache>.Instance.setVersion(textCommand[1]);
				// リソースURLの指定
				_resourceUrl = (string)Cache.getInstance().get(DefsCache.ScenarioSelect.DIR);

				Lg.d("SCENARIO : " + _scenarioUrl);
				Lg.d("VERSION  : " + ScenarioCache._version);
				Lg.d("RESOURCE : " + _resourceUrl);

				// シナリオURLとリソースURLのセット
				_engineStarter.setUrl(_scenarioUrl, _resourceUrl);
				// エンジンロード
				_engineStarter.LoadEngine();

			#endregion

			// 配置したTextデータで改行してもタグなしで改ページする設定の有効化
			_engine.Config.IsAutoBrPage = true;

				// キャラクターIDを取得できた時は入れる
				_characterId = (_type == ScenarioType.CHARACTER) ? (int)Cache.getInstance().get(DefsCache.ScenarioSelect.CHARACTER_ID) : 0;
				// イベントIDを取得できた時は入れる
				_eventId 	 = (_type == ScenarioType.EVENT)	 ? (int)Cache.getInstance().get(DefsCache.ScenarioSelect.ID) : 0;

			// 初期化処理
			_engine.InitOnCreate(_engine.LayerManager, _engine.TransitionManager, _engine.UiManager);

			// One frame passes between InitOnCreate and StartGame("Start").
			yield return null;

			// スタートの呼び出し
			_engine.StartGame("Start");

			// シナリオのセットアップが終わるまでロディングの表示はそのままで
			while( !_isSetUpScenario ){
				// The loop only ends once receivedMessageChangeWindow runs with Arg3 false; until
				// then openScene does not finish and the loading display stays.
				yield return null;
			}

		}

		#endregion

		#region getPlayerPrefsSoundVolume

		/// <summary>
		/// PlayerPrefsに設定された音量設定を返す（SE、VOICEのみ）
		///
		/// Utage側にサウンドの音量設定が存在しない為、UnityのPlayerPrefクラスを使っている
		/// 設定されていない時はデフォルトの音量の値を返すようにしています
		/// </summary>
		/// <returns>value(音量設定)</returns>
		/// <param name="key">Key.</param>
		public static float getPlayerPrefsSoundVolume(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY key){
			// The enum member's name is the PlayerPrefs key; a key never saved falls back to the
			// default table.
			return ( UnityEngine.PlayerPrefs.HasKey(key.ToString()) ) ? UnityEngine.PlayerPrefs.GetFloat(key.ToString()) : getDefaultVolume(key);
		}
		#endregion

		#region getDefaultVolume

		/// <summary>
		/// デフォルトの音量の値を返す
		/// </summary>
		/// <param name="key">Key.</param>
		private static float getDefaultVolume(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY key){
			// A key with no entry in DefsSound.soundVolumeFromPlayerPrefs gives volume 0, which is
			// silent.
			return ( !DefsSound.soundVolumeFromPlayerPrefs.ContainsKey(key) ) ? 0.0f : DefsSound.soundVolumeFromPlayerPrefs[key];
		}

		#endregion

		#region openAnimation

		/// <summary>
		/// 遷移アニメーションのcallback用
		/// </summary>
		/// <returns>処理内容</returns>
		public override IEnumerator openAnimation()
		{
			// No transition animation; it finishes after one step.
			yield return true;
		}
		#endregion

		#region closeScene

		/// <summary>
		/// 終了時処理
		/// </summary>
		/// <returns>コールバック</returns>
		public override IEnumerator closeScene( SceneManager.Scenes nextScene)
		{
			// The "End" label is started and the component waits for IsEndScenario before removing
			// the engine object, so the next scene opens only after the end part has run.
			_engine.StartGame( "End" );

			// 終わるまで待ち
			while (!_engine.IsEndScenario){
				yield return null;
			}

			// Destroying the root removes the engine and its UI together.
			Destroy( _utage );
		}
		#endregion

    #endregion

	#region endUtageScene

	/// <summary>
	/// シナリオシーンを削除する処理
	/// </summary>
	/// <returns>処理内容</returns>
	public void endUtageScene()
	{
		// Removes the engine object at once, without running the "End" label as closeScene does.
		Destroy( _utage );
	}

	#endregion

	#region receivedMessage
	/// <summary>
	/// ADVScenarioファイル内でこのクラス名でサブルーチン引数「Arg1」にSceneManagerに定義された遷移先Keyを渡した場合に呼ばれます
	/// </summary>
	/// <returns>処理内容</returns>
	public void receivedMessage(){
		// フェードボタンの処理内容を削除する
		_fadeButton.onClick.RemoveAllListeners();
		// シーン遷移ボタンをセットする
		_fadeButton.onClick.AddListener( changeScene );
		// Resultのapi処理
		StartCoroutine(startResultApi());
	}
	#endregion

	#region waitForClick
	/// <summary>
	/// ADVScenarioファイル内でこのクラス名でシナリオを一時停止した場合に呼ばれます
	/// </summary>
	/// <returns>処理内容</returns>
	public void waitForClick(AdvCommandSendMessageByName command)
	{
		// Setting IsWait holds the engine on this command until nextScenario clears it, and the
		// fade button is rewired so that its next tap resumes the scenario.
		_sendMessageByNameCommand			= command;
		_sendMessageByNameCommand.IsWait 	= true;
		_fadeButton.onClick.RemoveAllListeners();
		_fadeButton.onClick.AddListener( nextScenario );
		_fadeAnimator.CrossFade("FadeInAnimation", 0.0f);
	}
	#endregion

	#region nextScenario
	/// <summary>
	/// ボタンを押下した時呼ぶ
	/// </summary>
	/// <returns>処理内容</returns>
	public void nextScenario(){
		// Releases the command saved by waitForClick and resets the fade animator; waitForClick
		// must have run first, or the field is still null.
		_sendMessageByNameCommand.IsWait = false;
		_fadeAnimator.Play("Default");
	}
	#endregion

	#region receivedMessageChangeWindow
	/// <summary>
	/// 日記のウインドウのスプライトを変更する処理
	/// </summary>
	/// <returns>処理内容</returns>
	public void receivedMessageChangeWindow( AdvCommandSendMessageByName command ){
		// Arg3 is optional; an empty cell counts as false and selects the normal window.
		bool isPalm = command.ParseCellOptional<bool>(AdvColumnName.Arg3, false);
		if( isPalm ){
			_windowImage.sprite = Resources.Load<Sprite>( "Atlas/Scenario/diary_serif2" );
			_nameText.color		= Defs.FONT_SCENARIO_COLOR_PINK;
		}else{
			_windowImage.sprite = Resources.Load<Sprite>( "Atlas/Scenario/diary_serif" );
			_nameText.color		= Defs.FONT_SCENARIO_COLOR_BLUE;
		}
		// Only the non-Arg3 window ends openScene's waiting loop; an Arg3 true call sets the flag
		// back to false.
		_isSetUpScenario	= isPalm ? false : true;
	}
	#endregion

	#region startResultApi
	/// <summary>
	/// シナリオ実行シーン
	/// </summary>
	/// <returns>結果</returns>
	private IEnumerator startResultApi()
	{
		// The fade is shown in both branches, but the result is posted only after the tutorial is
		// cleared; the null callback means the response is not read.
		_fadeAnimator.CrossFade("FadeInAnimation", 0.0f);
		// チュートリアルが全てクリアしている時
		if( SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear ){
			Dictionary<string, object> param = new Dictionary<string, object>() {
				{ "type", (int)_type },
				{ "id" , _characterId },
				{ "no" , _scenarioId },
				{ "evid" , _eventId }
			};
			// Sends the type, character id, scenario number and event id, with 0 for the id that
			// does not fit the type; for example an EVENT scenario sends id 0 and evid set to the
			// cached event id.
			yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SCENARIO_RESULT, null, param));
		}
		else{
			// During the tutorial nothing is posted; the coroutine just ends after one frame.
			yield return null;
		}
	}
	#endregion

	#region changeScene
	/// <summary>
	/// シーン遷移処理
	/// </summary>
	public void changeScene()
	{
		/// ここに入ってくる時はシナリオの再生が終わったとき
		if( SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear ){
			// Defaults to false when no DIARY entry is cached.
			bool _isSceneDiary = false;
			// Diaryからのシナリオならキャッシュがtrueで来る
			if( Cache.getInstance().get(DefsCache.ScenarioSelect.DIARY) != null ){
				_isSceneDiary = (bool)Cache.getInstance().get(DefsCache.ScenarioSelect.DIARY);
			}
			// CHARACTER always returns to the character episode list; QUEST and EVENT go back to
			// their episode list only when started from the diary, and otherwise go to QuestAnim
			// or Home.
			switch (_type) {

				case ScenarioType.CHARACTER:
					SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.ScenarioCharacterEpisord );
				break;

				case ScenarioType.QUEST:
					if( _isSceneDiary ){
						// The flag is cleared before leaving, so the next scenario that is not
						// from the diary takes the default route.
						Cache.getInstance().remove( DefsCache.ScenarioSelect.DIARY );
						SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.ScenarioQuestEpisord );
					}else{
						SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.QuestAnim );
					}
				break;

				case ScenarioType.EVENT:
					if( _isSceneDiary ){
						Cache.getInstance().remove( DefsCache.ScenarioSelect.DIARY );
						SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.ScenarioEventEpisord );
					}else{
						// 遷移先の画面を指定
						SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.Home );
					}
				break;

			}
		}
		/// チュートリアルの時はこちらに流れる
		else{
			// During the tutorial the type is ignored and the tutorial manager picks the next
			// scene.
			SingletonMonoBehaviour<TutorialManager>.Instance.changeSceneNextTutorial();
		}
	}
    #endregion

	#region シナリオで取得した画像・voice・BGM・SEを削除する処理
	/// <summary>
	/// アプリを終了させた時にシナリオで取得した画像・voice・BGM・SEを削除する処理
	/// </summary>
	void OnDestroy()
	{
		// Unity calls OnDestroy whenever this component is destroyed, so the whole temporary cache
		// folder is removed after every playback, not only on quit.
		DeleteFolder( FileIOManagerBase.SdkTemporaryCachePath );
	}
    #endregion

	#region シナリオで取得した画像・voice・BGM・SEを削除する処理処理本体
	/// <summary>
	/// シナリオで取得した画像・voice・BGM・SEを削除する処理処理本体処理
	/// </summary>
    private static void DeleteFolder( string path ){
         // A missing folder is only logged; an existing one is deleted with all its contents.
         if ( Directory.Exists( path ) == true ){
              Directory.Delete( path , true );
              Debug.Log( "Delete " + path );
         }
         else
         {
              Debug.Log( "Not found " + path );
         }
    }
	#endregion
}
