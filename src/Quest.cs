/*
 * Runs the quest scene, which has three tabs (normal, rival/raid and special quests), each with
 * its own list view, its own "nothing to show" text object and its own tab button. openScene waits
 * for the tutorial filter and loads the common sprite atlas. It then opens a start tab chosen from
 * a cached value and fetches one quest-list response, which it uses to build both the normal list
 * and the special list. The rival list is built lazily: _rivalListFlg lets it be fetched once per
 * visit to the rival tab, and switching to another tab deletes the list and rearms the flag.
 * Tapping a node caches a Choice value plus the selection, then pushes the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

public class Quest : MonoBehaviourBase {
	
	// ナビゲーションクラスを格納
	[SerializeField]
	private Navigation _objNavigation;
	// ステータスクラスを格納
	[SerializeField]
	private SlideItem _objSlideItem;

	// 通常クエストの一覧作成クラスを格納
	[SerializeField]
	private CreateNodeList _objNormalQuestList;
	// 対戦クエストの一覧作成クラスを格納
	[SerializeField]
	private CreateNodeList _objRivalList;
	// 特別クエストの一覧作成クラスを格納
	[SerializeField]
	private CreateNodeList _objSpecialQuestList;

	[SerializeField]
	private GameObject _isNotNormalTextObj;
	[SerializeField]
	private GameObject _isNotRivalTextObj;
	[SerializeField]
	private GameObject _isNotSpecialTextObj;
	[SerializeField]
	private GameObject _viewNormalQuestList;
	[SerializeField]
	private GameObject _viewRivalList;
	[SerializeField]
	private GameObject _viewSpecialQuestList;
	[SerializeField]
	private Button _normalQuestButton;
	[SerializeField]
	private Button _rivalButton;
	[SerializeField]
	private Button _specialQuestButton;
	[SerializeField]
	private Text _normalQuestText;
	[SerializeField]
	private Text _rivalText;
	[SerializeField]
	private Text _specialQuestText;

	// スプライトアトラスを格納するクラス
	private Sprite[] _commonAtlasSprites;
	
	// 1回しか対戦クエストのリストを開かないので
	// それをチェックするために格納するクラス
	private bool _rivalListFlg = true;
	private bool _isNotTextFlg = true;
	public enum Choice{
		Quest 	= 0,
		QuestEvent = 1,
		Raid 	 = 2,
	}
	
	/// <summary>
	/// シーンが開かれたときに読ま れる
	/// </summary>
	public override IEnumerator openScene() {
		// Everything else waits until the tutorial filter coroutine finishes. The atlas load must
		// come before the tab switch below, because changeTabButton searches _commonAtlasSprites
		// for the tab images.
		yield return StartCoroutine(TutorialManager.Instance.setActiveFilterViewByInTutorial());

		// スプライトアトラスの読み込み
		_commonAtlasSprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);

		// スタートのビューをキャッシュからもとめる
		object flg = Cache.getInstance().get(DefsCache.Quest.START_QUEST_VIEW);

		// destryされるまで左上のボタンをタップしたら選んだビューを表示させる
		if(flg != null){

			// flgをint型に変換
			int flgId = (int)flg;

			// クエスト開始のビュー切替を実行
			switch(flgId){
				// The cached object must be a boxed int that matches a Choice value. An int
				// outside 0–2 hits no case, so no tab is switched on. Only the normal handler
				// honours true here, by skipping its navigation line; the other two set their line
				// either way.
				case (int)Quest.Choice.Quest:
					normalListButoon(true);
					break;
				case (int)Quest.Choice.QuestEvent:
					specialListButoon(true);
					break;
				case (int)Quest.Choice.Raid:
					rivalListButton(true);
					break;
			}
		} else {
			
			// ビューを戻す通常クエストのリストを作成する
			normalListButoon(true);

		}
		// リストを作成する
		Coroutine result = StartCoroutine(createQuestList());

		// メインメニューをスライドインさせる
		SceneManager.Instance.slideInMainMenu(true, true);
		// ユーザー情報の更新
		StartCoroutine(SceneManager.Instance.userInformationApi());

		// リストアップ作成コルーチンの終了を待つ
		yield return result;
	}

	/// <summary>
	/// シーンが開き終わった時に呼ばれる
	/// </summary>
	public override IEnumerator openAnimation() {
		// ナビゲーションが滑り込みアニメーションでシーンに入る
		_objNavigation.animetionInSide();
		// ステータス横の情報表示が滑り込みアニメーションでシーンに入る
		_objSlideItem.animetionInSide();

		// The two slide-in animations are only started; the coroutine yields once and does not
		// wait for them to finish.
		yield return true;
	}

	/// <summary>
	/// シーンが終了する時に呼ばれる
	/// </summary>
	/// <param name="nextScene">Next scene.</param>
	public override IEnumerator closeScene(SceneManager.Scenes nextScene) {
		// ステータス横の情報表示が滑り込みアニメーションで消える
		_objSlideItem.animetionOutSide();

		// ナビゲーションが滑り込みアニメーションで消える
		yield return new WaitForSeconds(_objNavigation.animetionOutSide());
	}
	
	/// <summary>
	/// ゲストリストのタップ時に呼ばれる
	/// </summary>
	/// <param name="self">Self.</param>
	private void selectQuest(object self){
		// キャストしてプロパティを取得できるようにする
		CreateQuestNode createQuestNode = self as CreateQuestNode;
		NodeInfoList questChoice = new NodeInfoList();

		// Special-list nodes are also wired to this method, so they too store Choice.Quest before
		// the stage list is cached and QuestSelectStage is pushed.
		setCacheChoice(Choice.Quest);

		// 選んだステージ編成の情報をキャッシュにする
		Cache.getInstance().set ("SelectStage", createQuestNode._stageList);

		// ページ移行
		SceneManager.Instance.pushScene(SceneManager.Scenes.QuestSelectStage);
	}

	/// <summary>
	/// リストアップを作成するコルーチン
	/// </summary>
	/// <returns>The quest list.</returns>
	private IEnumerator createQuestList(){
		// 受け取るAPIリザルトの宣言
		ApiResult apiresult = null;

		// The callback stores the response in apiresult, which is read only after the request
		// coroutine ends. The normal and special builders share this single response, each reading
		// its own top-level key.
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_QUEST_LIST, (ApiResult resutl) => {
			// APIリザルトを受け取る
			apiresult = resutl;
		}));

		// ノーマルクエストのリストアップ作成開始
		createNormalQuestList (apiresult);

		// 特別クエストのリストアップ作成開始
		createSpecialQuestList (apiresult);
	}

	/// <summary>
	/// ノーマルクエストのリストを作成する
	/// </summary>
	/// <param name="result">Result.</param>
	private void createNormalQuestList(ApiResult result){
		// If the response has no NORMAL_QUEST key, nothing is built and the placeholder text keeps
		// its current state.
		if (result._data.ContainsKey (DefsJsonKey.GetQuestList.NORMAL_QUEST)) {

			// ノーマルクエストのJsonDicを格納
			var jsonQuestList = new Dictionary<string, object> ();
			// The quest entries sit one level down, under QUEST_LIST inside the NORMAL_QUEST
			// object.
			jsonQuestList = JsonObject.GetJsonDicForKey (
				result._data
				, DefsJsonKey.GetQuestList.NORMAL_QUEST
			);
			
			// リストアップ自体の情報を格納するクラスの宣言
			var createQuestNodeList = new NodeInfoList();
			// アクションのリストを保持するクラスを格納
			var action = new List<string>(){
				"selectQuest",
			};
			// 中身のよッとを作成するクラスを格納
			var createNodeInfo = new NodeInfo();
			// どのページに向かわせるかを受け取る配列  
			createNodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.QUEST_NODE_VIEW;

			// Jsonリストを格納
			var jsonList = new List<Dictionary<string, object>>();
			// jsonQuestListからQuestListを格納
			jsonList = JsonObject.GetListJsonDicForKey (
				jsonQuestList, 
				DefsJsonKey.GetQuestList.QUEST_LIST
			);

			// The placeholder is shown exactly when the list is empty. The check just below reads
			// that same active state to decide whether to build anything.
			_isNotNormalTextObj.SetActive (!isJsonList (jsonList));

			// Example: with 3 entries the placeholder is off and one NodeInfo holding 3 NodeData
			// is passed to create. With 0 entries the placeholder is on and create is never
			// called.
			if (!_isNotNormalTextObj.activeSelf) {
				//jsonQuestListの中からQuestListに入っているJsonの数分回す
				foreach(var nodeListData in jsonList){
					// Dictionari型として受け取る
					var saveData = nodeListData as Dictionary<string, object>;
					// Each entry dictionary is changed in place by adding an "action" key that
					// names selectQuest, before it is deserialized. Dictionary.Add throws if an
					// entry already has that key.
					Debug.Log (saveData);

					// jsonにタップ処理をするアクションを追加
					saveData.Add("action", action);

					// 作成するクエストノードのデータを格納して
					var CreateQuestNode = new CreateQuestNodeModel();
					// jsonからmodelに保存する
					CreateQuestNode.DeSerialize(saveData);
					// データクラスの宣言
					var nodeInfoData = new NodeInfo.NodeData() ;
					//== データの格納 =========================================

					// 作成するプレハブの名前
					nodeInfoData._prfabName = DefsClient.NodeDataPrefabPaths.QUEST_NODE ;

					// データクラスのデータ をセット
					nodeInfoData._data = CreateQuestNode ;
					// リストアップに保存
					createNodeInfo._nodeDataList.Add(nodeInfoData) ;
				}

				// リストアップに追加
				createQuestNodeList._nodeInfoList.Add( createNodeInfo ) ;
				// アクションを
				createQuestNodeList._actionList.Add(
					new UnityEngine.Events.UnityAction<object>(
						this.selectQuest 
					)
				);

				// リストアップを作成開始
				var createList = _objNormalQuestList.create(createQuestNodeList);
			}
		}
	}

	/// <summary>
	/// 特別クエストのリストを作成する
	/// </summary>
	/// <param name="result">Result.</param>
	private void createSpecialQuestList(ApiResult result){
		// Mirrors the normal builder, but reads SPECIAL_QUEST and fills _objSpecialQuestList. Its
		// taps still go to selectQuest.
		if (result._data.ContainsKey (DefsJsonKey.GetQuestList.SPECIAL_QUEST)) {
			// ノーマルクエストのJsonDicを格納
			var jsonQuestList = new Dictionary<string, object> ();
			jsonQuestList = JsonObject.GetJsonDicForKey (
				result._data,
				DefsJsonKey.GetQuestList.SPECIAL_QUEST
			);

			// リストアップ自体の情報を格納するクラスの宣言
			var createQuestNodeList = new NodeInfoList();
			// アクションのリストを保持するクラスを格納
			var action = new List<string>(){
				"selectQuest",
			};

			// 中身のよッとを作成するクラスを格納
			var createNodeInfo = new NodeInfo();
			// どのページに向かわせるかを受け取る配列  
			createNodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.QUEST_NODE_VIEW;

			var jsonList = new List<Dictionary<string, object>>();
			jsonList = JsonObject.GetListJsonDicForKey (jsonQuestList, DefsJsonKey.GetQuestList.QUEST_LIST);

			// The special placeholder follows the same rule: it is visible only when QUEST_LIST
			// has no entries.
			_isNotSpecialTextObj.SetActive (!isJsonList (jsonList));

			if (!_isNotSpecialTextObj.activeSelf) {
				//jsonQuestListの中からQuestListに入っているJsonの数分回す
				foreach(var nodeListData in jsonList){
					// Dictionari型として受け取る
					var saveData = nodeListData as Dictionary<string, object>;
					Debug.Log (saveData);

					// jsonにタップ処理をするアクションを追加
					saveData.Add("action", action);

					// 作成するクエストノードのデータを格納して
					var CreateQuestNode = new CreateQuestNodeModel();
					// jsonからmodelに保存する
					CreateQuestNode.DeSerialize(saveData);
					// データクラスの宣言
					var nodeInfoData = new NodeInfo.NodeData() ;
					//== データの格納 =========================================
					
					// 作成するプレハブの名前
					nodeInfoData._prfabName = DefsClient.NodeDataPrefabPaths.QUEST_NODE ;
					
					// データクラスのデータ をセット
					nodeInfoData._data = CreateQuestNode ;
					// リストアップに保存
					createNodeInfo._nodeDataList.Add(nodeInfoData) ;
				}

				// リストアップに追加
				createQuestNodeList._nodeInfoList.Add( createNodeInfo ) ;
				// アクションを
				createQuestNodeList._actionList.Add(
					new UnityEngine.Events.UnityAction<object>(
						this.selectQuest 
					)
				);

				// リストアップを作成開始
				var createList = _objSpecialQuestList.create(createQuestNodeList);
			}
		}
	}

	/// <summary>
	/// Called from rivalListButton only while _rivalListFlg is true, after which the flag is
	/// cleared. normalListButoon and specialListButoon set it back to true and delete the rival
	/// list, so every return to the rival tab fetches and rebuilds the list.
	/// </summary>
	private IEnumerator startRivalList(){
		// リスト作成のコルーチン開始
		Coroutine result = StartCoroutine(createRivalList());

		yield return result; 
	} 

	#region ボタン押下時実行メソッド
	/// <summary>
	/// 対戦クエストボタンが押された後に呼ばれるメソッド
	/// </summary>
	///
	public void rivalListButton(bool isFirst = false){
		// 対戦クエストがない旨のテキストを非表示にする
		_isNotRivalTextObj.SetActive(false);
		// リストアップが未作成の時に
		if(_rivalListFlg){

			//コルーチン開始
			StartCoroutine(startRivalList());

			// リストアップ作成を1回きりの使用にする
			_rivalListFlg = !_rivalListFlg;
		}

		// クエストリストのビューを切り替えるメソッドを使う
		changeListView(false, true, false);
		// 詳細がないかをtrueにして
		_isNotTextFlg = true;

		// The rival handler hides its placeholder before the fetch, and createRivalList decides
		// whether to show it again.
		_objNavigation.setSerifFromQuest(Choice.Raid);
	}

	/// <summary>
	/// ノーマルタブが押された後に呼ばれる 
	/// </summary>
	public void normalListButoon(bool isFirst = false){
		// ノーマルクエストのタブを開き、ほかのクエストリストは閉じる。
		changeListView(true, false, false);

		// 対戦クエストのリストアップ作成を一回きりの使用にし
		_rivalListFlg = true;
		// 対戦クエストのリストを削除する
		_objRivalList.deleteCreateList();

		// openScene passes true so that opening the scene on the normal tab does not set the
		// navigation line.
		if (!isFirst) {
		// 通常クエストのセリフをセットする
			_objNavigation.setSerifFromQuest (Choice.Quest);
		}
	}

	/// <summary>
	/// 特別クエストボタンが押された後に呼ばれるメソッド
	/// </summary>
	public void specialListButoon(bool isFirst = false){
		// 特別クエストのタブを開き、ほかのクエストリストは閉じる
		changeListView(false, false, true);

		// 対戦クエストのリストアップ作成を一回きりの使用にし
		_rivalListFlg = true;
		// 対戦クエストのリストを削除する
		_objRivalList.deleteCreateList();

		// The special tab sets its navigation line even when it is opened from openScene.
		_objNavigation.setSerifFromQuest(Choice.QuestEvent);
	}
	#endregion

	/// <summary>
	/// クエスト一覧タブを切り替える
	/// </summary>
	/// <param name="isNormal">If set to <c>true</c> is normal.</param>
	/// <param name="isRival">If set to <c>true</c> is rival.</param>
	/// <param name="isSpecial">If set to <c>true</c> is special.</param>
	private void changeListView(bool isNormal, bool isRival, bool isSpecial){
		// 表示、非表示を設定する
		_viewNormalQuestList.SetActive(isNormal);
		// Every caller in this class passes exactly one true, so exactly one list view is active.
		_viewRivalList.SetActive(isRival);
		_viewSpecialQuestList.SetActive(isSpecial);

		// タブ切り替えを行う
		changeTabButton(_normalQuestButton, _normalQuestText, isNormal);
		// The active tab's button becomes non-interactable with the ON sprite; the others are
		// restored to the OFF state.
		changeTabButton(_rivalButton, _rivalText, isRival);
		changeTabButton(_specialQuestButton, _specialQuestText, isSpecial);
	}

	/// <summary>
	/// タブの表示を切り替える
	/// </summary>
	/// <param name="button">Button.</param>
	/// <param name="text">Text.</param>
	/// <param name="isSetActive">If set to <c>true</c> is set active.</param>
	private void changeTabButton(Button button, Text text, bool isSetActive){
		// シーン(タブ切り替え対象)がアクティブの時
		if(isSetActive){
			// ボタンの入力できなくして
			button.interactable = false;
			// 画像をタブがオン時に設定
			button.image.sprite = System.Array.Find(
				_commonAtlasSprites,
				(Sprite Sprite) =>
				{
					// Array.Find returns the first atlas sprite with this name, or null if none
					// matches.
					return Sprite.name.Equals(DefsClient.CommonSpriteNames.BTN_TAB_ON);
				}
			);
			// テキストの色を水色に
			text.color = Defs.FONT_COLOR_BLUE;
		} else {
			// ボタンが入力できない時
			if(isSetActive == button.interactable){
				// ボタンを入力できるようにして
				button.interactable = true;
				// 画像をタブがオフ時にして
				button.image.sprite = System.Array.Find(
					_commonAtlasSprites,
					(Sprite Sprite) =>
					{
						// In this branch isSetActive is false, so the enclosing check passes only
						// for a button that is currently non-interactable, meaning a tab that was
						// on. Tabs that are already off are left unchanged.
						return Sprite.name.Equals(DefsClient.CommonSpriteNames.BTN_TAB_OFF);
					}
				);
				// テキストの文字の色を変える
				text.color = Color.white;
			}
		}
	}

	/// <summary>
	/// チェンジの条件処理
	/// </summary>
	/// <returns><c>true</c>, if button behavior check was oned, <c>false</c> otherwise.</returns>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	/// <param name="isInteractable">If set to <c>true</c> is interactable.</param>
	private bool isChangeTabButtonCheck(bool isActive, bool isInteractable){
		// True when the two flags differ. Example: (false, true) gives true, and (true, true)
		// gives false.
		return (isActive != isInteractable);
	}

	#region　対戦クエストに関するもの

	/// <summary>
	/// リストアップしたものがタップされた後実行するメソッド
	/// </summary>
	/// <param name="self">Self.</param>
	private void selectRival(object self){
		// キャッシュ
		setCacheChoice(Choice.Raid);

		//タップした対戦相手データからからレイドバトルのIDを取ってくる
		CreateRivalNode createRivalNode = self as CreateRivalNode;
		// The raid battle id comes from the tapped node's _id and is cached before QuestAnim is
		// pushed. The Raid choice is cached just above it.
		Cache.getInstance().set(DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID, createRivalNode._id);

		// ページ移行
		SceneManager.Instance.pushScene(SceneManager.Scenes.QuestAnim);  
	}

	private void setCacheChoice(Choice choice){
		// Stored as the enum's int value: Quest 0, QuestEvent 1, Raid 2.
		Cache.getInstance().set (DefsCache.QuestAnim.IS_CHOICE_RAIDBOSS, (int)choice);
	}
	
	// 対戦クエストのリストアップを作成する      
	private IEnumerator createRivalList(){
		//リクエストボスのレイドバトルリスト通信し、結果を受け取る
		ApiResult result = null;
		// Fetches the raid battle list; the result is read only after this coroutine completes.
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_REQUEST_RAID_BATTLE_LIST, (ApiResult resutl) => {
			// APIリザルトを受け取る
			result = resutl;
		}));

		// 受け取ったリストボスのリストを展開できる場所に格納し
		var R_jsonList =  new List<Dictionary<string, object>>();
		// The entries live under the "request_list" key of the response data.
		R_jsonList = JsonObject.GetListJsonDicForKey (result._data, "request_list");

		// リストアップ自体の情報を格納するクラスの宣言
		var createQuestNodeList = new NodeInfoList();
		
		// アクションのリストを保持するクラスを格納
		var action = new List<string>(){
			"selectRival",
		};

		// 中身のよッとを作成するクラスを格納
		var createNodeInfo = new NodeInfo();

		// どのページに向かわせるかを受け取る配列  
		createNodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.QUEST_NODE_VIEW;
		// An empty list shows the placeholder and skips building. Otherwise the placeholder may be
		// turned on again below if every entry has expired.
		_isNotRivalTextObj.SetActive (!isJsonList (R_jsonList));
		if (!_isNotRivalTextObj.activeSelf) {
			// レイドバトルを発見された回数分回す
			_isNotTextFlg = true;
			// Each entry's end time is compared with the response's server time. DateTime.Parse
			// throws FormatException if either string cannot be parsed.
			foreach (var raidData in R_jsonList) {
				System.DateTime endRaid = System.DateTime.Parse (JsonObject.GetStringForKey (raidData, "end_raid_time"));
				System.DateTime nowTime = System.DateTime.Parse (result._serverTime.ToString ());

				var TS = endRaid - nowTime;

				int h = TS.Hours;
				int m = TS.Minutes;

				// Only raids ending after the server time are listed. Example: end 12:30 against
				// server 12:00 gives +30 minutes and is kept, while an equal or earlier end gives
				// 0 or fewer ticks and is dropped.
				if (TS.Ticks > 0) {
					// Any one kept raid is enough to keep the placeholder hidden.
					_isNotTextFlg = false;
					// Dictionari型として受け取る
					var saveData = raidData as Dictionary<string, object>;

					// jsonにタップ処理をするアクションを追加
					saveData.Add ("action", action);

					// 作成するクエストノードのデータを格納して
					var CreateRivalNode = new CreateRivalNodeModel ();
					// jsonからmodelに保存する
					CreateRivalNode.DeSerialize (saveData);

					//サーバー時間を追加して
					CreateRivalNode._accsess_time = result._serverTime.ToString ();

					// データクラスの宣言
					var nodeInfoData = new NodeInfo.NodeData ();

					//== データの格納 =========================================

					// 作成するプレハブの名前を受け取る
					if (CreateRivalNode._raid_battle_type == 0) {
						// Battle type 0 uses the rival node prefab, type 1 uses the cheer node
						// prefab, and any other type leaves _prfabName as NodeData sets it.
						nodeInfoData._prfabName = DefsClient.NodeDataPrefabPaths.RIVAL_NODE;
					} else if (CreateRivalNode._raid_battle_type == 1) {
						nodeInfoData._prfabName = DefsClient.NodeDataPrefabPaths.CHEER_NODE;
					}

					// データクラスのデータ をセット
					nodeInfoData._data = CreateRivalNode;

					// リストアップに保存
					createNodeInfo._nodeDataList.Add (nodeInfoData);
				}
			}
			// Example: 2 entries that have both expired show the placeholder, and an empty
			// NodeInfo is still passed to create.
			_isNotRivalTextObj.SetActive (_isNotTextFlg);
			// リストアップに追加
			createQuestNodeList._nodeInfoList.Add( createNodeInfo ) ;
			// アクションを
			createQuestNodeList._actionList.Add(
				new UnityEngine.Events.UnityAction<object>(
					this.selectRival 
				)
			);

			// 最初にタップした次にタップした関連以外のリストアップを消す
			var createList = _objRivalList.create(createQuestNodeList);
		}
	}
	
	/* 対戦履歴ページへ行く */
	public void changeRivalHistry(){
		// 対戦履歴ページへ
		SceneManager.Instance.pushScene(SceneManager.Scenes.RivalHistory);
	}

	#endregion
	
	/// <summary>
	/// Jsonの中身が空ならfalseを返す
	/// </summary>
	/// <returns><c>true</c>, if json list was ised, <c>false</c> otherwise.</returns>
	/// <param name="list">List.</param>
	private bool isJsonList(List<Dictionary<string, object>> list){
		// True when the list has at least one entry, so an empty list counts as nothing to show.
		return (0 < list.Count);
	}
}
