/*
 * Shows one acquired-item banner and hides itself when done. Each call fills in a thumbnail, a
 * card-or-item heading sprite and a message built from the item's name, then plays two "Show"
 * effects together. The object is activated at the start of `Play` and deactivated once both
 * effects have emitted. The thumbnail view is created on the first call and reused for later
 * items. `CommunicationView` calls this once per dropped item, in turn.
 */
using System;
using UniRx;
using UnityEngine;
using Extensions;

namespace Torrenia.Fc.Communication
{
    /// <summary>
    /// 獲得アイテム名演出
    /// </summary>
    public class DropItemEffect : MonoBehaviour
    {
        [SerializeField] private global::Modules.Effect.EffectController getItemEffect;
        [SerializeField] private global::Modules.Effect.EffectController getItemNameEffect;
        [SerializeField] private UnityEngine.UI.Image getTextImage;
        [SerializeField] private UnityEngine.UI.Text messageText;
        [SerializeField] private RectTransform thumbnailRoot;
        [SerializeField] private GameObject thumbnailPrefab;
        [SerializeField] private Sprite getCardSprite;
        [SerializeField] private Sprite getItemSprite;

        private ThumbnailView thumbnailView;
        public IObservable<Unit> Play(DropItemInfo itemInfo)
        {
            Extensions.UnityUtility.SetActive(this.gameObject, true);
            
            // The thumbnail is instantiated under `thumbnailRoot` on the first call only. Later
            // calls reuse it.
            if (null == this.thumbnailView)
            {
                this.thumbnailView = Extensions.UnityUtility.Instantiate<ThumbnailView>(this.thumbnailRoot.gameObject, thumbnailPrefab, false);
            }
            
            // Defaults to an Item thumbnail. Item types other than Card or Item keep that default
            // and leave the heading sprite as the previous call set it.
            var type = ThumbnailType.Item;
            switch (itemInfo.Item.Type)
            {
                case ItemType.Card:
                    type = ThumbnailType.Card;
                    this.getTextImage.sprite = getCardSprite;
                    break;
                case ItemType.Item:
                    type = ThumbnailType.Item;
                    this.getTextImage.sprite = getItemSprite;
                    break;
            }
            // Resized to the root's current size on every call.
            thumbnailView.SetSize(thumbnailRoot.GetSize());
            thumbnailView.SetThumbnail(type, itemInfo.Item.ItemId);
            this.messageText.text = $"{itemInfo.Name}をGET！";
            var tasks = new IObservable<Unit>[]
            {
                Observable.Defer(() =>
                {
                    return this.getItemEffect.Play("Show");
                }),
                Observable.Defer(() =>
                {
                    return this.getItemNameEffect.Play("Show");
                }),
            };
            // The banner hides only after both effects have emitted, and the next `Play` shows it
            // again.
            return Observable.WhenAll(tasks).Do(_ =>
            {
                Extensions.UnityUtility.SetActive(this.gameObject, false);
            }).AsUnitObservable();
        }
    }
}
