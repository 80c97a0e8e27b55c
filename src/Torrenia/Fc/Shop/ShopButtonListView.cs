/*
 * Binds a ShopButtonModel to the virtual scroll, whose Contents regroups the model's buttons into
 * rows each time it is read.
 */
using System;
using Modules.UI.VirtualScroll;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Shop
{
    public class ShopButtonListView : VirtualScroll<ShopButtonInfoList>
    {
        private ShopButtonModel model;

        protected override ShopButtonInfoList[] Contents
        {
            get { return this.model.GetButtonInfoList(); }
        }

        public IObservable<Unit> Initialize(ShopButtonModel model)
        {
            this.model = model;

            // With a null model no create-item subscription is made, but SetupContents is still
            // returned.
            if (this.model != null)
            {
                this.OnCreateItemAsObservable()
                    .Subscribe(x =>
                               {
                                   var buttonList = x.GetComponent<ShopButtonListItemView>();
                               })
                    .AddTo(this);
            }

            return SetupContents();
        }
    }
}
