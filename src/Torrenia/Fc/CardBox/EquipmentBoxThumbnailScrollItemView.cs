/*
 * Builds one row of the equipment storage scroll. On Initialize it places one thumbnail prefab
 * under each configured parent and wires its click and long-press streams to the shared
 * EquipmentBoxModel. The scroll passes each row's ThumbnailBaseListInfo through UpdateContents.
 * Nothing is drawn until changeEndFlg sets isEndAnim; after that, UpdateViews fills the thumbnails
 * in order and hides unused slots. setModel must run before any thumbnail is tapped, because both
 * handlers call into _model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using Modules.UI;
using UnityEngine;
using UniRx;

namespace Torrenia.Fc.CardBox
{
    public class EquipmentBoxThumbnailScrollItemView : VirtualScrollItem<ThumbnailBaseListInfo>
    {
        /// <summary>
        /// One slot per thumbnail; the number of parents fixes how many thumbnails a row holds.
        /// </summary>
        [SerializeField]
        private List<RectTransform> _parentList;

        [SerializeField]
        private GameObject _prefab;

        private EquipmentBoxModel _model;

        private ThumbnailBaseListInfo _listInfo;

        private List<global::Torrenia.Fc.Test.Thumbnail.Thumbnail> _thumbnailViewList = new List<global::Torrenia.Fc.Test.Thumbnail.Thumbnail>();

        /// <summary>
        /// Gates UpdateViews. Until changeEndFlg runs, rows store incoming data without drawing it.
        /// </summary>
        bool isEndAnim = false;

        /// <summary>
        /// Only the first model passed is kept, so later calls on a reused item are ignored.
        /// </summary>
        public void setModel(EquipmentBoxModel model)
        {
            if (_model == null) {
                _model = model;
            }
        }

        /// <summary>
        /// Wraps the creation coroutine so the scroll can wait until every thumbnail exists before
        /// assigning contents.
        /// </summary>
        public override IObservable<Unit> Initialize()
        {
            return Observable.FromCoroutine(() => createThumbnailViewList());
        }

        protected override void UpdateContents(ThumbnailBaseListInfo content)
        {
            _listInfo = content;
            UpdateViews();
        } 

        public void Reload() {
            UpdateViews();
        }

        public void changeEndFlg () {
            isEndAnim = true;
            UpdateViews();
        }

        /// <summary>
        /// Redraws only if this row holds the equipment with that user equipment id and skips null
        /// entries. For example, id 42 matching the second info triggers one UpdateViews and ends
        /// the scan.
        /// </summary>
        public void Reload(int userCardId)
        {
            if (_listInfo != null) {
                foreach (ThumbnailBaseInfo info in _listInfo._getInfoList) {
                    if (info != null) {
                        if (info._Equipment._UserEquipment._UserEquipmentId == userCardId) {
                            UpdateViews();
                            break;
                        }
                    }
                }
            }
        }

        void UpdateViews()
        {
            if (isEndAnim) {
                if (_listInfo != null) {
                    // Slot i shows info i and its equipment extras. This assumes the row never has
                    // more infos than slots.
                    for (int i = 0; _listInfo._getInfoList.Length > i; i++) {
                        _thumbnailViewList[i].UpdateContents(_listInfo._getInfoList[i], false);
                        _thumbnailViewList[i].OtherExpansionController.UpdateContentsEquipment(_listInfo._getInfoList[i]._Equipment);
                    }

                    // Slots beyond the data are hidden. A last row with 2 infos and 4 slots shows
                    // slots 0–1 and hides 2–3.
                    for (int i = 0; _thumbnailViewList.Count > i; i++) {
                        if (_listInfo._getInfoList.Length > i) {
                            if (_thumbnailViewList[i].gameObject.activeSelf == false) {
                                _thumbnailViewList[i].gameObject.SetActive(true);
                            }
                        }
                        else {
                            _thumbnailViewList[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        public IEnumerator createThumbnailViewList()
        {
            int count = 0;
            while (_parentList.Count > count) {
                GameObject tmp = Instantiate(_prefab);

                // Passing false to SetParent keeps the prefab's local layout inside its slot
                // instead of its world position.
                tmp.GetComponent<RectTransform>().SetParent(_parentList[count].transform, false);

                global::Torrenia.Fc.Test.Thumbnail.Thumbnail thumbnail = tmp.GetComponent<global::Torrenia.Fc.Test.Thumbnail.Thumbnail>();

                // A tap opens the detail through the model and then redraws the row. AddTo ties
                // the subscription to this component's lifetime.
                thumbnail.OnSetClickAction().Subscribe(x => {
                    _model.openThumbnailDetail(x);
                    UpdateViews();
                }).AddTo(this);

                //Longpress
                thumbnail.OnSetLongPressAction().Subscribe(x => {
                    _model.clickThumbnail(x);
                }).AddTo(this);

                _thumbnailViewList.Add(thumbnail);

                count++;
            }
            // All thumbnails are created in the same frame; the coroutine yields once only to
            // finish.
            yield return null;
        }
    }
}
