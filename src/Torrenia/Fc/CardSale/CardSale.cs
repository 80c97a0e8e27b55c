/*
 * Drives the card or equipment sale screen. openScene reads the cached card type, fetches the
 * user's cards or equipment, routes the model's thumbnail taps to selectThumbnail, and sets up
 * sorting, the scroll view, the buttons and the popups before the slide-in animation plays. Each
 * tap toggles an item's select flag and keeps the shared selection list, capped at 50, in step
 * with the count and gold labels and the button state. The confirmation popup's OK button calls
 * exeCardSale. On a successful sale the result popup opens, sold items are flagged as deleted and
 * the selection is reset.
 */
using Api;
using Torrenia.Fc.Card;
using Torrenia.Fc.Sort;
using static Torrenia.Fc.Test.Card.CardSort;
using Torrenia.Fc.Test.Thumbnail;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using JsonFx.Json;

namespace Torrenia.Fc.CardSale {
	public class CardSale : MonoBehaviourBase {
		[SerializeField]
		private CardSaleThumbnailScrollView _thumbnailScrollView;
		[SerializeField]
		private CardSalePopup _popUp;
		[SerializeField]
		private Fc.Sort.CardSort _cardSort;
		[SerializeField]
		private PopupManager _objSalePopup;
		[SerializeField]
		private SlideItem _objSlideItem;
		[SerializeField]
		private Text _objSelectUnitText;
		[SerializeField]
		private Text _objGetGoldText;
		[SerializeField]
		private CardSaleButtons _buttonsView;
		[SerializeField]
		private Text _emptyText;

		/// <summary>
		/// Cap on selected items; a tap beyond it is undone, and the count label then reads
		/// "50/50".
		/// </summary>
		private const int MAXSALE_NUM = 50;

		private Defs.CardType _cardType;

		private CardSaleModel _model;
		private List<Test.Card.CardSort.CardSortType> _sortList;
		/// <summary>
		/// Items marked for sale, in tap order; every handler that changes it also rewrites the
		/// count and gold labels and the button state.
		/// </summary>
		private List<ThumbnailBaseInfo> _selectThumbnailInfoList = new List<ThumbnailBaseInfo>();
		private List<CreateThumbnailNode> _selectList = new List<CreateThumbnailNode>();

		public override  IEnumerator openScene () {
			ApiResult callback = null;
			_cardType = CardCompositionCache.getCardType ();

			// Equipment screen only: waits for the tutorial filter check and sets the empty-list
			// text.
			if(_cardType == Defs.CardType.Equipment) {
				//チュートリアル中であればフィルタボタンを表示する
				yield return StartCoroutine (SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial ());

				_emptyText.text = "グラシュを所持していません";
			}

			// クラス初期化
			_model = new CardSaleModel (_cardType);

			// サムネイルクリック遷移シーン制御
			changeSceneName();

			// API通信:カード情報取得
			if (_cardType == Defs.CardType.Character) {
				// requestApi hands its result to the callback; this coroutine is awaited, so
				// callback is filled before FetchThumbnailInfos reads it.
				yield return StartCoroutine (SingletonMonoBehaviour<ApiManager>.Instance.requestApi (Url.GET_USER_CARD_LIST, (ApiResult result) => {
					callback = result;
				}));
				// The loading indicator stays up until endLoading, after the scroll view, buttons
				// and popups are set up.
				SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading ();

				yield return StartCoroutine (_model.FetchThumbnailInfos (callback, CardInfo.CardStatusId.CardId));
				
			} else {
				yield return StartCoroutine (SingletonMonoBehaviour<ApiManager>.Instance.requestApi (Url.GET_USER_EQUIPMENT_LIST, (ApiResult result) => {
					callback = result;
				}));
				SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading ();

				yield return StartCoroutine (_model.FetchThumbnailInfos (callback, CardInfo.CardStatusId.EquipmentId));

				_sortList = _cardSort._equipmentSortList;
			}

			// クラススクロール初期化
			_model.OnSelectThumbnailAsObservable ().Subscribe (x => selectThumbnail (x));

			//カード・装備フィルタークラス初期化
			StartCoroutine (_cardSort.setModel(_model, _sortList));

			// サムネイルスクロールコンテンツ初期化
			yield return _thumbnailScrollView.Initialize (_model).ToYieldInstruction ();

			// 倉庫ボタン制御
			_buttonsView.initialize ();

			// 売却ポップアップ系初期化
			initializationPopup ();

			// 売却確定ポップアップの選択リストによるボタン制御
			_buttonsView.interactableButtonsBySelectListCount (0);

			// ローディング非表示
			SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading ();

			// 画面アニメション
			_objSlideItem.animetionInSide ();
			// Skips one frame before polling _isPlayAnimation, then polls every frame;
			// ChangeEndFlg runs only once the slide-in is over.
			yield return null;
			while (_objSlideItem._isPlayAnimation){
				yield return null;
			}

			//アニメーションの完了後に描画処理を行う
			_thumbnailScrollView.ChangeEndFlg();
		}

