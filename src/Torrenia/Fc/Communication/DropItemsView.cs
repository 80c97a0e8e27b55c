/*
 * A slide-in panel listing the acquired items. On the model's acquire event it walks
 * `model.AcquiredItems`, creating one `DropItemView` per new item ID and refreshing the existing
 * ones. The panel starts hidden. `Open` activates it and plays "SlideIn", and `Close` plays
 * "SlideOut" before deactivating it.
 */
using System;
using UniRx;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Torrenia.Fc.Communication
{
    /// <summary>
    /// 獲得アイテムViewの一覧
    /// </summary>
    public class DropItemsView : View<CommunicationQuestModel>
    {
        [SerializeField] private global::Modules.Effect.EffectController effectController;
        [SerializeField] private GameObject dropItemRoot;
        [SerializeField] private GameObject dropItemPrefab;

        /// <summary>
        /// Views created so far. An entry is only ever added, never removed.
        /// </summary>
        private IList<DropItemView> dropItemViews;
        public override void Initialize(CommunicationQuestModel model)
        {
            base.Initialize(model);

            this.dropItemViews = new List<DropItemView>();

            model.OnAquireDropItemsAsObservable().Subscribe(_ =>
            {
                UpdateDropItems();
            }).AddTo(this);

            // Hidden after setup until `Open` runs.
            Extensions.UnityUtility.SetActive(this.gameObject, false);
        }
        public override IObservable<Unit> Prepar()
        {
            return Observable.ReturnUnit();
        }
        public override IObservable<Unit> Open()
        {
            Extensions.UnityUtility.SetActive(this.gameObject, true);
            return this.effectController.Play("SlideIn");
        }
        public override IObservable<Unit> Close()
        {
            return this.effectController.Play("SlideOut").Do(_ =>
            {
                Extensions.UnityUtility.SetActive(this.gameObject, false);
            }).AsUnitObservable();
        }
        private void UpdateDropItems()
        {
            // Walks the whole list on every event, not only the newly acquired items. Items that
            // leave the list keep their existing view.
            foreach (var itemInfo in this.model.AcquiredItems)
            {
                // Copies the loop variable so the `FirstOrDefault` lambda captures this
                // iteration's item.
                var item = itemInfo;
                // Matches by item ID. If two entries share an ID, the later `SetParams` call
                // decides the count shown.
                var dropItemView = this.dropItemViews.FirstOrDefault(x => x.ItemId == item.Item.ItemId);
                if (null == dropItemView)
                {
                    dropItemView = Extensions.UnityUtility.Instantiate<DropItemView>(this.dropItemRoot, dropItemPrefab, false);
                    this.dropItemViews.Add(dropItemView);
                }

                dropItemView.SetParams(item);
            }
        }
    }
}
