/*
 * A single reward window that shows a thumbnail, the tier texts and the item name. Open and Close
 * play effect animations. The close button closes the window only while IsOpend is true, so
 * repeated taps during the close animation are ignored. When the close animation emits,
 * subscribers of OnCloseCompleteAsObservable are notified, and RewardPopupView uses this to show
 * its next reward.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using UniRx;

using Extensions;
using Modules.Effect;



namespace Torrenia.Fc.FlappyCircus
{
    public class RewardWindowView : MonoBehaviour
    {
        [SerializeField]
        private RectTransform thumbnailRoot = null;

        [SerializeField]
        private GameObject thumbnailPrefab = null;

        [SerializeField]
        private Text descriptionText = null;

        [SerializeField]
        private Text titleText = null;

        [SerializeField]
        private Text itemNameText = null;

        [SerializeField]
        private Button closeButton = null;

        [SerializeField]
        private EffectController effectController = null;

        public bool IsOpend { get; private set; }

        private ThumbnailView thumbnailView = null;

        /// <summary>
        /// Created lazily by OnCloseCompleteAsObservable; until then, Close notifies nobody.
        /// </summary>
        private Subject<Unit> onCloseComplete = null;

        public void Initialize()
        {
            closeButton.OnClickAsObservable().Subscribe(_ =>
            {
                if (this.IsOpend)
                {
                    this.IsOpend = false;
                    this.Close().Subscribe().AddTo(this);
                }
            }).AddTo(this);

            IsOpend = false;
            UnityUtility.SetActive(this.gameObject, false);

            // One thumbnail view is created per Initialize, sized to the root rect, and reused by
            // SetParams for every reward.
            thumbnailView = UnityUtility.Instantiate<ThumbnailView>(thumbnailRoot.gameObject, thumbnailPrefab, false);
            thumbnailView.SetSize(thumbnailRoot.GetSize());
        }

        public void SetParams(string description, String title, RewardItemInfo info)
        {
            // Defaults to Card, so any item type other than Card or Item is shown as a card
            // thumbnail.
            var type = ThumbnailType.Card;
            switch (info.Type)
            {
            case RewardItemInfo.ItemType.Card:
                type = ThumbnailType.Card;
                break;
            case RewardItemInfo.ItemType.Item:
                type = ThumbnailType.Item;
                break;
            }

            thumbnailView.SetThumbnail(type, info.ItemId);
            this.descriptionText.text = description;
            this.titleText.text = title;
            this.itemNameText.text = info.ItemName;
        }

        public IObservable<UniRx.Unit> Open()
        {
            this.IsOpend = true;
            UnityUtility.SetActive(this.gameObject, true);
            return effectController.Play("AnimationOpen").AsUnitObservable();
        }

        public IObservable<UniRx.Unit> Close(bool force = false)
        {
            // The notification fires from Do, so it happens only when the returned observable is
            // subscribed and the animation emits.
            return effectController.Play("AnimationClose").Do(_ =>
            {
                this.IsOpend = false;
                if (this.onCloseComplete != null)
                {
                    this.onCloseComplete.OnNext(Unit.Default);
                }
            }).AsUnitObservable();
        }

        public IObservable<UniRx.Unit> OnCloseCompleteAsObservable()
        {
            // Every caller gets the same subject instance.
            return this.onCloseComplete ?? (this.onCloseComplete = new Subject<UniRx.Unit>());
        }
    }  
}