		private void longPressThumbnail(Torrenia.Fc.Thumbnail.ThumbnailBaseInfo info){
		}

		// サムネイルタップで売却対象の選択
		//entityを変えて(Cardならinfo.Card～)書く必要があるので、二重に分けた。
		private void selectThumbnail(ThumbnailBaseInfo info){
			// Card branch: an item that is in use or locked cannot be toggled, but the labels and
			// buttons are still refreshed.
			if ( info._Type == ItemType.Card ){
				//セットされていないなら、かつロックされていないなら
				if ( !info._Card._CardVariableData._isUseFlg && !info._Card._UserCard._LockFlg ){
					//selectFlagを反転させる
					info._Card._CardVariableData._selectFlg = !info._Card._CardVariableData._selectFlg;
					if ( info._Card._CardVariableData._selectFlg ){
						//最大選択数よりリストが小さいなら
						if( MAXSALE_NUM > _selectThumbnailInfoList.Count ){
							_selectThumbnailInfoList.Add(info);
						}
						else{
							info._Card._CardVariableData._selectFlg = false;
						}
					}
					else{
					    //	カード削除
						int id = info._Card._UserCard._UserCardId;
						// Deselection rebuilds the list without that user card id, rather than
						// removing the exact object.
						_selectThumbnailInfoList = _selectThumbnailInfoList.Where(arg => arg._Card._UserCard._UserCardId != id).ToList();
					}
				}

				//売却ゴールド数を初期化
				int saleMoney = 0;
				//カードが送られてきたら実行
				foreach (var x in _selectThumbnailInfoList) {
					// The total is recomputed from the whole list on every tap; with cards priced
					// 100 and 250 selected, the labels read "2/50" and "350".
					saleMoney += x._Card._CardMaster.Price;
				}

				_objSelectUnitText.text = _selectThumbnailInfoList.Count.ToString () + "/" + MAXSALE_NUM;
				_objGetGoldText.text = saleMoney.ToString ();

				// 売却確定ポップアップの選択リストによるボタン制御
				_buttonsView.interactableButtonsBySelectListCount (_selectThumbnailInfoList.Count);
			}			
			else{
				selectEquipmentThumbnail( info );
			}

			// サムネイルスクロールコンテンツ更新
			_thumbnailScrollView.Reload(); 
		}
		
		/// <summary>
		/// Equipment counterpart of the card branch: only the lock flag blocks a toggle, the same
		/// 50-item cap applies, deselection filters by user equipment id, and the totals use the
		/// equipment master price.
		/// </summary>
		private void selectEquipmentThumbnail(ThumbnailBaseInfo info){
			if ( !info._Equipment._UserEquipment._LockFlg ){
				info._Equipment._EquipmentVariableData._selectFlg = !info._Equipment._EquipmentVariableData._selectFlg;
				if ( info._Equipment._EquipmentVariableData._selectFlg ){
					if( MAXSALE_NUM > _selectThumbnailInfoList.Count ){
						_selectThumbnailInfoList.Add(info);
					}
					else{
						info._Equipment._EquipmentVariableData._selectFlg = false;
					}
				}
				else if ( _cardType == Defs.CardType.Character ){
					int id = info._Equipment._UserEquipment._UserEquipmentId;
					_selectThumbnailInfoList = _selectThumbnailInfoList.Where(arg => arg._Equipment._UserEquipment._UserEquipmentId != id).ToList();
				}
				else{
					int id = info._Equipment._UserEquipment._UserEquipmentId;
					_selectThumbnailInfoList = _selectThumbnailInfoList.Where(arg => arg._Equipment._UserEquipment._UserEquipmentId != id).ToList();
				}
			}
			
			//売却ゴールド数を初期化
			int saleMoney = 0;

			//グラシュが送られてきたら実行
			foreach (var x in _selectThumbnailInfoList) {
				saleMoney += x._Equipment._EquipmentMaster.Price;
			}

			_objSelectUnitText.text = _selectThumbnailInfoList.Count.ToString () + "/" + MAXSALE_NUM;
			_objGetGoldText.text = saleMoney.ToString ();

			// 売却確定ポップアップの選択リストによるボタン制御
			_buttonsView.interactableButtonsBySelectListCount (_selectThumbnailInfoList.Count);
		}
		
