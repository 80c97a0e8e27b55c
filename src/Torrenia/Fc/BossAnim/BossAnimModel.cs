/*
 * Holds the data for a raid or stage boss battle animation and fetches it from the server. After
 * Initialize resets the ids and skill names, FetchBossInfo wraps a coroutine. That coroutine reads
 * the attack type and the selected boss ids from the cache, calls the raid or stage boss battle
 * API, and copies the response into the public fields. The per-card lists unitSkillName and damage
 * line up by index with battleUserCardList, and both copy methods write selection values back into
 * the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Master = Torrenia.Fc.Master;
using UnityEngine;
using UniRx;

namespace Torrenia.Fc.BossAnim {
/// <summary>
/// レイドバトル演出に使用するモデル
/// </summary>
public class BossAnimModel {
    /// <summary>
    /// ステージID
    /// </summary>
    public int stageId = 0;

    /// <summary>
    /// レイドバトルID
    /// </summary>
    public int raidBattleId = 0;

    /// <summary>
    /// 開始時HP
    /// </summary>
    public int enemyNowHp = 0;

    /// <summary>
    /// 最大HP
    /// </summary>
    public int enemyMaxHp = 0;

    /// <summary>
    /// ボスバトルID
    /// </summary>
    public int stageBattleId = 0;

    /// <summary>
    /// 攻撃後HP
    /// </summary>
    public int enemyResultHp = 0;

    /// <summary>
    /// リーダースキルの発動の有無
    /// </summary>
    public int leaderSkillActive = 0;

    /// <summary>
    /// バトル参加者情報
    /// </summary>
    public List<BattleUserCardModel> battleUserCardList;

    /// <summary>
    /// URL of the asset bundle from which BossAnimAssetBundle loads the boss's full body sprite.
    /// </summary>
    public string enemyAssetUrl = string.Empty;

    /// <summary>
    /// プレイヤーのキャラ名
    /// </summary>
    public string playerCharaName = string.Empty;

    /// <summary>
    /// プレイヤーの背景の色
    /// </summary>
    public string playerContrailColor = string.Empty;

    /// <summary>
    /// 指のタッチ演出
    /// </summary>
    public string touchHandImg = string.Empty;

    /// <summary>
    /// 敵のキャラ名
    /// </summary>
    public string enemyCharaName = string.Empty;

    /// <summary>
    /// ボスのキャラ
    /// </summary>
    public string enemyBossImg = string.Empty;

    /// <summary>
    /// 背景画像
    /// </summary>
    public string bgImg = string.Empty;

    /// <summary>
    /// ダメージ情報
    /// </summary>
    public List<int> damage;

    /// <summary>
    /// Selected ids, read from the cache in ConfirmBossBattle and reset to zero by Initialize.
    /// </summary>
    public int isRaidBossId = 0;
    public int isStageBossId = 0;

    public string leaderSkillName;
    public List<string> unitSkillName;

    /// <summary>
    /// Exposes the fetch as an observable that runs ConfirmBossBattle as a coroutine; BossAnimScene
    /// waits on it through ToYieldInstruction.
    /// </summary>
    public IObservable<Unit> FetchBossInfo() {
        return Observable.FromCoroutine(ConfirmBossBattle);
    }

    private IEnumerator ConfirmBossBattle() {
        int attackType = System.Convert.ToInt32(Cache.getInstance().get(DefsCache.QuestAnim.ATTACK_TYPE));
        isRaidBossId = System.Convert.ToInt32(Cache.getInstance().get(DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID));
        isStageBossId = System.Convert.ToInt32(Cache.getInstance().get(DefsCache.QuestAnim.SELECT_STAGE_BATTLE_ID));

        // A positive raid id wins even when a stage id is also set. When neither is positive, no
        // request is made and the fields keep their defaults.
        if (isRaidBossId > 0) {
            yield return RaidBattle(isRaidBossId, attackType);
        } else if (isStageBossId > 0) {
            yield return StageBossBattle(isStageBossId, attackType);
        }
    }

    private IEnumerator RaidBattle (int bossId, int attackType) {
        var paramBattle = new Dictionary<string, object>();
        // The raid request sends both the boss id and the attack type.
        paramBattle.Add(Api.AddParamKey.EXE_READY_RAID_BATTLE_ID, bossId);
        paramBattle.Add(Api.AddParamKey.EXE_RAID_BATTLE_ATTACK_TYPE, attackType);

        ApiResult apiresult = null;

        yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
            Api.Url.EXE_RAID_BATTLE, (ApiResult result) => { apiresult = result; }, paramBattle
        );

        // Fields are copied only on a successful result; after a failed call the copied fields
        // stay unchanged.
        if (apiresult._isSuccess) {
            RaidBattleModel raidBattleModel = new RaidBattleModel();
            raidBattleModel.DeSerialize(apiresult._data);
            SetRaidBossModel(raidBattleModel);
        }
    }

    private IEnumerator StageBossBattle (int bossId, int attackType) {
        var param = new Dictionary<string, object>();
        // The stage boss request sends only the boss id, as the user quest id.
        param.Add(Api.AddParamKey.GET_USER_QUEST_ID, bossId);

        ApiResult callback = null;

        yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
            Api.Url.EXE_STAGE_BOSS_BATTLE,
            (ApiResult result) => { callback = result; },
            param
        );
        if (callback._isSuccess) {
            ExeStageBossBattleModel stageBossBattleModel = new ExeStageBossBattleModel();
            stageBossBattleModel.DeSerialize(callback._data);
            SetStageBossModel(stageBossBattleModel);
        }
    }

    private void SetStageBossModel (ExeStageBossBattleModel model) {
        stageId                 = model._stage_id;
        stageBattleId           = model._boss_battle_id;
        enemyAssetUrl           = model._enemy_asset_url;
        playerCharaName         = model._player_chara_name;
        playerContrailColor     = model._player_contrail_color;
        touchHandImg            = model._touch_hand_img;
        enemyCharaName          = model._enemy_chara_name;
        enemyNowHp              = model._enemy_now_hp;
        enemyMaxHp              = model._enemy_max_hp;
        enemyResultHp           = model._enemy_after_hp;
        enemyBossImg            = model._enemy_boss_img;
        bgImg                   = model._bg_img;
        battleUserCardList      = model._battle_user_card_list;
        // The leader skill name is cleared on the first card only. Each card adds an empty unit
        // skill name and its damage, so three cards leave both lists with three entries.
        // unitSkillName must already exist, which Initialize ensures.
        var index = 0;
        damage = new List<int>();

        // ダメージ演出の為の情報保持
        foreach(var cardInfo in model._battle_user_card_list) {
            if (index == 0) {
                leaderSkillName = string.Empty;
                index++;
            }

            unitSkillName.Add(string.Empty);
            damage.Add(cardInfo._damage);
        }

        // Stores the stage id as the selected quest; this path does not set leaderSkillActive or
        // raidBattleId.
        Cache.getInstance().set(DefsCache.SelectQuest.SELECT_QUEST_ID, stageId);
    }

    private void SetRaidBossModel (RaidBattleModel model) {
        raidBattleId            = model._raid_battle_id;
        enemyAssetUrl           = model._enemy_asset_url;
        playerCharaName         = model._player_chara_name;
        playerContrailColor     = model._player_contrail_color;
        touchHandImg            = model._touch_hand_img;
        enemyCharaName          = model._enemy_chara_name;
        enemyNowHp              = model._enemy_now_hp;
        enemyMaxHp              = model._enemy_max_hp;
        enemyResultHp           = model._enemy_after_hp;
        enemyBossImg            = model._enemy_boss_img;
        bgImg                   = model._bg_img;
        battleUserCardList      = model._battle_user_card_list;
        leaderSkillActive       = model._leader_skill_active;
        var index = 0;
        damage = new List<int>();
        // ダメージ演出の為の情報保持
        foreach(var cardInfo in model._battle_user_card_list) {
            // Each card's master row gives its skill ids. The first card's leader skill sets the
            // leader skill name, and every card adds its unit skill name and its damage.
            var cardData = Master.CardMaster.GetMasterByCardId(cardInfo._card_id);
            Debug.Log("カードID:" + cardInfo._user_card_id.ToString());
            if (index == 0) {
                var leaderSkill = CacheMasterDataManager.getSkillMasterByPrimaryKey(cardData.LeaderSkillId);
                // The skill name is wrapped in bracketed color tags, with a fixed label before it.
                leaderSkillName = "[FFC600FF]リーダースキル[-][4C515D]【[-]" + JsonObject.GetStringForKey(leaderSkill, "skill_name") + "[4C515D]】[-][-]";
                index++;
            }

            var cardSkill = CacheMasterDataManager.getSkillMasterByPrimaryKey(cardData.CardSkillId);
            unitSkillName.Add("[00FF6CFF]ユニットスキル[-][4C515D]【[-]" + JsonObject.GetStringForKey(cardSkill, "skill_name") + "[4C515D]】[-][-]");
            damage.Add(cardInfo._damage);
        }

        // Records the choice as the Rival selection and writes the returned raid battle id back
        // under the same key it was read from.
        Cache.getInstance().set(DefsCache.QuestAnim.IS_CHOICE_RAIDBOSS, QuestSelection.SelectionType.Rival);
        Cache.getInstance().set(DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID, raidBattleId);
    }

    /// <summary>
    /// Must run before FetchBossInfo: it creates the unitSkillName list that both copy methods add
    /// to, and clears the ids and the leader skill name.
    /// </summary>
    public void Initialize() {
        isRaidBossId = 0;
        isStageBossId = 0;
        leaderSkillName = string.Empty;
        unitSkillName = new List<string>();
    }
}
}
