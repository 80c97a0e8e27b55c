/*
 * One scroll row that holds one thumbnail per parent slot. Initialize creates the thumbnails, and
 * each click is forwarded to the model. UpdateContents stores the row data, but nothing is drawn
 * until changeEndFlg has been called. After that, every new row is drawn right away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Torrenia.Fc.Test.Thumbnail;
using Modules.UI;

namespace Torrenia.Fc.CardBook
{
    public class CardBookThumbnailScrollItemView : VirtualScrollItem<ThumbnailBaseListInfo>
    {
        [SerializeField] private List<RectTransform> _parentList;
        [SerializeField] private GameObject _prefab;

        private CardBookModel _model;
        private ThumbnailBaseListInfo _listInfo;

        private List<Torrenia.Fc.Test.Thumbnail.Thumbnail> _thumbnailViewList = new List<Torrenia.Fc.Test.Thumbnail.Thumbnail>();

        private  bool isEndAnim = false;

        /// <summary>
        /// Only the first model is kept, and later calls are ignored.
        /// </summary>
        public void setModel(CardBookModel model)
        {
            if (_model == null)
            {
                _model = model;
            }
        }

        public void changeEndFlg()
        {
            isEndAnim = true;
            UpdateViews();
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

        private void UpdateViews()
        {
            // Both the end flag and row data are required, and either one may arrive first. The
            // row must have no more entries than there are parent slots, or indexing fails.
            if (isEndAnim && null != _listInfo)
            {
                for (int i = 0; i < _listInfo._getInfoList.Length; i++)
                {
                    var flag = _listInfo._getInfoList[i]._GetFlg;
                    // The second argument is true for items that have not been obtained, so those
                    // are drawn greyed.
                    _thumbnailViewList[i].UpdateContents(_listInfo._getInfoList[i], !flag);
                }

                // Slots beyond the row's length are hidden, for example the last four in a row of
                // 2.
                for (int i = 0; i < _thumbnailViewList.Count; i++)
                {
                    if (_listInfo._getInfoList.Length > i)
                    {
                        _thumbnailViewList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        _thumbnailViewList[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        public IEnumerator createThumbnailViewList()
        {
            int count = 0;
            while (_parentList.Count > count)
            {
                var tmp = Instantiate(_prefab);
                tmp.GetComponent<RectTransform>().SetParent(_parentList[count].transform, false);
                var thumbnailView = tmp.GetComponent<Torrenia.Fc.Test.Thumbnail.Thumbnail>();
                // _model is read at click time, so setModel must run before any click. AddTo ends
                // the subscription when this view is destroyed.
                thumbnailView.OnSetClickAction().Subscribe(x => _model.openDetailWindow(x)).AddTo(this);
                _thumbnailViewList.Add(thumbnailView);
                count++;
            }

            yield return null;
        }

        void OnDestroy()
        {
            foreach (var item in _thumbnailViewList)
            {
                Destroy(item.gameObject);
            }
        }
    }
}
