/*
 * Runs the card selection before each round. openScene restores the battle model from the JSON in
 * PlayerPrefs, loads the SD character bundles, thumbnails and full body images, builds both
 * thumbnail rows and marks the enemy card for this round. Clicking an unused player thumbnail
 * shows its details and moves the marker onto it, and clicking the marker deselects. The decision
 * button works only while a card is picked. Pressing it stores both picks, caches the model and
 * pushes the battle scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc;
using MiniJSON;

public class UserBattleAnimSelectCard :MonoBehaviourBase {

	[SerializeField]
	private EntiretyGameBulletinBoardManager _bulletinBoardManager;	//ビルボード
	[SerializeField]
	private List<Thumbnail> _playerCardList;						//プレイヤーの所持カードリスト
	[SerializeField]
	private List<Thumbnail> _enemyCardList;							//エネミーの所持カードリスト
	[SerializeField]
	private UserBattleAnimCardInfo _playerCardInfo;					//プレイヤーのカード情報
	[SerializeField]
	private UserBattleAnimCardInfo _enemyCardInfo;					//エネミーのカード情報
	[SerializeField]
	private PopupManager _objPopup;									//ポップアップマネージャー
	[SerializeField]
	private Button _decisionButton;									//決定ボタン
	[SerializeField]
	private Button _selectImage;									//プレイヤーが選択したカードの画像（子オブジェクトの位置調整兼非表示用）
	[SerializeField]
	private Image _selectImageEffect;								//選択画像のエフェクト
	[SerializeField]
	private Button _supportButton;									//サポートボタン
	[SerializeField]
	private Image _playerSdCharaImage;								//プレイヤーSDキャラ画像
	[SerializeField]
	private Image _selectEnemyImage;								//選択されるエネミーの画像

	/// <summary>
	/// Created with the component, so OnBaseDestroy has a model to serialize even if openScene
	/// never ran.
	/// </summary>
	private UserBattleAnimModel _model = new UserBattleAnimModel ();//モデルクラス

	/// <summary>
	/// 1-based index into _playerCardList, or -1 when nothing is selected.
	/// </summary>
	private int _selectPlayerNumber = -1;								//プレイヤーが選択したカード番号
	/// <summary>
	/// 1-based index of the enemy card whose _defenseOrder equals the round count, set by
	/// setThumbnail; openScene reads it minus one after createThumbnail, so one enemy card must
	/// match.
	/// </summary>
	private int _selectEnemyNumber;									//エネミーカード番号
	/// <summary>
	/// Guards changeNextScene so repeated presses push the battle scene only once.
	/// </summary>
	private bool _isChangeScene;									//シーン遷移済みかどうか			

	private Sprite _decisionOffSprite;								//決定ボタンOFF画像
	private Sprite _decisionOnSprite;								//決定ボタンON画像

	void Update(){

		if(_selectPlayerNumber == -1){

			//プレイヤーがカードを選択していない場合はボタンを押せないようにする

			_decisionButton.image.sprite = _decisionOffSprite;
			// With raycastTarget off the button receives no clicks, so changeNextScene cannot fire
			// from it while nothing is picked.
			_decisionButton.image.raycastTarget = false;

		}else{

			//プレイヤーがカードを選択しているとボタンを押せるようにする
			_decisionButton.image.sprite = _decisionOnSprite;
			_decisionButton.image.raycastTarget = true;

		}
	}

	/// <summary>
	/// 戦闘状態を外部に逃がす
	/// </summary>
	protected override void OnBaseDestroy(){


		// The whole model, including any picks set in changeNextScene, is written under the
		// model's own key.
		PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString,Json.Serialize(_model.Serialize()));

	}
	/// <summary>
	/// シーンを開く時の通信処理
	/// </summary>
	/// <returns>The open scene.</returns>
	public override IEnumerator openScene(){

		_decisionButton.onClick.AddListener(changeNextScene);

		_selectImage.onClick.AddListener(deselect);

		_supportButton.onClick.AddListener(clickSupportButton);

		//jsonデータを取り出してくる

		Dictionary<string,object> json = (Dictionary<string,object>) MiniJSON.Json.Deserialize(PlayerPrefs.GetString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString()));

		_model.DeSerialize(json);

		_model.setUserBattleAnimCardModel(json);

		//必要なデフォルメキャラ画像のリストを取ってきて、キャッシュ。
		yield return StartCoroutine(getSDCharaImage());



		//カードサムネイル画像を取得
		yield return StartCoroutine(createThumbnail());

		//各カードのフルボディチップUI
		yield return StartCoroutine(getFullBodyImage());

		//プレイヤー情報を初期化
		initializePlayerSelect();

		//ポップアップ初期化
		initializePopup();

		//相手のカード情報を生成
		_enemyCardInfo.setModel(_model._enemyCardModelList[_selectEnemyNumber-1]);

		// Needs DeSerialize to have set the round count, points and names first.
		_bulletinBoardManager.setPoint(_model._roundCount,_model._playerVictoryPoint,_model._enemyVictoryPoint,_model._battlePlayerName,_model._battleEnemyName);

		//ボタンの画像を取得
		Sprite[] spriteList = Resources.LoadAll<Sprite>("UserBattleAnim/UserBattleAnimSelectCardAtlas");

		_decisionOffSprite = System.Array.Find (spriteList,
			sprite => sprite.name.Equals ("btn_attack_battle_grey"));

		_decisionOnSprite = System.Array.Find (spriteList,
			sprite => sprite.name.Equals ("btn_attack_battle"));

	}

	/// <summary>
	/// Clears the reference path.
	/// このResources等の参照をNULLにすることでメモリリーク対策。
	/// 定数等の値は勝手に消すため対策不要
	/// </summary>
	public override void clearReferencePath(){

		_decisionOffSprite = null;
		_decisionOnSprite = null;

	}

	/// <summary>
	/// シーンを閉じる時の通信処理
	/// </summary>
	/// <returns>The close scene.</returns>
	/// <param name="nextScene">Next scene.</param>
	public override IEnumerator closeScene(SceneManager.Scenes nextScene){

		// Nothing to do on close; the model is saved in OnBaseDestroy and cached in
		// changeNextScene.
		yield break;
	}

	/// <summary>
	/// 各カードの立ち絵を取ってきてキャッシュを保存。
	/// </summary>
	private IEnumerator getFullBodyImage(){

		// Every load starts at once and is awaited afterwards, so the wait lasts about as long as
		// the slowest image rather than the sum.
		List<Coroutine> list = new List<Coroutine>();

		//プレイヤー側画像URL 各カード
		foreach(var cardModel in _model._playerCardModelList){

			list.Add(StartCoroutine(ResourceManager.loadTexture(cardModel._cardImagePath)));

		}

		//エネミー側画像URL 各カード
		foreach(var cardModel in _model._enemyCardModelList){

			list.Add(StartCoroutine(ResourceManager.loadTexture(cardModel._cardImagePath)));

		}


		//取ってきて完了を確認する。
		foreach(var loader in list){
			// Yielding a started Coroutine waits until it finishes, so the loop ends only when
			// every load is done.
			yield return loader;
		}

	}

	/// <summary>
	/// ポップアップ初期化
	/// </summary>
	private void initializePopup(){

		//ポップアッププレハブ作成
		_objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.USER_BATTLE_ANIM_SUPPORT_DIALOG);

		//ポップアップのボタン作成
		List<PopupButtonModel> popupButtonModelList = new List<PopupButtonModel>();

		popupButtonModelList.Add(new PopupButtonModel(
			DefsStr.PopupButtonText.CLOSE,
			DefsClient.CommonSpriteNames.BTN_OFF,
			_objPopup.closeAnimetion
		));

		//sendInfo(id,popupButtonModelList)
		PopupButtonModelList modelList = new PopupButtonModelList();
		// The id "supportInfo" must match the one clickSupportButton opens.
		modelList.setModel("supportInfo","サポーター情報",popupButtonModelList);

		List<PopupButtonModelList> viewDataList = new List<PopupButtonModelList>();
		viewDataList.Add(modelList);

		_objPopup.setButtonModelList(viewDataList);

	}

	/// <summary>
	/// サポートボタンをクリックした時の処理
	/// </summary>
	public void clickSupportButton(){

		// Builds a one-entry list: one NodeInfo holding one NodeData, whose model is filled from
		// the battle model's support data.
		NodeInfoList result = new NodeInfoList();

		NodeInfo nodeInfo = new NodeInfo();

		//nodeData ポップアップ用データ
		NodeInfo.NodeData nodeData = new NodeInfo.NodeData();

		//ポップアップ内用のモデル
		CreateUserBattleAnimSupportNodeModel model = new CreateUserBattleAnimSupportNodeModel();

		model.DeSerialize(_model.SerializeSupport());

		nodeData._data = model;

		//ポップアップ下部のプレハブ
		nodeData._prfabName = DefsClient.NodeDataPrefabPaths.USER_BATTLE_ANIM_SUPPORT_NODE;

		//ポップアップ上部のプレハブ
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.USER_BATTLE_ANIM_SUPPORT_VIEW;

		//ポップアップセッティング
		nodeInfo._nodeDataList.Add(nodeData);

		//ポップアップセッティング
		result._nodeInfoList.Add (nodeInfo);

		_objPopup.setTouchProtection(true);

		//ポップアップオープン
		StartCoroutine(_objPopup.openAnimetion("supportInfo",result));

	}

	/// <summary>
	/// Sds the chara image.
	/// 使用するカードのSDcharacterを用意
	/// </summary>
	/// <returns>The chara image.</returns>
	private IEnumerator getSDCharaImage(){
		
		// Entries load one after another; each Value goes to AssetBundleCache and each Key to the
		// bundle load.
		var list = _model.getSDCharaImagePathList();

		foreach(var charaImagePath in list){

			AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.SdCharacter,charaImagePath.Value);
			yield return StartCoroutine (
				CommonObject.Instance._CardAssetBundleManager.load (
					AssetBundleUseBase.AssetBundleDataKey.SdCharacter,
					charaImagePath.Key,
					true
				)
			);

		}

	}

	/// <summary>
	/// Createthumbnails this instance.
	/// サムネイル生成用の画像取得
	/// </summary>
	/// <returns>The thumbnail.</returns>
	private IEnumerator createThumbnail(){

		// All thumbnail textures finish loading before either row is built.
		List<string> urlList = _model.getCardThumbnailPathList();

		foreach(var url in urlList){

			yield return StartCoroutine(ResourceManager.loadTexture(url));

		}

		//プレイヤー側作成
		setThumbnail(_playerCardList,_model._playerCardModelList,false);

		//エネミー側作成
		setThumbnail(_enemyCardList,_model._enemyCardModelList,true);

	}

	/// <summary>
	/// サムネイル生成（共通処理）
	/// </summary>
	private void setThumbnail(List<Thumbnail> thumbnailList,List<UserBattleAnimCardModel> cardModelList,bool isEnemy){

		// Index into thumbnailList, so cardModelList must not hold more entries than
		// thumbnailList.
		int num = 0;

		//エネミーはリストの数を決め打ちする。
		_selectEnemyNumber = -1;

		// _selectEnemyNumber is reset on every call, the player row too, so only the enemy call,
		// made second in createThumbnail, leaves the value openScene uses.
		foreach(UserBattleAnimCardModel cardModel in cardModelList){

			ThumbnailBaseInfo thumbnailBaseInfo = new ThumbnailBaseInfo();
			Dictionary<string,object> param = cardModel.SerializeThumbnail();

			thumbnailBaseInfo.setUserCardInformation(param);
			thumbnailBaseInfo._Card._CardVariableData._isUseFlg = cardModel._isUse;
			thumbnailBaseInfo._Card._CardVariableData._canSelect = !cardModel._isUse;
			thumbnailList[num].UpdateContents(thumbnailBaseInfo);
			thumbnailList[num].OtherExpansionController.UpdateContentsCard( thumbnailBaseInfo._Card );
			if (!isEnemy) {
				// Only the player row reacts to clicks; AddTo ties the subscription to this
				// component's lifetime.
				thumbnailList[num].OnSetClickAction().Subscribe (x => {
					onClickThumbnail (x);
				}).AddTo (this);
			}

			//エネミー選択画像の位置設定
			if(isEnemy && _model._roundCount == cardModel._defenseOrder){

				//選択したエネミーカードのナンバー
				_selectEnemyNumber = num + 1;

				//サムネイルの子に選択画像を持たせる事で、画像が移動しているように見せる
				_selectEnemyImage.rectTransform.SetParent(thumbnailList[num].transform,false);
				_selectEnemyImage.rectTransform.localScale = new Vector3(1.625f,1.625f,1.625f);

				//親オブジェクトを設定後等倍で表示
				_selectEnemyImage.enabled = true;

			}

			num++;
		}
	}

	//サムネイルがクリックされた時
	private void onClickThumbnail(ThumbnailBaseInfo info){
		
		// num is 1-based and follows _playerCardModelList, the same order setThumbnail used, so
		// num - 1 picks the clicked thumbnail.
		int num = 1;
		foreach(UserBattleAnimCardModel cardModel in _model._playerCardModelList){

			//クリックされたサムネが含まれているか
			if(cardModel.isSameUserCardId(info._Card._UserCard._UserCardId) && !cardModel._isUse){

				//詳細の情報を差し替え
				_playerCardInfo.setModel(cardModel);

				//SDキャラの表示更新
				_playerSdCharaImage.sprite = CardAssetBundleManager.getSdCharacterSprite(cardModel._data.getId(CardStatusId.CharacterId),1);

				//サムネイルの子に選択画像を持たせる事で、画像が移動しているように見せる
				_selectImage.GetComponent<RectTransform>().SetParent(_playerCardList[(num - 1)].transform,false);
				_selectImage.GetComponent<RectTransform>().localPosition = Vector3.zero;

				//親オブジェクトを設定後等倍で表示
				_selectImage.image.enabled = true;
				_selectImageEffect.enabled = true;

				_selectPlayerNumber = num;

				// Stops at the first match; a used card or an unknown id matches nothing and
				// leaves the current selection unchanged.
				break;

			}

			num++;

		}
	}

	/// <summary>
	/// 選択したサムネイルを取り消す
	/// </summary>
	public void deselect(){

		_selectImage.image.enabled = false;
		_selectImageEffect.enabled = false;

		//プレイヤー選択情報をリセット
		initializePlayerSelect();

	}

	/// <summary>
	/// プレイヤー選択情報をクリアする
	/// </summary>
	private void initializePlayerSelect(){

		//プレイヤーは未選択に
		_selectPlayerNumber = -1;

		//プレイヤーカード情報を削除
		_playerCardInfo.removeModel();

	}

	//次のシーンに遷移
	public void changeNextScene(){

		//シーン遷移していない場合は行う。
		if(!_isChangeScene){

			// Set first so a second press while the next scene loads does nothing.
			_isChangeScene = true;

			//フォカードの数字ではなく、おなじみのカードの数字
			_model.setFlyingCircusModel(_selectPlayerNumber,_selectEnemyNumber);
			// The model, now holding both picks, is cached under USER_BATTLE_MODEL for the battle
			// scene.
			Cache.getInstance().set(DefsCache.UserBattleAnim.USER_BATTLE_MODEL,_model.Serialize());

			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleAnimBattle);
		}

	}

}
