/*
 * Shows the evolution confirmation scene for either a card or an equipment item, chosen by the
 * type stored in CardCompositionCache. openScene gathers evolution master data and the user's item
 * list, from the API after the tutorial or from TutorialCache during it, then fills
 * CardEvolutionModel and loads thumbnails and item asset bundles before the view is laid out and
 * the confirmation popup is registered. The popup's OK button sends the evolution request. On
 * success the response is cached and the evolution animation scene is pushed. Card and equipment
 * differ only in their API URLs, ID keys, master tables and popup text.
 */
using System.Collections;
using System.Collections.Generic;
using Extensions;
using UnityEngine;

public class CardEvolution : MonoBehaviourBase
{
    [SerializeField] private PopupManager _objPopup;
    [SerializeField] private SlideItem _objSlideItem;
    [SerializeField] private CardEvolutionView _cardEvolutionView;

    /// <summary>
    /// User card ID or user equipment ID, depending on _cardType; it is set once in openScene.
    /// </summary>
    private int _selectUserCardId;
    private Defs.CardType _cardType;

    /// <summary>
    /// Filled by openScene; every later step, including the popup text and the request parameters,
    /// reads its _userCardInfo and evolution material data.
    /// </summary>
    private CardEvolutionModel _cardEvelutionModel = new CardEvolutionModel();


    /// <summary>
    /// The atlas set up here is released again in closeScene.
    /// </summary>
    public override IEnumerator openScene()
    {
        //アトラスを初期化
        Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager.initialize();

        _cardType = CardCompositionCache.getCardType();
        _selectUserCardId = (_cardType == Defs.CardType.Card)
            ? CardCompositionCache.getSelectUserCardId()
            : CardCompositionCache.getSelectUserEquipmentId();

        Dictionary<string, object> evolutionMasterData = null;
        Dictionary<string, object> userCardList = null;

        // Tutorial players get no live API data; the evolution info and item list come from
        // TutorialCache after the tutorial check request.
        if (SceneManager.Instance._isTutorialClear)
        {
            ApiResult result = null;
            // Always fetches the user item list; its _data becomes userCardList below.
            yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_USER_ITEM_LIST, callback => { result = callback; }));

            // An evolution list already cached by the composition flow is reused, and the request
            // below runs only when none is stored.
            ApiResult apiResult = (_cardType == Defs.CardType.Card)
                ? CardCompositionCache.getUserCardApiResult()
                : CardCompositionCache.getUserEquipmentApiResult();

            if (apiResult == null)
            {
                string apiName = (_cardType == Defs.CardType.Card)
                    ? Api.Url.GET_CARD_EVOLUTION_LIST
                    : Api.Url.GET_USER_EQUIPMENT_EVO_LIST;

                yield return
                    StartCoroutine(
                        ApiManager.Instance.requestApi(apiName, callback => { apiResult = callback; }));
            }

