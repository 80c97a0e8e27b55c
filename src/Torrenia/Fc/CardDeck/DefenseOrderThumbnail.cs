/*
 * Acts as one slot of the defense deck view. Its defense position is fixed in the inspector, while
 * the card shown in it changes. initialize creates the thumbnail from the prefab under the root,
 * sizes it, and sends clicks to the deck view's clickThumbnail with this slot and long presses to
 * longPressedThumbnail. upDataView swaps in a new CardDeckInfo, and _deckOrderNumber reads that
 * info, so it can only be used after the first upDataView. The animator plays the enlarge effect
 * while this slot is the source of a swap.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Torrenia.Fc.Test.Thumbnail;
using UniRx;

namespace Torrenia.Fc.CardDeck
{
    /// <summary>
    /// デッキに表示されるサムネイルです。
    /// タッチイベントもここで受けてcarddeckviewに行かないとだめ。
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class DefenseOrderThumbnail : MonoBehaviour
    {
        /// <summary>
        /// サムネイルの親
        /// </summary>
        [SerializeField]
        private RectTransform _thumbnailRoot;

        /// <summary>
        /// 守備順
        /// </summary>
        [SerializeField]
        private int _defenseOrder;

        /// <summary>
        /// サムネイルのプレハブ
        /// </summary>
        [SerializeField]
        private GameObject _thumbnailPrefab;

        /// <summary>
        /// サムネイル。
        /// </summary>
        private Torrenia.Fc.Test.Thumbnail.Thumbnail thumbnail;

        /// <summary>
        /// デッキの情報。
        /// </summary>
        private CardDeckInfo _info;

        /// <summary>
        /// This is set in initialize, and every click is forwarded to it.
        /// </summary>
        private CardDefenseDeckView _deckView;

        /// <summary>
        /// Taken from this GameObject; the RequireComponent attribute keeps an Animator there.
        /// </summary>
        private Animator _animator;

        /// <summary>
        /// デッキの情報の配列の添字。
        /// </summary>
        public int _deckOrderNumber { get { return this._info._DeckOrderNumber; } }

        /// <summary>
        /// サムネイルの守備位置を外部から取得する。
        /// </summary>
        public int _GetDefenseOrder { get { return this._defenseOrder; } private set { } }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="deckView">サムネイルを持つデッキのView</param>
        public void initialize(CardDefenseDeckView deckView)
        {
            // Must be set before any click comes in, because clickThumbnail uses it.
            this._deckView = deckView;

            // Calling initialize more than once would create another thumbnail under the same
            // root.
            GameObject thumbnailObject = GameObject.Instantiate(this._thumbnailPrefab);
            // Passing false keeps the prefab's local layout instead of its world position.
            thumbnailObject.GetComponent<RectTransform>().SetParent(this._thumbnailRoot.transform, false);

            thumbnail = thumbnailObject.GetComponent<Torrenia.Fc.Test.Thumbnail.Thumbnail>();

            // The size is fixed at 150 by 150.
            thumbnail.SetSize(150f, 150f);

            // The subscription ends together with this component.
            this.thumbnail.OnSetClickAction()
                .Subscribe(x => this.clickThumbnail(x))
                .AddTo(this);

            // The long-press subscription also ends together with this component.
            this.thumbnail.OnSetLongPressAction()
                .Subscribe(x => this._deckView.longPressedThumbnail(x))
                .AddTo(this);

            // Cached once here for use by startAnimation and endAnimation.
            this._animator = base.gameObject.GetComponent<Animator>();
        }

        /// <summary>
        /// サムネイルの外見をデッキ情報に基づいて書き換える。
        /// サムネイルのインタラクティブ要素もリセットされるので再度付与が必要。
        /// </summary>
        /// <param name="cardDeckInfo">表示するデッキの情報</param>
        public void upDataView(CardDeckInfo cardDeckInfo)
        {
            // Replaces the card this slot shows. The slot's _defenseOrder stays as it is, and
            // _deckOrderNumber now reads the new card's deck order.
            this._info = cardDeckInfo;
            thumbnail.UpdateContents(this._info._ThumbnailBaseInfo, false);
            // Updates the card-specific area of the thumbnail's controller for the new card.
            thumbnail.OtherExpansionController.UpdateContentsCard(this._info._ThumbnailBaseInfo._Card);
            // Hides every element of that area apart from limit break.
            thumbnail.OtherExpansionController.HideOtherthanLimitBreak();
        }

        /// <summary>
        /// 外部から指定した守備順が一致しているかどうか判定する
        /// </summary>
        /// <param name="defenseOrder">比較する守備順</param>
        public bool isIdenticalDefenseOrder(int defenseOrder)
        {
            // Compares against the fixed position set in the inspector, not against the card being
            // shown.
            return _defenseOrder == defenseOrder ? true : false;
        }

        /// <summary>
        /// サムネイルの情報を外部から取得するメソッド
        /// </summary>
        public CardDeckInfo getCardDeckInfo()
        {
            // Stays null until upDataView has been called.
            return _info;
        }

        /// <summary>
        /// 入れ替え対象になりましたよっていうのを知らせるための演出
        /// </summary>
        public void startAnimation()
        {
            // A duration of 0 switches straight to the state, which must exist in the Animator
            // controller.
            this._animator.CrossFade("ScalingAnimation", 0);
        }

        /// <summary>
        /// 入れ替えが終了した事を知らせる演出。
        /// </summary>
        public void endAnimation()
        {
            // Goes back to the "None" state straight away, which ends the enlarge effect.
            this._animator.CrossFade("None", 0);
        }

        /// <summary>
        /// サムネイルをクリックした場合に動く処理
        /// </summary>
        /// <param name="info">クリックされたサムネイルの情報</param>
        private void clickThumbnail(ThumbnailBaseInfo info)
        {
            // The clicked info isn't passed on; the deck view receives this slot instead.
            this._deckView.clickThumbnail(this);
        }
    }
}
