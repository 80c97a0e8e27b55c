/*
 * Virtual scroll list for the main sale grid, fed by CardSaleModel rows of six. Initialize must
 * run before the other methods. Reload and ChangeEndFlg just pass on to every created row item.
 */
using Modules.UI;
using Modules.UI.VirtualScroll;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;
using Extensions;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardSale
{
    public class CardSaleThumbnailScrollView : VirtualScroll<ThumbnailBaseListInfo>
    {
        #region Serialize Fields

        [SerializeField]
        Text _emptyContentsText;

        #endregion

        #region Fileds

        CardSaleModel _model;

        #endregion

        protected override ThumbnailBaseListInfo[] Contents
        {
            get
            {
                // Regrouped from the model's sorted array on every read.
                return _model.GetThumbnailListInfos();
            }
        }

        #region Public Methods

        public void Reload()
        {
            foreach (var item in ListItems)
            {
                var itemView = item.GetComponent<CardSaleThumbnailScrollItemView>();
                itemView.Reload();
            }
        }

        public void ChangeEndFlg()
        {
            foreach (var item in ListItems)
            {
                var itemView = item.GetComponent<CardSaleThumbnailScrollItemView>();
                itemView.ChangeFlg();
            }
        }
        public IObservable<Unit> Initialize(CardSaleModel model)
        {
            _model = model;
            // Each sort update toggles the empty-list text and refreshes the rows; the
            // subscription ends with this view.
            _model.OnUpdateSortTypeAsObservable()
                .Subscribe(x =>
                {
                    _emptyContentsText.gameObject.SetActive(Contents.IsEmpty());
                    UpdateContents().Subscribe(_ => { }).AddTo(this);

                }).AddTo(this);
            // Every row item gets the model as it is created, which its click handlers need.
            OnCreateItemAsObservable().Subscribe(x =>
            {
                var item = x.GetComponent<CardSaleThumbnailScrollItemView>();
                item.setModel(_model);

            }).AddTo(this);
            // The empty text is set once here for the initial contents.
            _emptyContentsText.gameObject.gameObject.SetActive(Contents.IsEmpty());
            return SetupContents();
        }
        #endregion
    }
}
