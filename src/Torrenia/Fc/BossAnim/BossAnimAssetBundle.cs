/*
 * Loads the sprites that the boss battle animation shows: the boss's full body, one SD character
 * per party card, and the full body of the first party card. Initialize runs the three loads one
 * after another and skips all of them when the model is null. The getters then return what was
 * stored, and OnDestroy drops every reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Master = Torrenia.Fc.Master;
using CRAI = CardAssetBundleManager;
using CAU = AssetBundleUseBase.AssetBundleDataKey;

namespace Torrenia.Fc.BossAnim {

public class BossAnimAssetBundle : SingletonMonoBehaviour<BossAnimAssetBundle> {

    /// <summary>
    /// データを持つモデルクラス
    /// </summary>
    private BossAnimModel bossAnimModel;

    /// <summary>
    /// 敵のスプライト
    /// </summary>
    private Sprite bossBodySprite = new Sprite();

    /// <summary>
    /// 自分のパーティのSDキャラのスプライト
    /// </summary>
    private List<Sprite> sdCharaSprite = new List<Sprite>();

    /// <summary>
    /// プレイヤーの背景スプライト
    /// </summary>
    private Sprite playerBodySprite = new Sprite();

    /// <summary>
    /// アセットを取得するコルーチン
    /// </summary>
    public IEnumerator Initialize(BossAnimModel model) {
        bossAnimModel = model;

        if(bossAnimModel != null) {
            yield return StartCoroutine(SetBossAssetBundle());
            yield return StartCoroutine(SetSdCharaAssetBundle());
            yield return StartCoroutine(SetPlayerBodySprite());
        }
    }

    private IEnumerator SetBossAssetBundle() {
        AssetBundle stageBossBundle = null;
        yield return StartCoroutine(AssetBundleManager.loadAssetBundle(bossAnimModel.enemyAssetUrl,
            (AssetBundle result) => { stageBossBundle = result; }));
        // Unloading with false frees the bundle but keeps objects already loaded from it, so the
        // boss sprite stays usable.
        bossBodySprite = stageBossBundle.LoadAsset<Sprite>("FullBody");
        stageBossBundle.Unload(false);
    }

    private IEnumerator SetSdCharaAssetBundle() {
        // The card master gives the character id, and the character master gives the SD asset URL.
        // Each bundle is unloaded right after its sprite is taken. Sprites are added in party
        // order, and this method never clears the list.
        foreach (var cardData in bossAnimModel.battleUserCardList) {
            // パーティ編成しているカード情報からSDキャラをダウンロードしていく
            var cardAssetBundleManager = CommonObject.Instance._CardAssetBundleManager;
            var key = CAU.SdCharacter;
            var cardMaster = Master.CardMaster.GetMasterByCardId(cardData._card_id);
            var charaMaster = Master.CharacterMaster.GetMasterByCharacterId(cardMaster.CharacterId);
            int charaId = cardMaster.CharacterId;
            AssetBundleCache.setCache(key, charaMaster.SdCharaAssetUrl);
            yield return StartCoroutine(cardAssetBundleManager.load(key, charaId, true));
            sdCharaSprite.Add(CRAI.getSdCharacterSprite(charaId, 1));
            cardAssetBundleManager.unload(key, charaId, true);
        }
    }

    private IEnumerator SetPlayerBodySprite() {
        var cardAssetBundleManager = CommonObject.Instance._CardAssetBundleManager;
        var key = CAU.FullBody;
        // Only the first party card is used, so battleUserCardList must hold at least one entry.
        int cardId = bossAnimModel.battleUserCardList[0]._card_id;
        var master = Master.CardMaster.GetMasterByCardId(cardId);
        AssetBundleCache.setCache(key, master.CardFullBodyAssetUrl);
        yield return StartCoroutine(cardAssetBundleManager.load(key, cardId, false));
        playerBodySprite = CardAssetBundleManager.getFullBodySprite(cardId);
        cardAssetBundleManager.unload(key, cardId, true);
    }

    public Sprite GetBossSprite() {
        return bossBodySprite;
    }

    public List<Sprite> GetSdCharaSprite() {
        return sdCharaSprite;
    }

    public Sprite GetPlayerBodySprite() {
        return playerBodySprite;
    }

    /// <summary>
    /// After these fields are cleared, the getters return null.
    /// </summary>
    public void OnDestroy() {
        bossBodySprite = null;
        sdCharaSprite = null;
        playerBodySprite = null;
        bossAnimModel = null;
    }
}
}
