/*
 * Shows one equipment thumbnail in the storage screen. initialize takes the key-lock, new and
 * in-use badge sprites from the shared ThumbnailSpriteManager. setActions sends equipment
 * thumbnail and frame image requests to the base view's equipment defaults. clear drops every
 * badge sprite, then runs the base clear.
 */
using Torrenia.Fc.Sort;
using Extensions;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace  Torrenia.Fc.Thumbnail
{
    public class EquipmentBoxThumbnailView : ThumbnailBaseView
    {

        [SerializeField]
        private Image _limitBreak;

        [SerializeField]
        private Text _statusText;

        [SerializeField]
        private Image _keyLock;

        [SerializeField]
        private Image _new;

        [SerializeField]
        private Image _using;

        /// <summary>
        /// initialize
        /// </summary>
        public void initialize()
        {
            // Requires CommonObject's sprite manager to be ready before this is called.
            ThumbnailSpriteManager spriteManager = CommonObject.Instance._ThumbnailSpriteManager;
            _keyLock.sprite = spriteManager._KeyLockSprite;
            _new.sprite = spriteManager._NewSprite;
            _using.sprite = spriteManager._UseOtherCardSprite;
        }

        //Actionの設定
        protected override void setActions()
        {
            // Both subscriptions listen only for ThumbnailType.Equipment and are disposed with the
            // component.
            OnSetThumbnailImage(ThumbnailType.Equipment).Subscribe(x => {
                setEquipThumbnailDefault(x);
            }).AddTo(this);
            OnSetFrameImage(ThumbnailType.Equipment).Subscribe(x => {
                setEquipmentFrameDefault(x);
            }).AddTo(this);
        }

        /// <summary>
        /// _limitBreak is only cleared here; this class never assigns it.
        /// </summary>
        public override void clear()
        {
            _keyLock.sprite = null;
            _new.sprite = null;
            _using.sprite = null;
            _limitBreak.sprite = null;
            base.clear();
        }
    }
}
