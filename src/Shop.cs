/*
 * Runs the shop screen. openScene loads the user's wallet and three capacity limits from the
 * user-info API, registers the popup button sets by key, and builds the shop buttons and banners.
 * Each shop button either moves to another scene through ChangeNextScene or opens a popup. A
 * capacity button opens a confirmation popup built from the cached counts, and the OK button there
 * calls a use-item API whose callback shows a result popup and refreshes user information. The
 * cached wallet and limit fields are read by the confirmation builders and moved forward by the
 * result builders, so a second confirmation shows the new numbers without reloading the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using Torrenia.Fc.Shop;

/// <summary>
/// Overrides the scene coroutines of MonoBehaviourBase. openScene must finish before the shop
/// buttons and popups exist, because it builds both.
/// </summary>
public class Shop : MonoBehaviourBase {

	/// <summary>
	/// These references must be assigned in the inspector. openScene, openAnimation and closeScene
	/// call into them without checking for null.
	/// </summary>
	[SerializeField]
	private Navigation				_objNavigation		= null;

	[SerializeField]
	private PopupManager			_objPopup			= null;

	[SerializeField]
	private SlideItem				_objSlideItem 		= null;

	[SerializeField]
	private ShopBannerListView		_shopBannerListView	= null;

	[SerializeField]
	private ShopButtonListView		_shopButtonListView	= null;

	/// <summary>
	/// ユーザーの持つダイヤの数
	/// </summary>
	private int userWallet 		= 0;

	/// <summary>
	/// ユーザーカードの所持限界数
	/// </summary>
	private int userCardLimit 	= 0;

	/// <summary>
	/// 宿舎の最大数
	/// </summary>
	private int _depositMax 	= 0;

	/// <summary>
	/// グラシュの最大数
	/// </summary>
	private int _gurashuMax 	= 0;

	/// <summary>
	/// 宿舎の最大上限値
	/// </summary>
	private readonly int _depositLimitCount = 500;

	/// <summary>
	/// グラシュの最大上限値
	/// </summary>
	private readonly int _gurashuLimitCount = 200;

	/// <summary>
	/// ユーザーが所持できる最大値
	/// </summary>
	private readonly int _charaLimitCount = 200;

	//override

	public override IEnumerator openScene() {

		//ユーザー情報API
		ApiResult userInfoApiResult = null;
		// Waits for the whole request coroutine, so the callback has stored its result before the
		// next line parses it.
		yield return StartCoroutine( SingletonMonoBehaviour< ApiManager >.Instance.requestApi( Api.Url.GET_USER_INFO, ( ApiResult result )=> {
			userInfoApiResult = result;
		}));

		// Reads the nested user_info object. Each limit is read from its own key, so the cached
		// fields start in step with the server.
		Dictionary< string , object > data = JsonObject.GetJsonDicForKey( userInfoApiResult._data , "user_info" );
		this.userWallet    = JsonObject.GetIntegerForKey(data, "wallet");
		this.userCardLimit = JsonObject.GetIntegerForKey(data, "unit_max");
		this._depositMax   = JsonObject.GetIntegerForKey(data, "deposit_max");
		this._gurashuMax   = JsonObject.GetIntegerForKey(data, "equipment_max");

		// The main menu slides in before the popup and list setup below, rather than after the
		// list and banners finish loading.
		SingletonMonoBehaviour< SceneManager >.Instance.slideInMainMenu(true,true);


		// Creates the small popup view once for the scene. The popup keys registered below are
		// then opened on it by key alone.
		this._objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

		//カードボックス上限解放用ポップアップボタン達
		List<PopupButtonModel> cardLimitUpButtons = new List<PopupButtonModel> {
			new PopupButtonModel( DefsStr.PopupButtonText.CANCEL , DefsClient.CommonSpriteNames.BTN_OFF , this._objPopup.closeAnimetion ) ,
			new PopupButtonModel( DefsStr.PopupButtonText.OK , DefsClient.CommonSpriteNames.BTN_ON , this.actionPopupButtonCardLimitUp )
		};
		//解放確認
		List<PopupButtonModel> resultButtons = new List<PopupButtonModel> {
			new PopupButtonModel( DefsStr.PopupButtonText.OK , DefsClient.CommonSpriteNames.BTN_ON ,this._objPopup.closeAnimetion)
		};

		//閉じる用ボタン
		List<PopupButtonModel> strongBtn = new List<PopupButtonModel> {
			new PopupButtonModel( DefsStr.PopupButtonText.OK , DefsClient.CommonSpriteNames.BTN_ON ,this._objPopup.closeAnimetion)
		};

		//宿舎上限解放用ポップアップボタン達
		List<PopupButtonModel> boxLimitUpButtons = new List<PopupButtonModel> {
			new PopupButtonModel( DefsStr.PopupButtonText.CANCEL , DefsClient.CommonSpriteNames.BTN_OFF , this._objPopup.closeAnimetion ) ,
			new PopupButtonModel( DefsStr.PopupButtonText.OK , DefsClient.CommonSpriteNames.BTN_ON , this.actionPopupButtonBoxLimitUp )
		};

		//装備数上限解放
		List<PopupButtonModel> equipLimitUpButtons = new List<PopupButtonModel> {
			new PopupButtonModel( DefsStr.PopupButtonText.CANCEL , DefsClient.CommonSpriteNames.BTN_OFF , this._objPopup.closeAnimetion ) ,
			new PopupButtonModel( DefsStr.PopupButtonText.OK , DefsClient.CommonSpriteNames.BTN_ON , this.actionPopupButtonEquipLimitUp )
		};

		// Maps each popup key to a title and button set. Later handlers pass only the key and a
		// NodeInfoList to openAnimetion. The card, box and equipment confirmations pair Cancel,
		// which closes the popup, with an OK that starts the matching use-item request.
		this._objPopup.setPopupButtonData( PopupManager.PopupKey.CardHolderBoxUpConfirmation , string.Concat("選手数上限解放")      , cardLimitUpButtons );
		// The result popup for all three limit-ups, so it has a single OK that only closes it.
		this._objPopup.setPopupButtonData( PopupManager.PopupKey.CardHolderBoxUpReslut        , string.Concat("結果")              , resultButtons );
		this._objPopup.setPopupButtonData( PopupManager.PopupKey.UserWalletCheck              , string.Concat("所持虹ダイヤ数確認"), strongBtn			);
		this._objPopup.setPopupButtonData( PopupManager.PopupKey.BoxUpConfirmation            , string.Concat("宿舎枠上限解放")    , boxLimitUpButtons );
		this._objPopup.setPopupButtonData( PopupManager.PopupKey.EquipmentHolderBoxUpConfirmation, string.Concat("装備数上限解放"), equipLimitUpButtons );

		// Waits for the button list to finish initialising, through its UniRx observable converted
		// to a yield instruction, before the banners are set up.
		yield return this._shopButtonListView.Initialize( GetButtonModel() ).ToYieldInstruction();
		this._shopBannerListView.Initialize();

		// Banner preparation is awaited, so the scene does not report itself open until the
		// banners are ready.
		yield return StartCoroutine( this._shopBannerListView.Prepare() );
		yield return true;
	}

	public override IEnumerator openAnimation() {

		// Both slide-in animations start in the same frame. The coroutine does not wait for them.
		this._objNavigation.animetionInSide( true );
		this._objSlideItem.animetionInSide();

		yield return true;
	}

	public override IEnumerator closeScene( SceneManager.Scenes nextScene ) {

		// The slide item starts leaving at the same moment as the navigation. The wait uses the
		// duration returned by the navigation's out-animation.
		this._objSlideItem.animetionOutSide();
		yield return new WaitForSeconds( this._objNavigation.animetionOutSide() );
	}

	/// <summary>
	/// Builds the shop's button list. Buttons whose scene is Scenes.None run their own popup
	/// handler. Buttons with a real scene all go through ChangeNextScene, which reads the scene and
	/// flag back from the ShopButtonInfo passed to it.
	/// </summary>
	private ShopButtonModel GetButtonModel()
	{
		var buttonModel = new ShopButtonModel();
		// The list order is the order handed to the button list view. The collection initialiser
		// is converted to an array because ButtonInfos is assigned from ToArray.
		buttonModel.ButtonInfos = new List<ShopButtonInfo>
		{
			new ShopButtonInfo( DefsStr.ConceptName.WALLER_ITEM + "購入", ShopButtonInfo.ButtonType.Payment, false, SceneManager.Scenes.Purchase, ChangeNextScene ),
			new ShopButtonInfo( "アイテム購入", ShopButtonInfo.ButtonType.Payment, true, SceneManager.Scenes.Purchase, ChangeNextScene ),
			new ShopButtonInfo( "アイテム交換所", ShopButtonInfo.ButtonType.Free, false, SceneManager.Scenes.ExchangeShop, ChangeNextScene ),
			new ShopButtonInfo( "さくらセレクション", ShopButtonInfo.ButtonType.Free, true, SceneManager.Scenes.ExchangeShop, ChangeNextScene ),
			new ShopButtonInfo( "選手数上限解放", ShopButtonInfo.ButtonType.Free, false, SceneManager.Scenes.None, actionButtonCardLimitUp ),
			new ShopButtonInfo( "グラシュ数上限解放", ShopButtonInfo.ButtonType.Free, false, SceneManager.Scenes.None, actionButtonGurashuLimitUp ),
			new ShopButtonInfo( "宿舎枠拡張", ShopButtonInfo.ButtonType.Free, false, SceneManager.Scenes.None, actionButtonBoxLimitUp ),
			new ShopButtonInfo( "所持" + DefsStr.ConceptName.WALLER_ITEM + "確認", ShopButtonInfo.ButtonType.Free, false, SceneManager.Scenes.None, actionButtonWalletCheck ),
			new ShopButtonInfo( DefsStr.ConceptName.PLAYER_BATTLE_PT + "回復", ShopButtonInfo.ButtonType.Free, false, SceneManager.Scenes.None, actionButtonBattlePt ),
			new ShopButtonInfo( DefsStr.ConceptName.PLAYER_ACTION_PT + "回復", ShopButtonInfo.ButtonType.Free, false, SceneManager.Scenes.None, actionButtonActionPt )
		}.ToArray();
		return buttonModel;
	}

	/// <summary>
	/// カードボックス上限分数拡張
	/// </summary>
	/// <param name="self">Self.</param>
	private void actionButtonCardLimitUp(object self){
		// Touch protection is switched on before the confirmation opens. Nothing in this class
		// switches it off.
		this._objPopup.setTouchProtection( true );
		// The confirmation text is built from the cached wallet and card limit at the moment the
		// button is pressed.
		StartCoroutine( this._objPopup.openAnimetion( PopupManager.PopupKey.CardHolderBoxUpConfirmation , this.createNodeInfoListCardLimitUp() ) );
	}

	/// <summary>
	/// グラシュ上限数拡張
	/// </summary>
	/// <param name="self">Self.</param>
	private void actionButtonGurashuLimitUp(object self){
		this._objPopup.setTouchProtection( true );
		// Uses the equipment popup key, whose OK button runs actionPopupButtonEquipLimitUp.
		StartCoroutine( this._objPopup.openAnimetion( PopupManager.PopupKey.EquipmentHolderBoxUpConfirmation , this.createNodeInfoListGurashuLimitUp() ) );
	}

	/// <summary>
	/// ボックス上限値開放
	/// </summary>
	/// <param name="self">Self.</param>
	private void actionButtonBoxLimitUp(object self){
		this._objPopup.setTouchProtection( true );
		// Uses the box popup key, whose OK button runs actionPopupButtonBoxLimitUp.
		StartCoroutine( this._objPopup.openAnimetion( PopupManager.PopupKey.BoxUpConfirmation , this.createNodeInfoListBoxLimitUp() ) );
	}

	private void actionButtonActionPt (object self) {
		// Opens the item popup for the AP subcategory under this object's transform. The two
		// remaining arguments are passed as null.
		ItemPopUp.openPopup (transform, ItemModel.SubCategory.AP, null, null);
	}

	private void actionButtonBattlePt (object self) {
		// Same as the AP button, but for the BP subcategory.
		ItemPopUp.openPopup (transform, ItemModel.SubCategory.BP, null, null);
	}

	//ボタン定義

	/// <summary>
	/// 所持虹ダイヤ数確認
	/// </summary>
	/// <param name="self">Self.</param>
	private void actionButtonWalletCheck(object self){
		// Touch protection is raised before the wallet request starts, so it covers the wait for
		// the server.
		this._objPopup.setTouchProtection( true );
		// Fetches user info again rather than showing the cached wallet. The result goes straight
		// to actionPopupButtonWalletCheck, which builds and opens the popup.
		StartCoroutine( SingletonMonoBehaviour< ApiManager >.Instance.requestApi(
			Api.Url.GET_USER_INFO,
			this.actionPopupButtonWalletCheck
		));
	}

	/// <summary>
	/// カード枠の実行ボタンを押した時
	/// </summary>
	private void actionPopupButtonCardLimitUp() {
		// Protection is raised and the confirmation closed before the request starts, so the OK
		// button cannot be pressed a second time while the request runs.
		this._objPopup.setTouchProtection( true );
		this._objPopup.closeAnimetion();

		// The result is handled in apiResultCardLimitUp when the request completes.
		StartCoroutine( SingletonMonoBehaviour< ApiManager >.Instance.requestApi( Api.Url.EXE_USE_ITEM_CARD_LIMIT_UP , this.apiResultCardLimitUp ) );
	}

	/// <summary>
	/// カード枠拡張
	/// </summary>
	/// <param name="apirResult">APIの結果</param>
	private void apiResultCardLimitUp( ApiResult apirResult ) {
		// An empty process message is treated as success. Any message skips the result popup and
		// changes no cached fields.
		if( string.IsNullOrEmpty( apirResult._processMessage ) ) {

			// Building the node list also updates the cached wallet and card limit, so the result
			// popup must open before the next confirmation.
			StartCoroutine( this._objPopup.openAnimetion( PopupManager.PopupKey.CardHolderBoxUpReslut , this.createNodeInfoListCardLimitUpResult( apirResult ) ) );
			// User information is refreshed on both branches, so the shared state held by
			// SceneManager follows the server either way.
			StartCoroutine( SingletonMonoBehaviour< SceneManager >.Instance.userInformationApi() );

		} else {
			//エラーハンドリング
			StartCoroutine( SingletonMonoBehaviour< SceneManager >.Instance.userInformationApi() );
		}
	}

	/// <summary>
	/// グラシュ枠の実行ボタンを押した時
	/// </summary>
	private void actionPopupButtonEquipLimitUp() {
		this._objPopup.setTouchProtection( true );
		this._objPopup.closeAnimetion();

		// The result is handled in apiResultEquipmentLimitUp when the request completes.
		StartCoroutine( SingletonMonoBehaviour< ApiManager >.Instance.requestApi( Api.Url.EXE_USE_ITEM_EQUIPMENT_LIMIT_UP , this.apiResultEquipmentLimitUp ) );
	}

	/// <summary>
	/// グラシュ枠拡張
	/// </summary>
	/// <param name="apiResult">APIの結果</param>
	private void apiResultEquipmentLimitUp( ApiResult apiResult ) {
		if( string.IsNullOrEmpty( apiResult._processMessage ) ) {
			
			// Reuses the card result popup key, since its title and single OK button serve every
			// limit-up result.
			StartCoroutine( this._objPopup.openAnimetion( PopupManager.PopupKey.CardHolderBoxUpReslut , this.createNodeInfoListEquipmentLimitUpResult( apiResult ) ) );
			StartCoroutine( SingletonMonoBehaviour< SceneManager >.Instance.userInformationApi() );

		} else {
			//エラーハンドリング
			StartCoroutine( SingletonMonoBehaviour< SceneManager >.Instance.userInformationApi() );
		}
	}

	/// <summary>
	/// 宿舎枠の実行ボタンを押した時
	/// </summary>
	private void actionPopupButtonBoxLimitUp() {
		this._objPopup.setTouchProtection( true );
		this._objPopup.closeAnimetion();

		// The result is handled in apiResultBoxLimitUp when the request completes.
		StartCoroutine( SingletonMonoBehaviour< ApiManager >.Instance.requestApi( Api.Url.EXE_USE_ITEM_DEPOSIT_LIMIT_UP , this.apiResultBoxLimitUp ) );
	}

	/// <summary>
	/// ボックス枠拡張
	/// </summary>
	/// <param name="apirResult">APIの結果</param>
	private void apiResultBoxLimitUp( ApiResult apirResult ) {
		if( string.IsNullOrEmpty( apirResult._processMessage ) ) {
			
			// Also shown under the shared result popup key. Its contents come from
			// createNodeInfoListBoxLimitUpResult.
			StartCoroutine( this._objPopup.openAnimetion( PopupManager.PopupKey.CardHolderBoxUpReslut , this.createNodeInfoListBoxLimitUpResult( apirResult ) ) );
			StartCoroutine( SingletonMonoBehaviour< SceneManager >.Instance.userInformationApi() );

		} else {
			//エラーハンドリング
			StartCoroutine( SingletonMonoBehaviour< SceneManager >.Instance.userInformationApi() );
		}
	}

	/// <summary>
	/// 所持虹ダイヤ数確認ポップアップを表示
	/// </summary>
	/// <param name="apiResult">APIの結果</param>
	private void actionPopupButtonWalletCheck( ApiResult apiResult ) {
		// Called as the API callback. Building the node list also overwrites the cached wallet
		// with the fresh value.
		StartCoroutine( this._objPopup.openAnimetion( PopupManager.PopupKey.UserWalletCheck , this.createNodeInfoListWalletCheck( apiResult ) ) );
	}

	/// <summary>
	/// Receives the pressed ShopButtonInfo as self. Before pushing the scene, it stores in Cache
	/// the setting the next scene reads.
	/// </summary>
	private void ChangeNextScene (object self) {
		var info = self as ShopButtonInfo;
		var scene = info.NextScene;
		// For the exchange shop, the flag picks the shop id. Flag true stores 2 and flag false
		// stores 1, so the two exchange buttons open different shops.
		if (scene == SceneManager.Scenes.ExchangeShop) {
			if (info.IsItemPayment) {
				Cache.getInstance().set( DefsCache.ExchangeShop.SHOP_ID, 2 );
			} else {
				Cache.getInstance().set( DefsCache.ExchangeShop.SHOP_ID, 1 );
			}
		}
		else if (scene == SceneManager.Scenes.Purchase) {
			// For the purchase scene, the flag itself is stored under IS_BEGINNER.
			Cache.getInstance().set( DefsCache.Purchase.IS_BEGINNER, info.IsItemPayment );
		}
		// Every path, including scenes with no cache setting, ends by pushing the scene.
		SingletonMonoBehaviour< SceneManager >.Instance.pushScene( scene );
	}

	//NodeInfoList関連

	/// <summary>
	/// カードボックス上限解放ポップアップ用のノードインフォリストを作成
	/// </summary>
	/// <returns>カードボックス上限解放ポップアップ用のノードインフォリスト</returns>
	private NodeInfoList createNodeInfoListCardLimitUp() {

		// Previews the wallet after spending, clamped at zero. For example, a wallet of 3 with a
		// cost of 5 previews 0 instead of -2.
		int afterWallet = this.userWallet - Defs.ITEM_CARD_LIMITUP_USE_NUM >= 0 ?  this.userWallet - Defs.ITEM_CARD_LIMITUP_USE_NUM : 0;
		// The new limit is the cached limit plus one step. Nothing here checks it against the cap.
		var afterMaxCardCount = userCardLimit + Defs.ITEM_CARD_LIMITUP_COUNT;
		// Only the displayed text is capped. With a step of 5, a limit of 195 shows a blue 200,
		// while 198 gives 203 > 200 and shows the pink "at limit" text instead of a number.
		var afterMaxCardCountStr = afterMaxCardCount <= this._charaLimitCount ? "<color='" + Defs.FONT_COLOR_CODE_BLUE + "'>" + afterMaxCardCount.ToString() + "</color>" : "<color='" + Defs.FONT_COLOR_CODE_PINK + "'>上限値です</color>";

		NodeInfoList 		nodeInfoList 	= new NodeInfoList (); 
		List< NodeInfo > 	nodeInfos 	= new List< NodeInfo > ();

		// Each string becomes one centred line of the popup. The colour tags are kept inside the
		// text for the text model to render.
		List<string> textList = new List<string> {
			DefsStr.ConceptName.WALLER_ITEM + "を<color='" + Defs.FONT_COLOR_CODE_PINK + "'>1</color>個使用して",
			DefsStr.ConceptName.CARD + "上限数を<color='" + Defs.FONT_COLOR_CODE_PINK + "'>5</color>解放しますか？",
			"<color='" + Defs.FONT_COLOR_CODE_PINK + "'>※最大上限数は" + this._charaLimitCount.ToString() + "です</color>",
			DefsStr.ConceptName.WALLER_ITEM + "所持数：" + this.userWallet + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME + "<color='" + Defs.FONT_COLOR_CODE_PINK + "'> → </color>" + afterWallet + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME,
			DefsStr.ConceptName.CARD + "上限：" + userCardLimit + "<color='" + Defs.FONT_COLOR_CODE_PINK + "'> → </color>" + afterMaxCardCountStr
		};

		List< Dictionary < string , object > > textDicList = new List< Dictionary< string , object > > ();

		// Every line gets the same alignment and font size, as a dictionary in the shape
		// CreateTextModel.DeSerialize reads.
		foreach (var text in textList) {
			var dic = new Dictionary<string, object> {
				{ "text", text },
				{ "alignment", "center" },
				{ "fontSize", 20 },
			};
			textDicList.Add( dic );
		}

		// All lines go into one NodeInfo using the popup text view. Each line is one TEXT node,
		// added in textList order.
		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
		foreach( Dictionary< string , object > dic in textDicList ) {
			CreateTextModel textm = new CreateTextModel();
			textm.DeSerialize( dic );
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodeData._data = textm;
			nodeInfo._nodeDataList.Add( nodeData );
		}
		nodeInfos.Add ( nodeInfo );

		// The returned list always holds exactly one NodeInfo.
		nodeInfoList._nodeInfoList = nodeInfos;

		return nodeInfoList;
	}

	/// <summary>
	/// カードボックス上限解放結果ポップアップ用のノードインフォリストを作成
	/// </summary>
	/// <returns>カードボックス上限解放結果ポップアップ用のノードインフォリスト</returns>
	private NodeInfoList createNodeInfoListCardLimitUpResult( ApiResult apirResult ) {

		// Moves the cached counts forward locally so the next confirmation previews from the new
		// values. The popup itself shows the server's numbers read below.
		this.userWallet -= Defs.ITEM_CARD_LIMITUP_USE_NUM;
		this.userCardLimit += Defs.ITEM_CARD_LIMITUP_COUNT;

		// The result popup shows the after-wallet and after-limit values returned by the server,
		// not the locally adjusted fields.
		int afterWalletCount 		= JsonObject.GetIntegerForKey( apirResult._data , DefsJsonKey.ItemExeCardLimitUp.AFTER_WALLET );
		int afterCardMaxCount 		= JsonObject.GetIntegerForKey( apirResult._data , DefsJsonKey.ItemExeCardLimitUp.AFTER_CARD_MAX);

		NodeInfoList 		nodeInfoList 	= new NodeInfoList (); 
		List< NodeInfo > 	nodeInfos 	= new List< NodeInfo > ();

		List<string> textList = new List<string> {
			string.Empty,
			"所持できる" + DefsStr.ConceptName.CARD + "数上限を解放しました",
			DefsStr.ConceptName.WALLER_ITEM + "所持数：" + afterWalletCount + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME,
			"選手数上限：" + afterCardMaxCount,
		};

		List< Dictionary < string , object > > textDicList = new List< Dictionary< string , object > > ();

		foreach (var text in textList) {
			var dic = new Dictionary<string, object> {
				{ "text", text },
				{ "alignment", "center" },
				{ "fontSize", 20 },
			};
			textDicList.Add( dic );
		}

		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
		foreach( Dictionary< string , object > dic in textDicList ) {
			CreateTextModel textm = new CreateTextModel();
			textm.DeSerialize( dic );
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodeData._data = textm;
			nodeInfo._nodeDataList.Add( nodeData );
		}
		nodeInfos.Add ( nodeInfo );

		nodeInfoList._nodeInfoList = nodeInfos;

		return nodeInfoList;
	}

	/// <summary>
	/// グラシュ上限解放ポップアップ用のノードインフォリストを作成
	/// </summary>
	/// <returns>グラシュ上限解放ポップアップ用のノードインフォリスト</returns>
	private NodeInfoList createNodeInfoListGurashuLimitUp() {

		// Same preview as the card confirmation, but built on the cached equipment limit and
		// checked against the 200 cap for this kind.
		int afterWallet = this.userWallet - Defs.ITEM_CARD_LIMITUP_USE_NUM >= 0 ?  this.userWallet - Defs.ITEM_CARD_LIMITUP_USE_NUM : 0;
		var afterMaxCardCount = _gurashuMax + Defs.ITEM_CARD_LIMITUP_COUNT;
		// With a step of 5, a cached 196 gives 201, which is above 200, so the pink "at limit"
		// text replaces the number.
		var afterMaxCardCountStr = afterMaxCardCount <= this._gurashuLimitCount ? "<color='" + Defs.FONT_COLOR_CODE_BLUE + "'>" + afterMaxCardCount.ToString() + "</color>" : "<color='" + Defs.FONT_COLOR_CODE_PINK + "'>上限値です</color>";

		NodeInfoList 		nodeInfoList 	= new NodeInfoList (); 
		List< NodeInfo > 	nodeInfos 	= new List< NodeInfo > ();

		List<string> textList = new List<string> {
			DefsStr.ConceptName.WALLER_ITEM + "を<color='" + Defs.FONT_COLOR_CODE_PINK + "'>1</color>個使用して",
			DefsStr.ConceptName.GURASHU + "上限数を<color='" + Defs.FONT_COLOR_CODE_PINK + "'>5</color>解放しますか？",
			"<color='" + Defs.FONT_COLOR_CODE_PINK + "'>※最大上限数は" + this._gurashuLimitCount.ToString() + "です</color>",
			DefsStr.ConceptName.WALLER_ITEM + "所持数：" + this.userWallet + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME + "<color='" + Defs.FONT_COLOR_CODE_PINK + "'> → </color>" + afterWallet + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME,
			DefsStr.ConceptName.GURASHU + "上限：" + _gurashuMax + "<color='" + Defs.FONT_COLOR_CODE_PINK + "'> → </color>" + afterMaxCardCountStr
		};

		List< Dictionary < string , object > > textDicList = new List< Dictionary< string , object > > ();

		foreach (var text in textList) {
			var dic = new Dictionary<string, object> {
				{ "text", text },
				{ "alignment", "center" },
				{ "fontSize", 20 },
			};
			textDicList.Add( dic );
		}

		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
		foreach( Dictionary< string , object > dic in textDicList ) {
			CreateTextModel textm = new CreateTextModel();
			textm.DeSerialize( dic );
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodeData._data = textm;
			nodeInfo._nodeDataList.Add( nodeData );
		}
		nodeInfos.Add ( nodeInfo );

		nodeInfoList._nodeInfoList = nodeInfos;

		return nodeInfoList;
	}

	/// <summary>
	/// グラシュ上限解放結果ポップアップ用のノードインフォリストを作成
	/// </summary>
	/// <returns>グラシュ上限解放結果ポップアップ用のノードインフォリスト</returns>
	private NodeInfoList createNodeInfoListEquipmentLimitUpResult( ApiResult apiResult ) {

		// Updates the cached wallet and equipment limit by the same amounts the confirmation
		// previewed.
		this.userWallet -= Defs.ITEM_CARD_LIMITUP_USE_NUM;
		this._gurashuMax += Defs.ITEM_CARD_LIMITUP_COUNT;

		int afterWalletCount 		= JsonObject.GetIntegerForKey( apiResult._data , DefsJsonKey.ItemExeCardLimitUp.AFTER_WALLET );
		// The new equipment limit is read from the AFTER_EQUIP_MAX key of the response.
		int afterCardMaxCount 		= JsonObject.GetIntegerForKey( apiResult._data , DefsJsonKey.ItemExeCardLimitUp.AFTER_EQUIP_MAX);

		NodeInfoList 		nodeInfoList 	= new NodeInfoList (); 
		List< NodeInfo > 	nodeInfos 	= new List< NodeInfo > ();

		List<string> textList = new List<string> {
			string.Empty,
			"所持できる" + DefsStr.ConceptName.GURASHU + "数上限を解放しました",
			DefsStr.ConceptName.WALLER_ITEM + "所持数：" + afterWalletCount + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME,
			"グラシュ数上限：" + afterCardMaxCount,
		};

		List< Dictionary < string , object > > textDicList = new List< Dictionary< string , object > > ();

		foreach (var text in textList) {
			var dic = new Dictionary<string, object> {
				{ "text", text },
				{ "alignment", "center" },
				{ "fontSize", 20 },
			};
			textDicList.Add( dic );
		}

		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
		foreach( Dictionary< string , object > dic in textDicList ) {
			CreateTextModel textm = new CreateTextModel();
			textm.DeSerialize( dic );
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodeData._data = textm;
			nodeInfo._nodeDataList.Add( nodeData );
		}
		nodeInfos.Add ( nodeInfo );

		nodeInfoList._nodeInfoList = nodeInfos;

		return nodeInfoList;
	}

	/// <summary>
	/// ボックス上限値アップ用のノードインフォリストを作成
	/// </summary>
	/// <returns>ボックス上限値アップ用のノードインフォリスト</returns>
	private NodeInfoList createNodeInfoListBoxLimitUp() {

		// The box preview uses its own step constant, ITEM_BOX_LIMITUP_COUNT, and checks against
		// the 500 cap.
		int afterWallet 	= this.userWallet - Defs.ITEM_CARD_LIMITUP_USE_NUM >= 0 ?  this.userWallet - Defs.ITEM_CARD_LIMITUP_USE_NUM : 0;
		int afterMaxCount	= _depositMax + Defs.ITEM_BOX_LIMITUP_COUNT;
		// For example, with a step of 5, a cached 498 gives 503 > 500 and shows the "at limit"
		// text, while 495 shows a blue 500.
		var afterMaxCountStr = afterMaxCount <= this._depositLimitCount ? "<color='" + Defs.FONT_COLOR_CODE_BLUE + "'>" + afterMaxCount.ToString() + "</color>" : "<color='" + Defs.FONT_COLOR_CODE_PINK + "'>上限値です</color>";

		NodeInfoList 		nodeInfoList 	= new NodeInfoList (); 
		List< NodeInfo > 	nodeInfos 	= new List< NodeInfo > ();

		List<string> textList = new List<string> {
			DefsStr.ConceptName.WALLER_ITEM + "を<color='" + Defs.FONT_COLOR_CODE_PINK + "'>1</color>個使用して",
			DefsStr.ConceptName.BOX + "上限を<color='" + Defs.FONT_COLOR_CODE_PINK + "'>5</color>解放しますか？",
			"<color='" + Defs.FONT_COLOR_CODE_PINK + "'>※最大上限数は" + this._depositLimitCount.ToString() + "です</color>",
			DefsStr.ConceptName.WALLER_ITEM + "所持数：" + this.userWallet + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME + "<color='" + Defs.FONT_COLOR_CODE_PINK + "'> → </color>" + afterWallet + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME,
			DefsStr.ConceptName.BOX + "上限：" + _depositMax + "<color='" + Defs.FONT_COLOR_CODE_PINK + "'> → </color>" + afterMaxCountStr
		};

		List< Dictionary < string , object > > textDicList = new List< Dictionary< string , object > > ();

		foreach (var text in textList) {
			var dic = new Dictionary<string, object> {
				{ "text", text },
				{ "alignment", "center" },
				{ "fontSize", 20 },
			};
			textDicList.Add( dic );
		}

		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
		foreach( Dictionary< string , object > dic in textDicList ) {
			CreateTextModel textm = new CreateTextModel();
			textm.DeSerialize( dic );
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodeData._data = textm;
			nodeInfo._nodeDataList.Add( nodeData );
		}
		nodeInfos.Add ( nodeInfo );
		nodeInfoList._nodeInfoList = nodeInfos;

		return nodeInfoList;
	}

	/// <summary>
	/// ボックス上限解放結果ポップアップ用のノードインフォリストを作成
	/// </summary>
	/// <returns>ボックス上限解放結果ポップアップ用のノードインフォリスト</returns>
	private NodeInfoList createNodeInfoListBoxLimitUpResult( ApiResult apirResult ) {

		// Advances the cached box limit by the box step constant, matching the preview in
		// createNodeInfoListBoxLimitUp.
		this.userWallet -= Defs.ITEM_CARD_LIMITUP_USE_NUM;
		this._depositMax += Defs.ITEM_BOX_LIMITUP_COUNT;

		int afterWalletCount 		= JsonObject.GetIntegerForKey( apirResult._data , DefsJsonKey.ItemExeCardLimitUp.AFTER_WALLET );
		// The new box limit comes from a key in DefsJsonKey.CardBox, unlike the other two results.
		int afterDepositMax		 	= JsonObject.GetIntegerForKey( apirResult._data , DefsJsonKey.CardBox.AFTER_DEPOSIT_MAX);

		NodeInfoList 		nodeInfoList 	= new NodeInfoList (); 
		List< NodeInfo > 	nodeInfos 	= new List< NodeInfo > ();

		List<string> textList = new List<string> {
			string.Empty,
			DefsStr.ConceptName.BOX + "上限を解放しました",
			DefsStr.ConceptName.WALLER_ITEM + "所持数：" + afterWalletCount + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME,
			"宿舎上限：" + afterDepositMax,
		};

		List< Dictionary < string , object > > textDicList = new List< Dictionary< string , object > > ();

		foreach (var text in textList) {
			var dic = new Dictionary<string, object> {
				{ "text", text },
				{ "alignment", "center" },
				{ "fontSize", 20 },
			};
			textDicList.Add( dic );
		}

		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
		foreach( Dictionary< string , object > dic in textDicList ) {
			CreateTextModel textm = new CreateTextModel();
			textm.DeSerialize( dic );
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodeData._data = textm;
			nodeInfo._nodeDataList.Add( nodeData );
		}
		nodeInfos.Add ( nodeInfo );

		nodeInfoList._nodeInfoList = nodeInfos;

		return nodeInfoList;
	}

	/// <summary>
	/// Returns padding of four spaces plus two spaces per missing digit. For len 2 and max 4, that
	/// is 4 + 2×2 = 8 spaces. When len equals or exceeds max, only the base four spaces are
	/// returned, since the loop does not run.
	/// </summary>
	public string ArrangeDigits(int len , int max)
	{
		string returnStr = "    ";

		if (max - len == 0) {
			return returnStr;
		}

		for (int i = 0; i < max -len; i++) {
			returnStr += "  "; 
		}
		return returnStr;
	}
		

	/// <summary>
	/// 所持虹ダイヤ数確認ポップアップ用のノードインフォリストを作成
	/// </summary>
	/// <returns>所持虹ダイヤ数確認ポップアップ用のノードインフォリスト</returns>
	private NodeInfoList createNodeInfoListWalletCheck( ApiResult userInfoApiResult ) {

		// Reads user_info from the fresh response and refreshes the cached wallet before the lines
		// below use it.
		Dictionary< string , object > data = JsonObject.GetJsonDicForKey( userInfoApiResult._data , "user_info" );
		this.userWallet    = JsonObject.GetIntegerForKey(data, "wallet");

		NodeInfoList 		nodeInfoList 	= new NodeInfoList (); 
		List< NodeInfo > 	nodeInfos 	= new List< NodeInfo > ();

		// Each amount is padded against the digit count of the total. The total line always gets
		// four spaces. For a total of 1200 and a paid amount of 50, the paid line gets 8 spaces.
		// If a part has more digits than the total, it still gets four.
		List<string> textList = new List<string> {
			string.Empty,
			"合計虹ダイヤ" + ArrangeDigits(this.userWallet.ToString().Length , this.userWallet.ToString().Length) + this.userWallet + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME,
			"有償虹ダイヤ" + ArrangeDigits(JsonObject.GetIntegerForKey( data , "wallet_pay" ).ToString().Length , this.userWallet.ToString().Length) + JsonObject.GetIntegerForKey( data , "wallet_pay" ) + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME,
			"無償虹ダイヤ" + ArrangeDigits(JsonObject.GetIntegerForKey( data , "wallet_free" ).ToString().Length , this.userWallet.ToString().Length) + JsonObject.GetIntegerForKey( data , "wallet_free" ) + DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME,
			"<color='#f63699'>" + "※" + DefsStr.ConceptName.WALLER_ITEM + "は無配布分から先に消費されます</color>",
		};

		List< Dictionary < string , object > > textDicList = new List< Dictionary< string , object > > ();

		// Same line format as every other popup: centred, font size 20, one dictionary per line.
		foreach (var text in textList) {
			var dic = new Dictionary<string, object> {
				{ "text", text },
				{ "alignment", "center" },
				{ "fontSize", 20 },
			};
			textDicList.Add( dic );
		}

		// Wraps the five lines in a single popup text view, the same layout the limit-up popups
		// use.
		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
		foreach( Dictionary< string , object > dic in textDicList ) {
			CreateTextModel textm = new CreateTextModel();
			textm.DeSerialize( dic );
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			nodeData._data = textm;
			nodeInfo._nodeDataList.Add( nodeData );
		}
		nodeInfos.Add ( nodeInfo );

		nodeInfoList._nodeInfoList = nodeInfos;

		return nodeInfoList;
	}

}
