/*
 * Runs the opponent-selection screen for user battles. openScene fetches the battle list, stores
 * its card master data, checks battle points, loads card thumbnails and builds one list whose
 * nodes call selectOpponent when tapped. selectOpponent records the tapped player's mid and
 * fetches that player's deck, which is shown in the "Opponent" confirmation popup prepared by
 * initializationPopup. Pressing OK writes the chosen mid to the cache and moves on to support
 * selection, which reads it back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UserBattleSelectOpponent : MonoBehaviourBase
{
    [SerializeField]
    private CreateNodeList _objViewList;
    [SerializeField]
    private SlideItem _objSlideItem;
    [SerializeField]
    private PopupManager _objPopup;
    [SerializeField]
    private CardAssetBundleManager _cardAssetBundleManager;

    /// <summary>
    /// Mid of the last tapped opponent. selectOpponent sets it, and it is written to the cache only
    /// when OK is pressed, so a cancelled pick is simply overwritten by the next tap.
    /// </summary>
    private int _selectOpponent;

    public override IEnumerator openScene()
    {
        yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());

        ApiResult callback = null;

        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.
            requestApi(Api.Url.GET_USER_BATTLE_LIST,
                (ApiResult result) =>
                {
                    callback = result;
                }
            ));

        // The whole battle-list response is passed here. The same dictionary is read again below
        // for the BP cost, the card master list and the opponent list.
        CacheMasterDataManager.setCardRelatedMasterDataList(callback._data);

        int useBP = JsonObject.GetIntegerForKey(callback._data, DefsJsonKey.UserBattle.USE_BP);
        // Compares the player's battle points with the cost in the response. For example, holding
        // 2 BP against a cost of 3 opens the BP item popup, whose callback returns to Home.
        // Opening the popup does not end this coroutine, so thumbnails and the list are still
        // built.
        if (SceneManager.Instance._BattlePoint < useBP)
        {
            ItemPopUp.openPopup(this.transform, ItemModel.SubCategory.BP, null, () =>
            {
                SceneManager.Instance.pushScene(SceneManager.Scenes.Home);
            });
        }


        // Waits until thumbnails for every card in the card master list have loaded, and only then
        // creates the opponent list.
        yield return StartCoroutine(
            _cardAssetBundleManager.load(
                AssetBundleUseBase.AssetBundleDataKey.CardThumbnail,
                JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Card.MASTER)
            )
        );

        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
        _objViewList.create(setOpponent(callback._data));
        initializationPopup();
        yield return true;
    }

    public override IEnumerator openAnimation()
    {
        _objSlideItem.animetionInSide();
        yield return true;
    }

    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
    }

    /// <summary>
    /// Registers one popup keyed "Opponent" with two buttons: the first only plays the close
    /// animation, and the second runs changeNextScene. getOpponentDeckInfo opens the popup by that
    /// same key, so the two strings must stay equal.
    /// </summary>
    void initializationPopup()
    {
        //ポップアップパネル　ボタン
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.COMPETITION_COMFIRM_DIALOG);

        List<PopupButtonModelList> pModelList = new List<PopupButtonModelList>();
        List<PopupButtonModel> btnModelList = new List<PopupButtonModel>();
        PopupButtonModelList model = new PopupButtonModelList();

        btnModelList.Add(
            new PopupButtonModel("キャンセル", "btn_on",
                new UnityEngine.Events.UnityAction(_objPopup.closeAnimetion))
        );

        btnModelList.Add(
            new PopupButtonModel("OK", "btn_on",
                new UnityEngine.Events.UnityAction(changeNextScene))
        );

        model.setModel("Opponent", "対戦相手の確認", btnModelList, null);
        pModelList.Add(model);
        _objPopup.setButtonModelList(pModelList);
    }

    /// <summary>
    /// Handles taps on a list node. self must be a CreateCompetitionPlayerNode; otherwise the cast
    /// yields null and reading _mid throws. Touch protection is turned on here and turned off again
    /// in changeNextScene.
    /// </summary>
    private void selectOpponent(object self)
    {
        CreateCompetitionPlayerNode model = self as CreateCompetitionPlayerNode;
        _selectOpponent = model._mid;

        _objPopup.setTouchProtection(true);

        StartCoroutine(getOpponentDeckInfo(self));
    }

    private IEnumerator getOpponentDeckInfo(object self)
    {
        CreateCompetitionPlayerNode model = self as CreateCompetitionPlayerNode;
        Dictionary<string, object> param = new Dictionary<string, object>
        {
            { "mid", model._mid }
        };
        ApiResult callback = null;

        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.
            requestApi(Api.Url.GET_USER_BATTLE_DECK_INFO,
                (ApiResult result) =>
                {
                    callback = result;
                },
                param
            ));

        while (callback._apiStatus != ApiResult.STATUS.OK)
        {
            yield return null;
        }

        // The fetched result becomes a one-node list built by setOpponentDetail, shown in the
        // "Opponent" popup.
        StartCoroutine(_objPopup.openAnimetion("Opponent" , setOpponentDetail(callback)));
    
    }

    void changeNextScene()
    {
        _objPopup.closeAnimetion();
        _objPopup.setTouchProtection(false);

        // This cache entry hands the choice to UserBattleSelectSupport, which sends this mid with
        // its supporter-list request.
        Cache.getInstance().set(DefsCache.UserBattle.SELECT_OPPONENT_MID, _selectOpponent);
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleSelectSupport);
    }

    /// <summary>
    /// Builds one NodeInfo holding a COMPETITION_PLAYER_NODE for each entry of the battle user
    /// list; three users give one view with three nodes. Each user dictionary is changed in place:
    /// the action-name list and the full skill master list are added, and every node shares those
    /// same two list objects. Dictionary.Add throws if a key already exists, so the same response
    /// can't go through here twice.
    /// </summary>
    NodeInfoList setOpponent(Dictionary<string, object> apiResult)
    {
        NodeInfoList infoList = new NodeInfoList();

        List<string> action = new List<string>
        {
            DefsClient.ViewAction.SELECT_OPPONENT //方法名
        };

        List<Dictionary<string, object>> userInfoList = JsonObject.GetListJsonDicForKey(apiResult, DefsJsonKey.UserBattle.BATTLE_USER_LIST);
        List<Dictionary<string, object>> skillMasters = JsonObject.GetListJsonDicForKey(apiResult, DefsJsonKey.UserBattle.SKILL_MASTER);

        //NodeInfo単体構築
        NodeInfo nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.COMPETITION_PLAYER_VIEW;

        foreach (var data in userInfoList)
        {
            data.Add(DefsClient.NodeDataKey.ACTION, action);
            data.Add(DefsJsonKey.UserBattle.SKILL_MASTER, skillMasters);

            var createCompetitionPlayerNodeModel = new CreateCompetitionPlayerNodeModel();

            createCompetitionPlayerNodeModel.DeSerialize(data);
            //構築したNode設定
            NodeInfo.NodeData item = new NodeInfo.NodeData();
            item._prfabName = DefsClient.NodeDataPrefabPaths.COMPETITION_PLAYER_NODE;
            item._data = createCompetitionPlayerNodeModel;
            nodeInfo._nodeDataList.Add(item);
        }

        infoList._nodeInfoList.Add(nodeInfo);
        // A single delegate serves all nodes; selectOpponent receives the tapped node.
        infoList._actionList.Add(new UnityEngine.Events.UnityAction<object>(selectOpponent));

        return infoList;
    }

    /// <summary>
    /// Wraps the deck-info response into one OPPONENT_INFORMATION_VIEW node for the confirmation
    /// popup.
    /// </summary>
    public NodeInfoList setOpponentDetail(ApiResult result)
    {
        NodeInfoList infoList = new NodeInfoList();

        //NodeInfo単体構築
        NodeInfo nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.OPPONENT_INFORMATION_VIEW;
        CreateOpponentInformationViewNodeModel model = new CreateOpponentInformationViewNodeModel();

        model.DeSerialize(result._data);
        //構築したNode設定
        NodeInfo.NodeData item = new NodeInfo.NodeData();
        item._prfabName = DefsClient.NodeDataPrefabPaths.OPPONENT_INFORMATION_VIEW_NODE;
        item._data = model;
        nodeInfo._nodeDataList.Add(item);

        infoList._nodeInfoList.Add(nodeInfo);

        return infoList;
    }
}
