/*
 * Runs the card book scene. On open it requests the card list, builds a CardBookModel of card
 * thumbnails and fills the scroll view with it. It then caches the equipment list, starts the
 * equipment fetch in the background and waits for the slide-in animation. A tap on a thumbnail
 * reaches OnShortPressIcon through the model's open-detail stream. For an obtained card it
 * requests detail data and shows BookDetailWindow; for obtained equipment it opens the equipment
 * window. On close the slide-out animation finishes before the equipment window and the model are
 * cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UniRx;
using UniRx.Triggers;

using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc.Card.CardDetailWindow;

namespace Torrenia.Fc.CardBook {
	public class CardBook : MonoBehaviourBase {

		[SerializeField]
		private BookDetailWindow _detailWindow;

        [SerializeField]
        private EquipmentDetailWindow _equipmentDetailWindow;

		[SerializeField]
		private SlideItem		_objSlideItem;

		//キャラ・装備選択ボタン
		[SerializeField]
		private CardBookThumbnailScrollView _thumbnailScrollView;
		[SerializeField]
		private ButtonEx _charaButton;
		[SerializeField]
		private ButtonEx _equipButton;

		private CardBookManager _cardBookManager;
        private CardBookModel _model;

        public override IEnumerator openScene() {

			SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu( true, true );
			// Each request callback stores its result here. The result is read only after the
			// yield on that request coroutine has returned.
			ApiResult _callback = null;

            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_CARD_BOOK_LIST,
                (ApiResult result) => { _callback = result; }));

            _model = new CardBookModel();

            // The model must exist and hold card thumbnails before the scroll view is initialized
            // with it below.
            yield return StartCoroutine(_model.FetchThumbnailInfos(_callback, ItemType.Card));
            _model.OnOpenDetailWindowAsObservable().Subscribe(x => { OnShortPressIcon(x); }).AddTo(this);

            yield return _thumbnailScrollView.Initialize(_model).ToYieldInstruction();
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_BOOK_EQUIPMENT_LIST,
                (ApiResult result) => { _callback = result; }));
            // The equipment response is stored in the master data cache before equipmentFetch
            // starts. That coroutine is not awaited, so the scene opening goes on while it runs.
            CacheMasterDataManager.setEquipmentMasterDataList(_callback._data);
            StartCoroutine(equipmentFetch());

            _objSlideItem.animetionInSide();
            yield return null;

            // Checks once per frame until the slide-in animation flag clears.
            while (_objSlideItem._isPlayAnimation) {
                yield return null;
            }            
            
            _thumbnailScrollView.changeFlg(); // スクロールリストを有効に強制的に変更(何故か実行しないとドラッグ出来ない)
		}

        private IEnumerator equipmentFetch()
        {
            ApiResult _callback = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_BOOK_EQUIPMENT_LIST,
                (ApiResult result) => { _callback = result; }));
            // The character and equipment buttons are subscribed only here, after the equipment
            // response arrives. Until then they have no handler from this class.
            _equipmentDetailWindow.initialize(false);
            _charaButton.OnClickAsObservable().Subscribe(_ => changeViewItem(Defs.CardType.Character)).AddTo(this);
            _equipButton.OnClickAsObservable().Subscribe(_ => changeViewItem(Defs.CardType.Equipment)).AddTo(this);

            yield return StartCoroutine(_model.FetchThumbnailInfos(_callback, ItemType.Equipment));
          
        }

		public override IEnumerator closeScene( SceneManager.Scenes nextScene ) {
			// The value returned by animetionOutSide is used as the wait in seconds, so clearing
			// happens only after that delay.
			yield return new WaitForSeconds( _objSlideItem.animetionOutSide() );
            _equipmentDetailWindow.clear();
            _model.clear();
		}

		/// <summary>
		/// 一つのアイコンがタップ入力された場合
		/// </summary>
		/// <param name="info"></param>
		private void OnShortPressIcon( ThumbnailBaseInfo info ) {
			if( info == null ) {
				return;
			}

			//とりあえず持っているものかチェックする
			if( info._Type == ItemType.Card)
			{
				if( info._GetFlg ) {
                    StartCoroutine(GetDetailData(info));
				}

			}
			else if (info._Type == ItemType.Equipment)
			{
				if (info._GetFlg) {
                    StartCoroutine(_equipmentDetailWindow.openBookDetailWindow(info));

				}

			}
		}

		/// <summary>
		/// カードデータ取得
		/// </summary>
		private IEnumerator GetDetailData( ThumbnailBaseInfo info ) {

            if (info._GetFlg)
            {
                // The detail request sends only the card's master ID, under the key card_id.
                var param = new Dictionary<string, object>()
                {
                    {"card_id",info._Card._CardMaster.CardId}
                };
                ApiResult _callback = null;

                yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_CARD_BOOK_DETAIL,
                    (ApiResult result) => { _callback = result; }, param));

                // The response data is deserialized into a new detail model and passed straight to
                // the detail window.
                CardBookDetailModel BookDetailModel = new CardBookDetailModel();
                BookDetailModel.DeSerialize(_callback._data);
                OnOpenDetailWindow(BookDetailModel);
            }
		}

		/// <summary>
		/// キャラ・装備切り替え時の処理
		/// </summary>
		/// <param name="cardType"></param>
		private void changeViewItem(Defs.CardType cardType){
            _model.updateCardType(cardType);
            // The button for the type now shown is disabled and the other is enabled. This way
            // only the type not on screen can be selected.
            if (cardType == Defs.CardType.Character)
            {
                _charaButton.interactable = false;
                _equipButton.interactable = true;

            }
            else
            {
                _charaButton.interactable = true;
                _equipButton.interactable = false;
            }
		}
        public void OnOpenDetailWindow(CardBookDetailModel _model)
        {
            // The window object is activated first, and then its SetData coroutine runs on this
            // component.
            _detailWindow.gameObject.SetActive(true);
            StartCoroutine(_detailWindow.SetData(_model));
        }

	}

}
