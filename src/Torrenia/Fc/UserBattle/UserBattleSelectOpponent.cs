/*
 * Runs the user-battle opponent-selection screen. openScene fetches the battle user list and
 * caches card and equipment master data. If BP is short it shows a BP popup whose callback leads
 * Home. It then builds one node list of opponents, prepares the confirm popup and shows the
 * event-top button when an event is open. Tapping an opponent records its mid, fetches its deck
 * and opens the popup with the details. OK caches the mid and opens supporter selection, while
 * Cancel only closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.UserBattle
{
    public class UserBattleSelectOpponent : MonoBehaviourBase
    {
        [SerializeField]
        private CreateNodeList _objViewList;

        [SerializeField]
        private SlideItem _objSlideItem;

        [SerializeField]
        private PopupManager _objPopup;

        /// <summary>
        /// Holds the mid of the last tapped opponent; it reaches the cache only when OK runs
        /// changeNextScene.
        /// </summary>
        private int _selectOpponent;

        /// <summary>
        /// イベントTopボタン
        /// </summary>
        [SerializeField]
        private Button _changeSceneEventTop;

        /// <summary>
        /// Holds the open event id from the battle list; 0 hides the event-top button.
        /// </summary>
        private int _eventId;

        public override IEnumerator openScene()
        {
            yield return StartCoroutine(TutorialManager.Instance.setActiveFilterViewByInTutorial());

            // Thumbnail sprites are initialized here and cleared in closeScene, bracketing the
            // screen's lifetime.
            CommonObject.Instance._ThumbnailSpriteManager.initialize();

            //グローバルAPI
            ApiResult callback = null;
            yield return StartCoroutine(ApiManager.Instance.requestApi(
                    Api.Url.GET_USER_BATTLE_LIST,
                    (result) =>
                    {
                        callback = result;
                    })
                );
            //イベントIdを取得
            _eventId = JsonObject.GetIntegerForKey(callback._data, DefsJsonKey.GetQuestList.OPEN_EVENT_ID);

            //キャッシュ処理
            CacheMasterDataManager.setCardRelatedMasterDataList(callback._data);
            CacheMasterDataManager.setEquipmentMasterDataList(callback._data);

            var useBP = JsonObject.GetIntegerForKey(callback._data, DefsJsonKey.UserBattle.USE_BP);
            // The popup does not halt setup: the list and buttons below are still built, and only
            // the callback passed to it pushes Home.
            if (SceneManager.Instance._BattlePoint < useBP)
            {
                ItemPopUp.openPopup(transform, ItemModel.SubCategory.BP, null, () => {
                    SceneManager.Instance.pushScene(SceneManager.Scenes.Home);
                });
            }

            SceneManager.Instance.slideInMainMenu();

            _objViewList.create(setOpponent(callback._data));

            initializationPopup();

            //イベントトップタブ
            _changeSceneEventTop.onClick.AddListener(changeEventTop);
            _changeSceneEventTop.gameObject.SetActive(_eventId == 0 ? false : true);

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
            // The scene closes after waiting the seconds returned by animetionOutSide, so the
            // slide-out finishes first.
            yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
        }

        private void initializationPopup()
        {
            // The popup is registered under the key "Opponent", which getOpponentDeckInfo passes
            // to openAnimetion to show it; Cancel closes it and OK runs changeNextScene.
            _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.COMPETITION_COMFIRM_DIALOG);

            List<PopupButtonModelList> popupButtonModelLists = new List<PopupButtonModelList>();
            List<PopupButtonModel> buttonList = new List<PopupButtonModel>();
            PopupButtonModelList popupButtonModelList = new PopupButtonModelList();

            buttonList.Add(new PopupButtonModel("キャンセル", "btn_on", _objPopup.closeAnimetion));

            buttonList.Add(new PopupButtonModel("OK", "btn_on", changeNextScene));

            popupButtonModelList.setModel("Opponent", "対戦相手の確認", buttonList, null);

            popupButtonModelLists.Add(popupButtonModelList);

            _objPopup.setButtonModelList(popupButtonModelLists);
        }

        #region アクション
        private void selectOpponent(object self)
        {
            var model = self as CreateCompetitionPlayerNode;
            _selectOpponent = model._mid;
            // Touch protection stays on from the tap until changeNextScene clears it.
            _objPopup.setTouchProtection(true);
            StartCoroutine(getOpponentDeckInfo(self));
        }

        private IEnumerator getOpponentDeckInfo(object self)
        {
            var model = self as CreateCompetitionPlayerNode;
            var param = new Dictionary<string, object>()
            {
                {"mid",model._mid }
            };

            //グローバルAPI
            ApiResult callback = null;
            yield return StartCoroutine(ApiManager.Instance.requestApi(
                   Api.Url.GET_USER_BATTLE_DECK_INFO,
                   (result) =>
                   {
                       callback = result;
                   },
                   param));

            while (callback._apiStatus != ApiResult.STATUS.OK)
            {
                yield return null;
            }

            // The detail node list built from the deck-info response becomes the popup body.
            StartCoroutine(_objPopup.openAnimetion("Opponent", setOpponentDetail(callback), false));
        }

        private void changeNextScene()
        {
            _objPopup.closeAnimetion();
            _objPopup.setTouchProtection(false);
            // The cached mid is read by UserBattleSelectSupport, which sends it as
            // GET_USER_SUPPORTER_LIST_ID.
            Cache.getInstance().set(DefsCache.UserBattle.SELECT_OPPONENT_MID, _selectOpponent);
            SceneManager.Instance.pushScene(SceneManager.Scenes.UserBattleSelectSupport);
        }
        #endregion

        private NodeInfoList setOpponent(Dictionary<string, object> apiResult)
        {
            NodeInfoList nodeInfoList = new NodeInfoList();
            // The action name matches selectOpponent, which is also registered in _actionList
            // below. Each row also receives the shared skill_master list before DeSerialize, and
            // Dictionary.Add throws if a row already has either key.
            var action = new List<string> { "selectOpponent" };

            List<Dictionary<string, object>> list = JsonObject.GetListJsonDicForKey(apiResult, "battle_user_list");

            List<Dictionary<string, object>> skillMasterList = JsonObject.GetListJsonDicForKey(apiResult, "skill_master");

            NodeInfo nodeInfo = new NodeInfo();
            nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.COMPETITION_PLAYER_VIEW;
            // All opponents become nodes of a single NodeInfo; an empty battle_user_list gives a
            // view with no nodes.
            foreach (var r in list)
            {
                r.Add("action", action);
                r.Add("skill_master", skillMasterList);

                CreateCompetitionPlayerNodeModel model = new CreateCompetitionPlayerNodeModel();
                model.DeSerialize(r);

                NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
                nodeData._prfabName = DefsClient.NodeDataPrefabPaths.COMPETITION_PLAYER_NODE;
                nodeData._data = model;
                nodeInfo._nodeDataList.Add(nodeData);
            }

            nodeInfoList._nodeInfoList.Add(nodeInfo);
            nodeInfoList._actionList.Add(selectOpponent);

            return nodeInfoList;
        }

        /// <summary>
        /// Builds a one-node list from the deck-info response for the confirm popup.
        /// </summary>
        public NodeInfoList setOpponentDetail(ApiResult result)
        {
            NodeInfoList nodeInfoList = new NodeInfoList();

            NodeInfo nodeInfo = new NodeInfo();
            nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.OPPONENT_INFORMATION_VIEW;

            CreateOpponentInformationViewNodeModel model = new CreateOpponentInformationViewNodeModel();
            model.DeSerialize(result._data);

            NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.OPPONENT_INFORMATION_VIEW_NODE;
            nodeData._data = model;
            nodeInfo._nodeDataList.Add(nodeData);

            nodeInfoList._nodeInfoList.Add(nodeInfo);

            return nodeInfoList;
        }

        public void changeEventTop()
        {
            // The event id is cached before the event top scene is pushed.
            Cache.getInstance().set(DefsCache.EventTop.EVENT_ID, _eventId);
            SceneManager.Instance.pushScene(SceneManager.Scenes.AccumulatedPointsEventTop);
        }
    }
}
