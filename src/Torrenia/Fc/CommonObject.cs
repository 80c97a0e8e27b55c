namespace Torrenia.Fc
{
    using Torrenia.Fc.Circle;
    using Torrenia.Fc.InAppPurchasing;
    using Torrenia.Fc.Thumbnail;
    using UnityEngine;

    /// <summary>
    /// 常駐オブジェクト. Holds the asset bundle managers, the thumbnail sprites and the purchase
    /// manager that every scene shares; it lives beside SceneManager and outlasts the scenes.
    /// </summary>
    public class CommonObject : SingletonMonoBehaviour<CommonObject>
    {
        [SerializeField] private CardAssetBundleManager cardAssetBundleManager;
        [SerializeField] private ChatAssetBundleManager chatAssetBundleManager;
        [SerializeField] private CircleAssetBundleManager circleAssetBundleManager;
        [SerializeField] private EquipmentAssetBundleManager equipAssetBundleManager;
        [SerializeField] private ExchangeShopAssetBundleManager exchangeShopAssetBundleManager;
        [SerializeField] private GachaDetailAssetBandle gachaDetailAssetBandleManager;
        [SerializeField] private GachadetailRecommendAssetBandleManager gachaDetailRecommendAssetBandleManager;
        [SerializeField] private ItemAssetBundleManager itemAssetBundleManager;
        [SerializeField] private NaviAssetBundleManager naviAssetBundleManager;
        [SerializeField] private QuestBannerAssetBundleManager questBannerAssetBundleManager;
        [SerializeField] private ThumbnailSpriteManager thumbnailSpriteManager;
        [SerializeField] private FcPurchaseManager purchaseManager;

        public CardAssetBundleManager _CardAssetBundleManager
        {
            get { return this.cardAssetBundleManager; }
        }

        public ChatAssetBundleManager _ChatAssetBundleManager
        {
            get { return this.chatAssetBundleManager; }
        }

        public CircleAssetBundleManager _CircleAssetBundleManager
        {
            get { return this.circleAssetBundleManager; }
        }

        public EquipmentAssetBundleManager _EquipAssetBundleManager
        {
            get { return this.equipAssetBundleManager; }
        }

        public ExchangeShopAssetBundleManager _ExchangeShopAssetBundleManager
        {
            get { return this.exchangeShopAssetBundleManager; }
        }

        public GachaDetailAssetBandle _Gachadetailassetbandlemanager
        {
            get { return this.gachaDetailAssetBandleManager; }
        }

        public GachadetailRecommendAssetBandleManager _Gachadetailrecommendassetbandlemanager
        {
            get { return this.gachaDetailRecommendAssetBandleManager; }
        }

        public ItemAssetBundleManager _ItemAssetBundleManager
        {
            get { return this.itemAssetBundleManager; }
        }

        public NaviAssetBundleManager _NaviAssetBundleManager
        {
            get { return this.naviAssetBundleManager; }
        }

        public QuestBannerAssetBundleManager _QuestBannerAssetBundleManager
        {
            get { return this.questBannerAssetBundleManager; }
        }

        public ThumbnailSpriteManager _ThumbnailSpriteManager
        {
            get { return this.thumbnailSpriteManager; }
        }

        /// <summary>
        /// 課金管理. CommonBoot skips every purchasing step while this is null.
        /// </summary>
        public FcPurchaseManager PurchaseManager
        {
            get { return this.purchaseManager; }
        }
    }
}
