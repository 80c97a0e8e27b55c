/*
 * Virtual scroll list for the confirmation popup, whose rows come from CardSalePopupModel in
 * groups of five. Initialize hands the model to every item as it is created and sets up the rows.
 * Later opens swap the model with SetModel and refresh.
 */
using System;
using Modules.UI.VirtualScroll;
using UniRx;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardSale
{
    public class CardSalePopupScrollView : VirtualScroll<ThumbnailBaseListInfo>
    {
        #region SerializeFields


        #endregion

        #region Properties

        public bool Initialized
        {
            get
            {
                return initialized;
            }
        }

        protected override ThumbnailBaseListInfo[] Contents
        {
            get
            {
                // Rebuilt on every read, so it always reflects the model's current item array.
                return model.GetThumbnailBaseListInfos();
            }
        }
        #endregion

        #region Fields

        bool initialized;
        CardSalePopupModel model;


        #endregion

        #region Public Methods

        public IObservable<Unit> Initialize(CardSalePopupModel model)
        {
            this.model = model;
            OnCreateItemAsObservable().Subscribe(x =>
            {
                   var item = x.GetComponent<CardSalePopupScrollItemView>();
                   item.SetModel(this.model);

            }).AddTo(this);
            initialized = true;
            return SetupContents();
        }

        public void SetModel(CardSalePopupModel model)
        {
            if (model == null)
                return;
            this.model = model;
        }
        #endregion
    }
}
