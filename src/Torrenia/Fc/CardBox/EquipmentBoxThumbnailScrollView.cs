/*
 * Drives the equipment storage scroll, reading its rows from
 * EquipmentBoxModel.GetThumbnailListInfos through Contents. Initialize stores the model and
 * redraws whenever the sort type changes. It hands the model to each item view as it is created,
 * then builds the rows with SetupContents. The empty-list text follows whether Contents is empty.
 * Reload and changeFlg pass a refresh or the draw flag on to every item view.
 */
using System;
using static Torrenia.Fc.Test.Card.CardSort;
using Torrenia.Fc.Test.Thumbnail;
using Extensions;
using Modules.UI.VirtualScroll;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.CardBox
{
    public class EquipmentBoxThumbnailScrollView : VirtualScroll<ThumbnailBaseListInfo>
    {
        [SerializeField]
        private Text _emptyContentsText;
        private EquipmentBoxModel _model;

        protected override ThumbnailBaseListInfo[] Contents {
            get { return _model.GetThumbnailListInfos(); }
        }

        /// <summary>
        /// Every item receives the id, but only rows holding that equipment actually redraw.
        /// </summary>
        public void Reload(ThumbnailBaseInfo userCardInfo)
        {
            foreach (GameObject item in ListItems)
            {
                EquipmentBoxThumbnailScrollItemView itemView = item.GetComponent<EquipmentBoxThumbnailScrollItemView>();
                itemView.Reload(userCardInfo._Equipment._UserEquipment._UserEquipmentId);
            }
        }

        /// <summary>
        /// Enables drawing in every item; before this call, items keep data but show nothing.
        /// </summary>
        public void changeFlg () {
            foreach (GameObject item in ListItems) {
                EquipmentBoxThumbnailScrollItemView itemView = item.GetComponent<EquipmentBoxThumbnailScrollItemView>();
                itemView.changeEndFlg();
            }
        }

        public IObservable<Unit> Initialize(EquipmentBoxModel model)
        {
            _model = model;
            //Updateの前に呼ばないとSetupContentsの時にitemViewにセットできない。
            _model.OnUpdateSortTypeAsObservable().Subscribe(x => {
                // Contents is read from the model again after each sort change, so the empty text
                // follows the current list.
                _emptyContentsText.gameObject.SetActive(Contents.IsEmpty());
                UpdateContents().Subscribe().AddTo(this);
            }).AddTo(this);
            // Items get the model as they are created; their tap handlers depend on it.
            OnCreateItemAsObservable().Subscribe(x => {
                var view = x.GetComponent<EquipmentBoxThumbnailScrollItemView>();
                view.setModel(_model);
            }).AddTo(this);
            // Sets the empty text once before the rows are built.
            _emptyContentsText.gameObject.gameObject.SetActive(Contents.IsEmpty());
            return SetupContents();
        }
    }
}
