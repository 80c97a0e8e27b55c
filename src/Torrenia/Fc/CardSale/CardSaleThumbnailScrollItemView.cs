/*
 * Draws one row of the main sale grid. Initialize creates a clickable thumbnail under each parent
 * RectTransform, and its clicks go to the model's selectThumbnail. Row contents are stored on
 * every UpdateContents but are only drawn once ChangeFlg has set isEndAnim. From then on each
 * update or Reload fills the slots, shades locked or in-use items and hides unused slots.
 */
using UnityEngine;
using System.Collections.Generic;
using UniRx;
using Extensions;
using System.Collections;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardSale
{
    public class CardSaleThumbnailScrollItemView : global::Modules.UI.VirtualScrollItem<ThumbnailBaseListInfo>
    {

        #region SerializeFields

        [SerializeField]
        List<RectTransform> _parentList;

        [SerializeField]
        GameObject _prefab;

        #endregion

        #region Fields

        CardSaleModel _model;

        ThumbnailBaseListInfo _listInfo;

        /// <summary>
        /// Stays false until ChangeFlg. While it is false, UpdateViews draws nothing, and nothing
        /// here sets it back to false.
        /// </summary>
        bool isEndAnim;

        List<Test.Thumbnail.Thumbnail> _thumbnailViewList = new List<Test.Thumbnail.Thumbnail>();

        public void setModel(CardSaleModel model)
        {
            // Only the first model is kept; later calls are ignored.
            if(_model == null)
            {
                _model = model;
            }
        }
        #endregion

        #region Public Methods

        public override System.IObservable<Unit> Initialize()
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
            // Redraws the stored row without new data; before any content arrives there is nothing
            // to draw.
            if(_listInfo != null)
            {
                UpdateViews();
            }
        }

        public void ChangeFlg()
        {
            isEndAnim = true;
            UpdateViews();
        }

        private void UpdateViews()
        {
            if (isEndAnim)
            {
                if (_listInfo != null)
                {
                    // Slots are indexed by item position, so a row may hold no more items than
                    // there are parents; CardSaleModel makes rows of up to six.
                    for (int i = 0; _listInfo._getInfoList.Length > i; i++)
                    {
                        _thumbnailViewList[i].UpdateContents(_listInfo._getInfoList[i], false);
                        if (_listInfo._getInfoList[i]._Type == ItemType.Card)
                        {
                            _thumbnailViewList[i].OtherExpansionController.UpdateContentsCard(_listInfo._getInfoList[i]._Card);
                            // Cards are shaded when in use or locked; equipment below is shaded
                            // only when locked.
                            if (_listInfo._getInfoList[i]._Card._UserCard._UseFlg || _listInfo._getInfoList[i]._Card._UserCard._LockFlg)
                            {
                                _thumbnailViewList[i].OtherExpansionController.ChangeShadow(true);
                            }
                            else
                            {
                                _thumbnailViewList[i].OtherExpansionController.ChangeShadow(false);
                            }
                        }
                        else
                        {
                            _thumbnailViewList[i].OtherExpansionController.UpdateContentsEquipment(_listInfo._getInfoList[i]._Equipment);
                            if (_listInfo._getInfoList[i]._Equipment._UserEquipment._LockFlg)
                            {
                                _thumbnailViewList[i].OtherExpansionController.ChangeShadow(true);
                            }
                            else
                            {
                                _thumbnailViewList[i].OtherExpansionController.ChangeShadow(false);
                            }
                        }

                    }
                    // A row of 2 with six slots shows slots 0 and 1 and hides 2 to 5.
                    for (int i = 0; _thumbnailViewList.Count > i; i++)
                    {
                        if (_listInfo._getInfoList.Length > i)
                        {
                            if (!(_thumbnailViewList[i].gameObject.activeSelf))
                            {
                                _thumbnailViewList[i].gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            _thumbnailViewList[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        #endregion

        public IEnumerator createThumbnailViewList()
        {
            int count = 0;

            while (_parentList.Count > count)
            {
                GameObject tmp = Instantiate(_prefab);
                // Passing false to SetParent keeps the prefab's local layout instead of its world
                // position.
                tmp.GetComponent<RectTransform>().SetParent(_parentList[count].transform, false);
                Test.Thumbnail.Thumbnail thumbnailView = tmp.GetComponent<Test.Thumbnail.Thumbnail>();
                // Clicks go to the model given by setModel, so that must be set before a thumbnail
                // is clicked. The subscription ends with this item.
                thumbnailView.OnSetClickAction().Subscribe(x => 
                {

                    _model.selectThumbnail(x);

                })
                .AddTo(this);
                _thumbnailViewList.Add(thumbnailView);
                count++;
            }

            yield return null;

        }
    }
}
