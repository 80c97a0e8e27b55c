/*
 * Shows a virtualized scroll list of card thumbnails whose contents come from a
 * CardDeckSelectModel. Initialize stores the model and subscribes to sort changes so the list and
 * the empty-state text refresh. It also gives every newly created item view the model, then
 * returns the observable from SetupContents. Reload goes over the current items and calls
 * changeEndFlg on each one.
 */
using UnityEngine;
using UnityEngine.UI;

using Modules.UI.VirtualScroll;

using System;

using Extensions;
using Torrenia.Fc.Test.Thumbnail;
using UniRx;
using Torrenia.Fc.Test.Card;

namespace Torrenia.Fc.CardDeck
{
    public class CardDeckScrollView : VirtualScroll<ThumbnailBaseListInfo>
    {
        [SerializeField]
        private Text _emptyContentsText;

        private CardDeckSelectModel _model;

        protected override ThumbnailBaseListInfo[] Contents
        {
            get
            {
                // The model is read again on every access, so after a sort change the list uses
                // the new order.
                return _model.GetThumbnailListInfos();
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public IObservable<Unit> Initialize(CardDeckSelectModel model)
        {

            _model = model;


            _model.OnUpdateSortTypeAsObservable()
                .Subscribe(x =>
                {
                    // ソートが変更時に中身が0件だったら情報メッセージを表示
                    UnityUtility.SetActive(_emptyContentsText.gameObject, Contents.IsEmpty());

                    // Each sort change starts a new UpdateContents subscription, and its lifetime
                    // is tied to this component.
                    UpdateContents().Subscribe().AddTo(this);
                })
                .AddTo(this);

            // サムネイルが作成されるタイミングでイベント追加
            OnCreateItemAsObservable()
                .Subscribe(x =>
                {
                    // Every created item must have a CardDeckScrollItemView component, because the
                    // result is used without a null check.
                    CardDeckScrollItemView itemView = UnityUtility.GetComponent<CardDeckScrollItemView>(x);
                    itemView.setModel(_model);

                })
                .AddTo(this);

            // Sets the empty-state text once for the first contents, before any sort change
            // happens.
            UnityUtility.SetActive(_emptyContentsText.gameObject.gameObject, Contents.IsEmpty());

            return SetupContents();
        }

        public void Reload()
        {
            foreach (GameObject contents in ListItems)
            {
                CardDeckScrollItemView item = contents.GetComponent<CardDeckScrollItemView>();
                item.changeEndFlg();
            }
        }
    }
}