            evolutionMasterData = apiResult._data;
            userCardList = result._data;
        }
        else
        {
            Dictionary<string, object> param = new Dictionary<string, object>
            {
                {"tutorial_id", (int) DefsTutorial.ID.EQUIPMENT_EVOLUTION_BEFORE}
            };
            // The enumerator is yielded directly rather than passed to StartCoroutine, so Unity
            // runs it to completion as a nested coroutine before going on.
            yield return ApiManager.Instance.requestApi(Api.Url.TUTORIAL_CHECK_EXE, null, param);

            evolutionMasterData = SingletonMonoBehaviour<TutorialCache>.Instance.getTutorialEvoInfoCache();
            userCardList = SingletonMonoBehaviour<TutorialCache>.Instance.getTutorialUserItemCache();
        }

        //このシーンで使用するapi結果を変数に突っ込んで使用
        _cardEvelutionModel.DeSerialize(_selectUserCardId, evolutionMasterData, userCardList, _cardType);

        //マスタ情報を表示に必要な分だけメンバ変数に展開
        if (_cardType == Defs.CardType.Card)
        {
            // The master data is cached first so that createPopupText can later look up the card
            // by primary key.
            CacheMasterDataManager.setCardRelatedMasterDataList(evolutionMasterData);
            yield return
                StartCoroutine(
                    Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey
                        .CardThumbnail,
                        JsonObject.GetListJsonDicForKey(evolutionMasterData, DefsJsonKey.Card.MASTER)));

            // The model must already be deserialized here, because the thumbnail ID is read from
            // _userCardInfo.
            yield return
                Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager.setThumbnailSpriteList(
                    new List<int>
                    {
                        _cardEvelutionModel._userCardInfo._Card.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.CardId)
                    },
                    Torrenia.Fc.Thumbnail.ThumbnailSpriteManager.ThumbnailType.CARD);
        }
        else
        {
            CacheMasterDataManager.setEquipmentMasterDataList(evolutionMasterData);
            yield return
                StartCoroutine(
                    Torrenia.Fc.CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey
                        .EquipmentThumbnail,
                        JsonObject.GetListJsonDicForKey(evolutionMasterData, DefsJsonKey.Equipment.MASTER)));

            yield return
                Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager.setEquipThumbnailSpriteList(
                    new List<int>
                    {
                        _cardEvelutionModel._userCardInfo._Card.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.EquipmentId)
                    });

            // For equipment, the back button is redirected to the EquipmentEvolution scene.
            SceneManager.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.EquipmentEvolution);
        }

        //ベースと素材に必要なサムネイル読み込み
        List<int> itemIdList = new List<int>();
        // Collects unique evolution item IDs, so materials listing item IDs 5, 5 and 7 load only 5
        // and 7.
        foreach (Dictionary<string, object> jsonObj in _cardEvelutionModel._evolutionMaterialList)
        {
            int itemId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Evolve.EVOLVE_ITEM_ID);
            if (!itemIdList.Contains(itemId))
            {
                itemIdList.Add(itemId);
            }
        }

        // アイテムロード
        yield return
            StartCoroutine(Torrenia.Fc.CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item,
                itemIdList, true));

        //座標など反映
        _cardEvolutionView.DeSerialize(_cardEvelutionModel);

        // Runs last, because the popup's title and button set depend on _cardType being known.
        initPopup();
    }

    public override IEnumerator openAnimation()
    {
        _objSlideItem.animetionInSide();
        yield return true;
    }

    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        // animetionOutSide returns a duration in seconds, and the wait lets the slide-out finish
        // before the atlas is cleared.
        yield return new WaitForSeconds(_objSlideItem.animetionOutSide());

        //アトラスを破棄
        Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager.clear();
    }

    /// <summary>
    /// Its name is the string key that ties the popup registered in initPopup to the one opened in
    /// onClickConfirmation.
    /// </summary>
    private enum PopupKey
    {
        Confirmation
    }

    /// <summary>
    /// Registers one popup model with a Close button that only closes it and an OK button that
    /// calls onClickEvolExe; the title text depends on whether a card or equipment is evolving.
    /// </summary>
    private void initPopup()
    {
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
        List<PopupButtonModelList> popupModelList = new List<PopupButtonModelList>();
        PopupButtonModelList popupModelA = new PopupButtonModelList();
        List<PopupButtonModel> buttonModelA = new List<PopupButtonModel>();
        buttonModelA.Add(new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, "btn_off",
            _objPopup.closeAnimetion));
        buttonModelA.Add(new PopupButtonModel(DefsStr.PopupButtonText.OK, "btn_on", onClickEvolExe));

        if (_cardType == Defs.CardType.Card)
        {
            popupModelA.setModel(PopupKey.Confirmation.ToString(),
                DefsStr.ConceptName.CARD_EVOLUTION + "確認",
                buttonModelA);
        }
        else
        {
            popupModelA.setModel(PopupKey.Confirmation.ToString(),
                "進化確認",
                buttonModelA);
        }

        popupModelList.Add(popupModelA);
        _objPopup.setButtonModelList(popupModelList);
    }


    /// <summary>
    /// Builds the popup's text lines as dictionaries. For a card these are a blank line, the
    /// question and the name in pink. For equipment they are the question, the name, a blank line
    /// and two red warning lines.
    /// </summary>
    private List<Dictionary<string, object>> createPopupText()
    {
        List<Dictionary<string, object>> returnModelList = new List<Dictionary<string, object>>();
        Dictionary<string, object> cardMaster = null;

        if (_cardType == Defs.CardType.Card)
        {
            Torrenia.Fc.Card.CardInfo cardInfo = _cardEvelutionModel._userCardInfo._Card;
            // The lookup relies on setCardRelatedMasterDataList having run in openScene; the
            // equipment branch relies on setEquipmentMasterDataList in the same way.
            cardMaster = CacheMasterDataManager.getCardMasterByPrimaryKey(
                cardInfo.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.CardId));
        }
        else
        {
            cardMaster = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(
                _cardEvelutionModel._userCardInfo._Card.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.EquipmentId));
        }

        CardMasterModel cardMasterModel = new CardMasterModel();
        cardMasterModel.DeSerialize(cardMaster);

        if (_cardType == Defs.CardType.Card)
        {
            returnModelList.Add(CreateText.createPopupText(string.Empty, "center"));
            returnModelList.Add(
                CreateText.createPopupText(
                    "選択した" + DefsStr.ConceptName.CARD + "を" + DefsStr.ConceptName.CARD_EVOLUTION +
                    "しますか？", "center"));
            returnModelList.Add(
                CreateText.createPopupText("<color=#f63699ff>" + cardMasterModel._name + "</color>",
                    "center"));
        }
        else
        {
            returnModelList.Add(CreateText.createPopupText("選択したグラシュを進化しますか？", "center"));
            returnModelList.Add(
                CreateText.createPopupText("<color=#f63699ff>" + cardMasterModel._name + "</color>",
                    "center"));
            returnModelList.Add(CreateText.createPopupText(string.Empty, "center"));
            returnModelList.Add(
                CreateText.createPopupText("<color=red>進化することで装備条件を満たせなくなる場合、</color>",
                    "center"));
            returnModelList.Add(CreateText.createPopupText("<color=red>グラシュは自動的に外れます。</color>",
                "center"));
        }

        return returnModelList;
    }

    /// <summary>
    /// Enables touch protection and opens the Confirmation popup with one text view holding one
    /// text node for each line from createPopupText; initPopup must have registered that key first.
    /// </summary>
    public void onClickConfirmation()
    {
        _objPopup.setTouchProtection(true);
        NodeInfoList nodeInfoList = new NodeInfoList();
        List<Dictionary<string, object>> returnModelList = new List<Dictionary<string, object>>();

        returnModelList = createPopupText();

        NodeInfo nodeInfoA = new NodeInfo();
        nodeInfoA._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
        foreach (Dictionary<string, object> returnModel in returnModelList)
        {
            CreateTextModel infoModel = new CreateTextModel();
            infoModel.DeSerialize(returnModel);
            NodeInfo.NodeData nodeDataA = new NodeInfo.NodeData();
            nodeDataA._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
            nodeDataA._data = infoModel;
            nodeInfoA._nodeDataList.Add(nodeDataA);
        }

        nodeInfoList._nodeInfoList.Add(nodeInfoA);
        StartCoroutine(_objPopup.openAnimetion(PopupKey.Confirmation.ToString(), nodeInfoList));
    }

    //ポップアップで実行ボタンに対するレスポンスを設定
    private void onClickEvolExe()
    {
        if (SceneManager.Instance._isTutorialClear)
        {
            // The evolve ID is stored as an object in the master dictionary, so it is turned into
            // a string and parsed back to int.
            Dictionary<string, object> param = new Dictionary<string, object>()
            {
                {
                    Api.AddParamKey.EXE_CARD_EVOLUTION_EVOL_ID,
                    int.Parse(_cardEvelutionModel._evolutionMaterialMaster[
                            DefsJsonKey.Evolve.EVOLVE_ID]
                        .ToString())
                }
            };

            // Cards send the user card ID as the base and equipment sends the user equipment ID;
            // both use the same parameter key but different URLs.
            if (_cardType == Defs.CardType.Card)
            {
                param.Add(Api.AddParamKey.EXE_CARD_EVOLUTION_BASE_ID,
                    _cardEvelutionModel._userCardInfo._Card.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.UserCardId));

                StartCoroutine(
                    ApiManager.Instance.requestApi(Api.Url.EXE_CARD_EVOLUTION, nextScene, param));
            }
            else
            {
                param.Add(Api.AddParamKey.EXE_CARD_EVOLUTION_BASE_ID,
                    _cardEvelutionModel._userCardInfo._Card.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.UserEquipmentId));
                StartCoroutine(
                    ApiManager.Instance.requestApi(Api.Url.EXE_USER_EQUIPMENT_EVO, nextScene, param));
            }
        }
        else
        {
            // During the tutorial no request is sent and the animation scene opens directly.
            nextSceneByTutorial();
        }
    }

    private void nextSceneByTutorial()
    {
        _objPopup.closeAnimetion();
        SceneManager.Instance.pushScene(SceneManager.Scenes.CardEvolutionAnim);
    }

    /// <summary>
    /// Callback for the evolution request. The popup is closed whatever the result, but the result
    /// is cached and the scene advances only when the call succeeded and the process status is OK.
    /// </summary>
    private void nextScene(ApiResult callback)
    {
        _objPopup.closeAnimetion();
        if (callback._isSuccess && (int) callback._processStatus == (int) ApiResult.PROCESS_STATUS.OK)
        {
            setExeCache(callback._data);
            SceneManager.Instance.pushScene(SceneManager.Scenes.CardEvolutionAnim);
        }
    }

    /// <summary>
    /// Stores the evolution response under the CARD_EVOLUTION_RESULT cache key.
    /// </summary>
    public static void setExeCache(Dictionary<string, object> jsonObj)
    {
        Cache.getInstance().set(DefsCache.ApiResultData.CARD_EVOLUTION_RESULT, jsonObj);
    }
}
