using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Torrenia.Fc
{
    namespace Gacha
    {
        /// <summary>
        /// The setup of the draw pages: the lists, the tab, arrow and drag inputs, and the first page.
        /// </summary>
        public partial class GachaDetailSelectViewManager
        {
            /// <summary>
            /// Shows the draws of gachaTabType, from the draw of group selectGachaId (the first one when
            /// that group is not on the tab). Called again after a reset, so the inputs are bound anew.
            /// </summary>
            public void init(List<GachaDetailListDetailModel> modelList, GachaDetailListCategoryUserPointModel userPointModel, List<UnityAction<object>> actionList, List<GachaDetailListTabListModel> tabList, int selectGachaId, GachaTabType gachaTabType)
            {
                _modelList = modelList;
                _gachaDetailListCategoryUserPointModel = userPointModel;
                _actionList = actionList;
                _tabList = tabList;
                _selectGachaId = selectGachaId;

                _controlDrag = GetComponent<ControlDrag>();
                _controlDrag.setDelegate(onClickMoveLeft, onClickMoveRight);
                BindButton(_leftButton, onClickMoveLeft);
                BindButton(_rightButton, onClickMoveRight);
                BindButton(_eventGachaTab, () => UpdateGachaTabType(GachaTabType.Event));
                BindButton(_rareGachaTab, () => UpdateGachaTabType(GachaTabType.Rare));
                BindButton(_friendGachaTab, () => UpdateGachaTabType(GachaTabType.Friend));
                BindButton(_ticketGachaTab, () => UpdateGachaTabType(GachaTabType.Ticket));

                _gachaTabType = gachaTabType;
                ChangeModelList();
            }

            static void BindButton(ButtonExtension button, UnityAction action)
            {
                button.Button.onClick.RemoveAllListeners();
                button.Button.onClick.AddListener(action);
            }

            /// <summary>
            /// Rebuilds the pages for the selected tab; a tab without draws falls back to Rare, and
            /// with no draws at all no page is made.
            /// </summary>
            void ChangeModelList()
            {
                _currentModelList = GetCurrentModelList(_modelList);
                UpdateSelectionTab(_gachaTabType);
                if (_currentModelList.Count == 0)
                {
                    return;
                }

                int startIndex = Mathf.Max(0, _currentModelList.FindIndex(x => x._gachaGroupId == _selectGachaId));
                _EntryPointList.Create(_currentModelList.Count);
                init(_currentModelList, create, _loadAnimationType, startIndex);
                _EntryPointList.changeColor(_selectIndex);
            }
        }
    }
}
