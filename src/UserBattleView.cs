/*
 * Fills the user battle top screen. It fetches top info through the view model, loads the event
 * banner, then caches and loads SD character bundles for each image slot. It wires the banner to
 * the event scene, writes the ranking, bonus and point texts, and calls the callback last.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Torrenia.Fc;

public class UserBattleView : MonoBehaviour
{

    [SerializeField]
    Text MounthlyRankingText;
    [SerializeField]
    Text MounthlyRankingLimitText;
    [SerializeField]
    Text WeeklyRankingText;
    [SerializeField]
    Text BonusTypeText;
    [SerializeField]
    TextScrollView textScroll;
    [SerializeField]
    Text WeeklyRankingLimitText;
    [SerializeField]
    Text BattlePoint;
    [SerializeField]
    Text BattlePointRewardItemName;
    [SerializeField]
    Image[] SdList;
    [SerializeField]
    Image BannerImage;

    [SerializeField]
    ButtonEx BannerClick;
    [SerializeField]
    UserRankView RankImage;

    [SerializeField]
    Text NeedRankPointText;

    public IEnumerator TopViewInitialize(Torrenia.Fc.UserBattle.UserBattleViewModel vm, System.Action callback)
    {
        yield return vm.cmd.FetchUserBattleTopInfo(() => 
        {
            // The banner loads inside the fetch callback; a missing texture hides the banner
            // instead of assigning a sprite.
            StartCoroutine(ResourceManager.loadTexture(vm.EventImageUrl, (Texture2D texture) =>
            {
                if(texture == null)
                {
                    Lg.d("画像がありません");
                    BannerImage.gameObject.SetActive(false);
                    return;
                }
                BannerImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            }));
        });

        // Each URL is registered under the SdCharacter key before the bundle load that uses the
        // same key.
        vm.SdCharacterUrl.ForEach((url) =>
        {
            AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.SdCharacter, url);
        });
        yield return CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.SdCharacter, vm.DechCharacterIds, true);
        // Requires DechCharacterIds to hold at least as many ids as there are SdList images.
        for(int i=0;i<SdList.Length;i++)
        {
            SdList[i].sprite = CardAssetBundleManager.getSdCharacterSprite(vm.DechCharacterIds[i],1);
        }
        // An EventId of 0 leaves the banner without a click handler.
        if(vm.EventId != 0)
        {
            BannerClick.onClick.AddListener(() => {
                Cache.getInstance().set(DefsCache.EventTop.EVENT_ID, vm.EventId);
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.AccumulatedPointsEventTop);
            });
        }
        // Rank numbers get a 位 suffix, so 3 shows as 3位.
        MounthlyRankingText.text = vm.cmd.topModel.MounthlyRanking + "位";
        MounthlyRankingLimitText.text = vm.cmd.topModel.MounthlyLimit;
        WeeklyRankingText.text = vm.cmd.topModel.WeeklyRanking + "位"; 
        WeeklyRankingLimitText.text = vm.cmd.topModel.WeeklyLymit;
        RankImage.setSprite(vm.cmd.topModel.RankCount);
        NeedRankPointText.text = vm.cmd.topModel.NeedPt + "pt達成報酬";
        BonusTypeText.text = vm.cmd.topModel.BonusText;
        textScroll.MoveStart();
        BattlePoint.text = vm.cmd.topModel.BattlePoint + "pt";
        // Item name and count are joined with " x ", so Potion and 5 give Potion x 5.
        BattlePointRewardItemName.text = vm.cmd.topModel.RewardItemName + " x " + vm.cmd.topModel.RewardItemNameNum;
        // The callback runs only after every text is set.
        callback();
        yield return true;
    }


}
