/*
 * Shows a popup with a card's details. It is reached two ways. openDetailWindow fetches the card
 * from the server for a thumbnail and builds the model, then the parameterless SetData fills the
 * window. SetData(model, thumbnail, ...) uses a model that is already built and comes from a
 * thumbnail node. _isUse marks the popup as occupied from opening until closeWindow, so a second
 * open is dropped meanwhile. The status, profile and equipment tabs toggle which views are
 * visible. The lock button flips the lock locally, then sends it to the server, and closeWindow is
 * ignored while that request runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using JsonFx.Json;
using System;
using Torrenia.Fc;
using Torrenia.Fc.SpriteCache;
using UniRx;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc.Card;

public class CardDetailWindow : MonoBehaviour {

	[ SerializeField ]
	Camera						_popupCamera			= null;
	[ SerializeField ]
	CardStatusView				_statusView				= null;
	[ SerializeField ]
	CardProfileView				_cardProfile			= null;
	[ SerializeField ]
	EquipmentStatusView			_equipmentStatusView	= null;
	[ SerializeField ]
	Image						_rockButtonImage		= null;
	[ SerializeField ]
	Image						_cardImage				= null;
	[ SerializeField ]
	Image						_limitBreakImage		= null;
	[ SerializeField ]
	Image						_equipmentImage			= null;
	[ SerializeField ]
	Image						_equipmentLimitBreakImage	= null;
	[ SerializeField ]
	Image						_touchProtection		= null;
	[ SerializeField ]
	GameObject					_detailWindow			= null;
	[ SerializeField ]
	ButtonEx					_statusButton			= null;
	[ SerializeField ]
	ButtonEx					_profileButton			= null;
	[ SerializeField ]
	ButtonEx					_equipmentStatusButton	= null;
	[ SerializeField ]
	ButtonEx					_presentButton			= null;
	[ SerializeField ]
	ButtonEx					_equipmentBottomButton	= null;

	/// <summary>
	/// Set by whichever open path ran last; the tabs, present button and lock request all read it.
	/// </summary>
	UserCardDetailModel			_model;
	/// <summary>
	/// Non-null only on the openDetailWindow path; OnClickLockButton uses its null state to tell
	/// the two open paths apart.
	/// </summary>
	ThumbnailBaseInfo   		_selectInfo				= null;
	/// <summary>
	/// Created on first subscription in OnUpdateKeyLockAsObservable, so it stays null and is
	/// skipped if no one listens.
	/// </summary>
	Subject<ThumbnailBaseInfo>	_onUpdateKeyLock		= null;
	Animator					_animator				= null;
	UserEquipmentDetailModel	_equipmentModel			= null;
	/// <summary>
	/// Filled from the equipment detail response and handed to the equipment tab; null for cards
	/// with nothing equipped.
	/// </summary>
	ThumbnailBaseInfo   		_equippedInfo			= null;
	
	/// <summary>
	/// True while the popup is open; set by both SetData overloads and cleared only by closeWindow.
	/// </summary>
	bool						_isUse					= false;
	/// <summary>
	/// True while SetLock's request is pending; closeWindow does nothing during that time.
	/// </summary>
	bool						_isLockingProcess		= false;
	/// <summary>
	/// Set by initialize and read by the parameterless SetData to show or hide the lock icon.
	/// </summary>
	bool						_isLockFunction			= true;
	bool						_lockFlg				= false;
	/// <summary>
	/// True for cards in deposit status or of EX rarity; it disables the equipment button on the
	/// thumbnail path.
	/// </summary>
	bool						_isDeposit				= false;
	
	/// <summary>
	/// Loaded by initialize and released by clear; the two key sprites are picked out of this array
	/// by name.
	/// </summary>
	Sprite[]					_commonSprites			= null;
	Sprite						_keyLockSprite			= null;
	Sprite						_keyUnLockSprite		= null;

	/// <summary>
	/// Set only by SetData(model, thumbnail, ...); its lock state is what OnClickLockButton toggles
	/// on that path.
	/// </summary>
	public CreateThumbnailNode  _thumbnailNode			{ get; private set; }

	public bool _SetProtectionEnabled {
		get{ return _touchProtection.enabled; }
		set{ _touchProtection.enabled = value; }
	}
	
	/// <summary>
	/// Must run before either open path, because both play open animations on the Animator fetched
	/// here. Array.Find leaves a key sprite null when no sprite of that name is in the atlas.
	/// </summary>
	public void initialize( bool isLockFunction = true ) {
		_isLockFunction = isLockFunction;
		_animator		= gameObject.GetComponent <Animator>();
		_commonSprites	= Resources.LoadAll< Sprite >( DefsClient.AtlasPaths.COMMON_PATH );

		_keyLockSprite = Array.Find( _commonSprites, ( Sprite sprite ) => {
			return sprite.name.Equals( "key_lock" );
		});

		_keyUnLockSprite = Array.Find( _commonSprites, ( Sprite sprite ) => {
			return sprite.name.Equals( "key_unlock" );
		});
	}
	
	/// <summary>
	/// Releases the sprite references; initialize has to run again before the parameterless SetData
	/// can show key icons.
	/// </summary>
	public void clear() {
		_commonSprites      = null;
		_keyLockSprite		= null;
		_keyUnLockSprite	= null;
		_limitBreakImage.sprite   = null;
		_rockButtonImage.sprite   = null;
		_cardImage.sprite   	  = null;
		_touchProtection.sprite   = null;
	}

	/// <summary>
	/// Same sequence as getEquipmentDetail, except the equipment id comes from
	/// _model._useUserEquipmentId, because the node path has no _selectInfo. _equippedInfo must
	/// already exist when the response carries a detail list.
	/// </summary>
	IEnumerator getEquipmentDetailFromNode() {
		ApiResult callback = null;

		Dictionary< string, object > param = new Dictionary <string, object>{
			{ DefsJsonKey.Equipment.USER_EQUIPMENT_ID, _model._useUserEquipmentId }
		};
		yield return StartCoroutine( ApiManager.Instance.requestApi( Api.Url.GET_USER_EQUIPMENT_DETAIL, (ApiResult result) => { callback = result; }, param ) );
		
		// The master rows are cached before the image step, because setDetailEquipImage looks up
		// the equipment master by primary key.
		CacheMasterDataManager.setEquipmentMasterDataList( callback._data );
		
		_equipmentModel = new UserEquipmentDetailModel();
		_equipmentModel.DeSerialize( callback._data );
		
		// Only the first entry of the detail list is applied to _equippedInfo.
		List<Dictionary<string,object>> userCardList = JsonObject.GetListJsonDicForKey( callback._data, DefsJsonKey.Equipment.DETAIL );
		if( userCardList != null && userCardList.Count > 0 )
		{				
			_equippedInfo.setUserEquipmentInfomation( userCardList[0] );
		}

		yield return StartCoroutine( setDetailEquipImage() );
	}

	/// <summary>
	/// Coroutine for the thumbnail path: request card detail, build the model, load equipment if
	/// any, then start SetData.
	/// </summary>
	public IEnumerator openDetailWindow( ThumbnailBaseInfo info ) {

		// Cards whose element is an "other" element return before any request is sent.
		if( ElementInfo.isOtherCardElement( (int)info._Card._CardMaster.Element ) ) { yield break; }

		ApiResult callback = null;
		Dictionary <string, object> param = new Dictionary <string, object>
		{
			{ "user_card_id", info._Card._UserCard._UserCardId },
		};
		
		yield return StartCoroutine( ApiManager.Instance.requestApi( 
				Api.Url.GET_USER_CARD_DETAIL, ( ApiResult result ) => { callback = result; }, param ) );
		// Regroups the response's parts under the DefsJsonKey keys that
		// UserCardDetailModel.DeSerialize reads.
		Dictionary <string,object> json = new Dictionary <string,object> {
			{ DefsJsonKey.UserCard.DETAIL, JsonObject.GetJsonDicForKey( callback._data, "user_card_detail" ) },
			{ DefsJsonKey.Card.DETAIL,     JsonObject.GetJsonDicForKey( callback._data, "card_master" ) },
			{ DefsJsonKey.Character.DETAIL,JsonObject.GetJsonDicForKey( callback._data, "chara_master" ) },
			{ DefsJsonKey.Skill.MASTER,    JsonObject.GetListJsonDicForKey( callback._data, DefsJsonKey.Skill.MASTER ) },
		};
		
		// Checked after the request returns, so if the popup was opened while waiting, it keeps
		// its content and this response is dropped.
		if( _isUse ) { yield break; }
		_model = new UserCardDetailModel();
		_model.DeSerialize( json );
		_selectInfo = info;

		// An id above zero means equipment is attached. _equippedInfo is created first because
		// getEquipmentDetail writes into it.
		if( _selectInfo._Card._UserCard._SetUserEquipmentId > 0 ) { //装備中のカード

			_equippedInfo = new ThumbnailBaseInfo();

			_equipmentLimitBreakImage.enabled = true;

			yield return StartCoroutine( getEquipmentDetail() );

		} else {
			_equippedInfo = null;
			// With nothing equipped, the equipment slot shows the card back and hides its limit
			// break badge.
			_equipmentImage.sprite = Resources.Load<Sprite>( "Atlas/card_back" );
			_equipmentLimitBreakImage.enabled = false;
		}
		
		// Not yielded, so openDetailWindow completes while the card image and open animation are
		// still being set up.
		StartCoroutine( SetData() );
	}

	IEnumerator getEquipmentDetail() {
		ApiResult callback = null;

		Dictionary <string, object> param = new Dictionary <string, object>
		{
			{ DefsJsonKey.Equipment.USER_EQUIPMENT_ID, _selectInfo._Card._UserCard._SetUserEquipmentId },
		};

		yield return StartCoroutine( ApiManager.Instance.requestApi( Api.Url.GET_USER_EQUIPMENT_DETAIL, (ApiResult result) => { callback = result; }, param ) );

		CacheMasterDataManager.setEquipmentMasterDataList( callback._data );
		
		_equipmentModel = new UserEquipmentDetailModel();
		_equipmentModel.DeSerialize( callback._data );

		List<Dictionary<string,object>> userCardList = JsonObject.GetListJsonDicForKey( callback._data, DefsJsonKey.Equipment.DETAIL );
		if( userCardList != null && userCardList.Count > 0 )
		{				
			_equippedInfo.setUserEquipmentInfomation( userCardList[0] );
		}
		
		yield return StartCoroutine( setDetailEquipImage() );
	}
	
	/// <summary>
	/// Fills the window for the thumbnail path and plays the open animation. It repeats the _isUse
	/// check because it runs as a separate coroutine.
	/// </summary>
	IEnumerator SetData() {

		if( _isUse ) { yield break; }
		if( CardElement.isOtherCardElement( _model._element ) ) { yield break; }
		_isUse = true;
		_SetProtectionEnabled = true;
		
		// The lock state comes from the thumbnail's variable data, which OnClickLockButton also
		// writes back to.
		_lockFlg = _selectInfo._Card._CardVariableData._keyLockFlg;

		_isDeposit = ( _selectInfo._Card._UserCard._Status == (int) Defs.CardStatus.DEPOSIT );

		// EX rarity is treated like deposit here, so the equipment button ends up disabled for EX
		// cards as well.
		if( _selectInfo._Card._CardMaster.Rarity == (int) RarityInfo.CardRarity.EX ) { _isDeposit = true; }

		yield return StartCoroutine( setDetailCardImage( _model._cardAssetUrl, _cardImage, _limitBreakImage, _selectInfo ) );
		
		//LockFlgによって表示を変える必要性がないのでこういった記述にしてます。
		_rockButtonImage.enabled = _isLockFunction;
		_rockButtonImage.sprite = !_lockFlg ? _keyUnLockSprite : _keyLockSprite;

		//お預け状態のカードを選択した場合はボタンを押せなくする。
		_equipmentBottomButton.interactable	= !_isDeposit;
		_equipmentBottomButton.enabled		= !_isDeposit;

		// Every open starts on the status tab.
		OnClickStatus();

		setPresentButton();
		// The popup camera is activated before the open animation plays.
		_popupCamera.gameObject.SetActive(true);
		_animator.CrossFade( "UnitDetailWindowAnim2_Open", 0.0f );		
	}

	/// <summary>
	/// Only in the CardBox scene does the present button stay visible. It is usable while
	/// friendship is below its cap: 80 of 100 enables it, 100 of 100 disables it. In other scenes
	/// the whole button object is deactivated.
	/// </summary>
	void setPresentButton() {

		if( SceneManager.Instance._currentScene == SceneManager.Scenes.CardBox ) {
			
			if( _model._friendshipPoint < _model._friendshipMaxPt ) {
				
				_presentButton.interactable	= true;
				_presentButton.enabled		= true;
			} else {
				
				_presentButton.interactable	= false;
				_presentButton.enabled		= false;
			}

		} else {

			_presentButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Used by the node path. In GachaResult the button object is hidden. Interactability then
	/// depends only on rarity: EX disables it, and every other rarity enables it.
	/// </summary>
	void setEquipButtonState( int rarity ) {

		if( SceneManager.Instance._currentScene == SceneManager.Scenes.GachaResult ) {
			_equipmentBottomButton.gameObject.SetActive(false);
		}

		if( rarity == (int) RarityInfo.CardRarity.EX ) {
			_equipmentBottomButton.interactable	= false;
			_equipmentBottomButton.enabled		= false;
		} else {
			_equipmentBottomButton.interactable	= true;
			_equipmentBottomButton.enabled		= true;
		}
	}
	
	/// <summary>
	/// Needs _equipmentModel set and the equipment master cached. It registers the master's asset
	/// URL under the EquipmentDetail key, loads that bundle, and reads the sprite. It falls back to
	/// the card back when no sprite comes back, and sizes the badge from the limit break count and
	/// the master's maximum.
	/// </summary>
	IEnumerator setDetailEquipImage () {

		Dictionary <string, object> equipMaster = CacheMasterDataManager.getEquipmentMasterByPrimaryKey( _equipmentModel._equipment_id );
		AssetBundleCache.setCache( AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, JsonObject.GetStringForKey( equipMaster , DefsJsonKey.Equipment.ASSET_URL ) );
		yield return StartCoroutine( CommonObject.Instance._EquipAssetBundleManager.load( AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, _equipmentModel._equipment_id, true ) );

		Sprite sprite = EquipmentAssetBundleManager.getCardDetailSprite( _equipmentModel._equipment_id );

		_equipmentImage.sprite = sprite ?? Resources.Load<Sprite>( "Atlas/card_back" );

		_equipmentLimitBreakImage.sprite = ThumbnailSpriteExpansionCache.getLimitBreakSprite( _equipmentModel._limit_break_cnt, JsonObject.GetIntegerForKey( equipMaster, DefsJsonKey.Card.LIMIT_MAX_CNT ) );
	}
	
	/// <summary>
	/// The card id and limit break values come from info if given, otherwise from model. With
	/// neither, the card back is used and id stays 0. If the sprite is not already cached, url is
	/// registered under CardDetail, the bundle is loaded, and the sprite is read again.
	/// </summary>
	IEnumerator setDetailCardImage ( string url, Image card, Image limitBreak, ThumbnailBaseInfo info = null, UserCardDetailModel model = null) {
		Sprite result = null;
		int id = 0;
		int limitBreakCount = 0;
		int limitBreakMaxCount = 0;

		if (info != null) { // 手持ちリストから来たthumbnailIconの時
			id = info._Card._CardMaster.CardId;
			limitBreakCount = info._Card._UserCard._LimitBreakCount;
			limitBreakMaxCount = info._Card._CardMaster.LimitMaxCount;
			result = CardAssetBundleManager.getCardDetailSprite (id);

		} else if (model != null) { // カード合成や錬成の台から来たthumbnailIconの時

			id = model._card_id;
			limitBreakCount = model._limit_break_cnt;
			limitBreakMaxCount = model._limitBreakCountMax;
			result = CardAssetBundleManager.getCardDetailSprite (id);

		} else { // 1枚もカードを持っていない時
			result = Resources.Load<Sprite> ("Atlas/card_back");
		}

		if (result == null) {
			AssetBundleCache.setCache (AssetBundleUseBase.AssetBundleDataKey.CardDetail, url);
			yield return StartCoroutine (CommonObject.Instance._CardAssetBundleManager.load (AssetBundleUseBase.AssetBundleDataKey.CardDetail, id, true));
			result = CardAssetBundleManager.getCardDetailSprite (id);
		}

		// The badge is chosen from the current and maximum limit break counts; with neither source
		// both are 0.
		limitBreak.sprite = ThumbnailSpriteExpansionCache.getLimitBreakSprite (limitBreakCount, limitBreakMaxCount);
		card.sprite	= result;
	}

	/// <summary>
	/// Clearing _isUse here is what lets the next open call proceed.
	/// </summary>
	public void closeWindow( ) {
		if( !_isLockingProcess ) {

			_SetProtectionEnabled = false;
			_isUse = false;

			_animator.CrossFade( "UnitDetailWindowAnim2_Close", 0.0f );
		}
	}
	
	/// <summary>
	/// Coroutine for the node path. An element of 0 closes the popup instead. The popup opens only
	/// when it is free and the thumbnail's element passes isCompositionBaseElement; otherwise the
	/// call just finishes.
	/// </summary>
	public IEnumerator SetData (UserCardDetailModel model, CreateThumbnailNode thumbnail, bool isLockFunction = true) {
		
		if( model._element == 0 ) {
			
			closeWindow();
			yield return null;

		} else {
			
			if( !_isUse && CardElement.isCompositionBaseElement( thumbnail._model.getThumbnailStatus( ThumbnailStatus.Element ) ) ) {
				
				_isUse = true;
				_SetProtectionEnabled = true;
				
				_model					= model;
				_thumbnailNode			= thumbnail;
				// Clearing _selectInfo sends later lock toggles to _thumbnailNode instead of
				// thumbnail data.
				_selectInfo				= null;
				_lockFlg				= _thumbnailNode._SetIsLock;
				
				yield return StartCoroutine( setDetailCardImage( _model._cardAssetUrl, _cardImage, _limitBreakImage, null, _model ) );

				if( _model._useUserEquipmentId > 0 ) { //装備中のカード
					
					_equippedInfo = new ThumbnailBaseInfo();
					_equipmentLimitBreakImage.enabled = true;
					// Unlike openDetailWindow, this waits for the equipment image before
					// continuing.
					yield return StartCoroutine( getEquipmentDetailFromNode() );

				} else { //装備していない場合は非表示

					_equippedInfo = null;
					_equipmentImage.sprite = Resources.Load<Sprite>( "Atlas/card_back" );
					_equipmentLimitBreakImage.enabled = false;
				}

				var limitBreakSprites = Resources.LoadAll<Sprite>( DefsClient.AtlasPaths.THUMBNAIL_PATH );

				// Replaces the badge set by setDetailCardImage with a sprite found by name in the
				// thumbnail atlas. At or above the maximum it uses "LimitBreak03". Otherwise the
				// count is padded to two digits, so a count of 1 looks for "LimitBreak01".
				if (_model._limit_break_cnt >= _model._limitBreakCountMax) {
					
					_limitBreakImage.sprite = Array.Find (limitBreakSprites, (Sprite sprite) => {
						return sprite.name.Equals( "LimitBreak03" );
					});
				} else {
					
					_limitBreakImage.sprite = Array.Find (limitBreakSprites, (Sprite sprite) => {
						return sprite.name.Equals( "LimitBreak" + model._limit_break_cnt.ToString().PadLeft( 2, '0' ) );
					});
				}
				
				// The key sprites are found in a fresh load of the common atlas, not in the fields
				// set by initialize.
				var sprites = Resources.LoadAll<Sprite>( DefsClient.AtlasPaths.COMMON_PATH );
				
				// The rock image is shown with the matching key sprite when the lock function is
				// on, and hidden otherwise.
				if( isLockFunction ) {
					_rockButtonImage.enabled = true;
					
					if( _lockFlg ) {
						
						_rockButtonImage.sprite = Array.Find (sprites, (Sprite sprite) => {
							return sprite.name.Equals( "key_lock" );
						});
					}
					else {
						
						_rockButtonImage.sprite = Array.Find (sprites, (Sprite sprite) => {
							return sprite.name.Equals( "key_unlock" );
						});
					}
				}
				else {
					
					_rockButtonImage.enabled = false;
				}

				OnClickStatus();
				setPresentButton();
				// On this path the equipment button follows rarity and scene, not deposit status.
				setEquipButtonState( model._rarity );
				_popupCamera.gameObject.SetActive(true);
				
				_animator.CrossFade( "UnitDetailWindowAnim2_Open", 0.0f );
			}
		}
		yield return true;
	}
	
	/// <summary>
	/// Records the current scene, parsed from its recent name into the Scenes enum, as the back
	/// scene. It caches the model for the item screen, preselects the friend item category, then
	/// pushes ItemList.
	/// </summary>
	public void actionButtonDearDegreeItem() {
		Cache.getInstance().set(DefsCache.BackScene.BACK_SCENE, (SceneManager.Scenes)Enum.Parse (typeof(SceneManager.Scenes), SceneManager.Instance.getRecentSceneName ()));
		Cache.getInstance().set( DefsCache.UseItem.USER_CARD_DETAIL_MODEL, _model );
		ItemList.setCacheSelectCategorys( ItemModel.Category.FRIEND );

		SceneManager.Instance.pushScene (SceneManager.Scenes.ItemList);
	}
	
	/// <summary>
	/// Stores the back scene and the shown card's user card id, then pushes the Equipment scene.
	/// </summary>
	public void actionButtonEquipped() {
		Cache.getInstance().set(DefsCache.BackScene.BACK_SCENE, (SceneManager.Scenes)Enum.Parse (typeof(SceneManager.Scenes), SceneManager.Instance.getRecentSceneName ()));
		Cache.getInstance().set( DefsCache.CardCompo.SELECT_USER_CARD_ID, _model._user_card_id );
		SceneManager.Instance.pushScene (SceneManager.Scenes.Equipment);
	}
	
	#region ボタンイベント
	/// <summary>
	/// Each tab handler shows its own view group, hides the others, and makes its own button
	/// non-interactable, so the active tab cannot be pressed again.
	/// </summary>
	public void OnClickProfile() {
		_cardImage.gameObject.SetActive( true );
		_limitBreakImage.gameObject.SetActive( true );
		_cardProfile.gameObject.SetActive( true );
		_statusView.gameObject.SetActive( false );
		
		_equipmentImage.gameObject.SetActive( false );
		_equipmentLimitBreakImage.gameObject.SetActive( false );
		_equipmentStatusView.gameObject.SetActive( false );
		
		_profileButton.interactable			= false;
		_statusButton.interactable			= true;
		_equipmentStatusButton.interactable	= true;
		
		_cardProfile.SetData( _model );
	}
	
	public void OnClickStatus() {
		_cardImage.gameObject.SetActive( true );
		_limitBreakImage.gameObject.SetActive( true );
		_cardProfile.gameObject.SetActive( false );
		_statusView.gameObject.SetActive( true );

		_equipmentImage.gameObject.SetActive( false );
		_equipmentLimitBreakImage.gameObject.SetActive( false );
		_equipmentStatusView.gameObject.SetActive( false );
	
		_profileButton.interactable			= true;
		_statusButton.interactable			= false;
		_equipmentStatusButton.interactable = true;
		
		_statusView.SetData( _model );
	}
	
	public void OnClickEquipment() {
		_cardImage.gameObject.SetActive( false );
		_limitBreakImage.gameObject.SetActive( false );
		_cardProfile.gameObject.SetActive( false );
		_statusView.gameObject.SetActive( false );

		_equipmentImage.gameObject.SetActive( true );
		_equipmentLimitBreakImage.gameObject.SetActive( true );
		_equipmentStatusView.gameObject.SetActive( true );

		_profileButton.interactable			= true;
		_statusButton.interactable			= true;
		_equipmentStatusButton.interactable = false;
		
		// _equippedInfo is null for a card with nothing equipped, and it is passed on as is.
		_equipmentStatusView.SetData( _equippedInfo, null );
	}

	void updateEquipmentStatusButton( bool isActive ) {
		_equipmentStatusView.gameObject.SetActive (true);
	}
	
	/// <summary>
	/// The local flag, the shared thumbnail data (or, opened from a node, the node's lock) and the
	/// icon flip at once, before the server answers; listeners get the updated thumbnail right away.
	/// </summary>
	public void OnClickLockButton() {
		
		_lockFlg = !_lockFlg;
		// Only the node path leaves _selectInfo null; there the node's lock is set, and no
		// observable event is sent.
		if( _selectInfo == null ) {
			_thumbnailNode._SetIsLock = _lockFlg;
		} else {
			_selectInfo._Card._CardVariableData._keyLockFlg = _lockFlg;

			if (_onUpdateKeyLock != null) {
				_onUpdateKeyLock.OnNext(_selectInfo);
			}
		}

		// Started after the flip, so the request sends the new state.
		StartCoroutine( SetLock() );

		_rockButtonImage.sprite = !_lockFlg ? _keyUnLockSprite : _keyLockSprite;
	}
	
	/// <summary>
	/// Sends the shown card's lock state, as 1 for locked and 0 for unlocked; no result callback is
	/// given, so a failed request leaves the local state flipped.
	/// </summary>
	IEnumerator SetLock() {
		// Holds back closeWindow until the request has returned.
		_isLockingProcess = true;
		Dictionary <string,object> param = new Dictionary <string,object>
		{
			{ Api.AddParamKey.EXE_USER_CARD_LOCK_ID,		_model._user_card_id.ToString()									},
			{ Api.AddParamKey.EXE_USER_CARD_LOCK_STATUS,	Convert.ToInt32( _lockFlg )	}
		};
		yield return StartCoroutine( ApiManager.Instance.requestApi( Api.Url.EXE_USER_CARD_LOCK, null, param ) );
		_isLockingProcess = false;
	}

	/// <summary>
	/// Subscribers hear only about toggles made on the openDetailWindow path, and each gets the
	/// same shared Subject.
	/// </summary>
	public IObservable<ThumbnailBaseInfo> OnUpdateKeyLockAsObservable() {
		return _onUpdateKeyLock ?? (_onUpdateKeyLock = new Subject<ThumbnailBaseInfo>());
	}
	#endregion
}
