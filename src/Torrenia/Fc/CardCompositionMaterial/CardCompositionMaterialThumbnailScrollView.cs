/*
 * Drives the virtual scroll of material rows on the composition screen. It reads its rows from the
 * composition model and shows a message chosen by card type when there are none. It rebuilds the
 * rows whenever the model reports a new sort type, and passes reloads and the current selection
 * list down to every live row item. Initialize must be called first, since the row source reads
 * from the model.
 */
using System;
using System.Collections.Generic;
using static Torrenia.Fc.Test.Card.CardSort;
using Torrenia.Fc.Test.Thumbnail;
using Modules.UI;
using Modules.UI.VirtualScroll;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Extensions;

namespace Torrenia.Fc.CardCompositionMaterial
{
    public class CardCompositionMaterialThumbnailScrollView : VirtualScroll<ThumbnailBaseListInfo>
    {
        [SerializeField] private Text _emptyContentsText;

        private CardCompositionMaterialModel _model;

        protected override ThumbnailBaseListInfo[] Contents
        {
            get
            {
               // Read fresh on every access, so the empty check and the scroll both see the
               // model's current order.
               return _model.GetThumbnailListInfos();
            }
        }

        public void Reload()
        {
            foreach (var listItem in ListItems)
            {
                CardCompositionMaterialThumbnailScrollItemView smallVirtualScrollItem = listItem.GetComponent<CardCompositionMaterialThumbnailScrollItemView>();
                smallVirtualScrollItem.Reload();
            }
        }

        public void SetSelectInfoItems(List<ThumbnailBaseInfo> infos)
        {
            // Every row gets the same list instance.
            for (int index=0 ; index < ListItems.Length; index++)
            {
                CardCompositionMaterialThumbnailScrollItemView smallVirtualScrollItem = ListItems[index].GetComponent<CardCompositionMaterialThumbnailScrollItemView>();
                smallVirtualScrollItem.SetSelectInfos(infos);
            }
        }

        public IObservable<Unit> Initialize(CardCompositionMaterialModel model)
        {
            _model = model;
            if (Defs.CardType.Character == _model._CardType)
            {
                _emptyContentsText.text = "選択できる相手がいません";
            }
            else
            {
                _emptyContentsText.text = "選択できる素材がありません";
            }
            // On each sort change the empty message is checked again before the rows are rebuilt
            // from the re-sorted contents.
            _model.OnUpdateSortTypeAsObservable().Subscribe(x =>
            {
                UnityUtility.SetActive(this._emptyContentsText.gameObject, Contents.IsEmpty());
                UpdateContents().Subscribe().AddTo(this);
            }).AddTo(this);
            OnCreateItemAsObservable().Subscribe(x =>
            {
                // Rows need the model for their click and long-press handlers.
                var tmp = UnityUtility.GetComponent<CardCompositionMaterialThumbnailScrollItemView>(x);
                tmp.setModel(_model);
            }).AddTo(this);
            UnityUtility.SetActive(this._emptyContentsText.gameObject.gameObject, Contents.IsEmpty());
            return SetupContents();
        }

    }
}
