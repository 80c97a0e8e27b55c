/*
 * Runs the support-selection screen that follows opponent selection. openScene waits on
 * supportApi, which gets the candidates either from the server, using the opponent mid cached by
 * the previous screen, or from the tutorial cache while the tutorial is not yet cleared. The
 * data's card masters and thumbnails are then loaded, and setSupport builds one list of friends
 * followed by other supporters. Tapping any entry runs changeNextScene, which caches the chosen
 * supporter and moves on to deck selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UserBattleSelectSupport : MonoBehaviourBase
{

    [SerializeField]
    private CreateNodeList _objViewList;
    [SerializeField]
    private SlideItem _objSlideItem;
    [SerializeField]
    private CardAssetBundleManager _cardAssetBundleManager;

    public override IEnumerator openScene()
    {
        yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());
        yield return StartCoroutine(supportApi());
        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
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

    private IEnumerator supportApi()
    {
        Dictionary<string, object> data = null;

        // Once the tutorial is cleared, the list comes from the server. Before that, prepared
        // tutorial data is used, and its user cards are also stored, which the server path does
        // not do.
        if (SceneManager.Instance._isTutorialClear)
        {
            ApiResult callback = null;
            Dictionary<string, object> param = new Dictionary<string, object>
            {
                { Api.AddParamKey.GET_USER_SUPPORTER_LIST_ID, Cache.getInstance().get(DefsCache.UserBattle.SELECT_OPPONENT_MID) }
            };

            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.
                requestApi(Api.Url.GET_USER_SUPPORTER_LIST,
                    (ApiResult result) =>
                    {
                        callback = result;
                    },
                    param
                ));

            data = callback._data;
        }
        else
        {
            data = SingletonMonoBehaviour<TutorialCache>.Instance.getUserBattleSelectSupportCache();
            CacheMasterDataManager.setUserCardDataList(data);
        }

        // Both branches meet here, so master data, thumbnails and the list are built the same way
        // whatever the data source.
        CacheMasterDataManager.setCardRelatedMasterDataList(data);

        yield return StartCoroutine(
            _cardAssetBundleManager.load(
                AssetBundleUseBase.AssetBundleDataKey.CardThumbnail,
                JsonObject.GetListJsonDicForKey(data, DefsJsonKey.Card.MASTER)
            )
        );
        _objViewList.create(setSupport(data));
    }

    /// <summary>
    /// self must be a CreateUserBattleSupportNode. Both the supporter's mid and its serialized
    /// model are cached for the deck screen.
    /// </summary>
    private void changeNextScene(object self)
    {

        CreateUserBattleSupportNode model = self as CreateUserBattleSupportNode;
        Cache.getInstance().set(DefsCache.UserBattle.SELECT_SUPPORT_MID, model._mid);
        Cache.getInstance().set(DefsCache.UserBattle.SUPPORT_CARD_JSONOBJ_DATA, model._model.Serialize());
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleSelectDeck);
    }

    /// <summary>
    /// Puts friends first and other supporters after them, all in a single NodeInfo with the same
    /// node prefab. For example, two friends and three supporters give five nodes, with the friends
    /// at positions 0 and 1. Each entry dictionary gets the action-name list added in place, so an
    /// entry that already holds that key makes Add throw.
    /// </summary>
    NodeInfoList setSupport(Dictionary<string, object> apiResult)
    {
        NodeInfoList infoList = new NodeInfoList();

        List<string> action = new List<string>
        {
            DefsClient.ViewAction.CHANGE_NEXT_SCENE //方法名
        };

        //NodeInfo単体構築
        NodeInfo nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.USER_BATTLE_SUPPORT_VIEW;

        var supportUserBattleSupport = JsonObject.GetListJsonDicForKey(apiResult, DefsJsonKey.UserBattle.FRIEND_LIST);

        foreach (var data in supportUserBattleSupport)
        {
            data.Add(DefsClient.NodeDataKey.ACTION, action);

            var createUserBattleSupportNodeModel = new CreateUserBattleSupportNodeModel();

            createUserBattleSupportNodeModel.DeSerialize(data);
            //構築したNode設定
            NodeInfo.NodeData item = new NodeInfo.NodeData();
            item._prfabName = DefsClient.NodeDataPrefabPaths.USER_BATTLE_SUPPORT_NODE;
            item._data = createUserBattleSupportNodeModel;
            nodeInfo._nodeDataList.Add(item);
        }

        var userBattleSupport = JsonObject.GetListJsonDicForKey(apiResult, DefsJsonKey.UserBattle.SUPPORTER_LIST);

        foreach (var data in userBattleSupport)
        {
            data.Add(DefsClient.NodeDataKey.ACTION, action);

            var createUserBattleSupportNodeModel = new CreateUserBattleSupportNodeModel();

            createUserBattleSupportNodeModel.DeSerialize(data);
            //構築したNode設定
            NodeInfo.NodeData item = new NodeInfo.NodeData();
            item._prfabName = DefsClient.NodeDataPrefabPaths.USER_BATTLE_SUPPORT_NODE;
            item._data = createUserBattleSupportNodeModel;
            nodeInfo._nodeDataList.Add(item);
        }

        infoList._nodeInfoList.Add(nodeInfo);
        // changeNextScene is the one handler for every node in both groups.
        infoList._actionList.Add(new UnityEngine.Events.UnityAction<object>(changeNextScene));

        return infoList;
    }
}
