/*
 * The root of the CardCompositionMaterial scene, for cards and gear alike. openScene takes the
 * base that CardComposition cached (the user card or user equipment id and the list it came from;
 * the result screen drops the list, so it is asked again), shows the base and lists the materials
 * of its kind through the model and the scroll view. A tap picks or drops a material; the
 * confirmation popup shows the picked ones, and its OK sends the power up or limit break and goes
 * to the animation scene that the card path goes to.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.Test.Thumbnail;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.CardCompositionMaterial
{
    public class CardCompositionMaterialScene : MonoBehaviourBase
    {
        [SerializeField]
        private CardCompositionMaterialThumbnailScrollView _thumbnailScrollView;

        [SerializeField]
        private Fc.Thumbnail.CardCompositionMaterialBaseThumbnailView _baseThumbnailView;

        [SerializeField]
        private CardCompositionMaterialPopup _popup;

        private CardCompositionMaterialModel _model;

        private Defs.CardType _cardType;

        private Defs.CompoProcessType _compoProcessType;

        private int _baseId;

        private List<ThumbnailBaseInfo> _selectList = new List<ThumbnailBaseInfo>();

        public override IEnumerator openScene()
        {
            _compoProcessType = CardCompositionCache.getCompoProcessType();
            _cardType = CardCompositionCache.getCardType();
            bool isCard = _cardType == Defs.CardType.Card;
            yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());
            SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);

            _baseId = isCard ? CardCompositionCache.getSelectUserCardId() : CardCompositionCache.getSelectUserEquipmentId();
            ApiResult callback = isCard ? CardCompositionCache.getUserCardApiResult() : CardCompositionCache.getUserEquipmentApiResult();
            if (callback == null) {
                yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
                    isCard ? Api.Url.GET_USER_CARD_LIST : Api.Url.GET_USER_EQUIPMENT_LIST, (ApiResult result) => {
                    callback = result;
                }));
            }
            if (isCard) {
                CacheMasterDataManager.setCardRelatedMasterDataList(callback._data);
            } else {
                CacheMasterDataManager.setEquipmentMasterDataList(callback._data);
            }

            _model = new CardCompositionMaterialModel(_compoProcessType, _cardType);
            yield return StartCoroutine(_model.FetchThumbnailInfos(callback, _baseId));

            // The base view reads the base's row of the list with its master, and its frame from the sprites.
            CommonObject.Instance._ThumbnailSpriteManager.initialize();
            var baseInfo = new Fc.Thumbnail.ThumbnailBaseInfo();
            baseInfo.DeSerialize(isCard ? Fc.Thumbnail.ThumbnailType.Card : Fc.Thumbnail.ThumbnailType.Equipment,
                JsonObject.GetListJsonDicForKey(callback._data, isCard ? DefsJsonKey.Thumbnail.USER_CARD_LIST : DefsJsonKey.Equipment.USER_EQUIPMENT_LIST)
                .Find(x => JsonObject.GetIntegerForKey(x, isCard ? DefsJsonKey.Card.USER_CARD_ID : DefsJsonKey.Equipment.USER_EQUIPMENT_ID) == _baseId));
            _baseThumbnailView.UpdateView(baseInfo);

            _model.OnClickThumbnailAsObservable().Subscribe(x => clickThumbnail(x)).AddTo(this);
            yield return _thumbnailScrollView.Initialize(_model).ToYieldInstruction();

            _popup.setModel(_model);
            _popup.SetOkButtonAction(() => StartCoroutine(compositionApi()));
            _popup._CloseButton.onClick.AddListener(() => _popup.startCloseAnimation(false));
        }

        /// <summary>
        /// A material in use (a card in a team, a gear on a card) or locked is not taken (the list shades
        /// them); at most the process type's count.
        /// </summary>
        private void clickThumbnail(ThumbnailBaseInfo info)
        {
            if (_selectList.Contains(info)) {
                _selectList.Remove(info);
            } else if (_cardType == Defs.CardType.Card ? !(info._Card._UserCard._UseFlg || info._Card._UserCard._LockFlg) : !(info._Equipment._UserEquipment._UseFlg || info._Equipment._UserEquipment._LockFlg)) {
                if (_selectList.Count < Defs.cardCompositionMaterialLimitCount[_compoProcessType]) {
                    _selectList.Add(info);
                }
            }
            _thumbnailScrollView.SetSelectInfoItems(_selectList.Count > 0 ? _selectList : null);
        }

        /// <summary>
        /// 強化ボタン: 選択した素材で確認ポップアップを開く
        /// </summary>
        public void openConfirmation()
        {
            if (_selectList.Count > 0) {
                _popup.startOpenAnimation(_selectList.ToArray());
            }
        }

        private IEnumerator compositionApi()
        {
            bool isLimitBreak = _compoProcessType == Defs.CompoProcessType.LimitBreak;
            string api;
            if (_cardType == Defs.CardType.Card) {
                api = isLimitBreak ? Api.Url.EXE_CARD_LIMIT_BREAK : Api.Url.EXE_CARD_COMPOSITION;
            } else {
                api = isLimitBreak ? Api.Url.EXE_USER_EQUIPMENT_LIMIT_BREAK : Api.Url.EXE_USER_EQUIPMENT_COMPOSITION;
            }
            Dictionary<string, object> param = new Dictionary<string, object>
            {
                { "base", _baseId },
                { "mtrl", _selectList.Select(x => _cardType == Defs.CardType.Card ? x._Card._UserCard._UserCardId : x._Equipment._UserEquipment._UserEquipmentId).ToList() }
            };

            ApiResult callback = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(api, (ApiResult result) => {
                callback = result;
            }, param));

            if (callback._apiStatus == ApiResult.STATUS.OK) {
                CacheMasterDataManager.setCardRelatedMasterDataList(callback._data);
                Cache.getInstance().set(DefsCache.ApiResultData.CARD_COMPOSITION_RESULT, callback._data);
            }

            SceneManager.Instance.slideOutMainMenu(true, true);
            _popup.startCloseAnimation(false);
            SceneManager.Instance.pushScene(isLimitBreak ? SceneManager.Scenes.CardLimitBreackAnim : SceneManager.Scenes.CardCompositionAnim);

            yield return StartCoroutine(SceneManager.Instance.userInformationApi());
        }
    }
}
