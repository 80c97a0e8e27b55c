/*
 * Hosts the equipment thumbnail list on a virtual scroll whose contents always come from the
 * EquipmentModel. Initialize stores the model and sets up two subscriptions. On every sort-type
 * change the model reports, the empty-list text is updated and the list redrawn. Every row item is
 * handed the model as it is created. Initialize then returns SetupContents for the caller to
 * subscribe to. Reload and ChangeFlg forward to every current row item.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Modules.UI.VirtualScroll;
using Extensions;
using static Torrenia.Fc.Test.Card.CardSort;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.Equipment
{
    /// <summary> カード一覧 </summary>
    public class EquipmentThumbnailScrollView : VirtualScroll<ThumbnailBaseListInfo>
    {
        [SerializeField] private Text _emptyContentsText = null;

        // モデル
        private EquipmentModel _model;

        /// <summary> 表示物取得 </summary>
        protected override ThumbnailBaseListInfo[] Contents
        {
            get
            {
                // Queried anew on each read, so the empty check and the scroll both see the
                // model's current list. _model must be set by Initialize before this is read.
                return _model.GetThumbnailListInfos();
            }
        }

        //==============================================
        // Public Method
        //==============================================

        public void Reload()
        {
            // Each row must carry an EquipmentThumbnailScrollItemView; without one, GetComponent
            // returns null and the call below throws.
            foreach (GameObject item in ListItems)
            {
                var scroll = item.GetComponent<EquipmentThumbnailScrollItemView>();
                scroll.Reload();
            }
        }

        public void ChangeFlg()
        {
            foreach (GameObject item in ListItems)
            {
                var scroll = item.GetComponent<EquipmentThumbnailScrollItemView>();
                scroll.ChangeFlg();
            }
        }

        /// <summary> 初期化 </summary>
        public IObservable<Unit> Initialize(EquipmentModel model)
        {
            _model = model;

            // Each sort change checks emptiness again and redraws. The redraw is subscribed here,
            // so its result goes to no caller.
            _model.OnUpdateSortTypeAsObservable()
                .Subscribe(x =>
                {
                    UnityUtility.SetActive(_emptyContentsText.gameObject,
                        Contents.IsEmpty());

                    UpdateContents().Subscribe().AddTo(this);
                })
                .AddTo(this);

            // Each row item receives the model when the scroll reports its creation; setModel
            // keeps only the first model it is given.
            OnCreateItemAsObservable()
            .Subscribe(x => 
            {
                var thumbnail = UnityUtility.GetComponent<EquipmentThumbnailScrollItemView>(x);
                thumbnail.setModel(_model);
            })
                .AddTo(this);

            // The empty text is shown only when the model's list has no entries at all.
            UnityUtility.SetActive(_emptyContentsText.gameObject.gameObject, Contents.IsEmpty());

            return SetupContents();
        }
    }
}