		/// <summary>
		/// Flags are cleared before Reload so the redrawn cells show as unselected; the list itself
		/// is emptied afterwards, and the labels reset to "0/50" and "0".
		/// </summary>
		public void clearThumbnail() {
			// 全選択リストイテレート
			foreach ( var info in _selectThumbnailInfoList){
				if ( info._Type == ItemType.Card ){
					info._Card._CardVariableData._selectFlg = false;
				}
				else{
					info._Equipment._EquipmentVariableData._selectFlg = false;
				}
			}

			// サムネイルスクロールコンテンツ更新
			_thumbnailScrollView.Reload();
			_selectThumbnailInfoList.Clear();

			// 売却確定ポップアップの選択リストによるボタン制御
			_buttonsView.interactableButtonsBySelectListCount (0);

			_objSelectUnitText.text = "0/" + MAXSALE_NUM;
			_objGetGoldText.text = "0";
		}
		
		public override IEnumerator closeScene(SceneManager.Scenes nextScene) {
			// animetionOutSide returns the wait in seconds; caches and sprite references are
			// released only after the slide-out.
			yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
			CommonObject.Instance._ThumbnailSpriteManager.clear();
			_model.clear();
			// 倉庫ボタンクラスクリア
			_buttonsView.clear();
		}

		// ポップアップ初期化
		private void initializationPopup() {
			// ポップアップViewを設定
			_objSalePopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
			
			// ポップアップレイヤーの設定
			List<PopupButtonModel> popupButtonModelList = new List<PopupButtonModel>();
			// The close handler drops the touch protection that cardSaleApi turns on before
			// opening this popup.
			popupButtonModelList.Add(new PopupButtonModel("閉じる", "btn_on"
				, delegate(){
					_objSalePopup.setTouchProtection(false);
					_objSalePopup.closeAnimetion();
				}));
			PopupButtonModelList popupButtonModel = new PopupButtonModelList();
			// Registered under the key "result", which cardSaleApi passes to openAnimetion.
			popupButtonModel.setModel("result", "結果", popupButtonModelList, null);
			List<PopupButtonModelList> screenPopupButtonModelList = new List<PopupButtonModelList>();
			screenPopupButtonModelList.Add(popupButtonModel);
			_objSalePopup.setButtonModelList(screenPopupButtonModelList);

			//ポップアップの初期化
			_popUp.setModel(_model);
			// OK in the confirmation popup starts the sale request.
			_popUp._OkButton.onClick.AddListener (exeCardSale);
			_popUp._CloseButton.onClick.AddListener (delegate {
				_popUp.startCloseAnimation(false);
			});

		}
		
		public void openConfirmation(){
			if (_cardType == Defs.CardType.Character) {
            	//セットされているカードが送られたら
            	bool result =  _selectThumbnailInfoList.Where(arg => arg._Card._UserCard._SetUserEquipmentId != 0).FirstOrDefault() != null ? true : false;
            	_popUp.setBodyText ( result );
				_popUp.startOpenAnimation(_selectThumbnailInfoList.ToArray());
            }
            //装備が送られたら
            else {
				//セットされている装備が送られたら
				bool result = _selectThumbnailInfoList.Where(arg => arg._Equipment._UserEquipment._SetUserCardId != 0).FirstOrDefault() != null ? true : false;
				_popUp.setBodyText ( result );
				_popUp.startOpenAnimation(_selectThumbnailInfoList.ToArray());
			}
		}

		public void exeCardSale() {
			StartCoroutine(cardSaleApi());
		}

