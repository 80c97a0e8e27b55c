/*
 * Keeps one row of the material-selection grid in step with its data: Initialize puts one
 * thumbnail under every parent slot, and each later content update or reload repaints those same
 * thumbnails in place. A repaint fills each thumbnail from the row's card or equipment info and
 * shades it from the use and lock flags and the shared selection list. It also hides slots that
 * have no data. Clicks go to the composition model and are followed at once by a repaint, and long
 * presses open the item's detail, so setModel must run before any click arrives.
 */
using System.Collections;
using System.Collections.Generic;
using static Torrenia.Fc.Test.Card.CardSort;
using Torrenia.Fc.Test.Thumbnail;
using Modules.UI;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Extensions;
using System;

namespace Torrenia.Fc.CardCompositionMaterial
{
    using Thumbnail = Torrenia.Fc.Test.Thumbnail.Thumbnail;

    public class CardCompositionMaterialThumbnailScrollItemView : VirtualScrollItem<ThumbnailBaseListInfo>
    {
        [SerializeField] private List<RectTransform> _parentList;
        [SerializeField] private GameObject _thumbnailPrefab;

        private ThumbnailBaseListInfo _listInfo;
        private CardCompositionMaterialModel _model;
        /// <summary>
        /// Selection list passed down from the scroll view. The reference is kept, so later changes
        /// to that list show on the next repaint; null means no selection filtering.
        /// </summary>
        private List<ThumbnailBaseInfo> _selectListInfo;
        /// <summary>
        /// One thumbnail per parent slot, in slot order; entry i here pairs with entry i of the
        /// row's info list.
        /// </summary>
        private List<Thumbnail> _thumbnailViewList = new List<Thumbnail>();

        public void setModel(CardCompositionMaterialModel model)
        {
            // Only the first non-null model is kept; later calls are ignored.
            if (_model == null)
            {
                _model = model;
            }
        }

        public override IObservable<Unit> Initialize()
        {
            return Observable.FromCoroutine(() => createThumbnailViewList());
        }

        protected override void UpdateContents(ThumbnailBaseListInfo content)
        {
            _listInfo = content;
            UpdateViews();
        }

        public void Reload()
        {
            if (_listInfo != null)
            {
                UpdateViews();
            }
        }

        private void UpdateViews()
        {
            // Precondition: the row never holds more entries than there are slots, otherwise
            // _thumbnailViewList[index] is out of range.
            for (int index = 0; _listInfo._getInfoList.Length > index; index++)
            {
                ThumbnailBaseInfo info = _listInfo._getInfoList[index];
                _thumbnailViewList[index].UpdateContents(info, false);
                if (ItemType.Card == _listInfo._getInfoList[index]._Type)
                {
                    _thumbnailViewList[index].OtherExpansionController.UpdateContentsCard(info._Card);
                    // Used or locked cards are always shaded, whatever the selection holds.
                    if (info._Card._UserCard._UseFlg || info._Card._UserCard._LockFlg)
                    {
                        _thumbnailViewList[index].OtherExpansionController.ChangeShadow(true);
                    }
                    else if (_selectListInfo == null)
                    {
                        _thumbnailViewList[index].OtherExpansionController.ChangeShadow(false);
                    }
                    else
                    {
                        // An empty selection list leaves this thumbnail unshaded and moves on to
                        // the next entry.
                        if (1 > _selectListInfo.Count)
                        {
                            _thumbnailViewList[index].OtherExpansionController.ChangeShadow(false);
                            continue;
                        }
                        // With a non-empty selection, a card is shaded unless its user card id
                        // matches a selected entry; e.g. selected ids 12 and 40 leave card 40
                        // bright and shade card 7.
                        _thumbnailViewList[index].OtherExpansionController.ChangeShadow(true);
                        for (int subIndex = 0; subIndex < _selectListInfo.Count; subIndex++)
                        {
                            if (info._Card._UserCard._UserCardId == _selectListInfo[subIndex]._Card._UserCard._UserCardId)
                            {
                                _thumbnailViewList[index].OtherExpansionController.ChangeShadow(false);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Any entry that is not a card is treated as equipment and follows the same
                    // shading rules, matched by user equipment id.
                    _thumbnailViewList[index].OtherExpansionController.UpdateContentsEquipment(info._Equipment);
                    if (info._Equipment._UserEquipment._UseFlg || info._Equipment._UserEquipment._LockFlg)
                    {
                        _thumbnailViewList[index].OtherExpansionController.ChangeShadow(true);
                    }
                    else if (_selectListInfo == null)
                    {
                        _thumbnailViewList[index].OtherExpansionController.ChangeShadow(false);
                    }
                    else
                    {
                        if (1 > _selectListInfo.Count)
                        {
                            _thumbnailViewList[index].OtherExpansionController.ChangeShadow(false);
                            continue;
                        }
                        _thumbnailViewList[index].OtherExpansionController.ChangeShadow(true);
                        for (int subIndex = 0; subIndex < _selectListInfo.Count; subIndex++)
                        {
                            if (info._Equipment._UserEquipment._UserEquipmentId == _selectListInfo[subIndex]._Equipment._UserEquipment._UserEquipmentId)
                            {
                                _thumbnailViewList[index].OtherExpansionController.ChangeShadow(false);
                                break;
                            }
                        }
                    }
                }
            }
            // Shows slots that have data and hides the rest; with 4 slots and 3 entries, slot 3 is
            // hidden.
            for (int index = 0; _thumbnailViewList.Count > index; index++)
            {
                if (_listInfo._getInfoList.Length > index)
                {
                    if (!_thumbnailViewList[index].gameObject.activeSelf)
                    {
                        _thumbnailViewList[index].gameObject.SetActive(true);
                    }
                }
                else
                {
                    _thumbnailViewList[index].gameObject.SetActive(false);
                }
            }
        }

        public IEnumerator createThumbnailViewList()
        {
            int count = 0;
            while (_parentList.Count > count)
            {
                GameObject tmp = Instantiate(_thumbnailPrefab);
                // Passing false keeps the prefab's local layout relative to the slot instead of
                // preserving its world position.
                tmp.GetComponent<RectTransform>().SetParent(_parentList[count].transform ,false);
                Thumbnail thumbnailView = tmp.GetComponent<Thumbnail>();
                thumbnailView.OnSetClickAction().Subscribe(x =>
                {
                    // Repainting right after the model handles the click updates this row's
                    // shading without waiting for a reload.
                    _model.clickThumbnail(x);
                    UpdateViews();
                }).AddTo(this);
                thumbnailView.OnSetLongPressAction().Subscribe(x =>
                {
                    _model.openThumbnailDetail(x);
                }).AddTo(this);
                _thumbnailViewList.Add(thumbnailView);
                count++;
            }
            yield return null;
        }

        void OnDestroy()
        {
            foreach (Thumbnail thumbnailView in _thumbnailViewList)
            {
                Destroy(thumbnailView.gameObject);
            }
        }

        public void SetSelectInfos(List<ThumbnailBaseInfo> infos)
        {
            _selectListInfo = infos;
            // Repaints at once if content is present; otherwise the list is applied on the first
            // content update.
            Reload();
        }
    }
}
