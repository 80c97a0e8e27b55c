/*
 * Runs the paged, swipeable list of draw pages for one tab of the gacha screen. init stores the
 * draw models, user points and click handlers, binds the drag, arrow and tab buttons, and builds
 * the pages for the starting tab. A tab press destroys the current page and rebuilds the list for
 * the new tab. The base MoveLaterallyManager keeps the current index and calls create for each
 * page it shows, and each slide also recolors the page dots to that index. Pages whose draw has a
 * restricted id can also open the restricted image view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;

namespace Torrenia.Fc
{
    namespace Gacha
    {
        public partial class GachaDetailSelectViewManager : MoveLaterallyManager
        {
            public GachaTabType _gachaTabType { get; private set; } //選択タブ

            public int _selectGachaId { get; private set; } //選択中ガチャのID


            readonly MoveLaterallyAnimator.LoadAnimationType _loadAnimationType = MoveLaterallyAnimator.LoadAnimationType.GachaDetailSelectAnimator;

            /// <summary>
            /// Every draw across all tabs, as given to init; it is filtered per tab into
            /// _currentModelList.
            /// </summary>
            List<GachaDetailListDetailModel> _modelList = new List<GachaDetailListDetailModel>();

            /// <summary>
            /// The draws of the shown tab; the base's _selectIndex indexes into this list.
            /// </summary>
            List<GachaDetailListDetailModel> _currentModelList = new List<GachaDetailListDetailModel>();

            GachaDetailListCategoryUserPointModel _gachaDetailListCategoryUserPointModel = new GachaDetailListCategoryUserPointModel();

            List<UnityEngine.Events.UnityAction<object>> _actionList = new List<UnityEngine.Events.UnityAction<object>>();

            /// <summary>
            /// The model of the page that create built last.
            /// </summary>
            public GachaDetailListDetailModel _detailModel { get; private set; }


            [SerializeField]
            GameObject _gachaDetailViewManagerParent;

            [SerializeField]
            GameObject _gachaDetailViewManagerPrefab;


            /// <summary>
            /// イベントガチャタブ
            /// </summary>
            [SerializeField]
            ButtonExtension _eventGachaTab;

            /// <summary>
            /// レアガチャタブ
            /// </summary>
            [SerializeField]
            ButtonExtension _rareGachaTab;

            /// <summary>
            /// フレンドガチャタブ
            /// </summary>
            [SerializeField]
            ButtonExtension _friendGachaTab;

            /// <summary>
            /// 招待券ガチャタブ
            /// </summary>
            [SerializeField]
            ButtonExtension _ticketGachaTab;


            List<GachaDetailListTabListModel> _tabList = new List<GachaDetailListTabListModel>();

            [SerializeField]
            EntryPointCreate _EntryPointList;


            /// <summary>
            /// 左矢印ボタン
            /// </summary>
            [SerializeField]
            ButtonExtension _leftButton;

            /// <summary>
            /// 右矢印ボタン
            /// </summary>
            [SerializeField]
            ButtonExtension _rightButton;

            /// <summary>
            /// 制限画像機能
            /// </summary>
            [SerializeField]
            GachaRestrictedView _restrictedView;

            /// <summary>
            /// Taken from this same GameObject in init, and given the same left and right handlers
            /// as the arrow buttons.
            /// </summary>
            ControlDrag _controlDrag;


            /// <summary>
            /// データが格納されているかどうか
            /// </summary>
            public bool _isData {
                get {
                    // True when the stored list holds at least one draw, whatever the tab.
                    return _modelList.Count > 0;
                }
            }

            #region 制限画像機能

            List<string> _urlList = new List<string>();

            #endregion

            /// <summary>
            /// 現在のページの作成
            /// </summary>
            void create()
            {
                // The page shown is the one at _selectIndex in the current tab's list.
                _detailModel = _currentModelList[_selectIndex];
                
                GachaDetailViewManager _object = UnityUtility.Instantiate<GachaDetailViewManager>(_gachaDetailViewManagerParent, _gachaDetailViewManagerPrefab);
                // Every page gets the same user point model and handler list that init received.
                _object.create(_detailModel, _gachaDetailListCategoryUserPointModel, _actionList);

                #region 制限画像機能

                // Only draws with a restricted id above zero listen for the restricted image
                // button, and AddTo ties the subscription to this component, not to the page
                // object.
                if (_detailModel._gachaInfoModel._restrictedId > 0)
                {
                    // 制限画像詳細ボタンが押された時
                    _detailModel.OnClickOpenRestrictedImageAsObservable().Subscribe(_ => OpenRestrictedImage(_detailModel._gachaInfoModel)).AddTo(this);
                }

                #endregion

                setObject(_object.gameObject);
            }

            /// <summary>
            /// ガチャのタブを切り替える
            /// </summary>
            /// <param name="type"></param>
            void UpdateGachaTabType(GachaTabType type)
            {
                // Order matters here: the tab buttons update first, then the old page is destroyed
                // before ChangeModelList builds pages for the new tab, which may still switch to
                // Rare.
                UpdateSelectionTab(type);

                destroyPrefab();

                // リストを変更
                ChangeModelList();
            }

            /// <summary>
            /// タブを切り替える
            /// </summary>
            /// <param name="type"></param>
            void UpdateSelectionTab(GachaTabType type)
            {
                // All four tabs are enabled first and then only the selected one is disabled, so
                // the current tab cannot be pressed again; an unknown type leaves all four
                // enabled.
                foreach (var item in new[] {_eventGachaTab, _rareGachaTab, _friendGachaTab, _ticketGachaTab})
                {
                    item.Button.interactable = true;
                }

                _gachaTabType = type;

                ButtonExtension targetSelect = null;

                switch (_gachaTabType)
                {
                    case GachaTabType.Event:
                        targetSelect = _eventGachaTab;
                        break;
                    case GachaTabType.Rare:
                        targetSelect = _rareGachaTab;
                        break;
                    case GachaTabType.Friend:
                        targetSelect = _friendGachaTab;
                        break;
                    case GachaTabType.Ticket:
                        targetSelect = _ticketGachaTab;
                        break;
                }

                if (targetSelect != null)
                {
                    targetSelect.Button.interactable = false;
                }
            }

            /// <summary>
            /// ガチャのIDを元に表示するガチャのリストを取得
            /// </summary>
            /// <param name="modelList"></param>
            /// <returns></returns>
            List<GachaDetailListDetailModel> GetCurrentModelList(List<GachaDetailListDetailModel> modelList)
            {
                var gachaList = new List<GachaDetailListDetailModel>();
                foreach (var item in modelList)
                {
                    // A draw belongs to a tab when its _tabId equals the tab's enum value as an
                    // int.
                    if (item._tabId == (int)_gachaTabType)
                    {
                        gachaList.Add(item);
                    }
                }

                // gachaListの中身がない場合は指定されたIDのガチャがないので初期値をレアガチャにして再度検索する
                if (gachaList.Count == 0)
                {
                    // This fallback changes the stored tab itself, so the later UpdateSelectionTab
                    // marks Rare as selected, and if Rare is empty too, the empty list is
                    // returned.
                    _gachaTabType = GachaTabType.Rare;

                    foreach (var item in modelList)
                    {
                        if (item._tabId == (int) _gachaTabType)
                        {
                            gachaList.Add(item);
                        }
                    }
                }

                return gachaList;
            }

            public override void onClickMoveLeft()
            {
                slideMoveLeft(create);
            } //左に移動する

            public override void onClickMoveRight()
            {
                slideMoveRight(create);
            } //右に移動する

            /// <summary>
            /// 左にスライド
            /// </summary>
            /// <param name="createGameObj">プレハブ生成処理</param>
            protected override void slideMoveLeft(Delegate createGameObj)
            {
                // After the base slide, the page dots are recolored to the new _selectIndex; the
                // right slide below does the same.
                base.slideMoveLeft(createGameObj);
                _EntryPointList.changeColor(_selectIndex);
            }

            /// <summary>
            /// 右にスライド
            /// </summary>
            /// <param name="createGameObj">プレハブ生成処理</param>
            protected override void slideMoveRight(Delegate createGameObj)
            {
                base.slideMoveRight(createGameObj);
                _EntryPointList.changeColor(_selectIndex);
            }

            /// <summary>
            /// 所持しているプレハブを削除
            /// </summary>
            public new void destroyPrefab()
            {
                // Redeclared with new as a public method that only forwards to the base.
                base.destroyPrefab();
            }

            /// <summary>
            /// 選択中のガチャのIDを設定
            /// </summary>
            /// <param name="id"></param>
            public void setSelectID(int id)
            {
                // Only stores the id; it picks the starting page the next time ChangeModelList
                // runs, such as on a tab change.
                _selectGachaId = id;
            }

            /// <summary>
            /// Shows the draws of gachaTabType, from the draw of group selectGachaId (the first one when
            /// that group is not on the tab). Called again after a reset, so the inputs are bound anew.
            /// </summary>
            public void init(List<GachaDetailListDetailModel> modelList, GachaDetailListCategoryUserPointModel userPointModel, List<UnityEngine.Events.UnityAction<object>> actionList, List<GachaDetailListTabListModel> tabList, int selectGachaId, GachaTabType gachaTabType)
            {
                _modelList = modelList;
                _gachaDetailListCategoryUserPointModel = userPointModel;
                _actionList = actionList;
                _tabList = tabList;
                _selectGachaId = selectGachaId;

                // The ControlDrag is read from this GameObject on every call, and the buttons are
                // bound through BindButton, which clears old listeners, so a repeated init leaves
                // one handler per button.
                _controlDrag = GetComponent<ControlDrag>();
                _controlDrag.setDelegate(onClickMoveLeft, onClickMoveRight);
                BindButton(_leftButton, onClickMoveLeft);
                BindButton(_rightButton, onClickMoveRight);
                BindButton(_eventGachaTab, () => UpdateGachaTabType(GachaTabType.Event));
                BindButton(_rareGachaTab, () => UpdateGachaTabType(GachaTabType.Rare));
                BindButton(_friendGachaTab, () => UpdateGachaTabType(GachaTabType.Friend));
                BindButton(_ticketGachaTab, () => UpdateGachaTabType(GachaTabType.Ticket));

                // The requested tab is set just before ChangeModelList, which may still replace it
                // with Rare.
                _gachaTabType = gachaTabType;
                ChangeModelList();
            }

            static void BindButton(ButtonExtension button, UnityEngine.Events.UnityAction action)
            {
                // Clearing first removes any listener added earlier, including ones set in the
                // inspector, so each button runs only the action given here.
                button.Button.onClick.RemoveAllListeners();
                button.Button.onClick.AddListener(action);
            }

            /// <summary>
            /// Rebuilds the pages for the selected tab; a tab without draws falls back to Rare, and
            /// with no draws at all no page is made.
            /// </summary>
            void ChangeModelList()
            {
                // Filtering comes before the tab update because GetCurrentModelList may switch
                // _gachaTabType to Rare.
                _currentModelList = GetCurrentModelList(_modelList);
                UpdateSelectionTab(_gachaTabType);
                // With no draws, no dots are created and the base init is not called.
                if (_currentModelList.Count == 0)
                {
                    return;
                }

                // FindIndex returns -1 when the selected group is not on this tab, and Max turns
                // that into 0, the first page; a group found at position 2 starts on the third
                // page.
                int startIndex = Mathf.Max(0, _currentModelList.FindIndex(x => x._gachaGroupId == _selectGachaId));
                _EntryPointList.Create(_currentModelList.Count);
                // The base init gets the create delegate and the start index, and the dots are
                // then colored from the index it settled on.
                init(_currentModelList, create, _loadAnimationType, startIndex);
                _EntryPointList.changeColor(_selectIndex);
            }

            #region 制限画像機能

            /// <summary>
            /// 制限画像を開く
            /// </summary>
            /// <param name="model"></param>
            void OpenRestrictedImage(GachaInfoModel model)
            {
                // A null model opens nothing.
                if (model != null)
                {
                    StartCoroutine(OpenRestrictedImageInternal(model));
                }
            }

            IEnumerator OpenRestrictedImageInternal(GachaInfoModel model)
            {
                // Waits until the observable returned by Open finishes; UniRx turns it into a
                // coroutine yield.
                yield return _restrictedView.Open(model).ToYieldInstruction();
            }

            #endregion
        }
    }
}
