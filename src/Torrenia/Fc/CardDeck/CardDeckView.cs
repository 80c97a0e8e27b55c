/*
 * Controller for a card-deck editing screen with five team slots (indices 0 to 4), switched by
 * arrow buttons, drag gestures or tabs. setModel stores the model and registers the popup buttons,
 * and viewInitialze must run after it: viewInitialze builds the first DeckView and then wires
 * buttons and model streams. Every team switch follows the same path. The old tab is set to its
 * off sprite, the model's selected index changes, and the current DeckView plays its out
 * animation. After that animation finishes, a new DeckView is built and the new tab is set to its
 * on sprite. _isPlayAnimation stays true from the start of the out animation until the new view's
 * Animator finishes, so no further switch can start in between. Deciding a deck sends the model's
 * serialized parameters to the set-deck API and shows a result popup; auto-edit loads the user's
 * card list once and then asks the model to rebuild the deck.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Card.CardDetailWindow;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardDeck
{
    /// <summary>
    /// Owns the current DeckView and the popup setup, and routes input either to the model or to a
    /// team switch.
    /// </summary>
    public class CardDeckView : MonoBehaviour
    {
        // カード詳細
        [SerializeField]
        private Fc.Card.CardDetailWindow.CardDetailWindow _window;
        // ポップアップ
        [SerializeField]
        private PopupManager _objPopup;
        //カードデッキ
        [SerializeField]
        private UnityEngine.GameObject _deckViewPrefab;
        // カードデッキの表示位置
        [SerializeField]
        private Transform _deckPosition;
        // タブ画像
        [SerializeField]
        private List<Image> _tabImageList;
        // カード移動コントロール
        [SerializeField]
        private ControlDrag _controlDrag;

        //タブスとボタン
        [SerializeField]
        private ButtonExtension[] _tabButton;
        // 守備位置変更シーン遷移ボタン
        [SerializeField]
        private Button _changeDefenseOrderButton;
        // オートで選出
        [SerializeField]
        private Button _autoEditButton;
        //編集完了ボタン
        [SerializeField]
        private ButtonExtension _DecideButton;
        //左ボタン
        [SerializeField]
        private Button _leftArrow;
        //右ボタン
        [SerializeField]
        private Button _rightArrow;

        //モデル
        private CardDeckModel _cardDeckModel;
        /// <summary>
        /// Used as the spawn position; because SetParent keeps local values, this ends up as an
        /// offset of 650 units upward from _deckPosition.
        /// </summary>
        private readonly Vector3 _deckPrefubPosition = new Vector3(0, 650f);
        private string _teamNumber = "ABCDEFGHIJ";

        /// <summary>
        /// Team indices run from LIST_NUM_MIN to LIST_NUM_MAX inclusive; ListMaxMin wraps values
        /// outside this range.
        /// </summary>
        private const int LIST_NUM_MAX = 4;
        private const int LIST_NUM_MIN = 0;

        /// <summary>
        /// Guard checked by every switch handler; it is set in ChangeDeckView and cleared only at
        /// the end of CreateNewDeckView.
        /// </summary>
        private bool _isPlayAnimation;
        // デッキ
        private DeckView _deckView;

        /// <summary>
        /// Stays null until the first auto-edit, which fetches the list; later auto-edits skip the
        /// API call.
        /// </summary>
        private Dictionary<string, object> _userCardList;

        /// <summary>
        /// Maps a team index to one letter used in tab sprite names, e.g. 2 gives "C" and the
        /// sprite name "team_on_C"; Substring throws for an index outside the string.
        /// </summary>
        private string getNumberToString(int number)
        {
           return _teamNumber.Substring(number, 1);
        }

        /// <summary>
        /// Must complete before viewInitialze, because deck creation and the button handlers read
        /// _cardDeckModel.
        /// </summary>
        public IEnumerator setModel(CardDeckModel cardDeckModel)
        {
            _cardDeckModel = cardDeckModel;
            yield return StartCoroutine(initializationPopup());
        }

        // ボタン
        private IEnumerator setButtonAction()
        {
            // Drag gestures reuse the arrow handlers, so they go through the same animation guard.
            _controlDrag.setDelegate(OnClickRightButton, OnClickLeftButton);
            _leftArrow.onClick.AddListener(OnClickLeftButton);
            _rightArrow.onClick.AddListener(OnClickRightButton);
            _autoEditButton.onClick.AddListener(openConfirmationPopup);
            _changeDefenseOrderButton.onClick.AddListener(ChangeDefenseOrderSceneButton);

            // The decide button goes through the model instead of calling the API directly, always
            // passing false (not a main-team decision).
            _DecideButton.Button
                .OnClickAsObservable()
                .Subscribe(_ =>
                {
                    _cardDeckModel.OnDecideDeck(false);
                });

            // Each value the model emits starts OnClickDesideButton with that flag; AddTo ends the
            // subscription when this object is destroyed.
            _cardDeckModel.OnDecideDeckAsObservable()
                .Subscribe(a => { StartCoroutine(OnClickDesideButton(a)); })
                .AddTo(this);

            _cardDeckModel.OnLongPressedThumbnailAsObservable()
                .Subscribe(OnLongPressedIcon);

            SetTeamButton();

            yield return true;
        }

        private void SetTeamButton()
        {
            for (var i = 0; _tabButton.Length > i; i++)
            {
                // Copies the loop index so that each tab's lambda captures its own value;
                // capturing i directly would share one variable across all iterations.
                int Count = i;
                _tabButton[i].Button
                    .OnClickAsObservable()
                    .Subscribe(_ =>
                    {
                        OnClickTeamTab(Count);
                    });
            }
        }

        // Viewの生成
        public IEnumerator viewInitialze()
        {
            // The deck view has to exist before the handlers are attached, because several of them
            // use _deckView.
            yield return StartCoroutine(CreateNewDeckView());
            yield return setButtonAction();

        }

        /// <summary>
        /// デッキViewを生成
        /// </summary>
        private IEnumerator CreateNewDeckView()
        {
            // worldPositionStays is false, so the instantiated position becomes the local position
            // under _deckPosition.
            GameObject go = Instantiate(this._deckViewPrefab, this._deckPrefubPosition, Quaternion.identity) as GameObject;
            go.transform.SetParent(this._deckPosition, false);
            this._deckView = go.GetComponent<DeckView>();
            _deckView.setModel(this._cardDeckModel);
            // isLeftFlag gives the direction of the last switch, so the new view can animate in
            // from the matching side.
            _deckView.SetTeamData(isLeftFlag);

            // Lights the tab of the newly selected team; if no sprite has that name, Array.Find
            // returns null and the image loses its sprite.
            Sprite[] sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
            _tabImageList[_cardDeckModel._nowSelectTeamNumber].sprite =
                Array.Find(sprites, (Sprite sprite) =>
                {
                    return sprite.name.Equals("team_on_" + getNumberToString(_cardDeckModel._nowSelectTeamNumber));
                });


            // Waits until the new view's entry animation reaches normalizedTime 1 on layer 0
            // before switching is allowed again.
            while (isPlayAnimation())
            {
                yield return null;
            }
            _isPlayAnimation = false;

            yield return true;
        }

        // 効果用ポップアップの表示
        private IEnumerator initializationPopup()
        {
            _window.Initialize(false);
            _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

            List<PopupButtonModel> resultButtonModel = new List<PopupButtonModel>
            {
                new PopupButtonModel("閉じる", "btn_on", _objPopup.closeAnimetion)
            };
            // Sets up the shared result popup with one close button; both decide paths open it
            // under the Result key.
            _objPopup.setPopupButtonData(PopupManager.PopupKey.Result, "結果", resultButtonModel);

            List<PopupButtonModel> popupButtonModel = new List<PopupButtonModel>();
            popupButtonModel.Add(new PopupButtonModel(DefsStr.PopupButtonText.CANCEL
                                                , DefsClient.CommonSpriteNames.BTN_OFF
                                                , _objPopup.closeAnimetion));
            // The OK button closes the confirmation first and then runs the auto-edit coroutine,
            // so the deck updates after the popup has closed.
            popupButtonModel.Add(new PopupButtonModel(DefsStr.PopupButtonText.OK
                                                , DefsClient.CommonSpriteNames.BTN_ON
                                                , () =>
                                                {
                                                    _objPopup.closeAnimetion();
                                                    StartCoroutine(autoEditButton());
                                                }));
            _objPopup.setPopupButtonData(PopupManager.PopupKey.AutoDeck, "確認", popupButtonModel);

            yield return true;
        }

        public void openConfirmationPopup()
        {
            StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.AutoDeck, createItemConfirmationPopUp()));
        }

        /// <summary>
        /// Caches the current edits from the model without calling the set-deck API, so the
        /// defense-order scene can read them.
        /// </summary>
        public void ChangeDefenseOrderSceneButton()
        {
            // カードデッキの編集結果をキャッシュ
            Cache.getInstance().set(DefsCache.Card.SELECT_DECK, this._cardDeckModel.getDeckListInfo());
            // シーン遷移
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardDeckDefenseOrder);
        }

        // カード自動編成
        IEnumerator autoEditButton()
        {
            // The first auto-edit fetches the user's cards, caches them in CardCompositionCache
            // and loads them into the model; later calls reuse that data.
            if (_userCardList == null)
            {
                ApiResult callback = null;
                yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_LIST,
                                    (result) =>
                                    {
                                        callback = result;
                                    }));
                CardCompositionCache.setUserCardApiCallResult(callback);
                _userCardList = callback._data;
                yield return StartCoroutine(_cardDeckModel.FetchUserCardInfo(callback));
            }

            // After the model rebuilds the deck, the existing view is refilled with the new list;
            // no new view is instantiated.
            yield return StartCoroutine(_cardDeckModel.changeAutoEditDeck());
            _deckView.reSetTeamData(_cardDeckModel.getDeckListInfo());
        }

        public IEnumerator OnClickDesideButton(bool isMainTeamDecide)
        {
            // Blocks touches while the request is in flight.
            _objPopup.setTouchProtection(true);
            ApiResult callback = null;
            Dictionary<string, object> param = _cardDeckModel.SerializeApiParam(isMainTeamDecide);

            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SET_CARD_DECK,
                                (result) =>
                                {
                                    callback = result;
                                }, param));

            // A main-team decision refreshes the model and view only when both the API status and
            // the process status are OK.
            if (isMainTeamDecide)
            {
                // ポップアップ
                StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.Result, createMainTeamDecideText(callback)));
                if ((int)callback._apiStatus == (int)ApiResult.STATUS.OK &&
                    (int)callback._processStatus == (int)ApiResult.PROCESS_STATUS.OK)
                {
                    //キャッシュの作り直し
                    _cardDeckModel.changeMainTeam();
                    _deckView.ChangeActiveTeamImage();
                    _deckView.setButton();
                }
            }
            else
            {
               StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.Result, createResultText(callback)));
            }
            //ボタンを押せるか判断
            _deckView.setButton();
        }

        public void OnLongPressedIcon(ThumbnailBaseInfo info)
        {
            ThumbnailBaseInfo thumbnailInfo = info;
            // Thumbnails whose user card id is zero or below do not open the detail window.
            if (thumbnailInfo._Card._UserCard._UserCardId > 0)
            {
                StartCoroutine(this._window.OpenDetailWindow(thumbnailInfo));
            }
        }


        /// <summary>
        /// 結果を知らせるポップアップ
        /// </summary>
        private NodeInfoList createMainTeamDecideText(ApiResult result)
        {
            // The leading empty string adds a blank line, so the message appears as the second
            // centered line at size 30.
            List<string> texts = new List<string>
            {
                string.Empty,
                "メイン設定を変更しました",
            };

            List<Dictionary<string, object>> dicItemList = new List<Dictionary<string, object>>();


            foreach (var text in texts)
            {
                Dictionary<string, object> dicItemData = new Dictionary<string, object>
                {
                    {"text",text},
                    {"alignment","center"},
                    {"fontSize",30}
                };
                dicItemList.Add(dicItemData);
            }

            NodeInfoList resultNodeInfoList = new NodeInfoList();
            NodeInfo nodeInfo = new NodeInfo();
            nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;

            foreach (var dic in dicItemList)
            {
                CreateTextModel model = new CreateTextModel();
                model.DeSerialize(dic);
                NodeInfo.NodeData data = new NodeInfo.NodeData();
                data._data = model;
                data._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
                nodeInfo._nodeDataList.Add(data);
            }

            resultNodeInfoList._nodeInfoList.Add(nodeInfo);

            return resultNodeInfoList;
        }


        // 編成完了のポップアップ
        private NodeInfoList createResultText(ApiResult result)
        {
            // Same layout as the main-team popup, with the team-composed message.
            List<string> texts = new List<string>
            {
                string.Empty,
                "チームを編成しました",
            };

            List<Dictionary<string, object>> dicItemList = new List<Dictionary<string, object>>();


            foreach (var text in texts)
            {
                Dictionary<string, object> dicItemData = new Dictionary<string, object>
                {
                    {"text",text},
                    {"alignment","center"},
                    {"fontSize",30}
                };
                dicItemList.Add(dicItemData);
            }

            NodeInfoList resultNodeInfoList = new NodeInfoList();
            NodeInfo nodeInfo = new NodeInfo();
            nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;

            foreach (var dic in dicItemList)
            {
                CreateTextModel model = new CreateTextModel();
                model.DeSerialize(dic);
                NodeInfo.NodeData data = new NodeInfo.NodeData();
                data._data = model;
                data._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
                nodeInfo._nodeDataList.Add(data);
            }

            resultNodeInfoList._nodeInfoList.Add(nodeInfo);

            return resultNodeInfoList;
        }

        // 自動編成の確認ポップアップ
        private NodeInfoList createItemConfirmationPopUp()
        {
            // This node receives both text lines and uses the popup text view prefab; it is
            // appended after nodeInfo2.
            NodeInfo nodeInfo = new NodeInfo();
            List<string> texts = new List<string>
            {
                string.Empty,
                "チームを自動で編成しますか？",
            };

            List<Dictionary<string, object>> dicItemList = new List<Dictionary<string, object>>();

            foreach (var text in texts)
            {
                // No alignment key here, unlike the result popups, and the size comes from
                // Defs.DEFAULT_FONT_SIZE.
                Dictionary<string, object> dicItemData = new Dictionary<string, object>
                {
                    {"text", text},
                    {"fontSize",Defs.DEFAULT_FONT_SIZE}
                };
                dicItemList.Add(dicItemData);
            }

            NodeInfoList resultNodeInfoList = new NodeInfoList();
            // An empty VIEW_NODE entry placed first in the list, ahead of the text node.
            NodeInfo nodeInfo2 = new NodeInfo();
            nodeInfo2._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
            resultNodeInfoList._nodeInfoList.Add(nodeInfo2);


            foreach (var dic in dicItemList)
            {
                CreateTextModel model = new CreateTextModel();
                model.DeSerialize(dic);

                nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;

                NodeInfo.NodeData data = new NodeInfo.NodeData();
                data._data = model;
                data._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
                nodeInfo._nodeDataList.Add(data);
            }

            resultNodeInfoList._nodeInfoList.Add(nodeInfo);

            return resultNodeInfoList;
        }


        //チーム切り替え（ボタン）
        //チーム切り替え
        private bool isLeftFlag = true;
        /// <summary>
        /// The tab sprite is switched off before the selection changes, because afterward
        /// _nowSelectTeamNumber refers to the new team.
        /// </summary>
        private void OnClickLeftButton( )
        {
            if (_isPlayAnimation) { return; }

            Sprite[] sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
            this._tabImageList[_cardDeckModel._nowSelectTeamNumber].sprite =
                Array.Find(sprites, (Sprite sprite) =>
                {
                    return sprite.name.Equals("team_off_" + getNumberToString(_cardDeckModel._nowSelectTeamNumber));
                });
            // Moving left from team 0 gives -1, which ListMaxMin wraps to 4.
            _cardDeckModel.changeNowSelectDeck(ListMaxMin(_cardDeckModel._nowSelectTeamNumber - 1));
            isLeftFlag = true;
            StartCoroutine(ChangeDeckView());
        }

        private void OnClickRightButton()
        {
            if (_isPlayAnimation) { return; }

            Sprite[] sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
            this._tabImageList[_cardDeckModel._nowSelectTeamNumber].sprite =
               Array.Find(sprites, (Sprite sprite) =>
               {
                   return sprite.name.Equals("team_off_" + getNumberToString(_cardDeckModel._nowSelectTeamNumber));
               });

            // Moving right from team 4 gives 5, which wraps to 0; isLeftFlag false sets the
            // animation direction.
            _cardDeckModel.changeNowSelectDeck(ListMaxMin(_cardDeckModel._nowSelectTeamNumber + 1));
            isLeftFlag = false;
            StartCoroutine(ChangeDeckView());
        }

        /// <summary>
        /// アニメーション再生中ならtrue
        /// </summary>
        private bool isPlayAnimation()
        {
            // True while layer 0's current state has played less than one full cycle.
            return this._deckView.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 1 ? true : false;
        }

        /// <summary>
        /// Viewの入れ替え
        /// </summary>
        private IEnumerator ChangeDeckView()
        {
            // The outgoing view animates toward the side given by isLeftFlag.
            this._deckView.OutAnimation(this.isLeftFlag);

            _isPlayAnimation = true;
            // Skips a frame so the Animator can enter the state started by OutAnimation before
            // normalizedTime is read.
            yield return null;
            while (isPlayAnimation())
            {
                yield return null;
            }
            // Started without waiting on it, so this coroutine ends while the new view is still
            // animating; the guard stays set until CreateNewDeckView clears it.
            StartCoroutine(CreateNewDeckView());
        }

        private void OnClickTeamTab(int tabNum)
        {
            if (_isPlayAnimation) { return; }

            // Clicking the tab that is already selected does nothing, so no animation plays.
            if (_cardDeckModel._nowSelectTeamNumber == tabNum) {
                return;
            }

            Sprite[] sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
            this._tabImageList[_cardDeckModel._nowSelectTeamNumber].sprite =
                Array.Find(sprites, (Sprite sprite) =>
                {
                    return sprite.name.Equals("team_off_" + getNumberToString(_cardDeckModel._nowSelectTeamNumber));
                });

            // The direction comes from comparing indices, e.g. going from tab 3 to tab 1 sets
            // isLeftFlag to true.
            if (_cardDeckModel._nowSelectTeamNumber > tabNum)
            {
                this.isLeftFlag = true;
            }
            else
            {
                this.isLeftFlag = false;
            }
            _cardDeckModel.changeNowSelectDeck(tabNum);
            StartCoroutine(ChangeDeckView());

        }

        /// <summary>
        /// デッキの配列の0~4を保証
        /// </summary>
        private int ListMaxMin(int num)
        {

            // Values below 0 become 4 and values above 4 become 0; anything from 0 to 4 passes
            // through unchanged.
            int tempNum = num;
            if (tempNum < LIST_NUM_MIN)
            {
                tempNum = LIST_NUM_MAX;
            } else if (tempNum > LIST_NUM_MAX)
            {
                tempNum = LIST_NUM_MIN;
            }
            return tempNum;
        }



    }

}
