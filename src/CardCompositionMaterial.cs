/*
 * Runs the material-selection screen for card enhancement in three modes (PowerUp, PowerUpDx,
 * LimitBreak), taking the mode and the base card from CardCompositionCache. openScene requests the
 * user card list, loads the base card's models, and builds a normal-card list and an
 * experience-card list of candidate thumbnails filtered by isTarget. Each thumbnail click changes
 * _selectList, and updateParams then rebuilds a preview through setCompoBaseCardModel, which also
 * decides whether another material may be added. Confirming opens a popup whose OK button sends
 * base and material ids, destroys the consumed thumbnails on success and pushes the mode's
 * animation scene.
 */
using System.Linq;
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class CardCompositionMaterial : MonoBehaviourBase
{
	/// <summary>
	/// Whichever list is on screen is handed to this sorter; changeView swaps its object lists when
	/// the user switches views.
	/// </summary>
	[SerializeField] private CardSort _sort;
	[SerializeField] private PopupManager _objPopup;
	[SerializeField] private CompoBaseCardView _compoBaseCardView;
	[SerializeField] private CompoMaterialSelectCountView _compoMaterialSelectCountView;
	[SerializeField] private CompoMaterialButtonsView _buttonsView;
	[SerializeField] private CompoBaseCardParamView _compoBaseCardParamView;

	// 基礎カードとして表示するカードの状態管理リスト
	[SerializeField] private CreateNodeList _objNormalCardCreateNodeList;
	/// <summary>
	/// Built with isExpCardView true; only the PowerUp filter reads that flag, so in the other
	/// modes this list holds the same cards as the normal one.
	/// </summary>
	[SerializeField] private CreateNodeList _objExpCardCreateNodeList;

	// 基礎カード選択時（経験値カード、ふつうのカード）に表示する
	// 基礎カードとして使用できるカードとして表示するオブジェクト
	[SerializeField] private GameObject _gameObjNormalCardCreateNodeList;
	[SerializeField] private GameObject _gameObjExpCardCreateNodeList;

	// 一枚もカードをもってない場合に表示するテキスト
	[SerializeField] private GameObject _gameObjNotText;

	[SerializeField] private CardDetailWindow _detailWindow;
	[SerializeField] private GameObject _choiceWindow;			// ふつうのカード / 経験値カードの選択ウィンドウ

	/// <summary>
	/// Read once in openScene; filters, button setup, popup text, preview math and the API endpoint
	/// all branch on it.
	/// </summary>
	private Defs.CompoProcessType _compoProcessType;

	/// <summary>
	/// Materials in the order they were clicked; its Count drives the counter view, the gold cost
	/// and the material limit.
	/// </summary>
	private List<CreateThumbnailNode> _selectList = new List<CreateThumbnailNode>();
	/// <summary>
	/// Filled in openScene from the cached user card; cardCompositionApi does nothing unless its
	/// _user_card_id is positive.
	/// </summary>
	private UserCardModel _compoBaseCardUserCardModel = new UserCardModel();
	private CardMasterModel _compoBaseCardCardMasterModel = new CardMasterModel();
	/// <summary>
	/// Level cap from rarity and limit break count; stays 1 if openScene does not find the base
	/// card.
	/// </summary>
	private int _selectedCardMaxLevel = 1;
	/// <summary>
	/// Level-up table for the base card's level-up type, passed to every UserCardManager level and
	/// exp lookup.
	/// </summary>
	private List<int> _selectedCardExpTable = new List<int>();

	/// <summary>
	/// One model reused for every preview; click reads its _isSelectMaterial from the previous
	/// updateParams call.
	/// </summary>
	private CompoBaseCardModel _compoBaseCardModel = new CompoBaseCardModel();
	/// <summary>
	/// Deserialized from null when the base card has no skill id.
	/// </summary>
	private SkillMasterModel _skillMasterModel = new SkillMasterModel();

	/// <summary>
	/// Master data for material cards keyed by card id, filled lazily by getAddTotalExp so each id
	/// is deserialized once.
	/// </summary>
	private Dictionary<int, CardMasterModel> _CardMasterModelList = new Dictionary< int, CardMasterModel >();

	/// <summary>
	/// The kind of base card (character or equipment) the card screen put in the cache.
	/// </summary>
	public Defs.CardType _CardType{
		get{ return CardCompositionCache.getCardType(); }
	}

	/// <summary>
	/// A mode with no entry in the limit table gives 0, which blocks every new selection and makes
	/// isSelectMaterial return false.
	/// </summary>
	public int _maxMaterialCount{
		get{
			return !Defs.cardCompositionMaterialLimitCount.ContainsKey( _compoProcessType ) 
				? 0:Defs.cardCompositionMaterialLimitCount[_compoProcessType];
		}
	}

	/// <summary>
	/// Gold per base card level per material; see getUseGold.
	/// </summary>
	readonly float COMP_PRICE_MULTIPLY_VALUE = 100.0f;		// 消費コストにかける値
	/// <summary>
	/// Applied in getAddTotalExp when a material's element equals the base card's element.
	/// </summary>
	readonly float  ELEMENT_MATCH_BONUS_MULTIPLY_VALUE = 1.5f;		// 属性一致ボーナス

	/// <summary>
	/// Compared with each material thumbnail's Element status only in PowerUpDx mode.
	/// </summary>
	const int ELEMENT_ADD_HP = 10;			// HPアップカードの属性
	const int ELEMENT_ADD_ATTACK = 11;		// 攻撃アップカードの属性
	const int ELEMENT_ADD_DEFENSE = 12;		// 防御アップカードの属性

	public override IEnumerator openScene()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu();

		// チュートリアル実行中かどうか
		// カード画面でチュートリアルを実行するために必要な記述
		yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());

		// Must be set before changeSceneName, list building, initializationPopup and init, which
		// all branch on it.
		_compoProcessType = CardCompositionCache.getCompoProcessType ();

		// ここまでで_compoProcessTypeが設定されているので呼び出す
		changeSceneName();

		// In LimitBreak mode the normal/exp choice is hidden, so only the normal list can be
		// reached.
		if( _compoProcessType == Defs.CompoProcessType.LimitBreak )
		{
			_choiceWindow.SetActive( false );
		}

		ApiResult callback = CardCompositionCache.getUserCardApiResult();
		// Clearing the cached result means the branch below always requests a fresh card list from
		// the API.
		callback = null;

		if(callback == null)
		{
			yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_LIST,(ApiResult result) => {
				callback = result;
			}));
			// Caches master and user card data so the primary-key lookups below can find the base
			// card.
			CacheMasterDataManager.setCardRelatedMasterDataList(callback._data);
			CacheMasterDataManager.setUserCardDataList(callback._data);
		}
		

		if(callback != null)
		{
			CacheMasterDataManager.setCardRelatedMasterDataList(callback._data);
			// Thumbnail asset bundles for every card master in the response are loaded before any
			// list node is created.
			yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail , JsonObject.GetListJsonDicForKey(callback._data , DefsJsonKey.Card.MASTER)));

			// 基礎として選択されているカードの情報を取得する
			Dictionary<string, object> selectedCardJsonObj = CacheMasterDataManager.getUserCardByPrimaryKey( CardCompositionCache.getSelectUserCardId() );
			// If the selected id is missing, the base models keep their constructed defaults and
			// the preview is built from them.
			if( selectedCardJsonObj != null )
			{

				_compoBaseCardUserCardModel.DeSerialize( selectedCardJsonObj );
                _compoBaseCardCardMasterModel.DeSerialize( CacheMasterDataManager.getCardMasterByPrimaryKey( _compoBaseCardUserCardModel._card_id ) );

				// ユーザーが所持しているカードのレアリティ、限界突破回数から最大レベルを取得する
				_selectedCardMaxLevel = CardLevel.getCardMaxLevel( _compoBaseCardCardMasterModel._rarity , _compoBaseCardUserCardModel._limitBreakCnt );

				// 選択したカードのリストタイプから強化時に利用する経験値テーブルを取得する
				_selectedCardExpTable = CacheMasterDataManager.getCardLevelUpList( _compoBaseCardCardMasterModel._levelUpType );

				// A card whose skill id is 0 or less deserializes the skill model from null.
				Dictionary<string, object> tmpJsonObj = _compoBaseCardCardMasterModel._cardSkillId <= 0 ? null : CacheMasterDataManager.getSkillMasterByPrimaryKey( _compoBaseCardCardMasterModel._cardSkillId );
				_skillMasterModel.DeSerialize( tmpJsonObj );
			}


			// 基礎カード用まずふつうのカードの情報をセットする
			_sort._ObjList = _objNormalCardCreateNodeList.create( createUserCardList( callback ) );
			_sort._ObjNodeList = _objNormalCardCreateNodeList._objNodeList;

			// _CreateObjectListが0個なら、テキストを表示させる
			_gameObjNotText.SetActive( _objNormalCardCreateNodeList._CreateObjectList.Count <= 0 );


			// 経験値として利用できるカードの情報のみをセットする
			_objExpCardCreateNodeList.create( createUserCardList( callback , true ) );
		}
		// The popup is configured after _compoProcessType is known because its message depends on
		// the mode.
		yield return StartCoroutine(initializationPopup());
		// init clears the selection, which runs the first preview, and shows the normal list.
		yield return StartCoroutine (init ());
		yield return null;
	}

	// 強化のモードにより戻る先のシーン名を切り替える
	private void changeSceneName()
	{
		// Points the back button at the screen for the current mode; any other mode leaves the
		// back target unchanged.
		switch (_compoProcessType)
		{
		case Defs.CompoProcessType.PowerUp:
			SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName (BackSceneButton.SceneNames.CardCompositionMaterial);
			break;
		case Defs.CompoProcessType.PowerUpDx:
			SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName (BackSceneButton.SceneNames.CardCompositionMaterialDx);
			break;
		case Defs.CompoProcessType.LimitBreak:
			SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName (BackSceneButton.SceneNames.CardCompositionMaterialLimitBreack);
			break;
		}
	}

	private IEnumerator init()
	{
		// clear ends in updateParams, so buttons, counter and preview start from an empty
		// selection; the base card models must already be loaded.
		clear();
		closeExpCardNodeListGameObject();

		// ボタンの制御
		_buttonsView.init( _CardType, _compoProcessType );

		// 素材選択数
		_compoMaterialSelectCountView.init( _maxMaterialCount );

		// 最強戦力、パラメータ
		_compoBaseCardParamView.init( _compoProcessType );

		yield return null;
	}


	// 基礎カード、選択素材数、ステータス各見た目を更新する
	private void updateParams()
	{
		// setCompoBaseCardModel also refreshes _compoBaseCardModel._isSelectMaterial, which the
		// next click uses to accept or refuse a material.
		_compoBaseCardView.setData( setCompoBaseCardModel( getAddTotalExp() ) , _compoBaseCardUserCardModel );
		_buttonsView.interactableButtonsBySelectListCount( _selectList.Count );
		_compoMaterialSelectCountView.setData( _selectList.Count );
	}

	// 基礎カード側のシートをクリックした場合は、選択するカードの対象を切り替える
	private void click(object self)
	{
		// An unselected thumbnail is considered only when the last preview still allowed
		// materials; a selected one can always be removed.
		CreateThumbnailNode thumbnail = self as CreateThumbnailNode;

		// 基礎カードを選択しておらず、選択枚数に余裕があれば選択を可能にする
		if( !thumbnail._isSelect &&
			_compoBaseCardModel._isSelectMaterial )
		{
			bool res = thumbnail.changeSelect();		// 選択を入れ替える
			// If changeSelect reports the node selected and the list has room, it is added;
			// otherwise Remove is called, which does nothing when the node was not in the list.
			if (res && _selectList.Count < _maxMaterialCount )
			{
				_selectList.Add(thumbnail);
			}
			else
			{
				_selectList.Remove(thumbnail);
			}
		}
		else if( thumbnail._isSelect )
		{
			bool res = thumbnail.changeSelect();		// 選択を入れ替える
			_selectList.Remove(thumbnail);
		}

		// The preview is recomputed after every click, including clicks that changed nothing.
		updateParams();
	}


	// 選択した経験値の合計値をもとめる
	private int getAddTotalExp()
	{
		// Sums compBaseExp × material level × bonus per material; e.g. base exp 100 at level 3
		// gives 450 with a matching element and 300 without.
		int exp = 0;

		// 選択した強化用カードのレベル（減少後を保存しているので、カードの基礎経験値*倍率）
		foreach( CreateThumbnailNode thumbnail in _selectList )
		{
			// Master data is looked up by card id rather than user card id, so copies of one card
			// share a cache entry.
			int cardId = thumbnail._model.getThumbnailId( ThumbnailId.CardId );

			if( !_CardMasterModelList.ContainsKey( cardId ) )
			{
				CardMasterModel model = new CardMasterModel();
				model.DeSerialize( CacheMasterDataManager.getCardMasterByPrimaryKey( cardId ) );
				_CardMasterModelList.Add( cardId , model );
			}

			float
			bonusMultiply = _compoBaseCardCardMasterModel._element == _CardMasterModelList[cardId]._element ? ELEMENT_MATCH_BONUS_MULTIPLY_VALUE : 1.0f;
			// Math.Round rounds halves to even, e.g. 2.5 gives 2 and 3.5 gives 4, before the value
			// is added to the total.
			exp +=  (int)System.Math.Round( (_CardMasterModelList[cardId]._compBaseExp * thumbnail._model.getThumbnailStatus( ThumbnailStatus.Level ) * bonusMultiply )  );
		}
		return exp;
	}

	// 選択したカードを、選択状態をはずす ( 基礎カードクリアボタン利用 )
	public void clear()
	{
		//選択したカードをはずす
		_selectList.RemoveAll( node => node.clearSelect());

		updateParams();
	}
	// 選択したカードを、選択状態をはずす ( 素材カードクリアボタン利用 )
	public void clearButton()
	{
		//選択したカードをはずす
		_selectList.RemoveAll( node => node.clearSelect());

		updateParams();
	}

	// ボタン処理
	public void exeComposition()
	{
		// The request runs as a coroutine, so the popup button returns at once.
		StartCoroutine(cardCompositionApi());
	}
	
	// ChoiceWindowを押したあとのボタン制御
	private void closeNormalCardNodeListGameObject()
	{
		// Together with closeExpCardNodeListGameObject this keeps exactly one of the two lists
		// active.
		setActiveNormalCardCreateNodeList( false );
		setActiveExpCardCreateNodeList( true );
	}

	// ChoiceWindowを押したあとのボタン制御
	private void closeExpCardNodeListGameObject()
	{
		setActiveNormalCardCreateNodeList( true );
		setActiveExpCardCreateNodeList( false );
	}

	// アクティブにするノーマルカードリストの変更
	private void setActiveNormalCardCreateNodeList( bool setActive )
	{
		_gameObjNormalCardCreateNodeList.SetActive( setActive );
	}

	// アクティブにする経験値カードリストの変更
	private void setActiveExpCardCreateNodeList( bool setActive )
	{
		_gameObjExpCardCreateNodeList.SetActive( setActive );
	}

	public void onClickNormalCardChangeView()
	{
		// changeView clears the selection first, so materials chosen in the other list are not
		// carried over.
		changeView(_objNormalCardCreateNodeList);
		closeExpCardNodeListGameObject();

		// _CreateObjectListが0個なら、テキストを表示させる
		_gameObjNotText.SetActive( _objNormalCardCreateNodeList._CreateObjectList.Count <= 0 );
	}

	public void onClickExpCardChangeView()
	{
		changeView(_objExpCardCreateNodeList);
		closeNormalCardNodeListGameObject();

		// _CreateObjectListが0個なら、テキストを表示させる
		_gameObjNotText.SetActive( _objExpCardCreateNodeList._CreateObjectList.Count <= 0 );
	}


	private void changeView( CreateNodeList nodeList )
	{
		// Clearing first keeps _selectList from holding nodes that belong to the hidden list.
		clear();

		_sort._ObjList = nodeList._CreateObjectList;
		_sort._ObjNodeList = nodeList._objNodeList;
		
		// Re-sorts so the newly shown list follows the sorter's current order.
		_sort.sort ();
	}



	// 必要な情報をとってきて、カード詳細表示に必要な情報を保存しておく
	// ここで保存した情報は、OnClickDetailButtonで使います。
	private void longPress( object self )
	{
		// Fetches the card's detail from the server and opens the detail window once it arrives.
		CreateThumbnailNode thumbnail = self as CreateThumbnailNode;
		StartCoroutine(getDetail(thumbnail));
	}

	private IEnumerator getDetail(CreateThumbnailNode thumbnail)
	{
		ApiResult callback = null;

		Dictionary<string , object> param = new Dictionary<string, object>
		{
			{"user_card_id", thumbnail._model.getThumbnailId(ThumbnailId.UserCardId)}
		};
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_DETAIL,(ApiResult result) => {
			callback = result;
		},param));

		// Reshapes the response keys into the keys UserCardDetailModel.DeSerialize reads.
		Dictionary<string, object> json = new Dictionary<string, object>
		{
			{ DefsJsonKey.UserCard.DETAIL, JsonObject.GetJsonDicForKey(callback._data , "user_card_detail") },
			{ DefsJsonKey.Card.DETAIL, JsonObject.GetJsonDicForKey(callback._data , "card_master") },
			{ DefsJsonKey.Character.DETAIL, JsonObject.GetJsonDicForKey(callback._data , "chara_master") },
			{ DefsJsonKey.Skill.MASTER,  JsonObject.GetListJsonDicForKey( callback._data , DefsJsonKey.Skill.MASTER )}
		};

		UserCardDetailModel cardDetailModel = new UserCardDetailModel();
		cardDetailModel.DeSerialize(json);
		// Started without waiting, so getDetail ends while the window is still being filled.
		StartCoroutine(OnOpenDetailWindow(cardDetailModel , thumbnail));

	}

	public IEnumerator OnOpenDetailWindow( UserCardDetailModel userDetail , CreateThumbnailNode thumbnail)
	{
		yield return StartCoroutine(_detailWindow.SetData( userDetail, thumbnail, false));
	}

	private IEnumerator cardCompositionApi()
	{
		// 基礎カードが選択されていなかったら何もしないように修正
		if( 0 < _compoBaseCardUserCardModel._user_card_id )
		{
			// 選択しているカードのユーザーカードIDのリスト
			List<int> list = new List<int>();
			// Material user card ids in click order.
			foreach( CreateThumbnailNode node in _selectList )
			{
				list.Add( node._model.getThumbnailId(ThumbnailId.UserCardId) );
			}
			
			// Request body: the base card under "base" and the material ids under "mtrl".
			Dictionary<string , object> param = new Dictionary<string , object>
			{
				{ "base", _compoBaseCardUserCardModel._user_card_id },
				{ "mtrl", list }
			};
			
			ApiResult callback = null;
			
			// PowerUp and PowerUpDx share the composition endpoint; LimitBreak uses its own
			// endpoint.
			if( _compoProcessType == Defs.CompoProcessType.PowerUp ||
				_compoProcessType == Defs.CompoProcessType.PowerUpDx )
			{
				// 強化アニメーションへのパラメータを保存
				yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_CARD_COMPOSITION
				                                                                                   ,(ApiResult result) => {
					callback = result;
				},param));
			}
			else if( _compoProcessType == Defs.CompoProcessType.LimitBreak )
			{
				// 限界突破アニメーションへのパラメータを保存
				yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_CARD_LIMIT_BREAK
				                                                                                   ,(ApiResult result) => {
					callback = result;
				},param));
			}
			
			
			// 合成に成功したら
			if(callback._apiStatus == ApiResult.STATUS.OK)
			{
				//合成に成功したら、素材にしたカードをはずす
				_selectList.RemoveAll(node => {
					_sort.removeObject(node.gameObject);
					Destroy( node.gameObject );
					return true;
				});
			}
			else
			{
				// On failure the popup closes and the coroutine stops with the selection kept, so
				// the user can retry.
				_objPopup.closeAnimetion();
				yield break;
			}
			
			CacheMasterDataManager.setCardRelatedMasterDataList( callback._data );
			// The result goes into the cache under CARD_COMPOSITION_RESULT before the animation
			// scene is pushed.
			Cache.getInstance().set( DefsCache.ApiResultData.CARD_COMPOSITION_RESULT , callback._data );
			
			SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu();
			_objPopup.closeAnimetion();
			
			// The animation scene is chosen by mode: LimitBreak gets its own, both power-up modes
			// share one.
			if( _compoProcessType == Defs.CompoProcessType.LimitBreak )
			{
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.CardLimitBreackAnim );
			}else
			{
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.CardCompositionAnim );
			}
			
			
			// User information is refreshed after the scene push.
			yield return StartCoroutine(SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi());
		}
	}

	private int getUseGold( int nowLevel )
	{
		// Cost is preLevel × 100 × material count; e.g. level 5 with 3 materials costs 1500, and
		// no materials cost 0.
		return (int)System.Math.Round( ( nowLevel * COMP_PRICE_MULTIPLY_VALUE ) * _selectList.Count );
	}

	/// <summary>
	/// Builds the preview model: current and predicted level, skill level, limit break count, stat
	/// rises, slider values, cost and whether more materials fit.
	/// </summary>
	private CompoBaseCardModel setCompoBaseCardModel( int addExp = 0 )
	{
		Dictionary<string, object> json = new Dictionary<string, object>
		{
			{ DefsJsonKey.Thumbnail.USER_CARD_LIST, _compoBaseCardUserCardModel.Serialize() },
			{ DefsJsonKey.Thumbnail.ThumbnailMaster.CARD_MASTER, CacheMasterDataManager.getCardMasterByPrimaryKey( _compoBaseCardUserCardModel._card_id ) }
		};

		CreateThumbnailNodeModel ctnModel = new CreateThumbnailNodeModel();
        // A thumbnail model of the base card supplies the current HP, attack and defense.
        ctnModel.DeSerialize( json );

		// e.g. current exp 1000 plus 450 from materials gives 1450, which is turned into a level
		// with the same cap and table as the current exp.
		int combineTotalExp = _compoBaseCardUserCardModel._exp + addExp;

		int preLevel = UserCardManager.calcLevelByExp( _compoBaseCardUserCardModel._exp , _selectedCardMaxLevel , _selectedCardExpTable );
		int afterLevel = UserCardManager.calcLevelByExp( combineTotalExp , _selectedCardMaxLevel , _selectedCardExpTable );

		// Skill level is shown as 0 when the card has no skill or no skill-level-up card list.
		int preSkillLevel = ( _skillMasterModel._skill_id <= 0 || _compoBaseCardCardMasterModel._skillLvUpCardIdList == null || _compoBaseCardCardMasterModel._skillLvUpCardIdList.Count <= 0 )
			? 0 : _compoBaseCardUserCardModel._skillLevel;
		int afterSkillLevel = preSkillLevel;

		int afterLimitBreakCnt = _compoBaseCardUserCardModel._limitBreakCnt;

		// Stat rises used so far; maxCompoLimit is 0 for a rarity with no table entry, which
		// blocks every PowerUpDx rise.
		int preCompoLimit = _compoBaseCardUserCardModel._addHpCount + _compoBaseCardUserCardModel._addAttackCount + _compoBaseCardUserCardModel._addDefenseCount;
		int afterCompoLimit = preCompoLimit;
		int maxCompoLimit = !Defs.cardRisingMaxCountEachRarity.ContainsKey( _compoBaseCardCardMasterModel._rarity ) ? 0 : Defs.cardRisingMaxCountEachRarity[_compoBaseCardCardMasterModel._rarity];

		int preHp = ctnModel.getSortStatus( ThumbnailSortType.Hp );
		int afterHp = preHp;
		int preAttack = ctnModel.getSortStatus( ThumbnailSortType.Attack );
		int afterAttack = preAttack;
		int preDefense = ctnModel.getSortStatus( ThumbnailSortType.Defense );
		int afterDefense = preDefense;

		foreach( CreateThumbnailNode node in _selectList )
		{
			// In PowerUp mode each material whose card id is in the skill-level-up list adds one
			// skill level, stopping at the skill's _level_max.
			if( _compoProcessType == Defs.CompoProcessType.PowerUp &&
				_compoBaseCardCardMasterModel._skillLvUpCardIdList != null &&
			   	0 < _compoBaseCardCardMasterModel._skillLvUpCardIdList.Count &&
			   	0 < _selectList.Count &&
			   	_compoBaseCardCardMasterModel._skillLvUpCardIdList.Contains( node._model.getThumbnailId(ThumbnailId.CardId) )
				&& afterSkillLevel < _skillMasterModel._level_max )
			{
				// 強化合成で、スキルレベルアップ指定されているカードが選択されていたら
				// スキルレベルを選択する枚数のみあげる
				// 但し、最大値を上にする事はできない
				++afterSkillLevel;
			}

			// In LimitBreak mode each copy of the base card's id adds one break; no cap is applied
			// here, since isSelectMaterial refuses further materials at the maximum.
			if( _compoProcessType == Defs.CompoProcessType.LimitBreak &&
				_compoBaseCardCardMasterModel._card_id == node._model.getThumbnailId(ThumbnailId.CardId) )
			{
				// 限界突破で、カードIDが同じものが指定されていたら
				// 限界突破回数をあげる
				++afterLimitBreakCnt;
			}

			// 超強化合成で上限に達していなければ、能力アップカードの属性に応じてパラメータをあげる
			if( _compoProcessType == Defs.CompoProcessType.PowerUpDx &&
			   afterCompoLimit < maxCompoLimit )
			{
				if( node._model.getThumbnailStatus( ThumbnailStatus.Element ) == ELEMENT_ADD_HP )
				{
					afterHp += Defs.ADD_HP_RISING_VALUE;
					++afterCompoLimit;
				}

				if( node._model.getThumbnailStatus( ThumbnailStatus.Element ) == ELEMENT_ADD_ATTACK )
				{
					afterAttack += Defs.ADD_ATTACK_RISING_VALUE;
					++afterCompoLimit;
				}

				if( node._model.getThumbnailStatus( ThumbnailStatus.Element ) == ELEMENT_ADD_DEFENSE )
				{
					afterDefense += Defs.ADD_DEFENSE_RISING_VALUE;
					++afterCompoLimit;
				}
			}
		}

		// The slider covers the exp between afterLevel's requirement and the next level's; e.g.
		// 1000 and 1500 with 1450 total give max 500, now 450 and 50 remaining.
		int nextExp = UserCardManager.getNeedExpByLevel( afterLevel , _selectedCardExpTable );
		int afterNextExp = UserCardManager.getNeedExpByNextLevel( afterLevel , _selectedCardExpTable );

		int sliderMaxValue = 0;
		int sliderNowValue = 0;
		int remainingExp = 0;

		// At the level cap, slider and remaining exp all stay 0.
		if( afterLevel < _selectedCardMaxLevel )
		{
			sliderMaxValue = afterNextExp - nextExp;
			sliderNowValue = combineTotalExp - nextExp;
			remainingExp = sliderMaxValue - sliderNowValue;
		}

		// Passing the after-values makes the answer already count the materials in the list.
		bool isSelectMaterialValue = isSelectMaterial( afterLimitBreakCnt , afterLevel , afterSkillLevel , maxCompoLimit , afterCompoLimit );

		_compoBaseCardModel.DeSerialize(new Dictionary<string, object>
		{
			{ DefsJsonKey.CompoBaseCard.NAME, _compoBaseCardCardMasterModel._name },
			{ DefsJsonKey.CompoBaseCard.PRE_LV, preLevel },
			{ DefsJsonKey.CompoBaseCard.AFTER_LV, afterLevel },
			{ DefsJsonKey.CompoBaseCard.USE_GOLD, getUseGold( preLevel ) },
			{ DefsJsonKey.CompoBaseCard.GET_EXP, addExp },
			{ DefsJsonKey.CompoBaseCard.MATERIAL_COUNT, _selectList.Count },
			{ DefsJsonKey.CompoBaseCard.REMAINING_EXP, remainingExp },
			{ DefsJsonKey.CompoBaseCard.SLIDER_MAX_VALUE, sliderMaxValue },
			{ DefsJsonKey.CompoBaseCard.SLIDER_NOW_VALUE, sliderNowValue },
			{ DefsJsonKey.CompoBaseCard.PRE_SKILL_LV, preSkillLevel },
			{ DefsJsonKey.CompoBaseCard.AFTER_SKILL_LV, afterSkillLevel },
			{ DefsJsonKey.CompoBaseCard.PRE_LIMIT_BREAK, _compoBaseCardUserCardModel._limitBreakCnt },
			{ DefsJsonKey.CompoBaseCard.AFTER_LIMIT_BREAK, afterLimitBreakCnt },
			{ DefsJsonKey.CompoBaseCard.PRE_CARD_COMPO_LIMIT, preCompoLimit },
			{ DefsJsonKey.CompoBaseCard.AFTER_CARD_COMPO_LIMIT, afterCompoLimit },
			{ DefsJsonKey.CompoBaseCard.CARD_COMPO_LIMIT_MAX, maxCompoLimit },
			{ DefsJsonKey.CompoBaseCard.PRE_HP, preHp },
			{ DefsJsonKey.CompoBaseCard.AFTER_HP, afterHp },
			{ DefsJsonKey.CompoBaseCard.PRE_ATTACK, preAttack },
			{ DefsJsonKey.CompoBaseCard.AFTER_ATTACK, afterAttack },
			{ DefsJsonKey.CompoBaseCard.PRE_DEFENSE, preDefense },
			{ DefsJsonKey.CompoBaseCard.AFTER_DEFENSE, afterDefense },
			{ DefsJsonKey.CompoBaseCard.IS_SELECT_MATERIAL, isSelectMaterialValue }
		});
		return _compoBaseCardModel;
	}

	// 強化素材を選択できるかどうかの判別関数
	// 強化ボタン処理で引数した部分も処理の結果を反映させるように修正
	private bool isSelectMaterial( int nextLimitBreakCnt , int nextLevel , int nextSkillLevel , int maxCompoLimit , int nextCompoLimit )
	{
		// 処理の途中で選択できるパターンが見つかったら返す結果
		bool isExeSelectMaterial = true;
		// A full list blocks selection in every mode; otherwise the mode decides.
		if( _maxMaterialCount <= _selectList.Count )
		{
			// 最大数を越えていたら、選択できない
			isExeSelectMaterial = false;
		}
		else if( _compoProcessType == Defs.CompoProcessType.LimitBreak )
		{
			// 限界突破回数の上限を超えていたら、選択できない
			if( Defs.CARD_LIMIT_BREACK_MAX_COUNT <= nextLimitBreakCnt )
			{
				isExeSelectMaterial = false;
			}
		}
		else if( _compoProcessType == Defs.CompoProcessType.PowerUp )
		{
			// PowerUp blocks only when both level and skill level are at their caps, so a maxed
			// level with skill room still accepts materials.
			if( _selectedCardMaxLevel <= nextLevel &&
			   	_skillMasterModel._level_max <= nextSkillLevel )
			{
				// レベルの上限がカード、スキルレベルの上限を超えていたら、選択できない
				isExeSelectMaterial = false;
			}
		}
		else if( _compoProcessType == Defs.CompoProcessType.PowerUpDx )
		{
			// 能力アップ回数の上限を超えていたら、選択できない
			if( maxCompoLimit <= nextCompoLimit )
			{
				isExeSelectMaterial = false;
			}
		}
		
		return isExeSelectMaterial;
	}

	private int cardCalculateParam(int def , int max , int trend , int levle , int maxLevel )
	{
		// Wraps the default and max values and the resolved trend, then lets CardMasterModel
		// compute the value at the given level.
		CardMasterModel.CardParameter param = new CardMasterModel.CardParameter(
			def,
			max,
			CardTrend.getTrend(trend)
		);
		return CardMasterModel.calculateParameter(param,maxLevel,  levle);
	}

	public void openConfirmation()
	{
		// The confirmation popup opens only when at least one material is selected.
		if(_selectList.Count > 0)
		{
			_objPopup.setTouchProtection(true);
			StartCoroutine(_objPopup.openAnimetion("confirmation" , createSaleCardList()));
		}
	}

	private IEnumerator initializationPopup()
	{
		// The popup has Cancel, which only closes it, and OK, which runs exeComposition.
		_objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_MIDDLE);
		List<PopupButtonModel> confirmationButtonModel = new List<PopupButtonModel>();
		confirmationButtonModel.Add(new PopupButtonModel(DefsStr.PopupButtonText.CANCEL,
		                                                 DefsClient.CommonSpriteNames.BTN_OFF,
		                                                 _objPopup.closeAnimetion));
		confirmationButtonModel.Add(new PopupButtonModel(DefsStr.PopupButtonText.OK,
		                                                 DefsClient.CommonSpriteNames.BTN_ON,
		                                                 exeComposition));

		PopupButtonModelList confirmationPopupModel = new PopupButtonModelList();
		// LimitBreak gets a limit-break message; both power-up modes share the enhancement
		// message.
		if( _compoProcessType != Defs.CompoProcessType.LimitBreak )
		{
			confirmationPopupModel.setModel ("confirmation" ,
			                                 "確認" ,
			                                 confirmationButtonModel ,
			                                 null ,
			                                 "この選手で強化しますか？\n<color=red>強化に使用する選手はいなくなります</color>");
		}else
		{
			confirmationPopupModel.setModel ("confirmation" ,
			                                 "確認" ,
			                                 confirmationButtonModel ,
			                                 null ,
			                                 "この選手で限界突破しますか？\n<color=red>限界突破に使用する選手はいなくなります</color>");
		}
		List<PopupButtonModelList> confirmationPopupModelList = new List<PopupButtonModelList>();
		confirmationPopupModelList.Add(confirmationPopupModel);
		_objPopup.setButtonModelList(confirmationPopupModelList);
		yield return true;
	}

	/// <summary>
	/// Lists the selected materials as thumbnails for the confirmation popup; only the long-press
	/// action is registered.
	/// </summary>
	public NodeInfoList createSaleCardList()
	{
		NodeInfoList nodeInfoList = new NodeInfoList();

		// ThumbnailList生成
		NodeInfo thumbnailInfo = new NodeInfo();
		thumbnailInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.SALE_THUMBNAIL_VIEW;
		
		foreach( CreateThumbnailNode thumb in _selectList )
		{
			NodeInfo.NodeData data = new NodeInfo.NodeData();
			data._prfabName = DefsClient.NodeDataPrefabPaths.THUMBNAIL_NODE;
			// The node shares the thumbnail's own model instead of a copy made here.
			data._data = thumb._model;
			
			thumbnailInfo._nodeDataList.Add(data);
		}
		
		// ThumbnailListをNodeInfoListに格納
		nodeInfoList._nodeInfoList.Add(thumbnailInfo);
		
		nodeInfoList._actionList.Add(longPress);
		
		return nodeInfoList;
	}

	public NodeInfoList createUserCardList(ApiResult result)
	{
		// Defaults to the normal-card list.
		return createUserCardList( result , false );
	}

	// isExpCardViewは経験値カードの表示かどうか
	public NodeInfoList createUserCardList(ApiResult result , bool isExpCardView )
	{
		NodeInfoList nodeInfoList = new NodeInfoList();

		// Action names are passed by string in each node's data; long press and protected long
		// press both use "longPress".
		List<string> actionList = new List<string> { "click" };
		List<string> longPressActionList = new List<string> { "longPress" };

		// json取得
		var JsonList = JsonObject.GetListJsonDicForKey(result._data,DefsJsonKey.Thumbnail.USER_CARD_LIST);

		// ThumbnailList生成
		NodeInfo thumbnailInfo = new NodeInfo();
		thumbnailInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.THUMBNAIL_VIEW;

		foreach( var json in JsonList )
		{
			Dictionary<string, object> node = new Dictionary<string, object>
			{
				{ DefsJsonKey.Thumbnail.USER_CARD_LIST, json },
				{ DefsJsonKey.Thumbnail.ThumbnailAction.CLICK_ACTION, actionList },
				{ DefsJsonKey.Thumbnail.ThumbnailAction.LONG_PRESS_ACTION, longPressActionList },
				{ DefsJsonKey.Thumbnail.ThumbnailAction.PROTECTION_LONG_PRESS_ACTION, longPressActionList }
			};

			CreateThumbnailNodeModel ctnModel = new CreateThumbnailNodeModel();
			ctnModel.DeSerialize( node );

			// Cards the mode does not accept are skipped first; the base card is skipped next by
			// its user card id.
			if( !isTarget( ctnModel , isExpCardView ) )
			{
				continue;
			}
			
			// ベースにしたいカードはコンテニュー
			if( _compoBaseCardUserCardModel._user_card_id == ctnModel.getThumbnailId( ThumbnailId.UserCardId ) )
			{
				continue;
			}
			
			NodeInfo.NodeData data = new NodeInfo.NodeData();
			data._prfabName = DefsClient.NodeDataPrefabPaths.THUMBNAIL_COMPOSITION_MATERIAL_NODE;
			data._data = ctnModel;
			
			thumbnailInfo._nodeDataList.Add(data);
		}

		// ThumbnailListをNodeInfoListに格納
		nodeInfoList._nodeInfoList.Add(thumbnailInfo);

		// Both handlers are registered so every material node can open details and toggle
		// selection.
		nodeInfoList._actionList.Add(longPress);
		nodeInfoList._actionList.Add(click);

		return nodeInfoList;
	}

	// 表示対象かどうか
	private bool isTarget( CreateThumbnailNodeModel ctnModel , bool isExpCardView )
	{
		bool res = false;

		// A mode not listed leaves res false, so every card is filtered out.
		switch ( _compoProcessType )
		{
		case Defs.CompoProcessType.PowerUp:
			res = isTargetPowerUp( ctnModel , isExpCardView );
			break;
		case Defs.CompoProcessType.PowerUpDx:
			res = isTargetPowerUpDx( ctnModel );
			break;
		case Defs.CompoProcessType.LimitBreak:
			res = isTargetLimitBreak( ctnModel );
			break;
		}

		return res;
	}

	private bool isTargetPowerUp( CreateThumbnailNodeModel ctnModel ,  bool isExpCardView )
	{
		bool res = false;

		if( ctnModel != null )
		{
			// The normal view accepts elements allowed by isCompositionBaseElement; the exp view
			// accepts only the Exp element.
			if( !isExpCardView &&
				 CardElement.isCompositionBaseElement(
				 ctnModel.getThumbnailStatus(ThumbnailStatus.Element)) )
			{
				res = true;
			}else if( isExpCardView &&
				ctnModel.getThumbnailStatus(ThumbnailStatus.Element) == (int)CardElement.Element.Exp )
			{
				res = true;
			}
		}

		return res;
	}

	private bool isTargetPowerUpDx( CreateThumbnailNodeModel ctnModel )
	{
		// PowerUpDx ignores the view flag and accepts only elements isCompositionDxMaterialElement
		// allows.
		return CardElement.isCompositionDxMaterialElement(
			ctnModel.getThumbnailStatus(ThumbnailStatus.Element));
	}

	private bool isTargetLimitBreak( CreateThumbnailNodeModel ctnModel )
	{
		// Only copies of the base card's card id qualify; the base card itself is removed later by
		// user card id.
		return ctnModel.getThumbnailId( ThumbnailId.CardId ) == _compoBaseCardCardMasterModel._card_id;
	}
}