		// カードを売却するAPIを呼び出す
		private IEnumerator cardSaleApi() {
			ApiResult result = null;

			//カードを指定して送る際
			if (_cardType == Defs.CardType.Character) {
				// User_CardId
				List<int> userCardIds = _selectThumbnailInfoList.Select(arg => arg._Card._UserCard._UserCardId ).ToList();

				// 送信JsonData化
				var query = new Dictionary<string, object>() {
					{"id", userCardIds }
				};

				// APIリクエストを送り、serverから値を持ってくる
				yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Url.EXE_CARD_SALE, (ApiResult apiResult) => {
					result = apiResult;
				}, query));
			} else {
				//User_EquipmentId
				List<int> userEquipmentIds = _selectThumbnailInfoList.Select(arg => arg._Equipment._UserEquipment._UserEquipmentId).ToList();

				//送信JsonData化
				var query = new Dictionary<string, object>() {
					{ "user_equipment_id", userEquipmentIds }
				};

				// APIリクエストを送り、serverから値を持ってくる
				yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Url.EXE_USER_EQUIPMENT_SALE, (ApiResult apiResult) => {
					result = apiResult;
				}, query));
			}

            // Only an OK status changes anything; otherwise the selection and the labels stay as
            // they were.
            if(result._apiStatus == ApiResult.STATUS.OK) {
				// 現在の獲得ゴールドを獲得
				SingletonMonoBehaviour<SceneManager>.Instance._MoneyPoint = JsonObject.GetIntegerForKey(result._data, "money");

				//売却ポップアップ文章生成
				List<Dictionary<string, object>> paramDictionaryList = GetPopupTextList ();

				NodeInfoList nodeInfoList = new NodeInfoList ();
				NodeInfo nodeInfo = new NodeInfo ();
				nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;

				// Each dictionary becomes one text node of the single result popup view.
				foreach(var param in paramDictionaryList){											
					CreateTextModel createTextModel = new CreateTextModel();
					createTextModel.DeSerialize(param);	
					NodeInfo.NodeData nodeData = new NodeInfo.NodeData ();
					nodeData._data = createTextModel;
					nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
					nodeInfo._nodeDataList.Add(nodeData);
				}

				// Closes the confirmation popup first; the coroutine then waits until the result
				// popup has finished opening before touching the selection.
				_popUp.startCloseAnimation (true);
				
				// ポップアップ処理
				nodeInfoList._nodeInfoList.Add(nodeInfo);
				_objSalePopup.setTouchProtection(true);
				yield return StartCoroutine(_objSalePopup.openAnimetion("result", nodeInfoList, false));
				
				// 削除処理
				foreach ( var x in _selectThumbnailInfoList ){
					if ( x._Type == ItemType.Card ){
						x._Card._CardVariableData._isDelFlg = true;
					}
					else {
						x._Equipment._EquipmentVariableData._isDelFlg = true;
					}
				}
				_selectThumbnailInfoList.Clear();

				// Listソート
				_model.sort();
				
				// サムネイルスクロールコンテンツ更新
				_thumbnailScrollView.UpdateContents().ToYieldInstruction();
				
				// 倉庫ボタン制御
				_buttonsView.interactableButtonsBySelectListCount(0);

				_objSelectUnitText.text = "0/" + MAXSALE_NUM;
				_objGetGoldText.text = "0";
			}
		}

		// ポップアップ文章テンプレート返却
		private List<Dictionary<string, object>> GetPopupTextList() {
			// Three centered lines at font size 30: an empty spacer line, the message for this
			// card type, and the current money.
			List<Dictionary<string, object>> list;	

			if(_cardType == Defs.CardType.Character) {
				list = new List<Dictionary<string, object>>();
				list.Add(new Dictionary<string, object>() {
					{ "text", string.Empty },
					{ "alignment", "center" },
					{ "fontSize", 30 }
				});
				list.Add(new Dictionary<string, object>() {
					{ "text", DefsStr.ConceptName.CARD + "を引退しました" },
					{ "alignment", "center" },
					{ "fontSize", 30 }
				});
				list.Add(new Dictionary<string, object>() {
					{ "text", "所持ゴールド : " + SingletonMonoBehaviour<SceneManager>.Instance._MoneyPoint},
					{ "alignment", "center" },
					{ "fontSize", 30 }
				});
			} else {
				list = new List<Dictionary<string, object>>();
				list.Add(new Dictionary<string, object>() {
					{ "text", string.Empty },
					{ "alignment", "center" },
					{ "fontSize", 30 }
				});
				list.Add(new Dictionary<string, object>() {
					{ "text", "グラシュを売却しました"},
					{ "alignment", "center" },
					{ "fontSize", 30 }
				});
				list.Add(new Dictionary<string, object>() {
					{ "text", "所持ゴールド : " + SingletonMonoBehaviour<SceneManager>.Instance._MoneyPoint},
					{ "alignment", "center" },
					{ "fontSize", 30 }
				});
			}

			return list;
		}

		private void changeSceneName() {
			// Sets where the back button leads for this screen; any other card type leaves it
			// unchanged.
			switch (_cardType) {
			case Defs.CardType.Character:
				SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName (BackSceneButton.SceneNames.CardSale);
				break;
			case Defs.CardType.Equipment:
				SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName (BackSceneButton.SceneNames.EquipmentSale);
				break;
			}
		}
	}
}
