/*
 * Builds the list of user cards that can be the base of a card composition and sends the player on
 * from a chosen card. openScene reads the composition mode from CardCompositionCache, repoints the
 * back button, and requests the card list. It then fills the master-data cache, loads thumbnail
 * asset bundles and passes a NodeInfoList to CreateNodeList and the sorter. createUserCardList
 * keeps only the cards that isTarget accepts for the current mode and registers click and
 * longPress as node actions. A click caches the list result and the selected card id before
 * pushing the next scene, and a long press fetches card details and opens the detail window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardComposition : MonoBehaviourBase
{
	///------------------------------------
	/// 並び替え
	[SerializeField]
	private CardSort _sort;
	///------------------------------------
	/// リスト生成
	[SerializeField]
	private CreateNodeList _objCreateNodeList;
	///------------------------------------
	/// 詳細表示
	[SerializeField]
	private CardDetailWindow _detailWindow;
	///------------------------------------
	/// スライド演出
	[SerializeField]
	private SlideItem _objSlideItem;
	///------------------------------------
	/// カード情報戻り値
	private ApiResult _userCardApiResult;
	///------------------------------------
	/// 合成用タイプ
	private Defs.CompoProcessType _compoProcessType;
	///------------------------------------
	/// カード選択リスト
	private List<CreateThumbnailNode> _selectList = new List<CreateThumbnailNode>();
	///------------------------------------
	/// カードアセットバンドル管理
	[SerializeField]
	private CardAssetBundleManager _cardAssetBundleManager;

	/// <summary>
	/// The mode must be read first, because changeSceneName, the choice of endpoint and the
	/// filtering in createUserCardList all branch on _compoProcessType.
	/// </summary>
	public override IEnumerator openScene()
	{
		// tutorial
		SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial();

		//カード工房処理エントリーポイント取得
		this._compoProcessType = CardCompositionCache.getCompoProcessType();

		//遷移先シーン名を変更
		this.changeSceneName();

		//APIリクエストコールバック定義
		System.Action<ApiResult> API_CALLBACK = (ApiResult result)=>{
			// The lines after the request's yield read this field, so they rely on the callback
			// having run by the time the request coroutine finishes.
			this._userCardApiResult = result;
		};

		// Evolution mode uses its own list endpoint, and PowerUp, PowerUpDx and LimitBreak share
		// the plain user card list.
		string api = (this._compoProcessType == Defs.CompoProcessType.Evolution) ? Api.Url.GET_CARD_EVOLUTION_LIST : Api.Url.GET_USER_CARD_LIST;
		//APIリクエスト送信待機(カードリスト一覧情報)
		yield return StartCoroutine((ApiManager.Instance.requestApi(api, API_CALLBACK)));
		// Both caches are filled before the node list is built, because createUserCardList looks
		// up card and skill masters through CacheMasterDataManager in PowerUp mode.
		CacheMasterDataManager.setCardRelatedMasterDataList (this._userCardApiResult._data);
		CacheMasterDataManager.setUserCardDataList (this._userCardApiResult._data);

		//カードアセットバンドル読み込み
		yield return StartCoroutine(this._cardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, JsonObject.GetListJsonDicForKey(this._userCardApiResult._data, DefsJsonKey.Card.MASTER )));
		//NodeListの生成
		this._sort._ObjList = this._objCreateNodeList.create(this.createUserCardList(this._userCardApiResult));
		//データ変更時必要なNodeList
		this._sort._ObjNodeList = this._objCreateNodeList._objNodeList;

		//シーン待機を解除
		yield return true;
	}

	public override IEnumerator openAnimation()
	{
		//表示バー、フィルターのスライドアニメーション
		this._objSlideItem.animetionInSide();
		yield return true;
	}

	/// <summary>
	/// Closes the scene.    遷移時の処理を記述して下さい。
	/// </summary>
	public override IEnumerator closeScene(SceneManager.Scenes nextScene)
	{
		//表示バー、フィルターのスライドアニメーション
		var waitTime = this._objSlideItem.animetionOutSide();
		//シーン移行時のアニメーションが完了するまで待機
		yield return new WaitForSeconds(waitTime);
	}

	/// <summary>
	/// 戻るボタンを押した時のシーン名を変更
	/// </summary>
	private void changeSceneName()
	{
		// There is no default branch, so a mode outside these four leaves the back button's target
		// unchanged.
		switch (this._compoProcessType)
		{
			case Defs.CompoProcessType.PowerUp:
				//カードパワーアップシーンへ
				SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.CardComposition);
				break;
			case Defs.CompoProcessType.PowerUpDx:
				//カードパワーアップDXシーンへ
				SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.CardCompositionDx);
				break;
			case Defs.CompoProcessType.LimitBreak:
				//カード限界突破シーンへ
				SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.CardCompositionLimitBreack);
				break;
			case Defs.CompoProcessType.Evolution:
				//カードエヴォリューションシーンへ
				SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.CardCompositionEvolution);
				break;
		}
	}

	/// <summary>
	/// Click the specified self.   カードをクリックした際の処理
	/// </summary>
	/// <param name="self">Self.</param>
	private void click(object self)
	{
		//Self情報を自身の情報に変換
		CreateThumbnailNode node = self as CreateThumbnailNode;

		//カードリスト一覧のAPI情報をキャシュにセット
		Cache.getInstance().set(DefsCache.CardCompo.USER_CARD_API_CALL_RESULT, this._userCardApiResult);
		//選択したユーザカードID
		Cache.getInstance().set(DefsCache.CardCompo.SELECT_USER_CARD_ID, node._model.getThumbnailId(ThumbnailId.UserCardId));

		//遷移先処理
		if (this._compoProcessType == Defs.CompoProcessType.Evolution) 
		{
			//カードエヴォリューションシーンへ
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardEvolution);
		}
		else
		{
			//カード選択(合成対象カード)シーンへ
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardCompositionMaterial);
		}
	}

	/// <summary>
	/// Long the press.      長押し処理
	/// </summary>
	/// <param name="self">Self.</param>
	private void longPress(object self)
	{
		// The detail request runs as its own coroutine, so the press handler returns at once.
		CreateThumbnailNode node = self as CreateThumbnailNode;
		StartCoroutine (getDetail (node));
	}

	/// <summary>
	/// カード詳細取得
	/// </summary>
	/// <returns>The detail.</returns>
	/// <param name="thumbnail">Thumbnail情報.</param>
	IEnumerator getDetail(CreateThumbnailNode thumbnail)
	{
		ApiResult callback = null;
		Dictionary<string, object> param = new Dictionary<string, object>()
		{
			{ "user_card_id", thumbnail._model.getThumbnailId(ThumbnailId.UserCardId) }
		};
		// The selected card's user card id is sent as the only request parameter.
		yield return StartCoroutine (ApiManager.Instance.requestApi (Api.Url.GET_USER_CARD_DETAIL, (result) => {
			callback = result;
		}, param));
		Dictionary<string, object> ret = callback._data;
		// Response keys are remapped to the DefsJsonKey names that UserCardDetailModel.DeSerialize
		// reads.
		Dictionary<string, object> json = new Dictionary<string, object>()
		{
			{ DefsJsonKey.UserCard.DETAIL,      JsonObject.GetJsonDicForKey(callback._data, "user_card_detail") },
			{ DefsJsonKey.Card.DETAIL,          JsonObject.GetJsonDicForKey(callback._data, "card_master") },
			{ DefsJsonKey.Character.DETAIL,     JsonObject.GetJsonDicForKey(callback._data, "chara_master") },
			{ DefsJsonKey.Skill.MASTER,         JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Skill.MASTER) },
		};
		UserCardDetailModel cardDetailModel = new UserCardDetailModel ();
		cardDetailModel.DeSerialize (json);
		// The window opens in a separate coroutine that getDetail does not wait for.
		StartCoroutine (OnOpenDetailWindow (cardDetailModel, thumbnail));
	}

	/// <summary>
	/// カード詳細ウィンドウ表示
	/// </summary>
	/// <returns>The open detail window.</returns>
	/// <param name="userDetail">User detail.</param>
	public IEnumerator OnOpenDetailWindow(UserCardDetailModel userDetail, CreateThumbnailNode thumbnail)
	{
		// カード詳細ウィンドウ
		yield return StartCoroutine( this._detailWindow.SetData( userDetail, thumbnail, true ) );
	}

	/// <summary>
	/// Creates the user card list.  ユーザカード一覧のリスト生成
	/// </summary>
	/// <returns>The user card list.</returns>
	/// <param name="result">Result.</param>
	private NodeInfoList createUserCardList(ApiResult result)
	{
		// All thumbnails go into one NodeInfo, and each accepted card adds one NodeData to it.
		var nodeInfoList = new NodeInfoList();

		// These one-element lists name the handler methods below, and the same two list instances
		// are shared by every card's model.
		var click = new List<string>(){"click"};
		var longPress = new List<string>(){"longPress"};
		var userCardList = JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.Thumbnail.USER_CARD_LIST);

		var nodeInfo = new NodeInfo();
		//Node描画に必要な情報
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.THUMBNAIL_VIEW;
		// The three models are created lazily and reused across iterations, with each DeSerialize
		// overwriting the previous card's values.
		UserCardModel userCardModel = null;
		CardMasterModel cardMasterModel = null;
		SkillMasterModel skillMasterModel = null;

		foreach(var userCard in userCardList)
		{
			//各Node毎に１つNodeDataを持つ(サムネイルは１Node１Data)
			var thumbnailArgument = new Dictionary<string, object>()
			{
				{ DefsJsonKey.Thumbnail.USER_CARD_LIST, userCard },
				{ DefsJsonKey.Thumbnail.ThumbnailAction.CLICK_ACTION, click},
				{ DefsJsonKey.Thumbnail.ThumbnailAction.LONG_PRESS_ACTION, longPress}
			};

			var model = new CreateThumbnailNodeModel();
			model.DeSerialize(thumbnailArgument);

			// A model set to null for an earlier card in PowerUp mode is recreated here, so each
			// card starts with a non-null model.
			if(userCardModel == null) {userCardModel = new UserCardModel();}
			if(cardMasterModel == null) {cardMasterModel = new CardMasterModel();}
			if(skillMasterModel == null) {skillMasterModel = new SkillMasterModel();}
			userCardModel.DeSerialize (userCard);
			//パワーアップ処理の場合にマスターデータで対象のカードか確認するデータのみ
			if(this._compoProcessType == Defs.CompoProcessType.PowerUp)
			{
				// If a card has no master entry, both the card master and the skill master become
				// null, and isTargetPowerUp then checks only element and level.
				var master = CacheMasterDataManager.getCardMasterByPrimaryKey (userCardModel._card_id);
				if (master != null) {
					cardMasterModel.DeSerialize (master);
				} else {
					cardMasterModel = null;
				}

				// A skill id of zero or less means no skill lookup, so the skill model is cleared.
				if (cardMasterModel != null && 0 < cardMasterModel._cardSkillId) {
					skillMasterModel.DeSerialize (CacheMasterDataManager.getSkillMasterByPrimaryKey(cardMasterModel._cardSkillId));
				} else {
					skillMasterModel = null;
				}
			}

			//対象となるカードかどうかの確認(属性の確認している)
			if(!this.isTarget(model, userCardModel, cardMasterModel, skillMasterModel)){continue;}

			//NodeDataの生成
			var nodeData = new NodeInfo.NodeData ();
			// Only cards that passed isTarget reach this point, so the sorter and node list see
			// just the eligible cards.
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.THUMBNAIL_COMPOSITION_NODE;
			nodeData._data = model;
			nodeInfo._nodeDataList.Add(nodeData);
		}
		nodeInfoList._nodeInfoList.Add(nodeInfo);

		//CreateNodeListがActionに登録するデリゲート
		nodeInfoList._actionList.Add(this.longPress);
		nodeInfoList._actionList.Add(this.click);

		return nodeInfoList;
	}

	/// <summary>
	/// Determines if is target the specified ctn_model uc_model cm_model.  対象のカードかどうかの判断
	/// <param name="ctn_model">CreateThumbnailNode model</param>
	/// <param name="uc_model">UserCardModel.Deserialize()で使用.</param>
	/// <param name="cm_model">CardMasterModel.Deserialize()で使用.</param>
	/// <param name="sm_model">SkillMasterModel.Deserialize()で使用.</param>
	/// </summary>
	private bool isTarget(CreateThumbnailNodeModel ctnModel, UserCardModel ucModel, CardMasterModel cmModel, SkillMasterModel smModel)
	{
		// The result stays false for any mode that the switch does not list.
		var isTarget = false;

		switch (this._compoProcessType)
		{
		case Defs.CompoProcessType.PowerUp:
			isTarget = this.isTargetPowerUp(ctnModel, ucModel, smModel);
			break;
		case Defs.CompoProcessType.PowerUpDx:
			isTarget = this.isTargetPowerUpDx(ctnModel);
			break;
		case Defs.CompoProcessType.LimitBreak:
			isTarget = this.isTargetLimitBreak(ctnModel, ucModel);
			break;
		case Defs.CompoProcessType.Evolution:
			// Every card is accepted here, because in this mode the list comes from the evolution
			// endpoint.
			isTarget = true;
			break;
		}

		return isTarget;
	}

	/// <summary>
	/// Determines if is target power up the specified ctn_model.  対象のカードかどうかの判断(カードパワーアップシーン用)
	/// <param name="ctn_model">CreateThumbnailNode model</param>
	/// <param name="uc_model">UserCardModel.Deserialize()で使用.</param>
	/// <param name="sm_model">SkillMasterModel.Deserialize()で使用.</param>
	/// </summary>
	private bool isTargetPowerUp(CreateThumbnailNodeModel ctnModel, UserCardModel ucModel, SkillMasterModel smModel)
	{
		// With no skill master, only the element and card level are checked.
		if(smModel == null){return this.isTargetPowerUp(ctnModel);}
		// A card with a skill must also have room to raise that skill. For example, card level 10
		// of 20 with skill level 5 of 5 is excluded, and skill level 3 of 5 is included.
		if(0 < smModel._skill_id){ return this.isTargetPowerUp(ctnModel) && ucModel._skillLevel < smModel._level_max;}

		// This is reached when the skill model exists but its id is zero or less, and it uses the
		// same check as having no skill.
		return this.isTargetPowerUp(ctnModel);
	}

	/// <summary>
	/// Determines if is target power up the specified ctn_model.  対象のカードかどうかの判断(カードパワーアップシーン用)(スキルレベルMAXの場合は、別処理でreturn)
	/// <param name="ctn_model">CreateThumbnailNode model</param>
	/// </summary>
	private bool isTargetPowerUp(CreateThumbnailNodeModel ctnModel)
	{
		// The card must have an element that CardElement accepts as a composition base and a level
		// below its MaxLevel.
		return (ctnModel != null)
		&& (CardElement.isCompositionBaseElement(ctnModel.getThumbnailStatus(ThumbnailStatus.Element)))
		&& (ctnModel.getThumbnailStatus(ThumbnailStatus.Level) < ctnModel.getThumbnailStatus(ThumbnailStatus.MaxLevel));
	}

	/// <summary>
	/// Determines if is target power up dx the specified ctn_model.  対象のカードかどうかの判断(カードパワーアップDXシーン用)
	/// <param name="ctn_model">CreateThumbnailNode model</param>
	/// </summary>
	private bool isTargetPowerUpDx(CreateThumbnailNodeModel ctnModel)
	{
		// upCnt is the total number of attack, defense and HP increments already applied. For
		// example, 2 + 1 + 0 gives 3.
		var upCnt = ctnModel.getThumbnailStatus(ThumbnailStatus.AddAttackCount) + ctnModel.getThumbnailStatus(ThumbnailStatus.AddDefenseCount) + ctnModel.getThumbnailStatus(ThumbnailStatus.AddHpCount);
		// mUpCnt is the increment cap for the card's rarity, or 0 when the rarity has no entry.
		// With a cap of 5 and upCnt 3, the card is included. With no entry, a card whose counts
		// sum to zero or more is excluded.
		var mUpCnt = Defs.cardRisingMaxCountEachRarity.ContainsKey(ctnModel.getThumbnailStatus(ThumbnailStatus.Rarity)) ? Defs.cardRisingMaxCountEachRarity[ctnModel.getThumbnailStatus(ThumbnailStatus.Rarity)] : 0;
		return (ctnModel != null)
		&& (CardElement.isCompositionBaseElement(ctnModel.getThumbnailStatus(ThumbnailStatus.Element)))
		&& (upCnt < mUpCnt);
	}

	/// <summary>
	/// Determines if is target limit break the specified ctn_model uc_model. 対象のカードかどうかの判断(カード限界突破シーン用)
	/// </summary>
	private bool isTargetLimitBreak(CreateThumbnailNodeModel ctnModel, UserCardModel ucModel)
	{
		// The card stays eligible only while its limit-break count is below
		// Defs.CARD_LIMIT_BREACK_MAX_COUNT and its element is a composition base.
		return (ctnModel != null) && (ucModel != null)
		&& (CardElement.isCompositionBaseElement(ctnModel.getThumbnailStatus(ThumbnailStatus.Element)))
		&& (ucModel._limitBreakCnt < Defs.CARD_LIMIT_BREACK_MAX_COUNT);
	}
}
