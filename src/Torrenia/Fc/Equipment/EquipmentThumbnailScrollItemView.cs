/*
 * Is one row of a virtual scroll list of equipment thumbnails. Initialize creates one thumbnail
 * prefab under each parent in _parentList and routes each thumbnail's click and long press to the
 * shared EquipmentModel. UpdateContents stores the row's list info, and UpdateViews copies entry i
 * into thumbnail i and hides the thumbnails past the last entry. Nothing is drawn until ChangeFlg
 * sets isEndAnim: a row that gets contents earlier keeps them and shows them on the next ChangeFlg
 * or Reload. setModel must run before any thumbnail is clicked.
 */
using System;
using Modules.UI;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc.Test.Card;
using UniRx;
using UnityEngine;
using static Torrenia.Fc.Test.Card.CardSort;

namespace Torrenia.Fc.Equipment
{
    /// <summary> カード一覧アイテム </summary>
    public class EquipmentThumbnailScrollItemView : VirtualScrollItem<ThumbnailBaseListInfo>
    {
        //==============================================
        // Inspector
        //==============================================

        /// <summary> 親 </summary>
        [SerializeField]
        private List<RectTransform> _parentList;
        [SerializeField]
        private GameObject _prefab;

        //==============================================
        // Property
        //==============================================

        private ThumbnailBaseListInfo _listInfo;

        /// <summary>
        /// Set by the first setModel call only; later calls are ignored, so a reused row keeps its
        /// first model.
        /// </summary>
        private EquipmentModel _model;

        //==============================================
        // 変数
        //==============================================

        // 並び替えアニメ終了フラグ
        bool isEndAnim;

        /// <summary>
        /// Filled in _parentList order, so index i is the thumbnail under _parentList[i] and pairs
        /// with entry i of the list info.
        /// </summary>
        private List<Torrenia.Fc.Test.Thumbnail.Thumbnail> _thumbnailViewList = new List<Torrenia.Fc.Test.Thumbnail.Thumbnail>();

        public void setModel(EquipmentModel model)
        {
            if (_model == null)
            {
                _model = model;
            }
        }

        //==============================================
        // Initialize
        //==============================================

        /// <summary>
        /// 初期化
        /// </summary>
        public override IObservable<Unit> Initialize()
        {
            // The coroutine builds every thumbnail in one frame and then yields once, so the
            // observable completes on the following frame.
            return Observable.FromCoroutine(createThumbnailViewList);
        }

        /// <summary>
        /// 表示物の更新
        /// </summary>
        protected override void UpdateContents(ThumbnailBaseListInfo content)
        {
            _listInfo = content;
            UpdateViews();
        }

        //==============================================
        // Public Method
        //==============================================

        public void Reload()
        {
            // Before any contents have arrived there is nothing to redraw.
            if (_listInfo != null)
            {
                UpdateViews();
            }
        }

        public void ChangeFlg()
        {
            // Nothing here clears the flag again, so every later UpdateContents draws at once.
            isEndAnim = true;
            UpdateViews();
        }

        //==============================================
        // Private Method
        //==============================================

        /// <summary>
        /// 表示物の更新
        /// </summary>
        private void UpdateViews()
        {
            if (isEndAnim && _listInfo != null)
            {
                // The entry count must not exceed the number of thumbnails, which is
                // _parentList.Count. For example, 4 parents and 5 entries would index past
                // _thumbnailViewList.
                for (int i = 0; _listInfo._getInfoList.Length > i; i++)
                {
                    _thumbnailViewList[i].UpdateContents(_listInfo._getInfoList[i], false);
                    // The equipment-specific parts are refreshed from the entry's _Equipment after
                    // the base contents.
                    _thumbnailViewList[i].OtherExpansionController.UpdateContentsEquipment(_listInfo._getInfoList[i]._Equipment);
                }

                // For example, with 4 thumbnails and 3 entries, thumbnails 0 to 2 are shown and
                // thumbnail 3 is hidden.
                for (int i = 0; _thumbnailViewList.Count > i; i++)
                {
                    if (_listInfo._getInfoList.Length > i)
                    {
                        if (!_thumbnailViewList[i].gameObject.activeSelf)
                        {
                            _thumbnailViewList[i].gameObject.SetActive(true);
                        }
                    } else
                    {
                        _thumbnailViewList[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// 表示物の作成
        /// </summary>
        public IEnumerator createThumbnailViewList()
        {
            int count = 0;
            while (_parentList.Count > count)
            {
                GameObject tmp = Instantiate(_prefab);
                tmp.GetComponent<RectTransform>().SetParent(_parentList[count].transform, false);

                var thumbnailView = tmp.GetComponent<Torrenia.Fc.Test.Thumbnail.Thumbnail>();
                // The lambdas read _model when a click arrives, so a model set after creation is
                // still used. AddTo(this) ends both subscriptions when this row is destroyed.
                thumbnailView.OnSetClickAction().Subscribe(x => _model.clickThumbnail(x)).AddTo(this);
                thumbnailView.OnSetLongPressAction().Subscribe(x => _model.openThumbnailDetail(x)).AddTo(this);

                _thumbnailViewList.Add(thumbnailView);
                count++;
            }

            yield return null;
        }

        void OnDestroy()
        {
            foreach(Torrenia.Fc.Test.Thumbnail.Thumbnail thumbnail in _thumbnailViewList)
            {
                // Each thumbnail this row created is destroyed together with the row.
                Destroy(thumbnail.gameObject);
            }
        }
    }
}
