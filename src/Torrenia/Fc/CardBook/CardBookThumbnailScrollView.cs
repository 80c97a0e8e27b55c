/*
 * Virtual scroll grid whose rows come from the model. Initialize wires the model in: a type change
 * updates the empty-state text and reloads the rows, and each created row is given the model.
 * changeFlg then lets every existing row draw.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Torrenia.Fc.Test.Thumbnail;
using Modules.UI.VirtualScroll;
using Extensions;

namespace Torrenia.Fc.CardBook
{
    public class CardBookThumbnailScrollView : VirtualScroll<ThumbnailBaseListInfo>
    {
        /// <summary>
        /// This is recomputed from the model on every read, so each access splits the list into
        /// rows again.
        /// </summary>
        protected override ThumbnailBaseListInfo[] Contents { get { return _model.GetThumbnailListInfos(); } }
        [SerializeField] Text _emptyContentsText;
        private CardBookModel _model;

        public void changeFlg()
        {
            foreach (var item in ListItems)
            {
                var cardBookItem = item.GetComponent<CardBookThumbnailScrollItemView>();
                cardBookItem.changeEndFlg();
            }
        }

        public IObservable<Unit> Initialize(CardBookModel model)
        {
            _model = model;
            // This subscription must be made before updateCardType is first called, because
            // earlier notifications are not replayed.
            _model.OnUpdateCardTypeAsObservable().Subscribe(x =>
                                                            {
                                                                UnityUtility.SetActive(_emptyContentsText.gameObject, Contents.IsEmpty());
                                                                UpdateContents().Subscribe().AddTo(this);
                                                            }).AddTo(this);

            OnCreateItemAsObservable().Subscribe(x =>
                                                 {
                                                     var thumbnail = UnityUtility.GetComponent<CardBookThumbnailScrollItemView>(x);
                                                     thumbnail.setModel(_model);
                                                 }).AddTo(this);

            // The empty-state text is shown when the current type has no items at setup.
            UnityUtility.SetActive(_emptyContentsText.gameObject.gameObject, Contents.IsEmpty());
            return SetupContents();
        }
    }
}
