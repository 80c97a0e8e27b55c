/*
 * Runs the user-battle supporter-selection screen that follows opponent selection. supportApi
 * normally loads the supporter list from the server, using the opponent mid the opponent screen
 * cached. Before the tutorial is cleared, it runs a tutorial check and reads TutorialCache
 * instead. It then caches master data and builds one list with friends first and supporters after.
 * Choosing an entry caches its mid and serialized model for UserBattleSelectDeck and opens deck
 * selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Torrenia.Fc.UserBattle
{
    public class UserBattleSelectSupport : MonoBehaviourBase
    {
        [SerializeField]
        private CreateNodeList _objViewList;

        [SerializeField]
        private SlideItem _objSlideItem;

        public override IEnumerator openScene()
        {
            yield return StartCoroutine(TutorialManager.Instance.setActiveFilterViewByInTutorial());

            CommonObject.Instance._ThumbnailSpriteManager.initialize();
            // The list is built inside supportApi, so the main menu slides in only after the list
            // exists.
            yield return StartCoroutine(supportApi());
            SceneManager.Instance.slideInMainMenu();

            yield return true;
        }

        public override IEnumerator openAnimation()
        {
            _objSlideItem.animetionInSide();
            yield return true;
        }

        public override IEnumerator closeScene(SceneManager.Scenes nextScene)
        {
            CommonObject.Instance._ThumbnailSpriteManager.clear();
            // Closing waits for the slide-out duration returned by animetionOutSide.
            yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
        }

        private IEnumerator supportApi()
        {
            // Both branches assign this before the shared caching steps below read it.
            Dictionary<string, object> data = null;
            //グローバルAPI
            if (SceneManager.Instance._isTutorialClear)
            {
                ApiResult callback = null;
                // The opponent mid saved by UserBattleSelectOpponent becomes the request
                // parameter.
                var param = new Dictionary<string, object>()
                {
                    {Api.AddParamKey.GET_USER_SUPPORTER_LIST_ID,Cache.getInstance().get(DefsCache.UserBattle.SELECT_OPPONENT_MID ) }
                };

                yield return StartCoroutine(ApiManager.Instance.requestApi(
                        Api.Url.GET_USER_SUPPORTER_LIST,
                        (result) =>
                        {
                            callback = result;
                        }, param)
                    );
                data = callback._data;
            }
            else
            {
                var param = new Dictionary<string, object>()
                {
                    {"tutorial_id", (int)SceneManager.Scenes.UserBattleSelectSupport }
                };
                // Yielding the enumerator directly runs the check as a nested coroutine before the
                // tutorial data is read.
                yield return ApiManager.Instance.requestApi(Api.Url.TUTORIAL_CHECK_EXE, null, param);
                //ダミーのサポートカードの情報
                data = SingletonMonoBehaviour<TutorialCache>.Instance.getUserBattleSelectSupportCache();
                //グローバルで管理するカードマスタ一覧
                CacheMasterDataManager.setUserCardDataList(data);
            }

            //キャッシュ処理
            CacheMasterDataManager.setCardRelatedMasterDataList(data);
            CacheMasterDataManager.setEquipmentMasterDataList(data);
            _objViewList.create(setSupport(data));
        }

        #region　アクション
        private void changeNextScene(object self)
        {
            var model = self as CreateUserBattleSupportNode;
            // The deck screen sends SELECT_SUPPORT_MID as "supporter" and reads
            // SUPPORT_CARD_JSONOBJ_DATA for its support display.
            Cache.getInstance().set(DefsCache.UserBattle.SELECT_SUPPORT_MID, model._mid);
            Cache.getInstance().set(DefsCache.UserBattle.SUPPORT_CARD_JSONOBJ_DATA, model._model.Serialize());
            SceneManager.Instance.pushScene(SceneManager.Scenes.UserBattleSelectDeck);
        }
        #endregion

        #region　パラメータ編集
        private NodeInfoList setSupport(Dictionary<string, object> apiResult)
        {
            NodeInfoList nodeInfoList = new NodeInfoList();
            // The name "changeNextScene" ties each row to the handler registered in _actionList at
            // the end; Dictionary.Add throws if a row already has an "action" key.
            var action = new List<string> { "changeNextScene" };

            //フレンド編成
            NodeInfo friendeNodeInfo = new NodeInfo();
            friendeNodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.USER_BATTLE_SUPPORT_VIEW;

            {
                List<Dictionary<string, object>> list = JsonObject.GetListJsonDicForKey(apiResult, "friend_list");

                foreach (var r in list)
                {
                    r.Add("action", action);
                    CreateUserBattleSupportNodeModel model = new CreateUserBattleSupportNodeModel();
                    model.DeSerialize(r);

                    NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
                    nodeData._prfabName = DefsClient.NodeDataPrefabPaths.USER_BATTLE_SUPPORT_NODE;
                    nodeData._data = model;
                    friendeNodeInfo._nodeDataList.Add(nodeData);
                }
            }

            {
                //サポート編成
                List<Dictionary<string, object>> list = JsonObject.GetListJsonDicForKey(apiResult, "supporter_list");

                // Supporters are appended to the same NodeInfo as friends, so a single view lists
                // friends first and supporters after them.
                foreach (var r in list)
                {
                    r.Add("action", action);
                    CreateUserBattleSupportNodeModel model = new CreateUserBattleSupportNodeModel();
                    model.DeSerialize(r);

                    NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
                    nodeData._prfabName = DefsClient.NodeDataPrefabPaths.USER_BATTLE_SUPPORT_NODE;
                    nodeData._data = model;
                    friendeNodeInfo._nodeDataList.Add(nodeData);
                }
            }

            nodeInfoList._nodeInfoList.Add(friendeNodeInfo);
            nodeInfoList._actionList.Add(changeNextScene);

            return nodeInfoList;
        }
        #endregion
    }
}
