/*
 * Prepares and shows the player-versus-player battle result scene. openScene refreshes user info,
 * hides the main menu and background, and then gets the result data. After a cleared tutorial it
 * comes from the result API, using an id stored in PlayerPrefs. Otherwise it comes from the
 * tutorial cache after a tutorial check request. The data fills the dear-max list, master caches
 * and the window model. Card and equipment thumbnail bundles load before the window opens, while
 * the supporter's bundle loads alongside. Voice bundles for dear-max cards load one after another
 * before _resultWindow.create. closeScene undoes the sprite setup and the background hiding.
 */
using JsonFx.Json;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 対人戦 バトルリザルトシーンクラス
/// </summary>
public partial class UserBattleResult : MonoBehaviourBase
{
    /// <summary> 結果演出クラスのプレハブ </summary>
    [SerializeField]
    private BattleResultWindow _resultWindow;

    /// <summary>解放したカードのディアマックスリスト</summary>
    private Dictionary<int, Dictionary<string, object>> _dearMaxList = new Dictionary<int, Dictionary<string, object>>();

    /// <summary>
    /// シーンを開く
    /// </summary>
    /// <returns></returns>
    public override System.Collections.IEnumerator openScene()
    {
        // Paired with the clear call in closeScene.
        Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager.initialize();

        // バッジ数を最新化
        yield return StartCoroutine(SceneManager.Instance._ObjMainMenu.userInformationApi());
        // 画面外にある状態でスライドが行われないように ボタン操作不可になるため
        SceneManager.Instance.slideOutMainMenu(true, true);

        // The background stays hidden for this scene and is turned back on in closeScene.
        BackgroundManager.Instance.gameObject.SetActive(false);

        Dictionary<string, object> data = new Dictionary<string, object>();
        // チュートリアル終了か
        if (SceneManager.Instance._isTutorialClear)
        {
            // Reads the result id saved in PlayerPrefs, or 0 when the key is absent.
            int id = PlayerPrefs.GetInt(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT.ToString(), 0);
            Dictionary<string, object> param = new Dictionary<string, object>
            {
                { Api.AddParamKey.ID, id}
            };

            ApiResult callback = null;
            yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_USER_BATTLE_RESULT, (result) => callback = result, param));
            // The key is deleted after the request, so a later open does not fetch the same result
            // again.
            PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT.ToString());
            // 全部入れてしまっても良いだろう
            data = callback._data;

            setDearMaxList(data);
            // Stores the user_rank_info part of the response in the cache under the user battle
            // rank result key.
            Cache.getInstance().set(DefsCache.UserBattle.USER_BATTLE_RANK_RESULT, callback.getResult<UserBattleRankResultModel>("user_rank_info"));
        }
        else // チュートーリアル終了と同時にDBアクセスを行うので、それを行わないように
        {
            Dictionary<string, object> param = new Dictionary<string, object>
            {
                { "tutorial_id", (int)SceneManager.Scenes.UserBattleResult}
            };
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.TUTORIAL_CHECK_EXE, null, param);

            // On the tutorial path, result data comes from the tutorial cache rather than from a
            // result request.
            data = SingletonMonoBehaviour<TutorialCache>.Instance.getUserBattleResultBySelectLeaderReplace();

            setDearMaxList(data);
        }

        // キャッシュしていないマスターデータを取得
        CacheMasterDataManager.setCardRelatedMasterDataList(data);
        CacheMasterDataManager.setEquipmentMasterDataList(data);

        // モデルにデータを格納
        BattleResultWindowModel model = new BattleResultWindowModel(BattleResultWindow.ResultViewType.USERBATTLE);
        // The model is filled from the same data the master caches were filled from just above.
        model.DeSerialize(data);

        // バンドルロード
        yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, JsonObject.GetListJsonDicForKey(data, DefsJsonKey.Card.MASTER)));

        // 装備アイコンのロード
        yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentThumbnail, JsonObject.GetListJsonDicForKey(data, DefsJsonKey.Equipment.MASTER)));

        // サポーターはロードが1件なので平行処理
        StartCoroutine(Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(model._infoJsonData, DefsJsonKey.GetUserBattleResult.UserBattleInfo.SUPPORTER_LEADER_CARD), DefsJsonKey.Card.CARD_ID), true));

        // カードボイスアセットバンドルのロードを開始する。
        yield return StartCoroutine(loadVoiceAssetBundle());

        // 表示開始
        _resultWindow.create(model, _dearMaxList);

        // Yielding true ends the scene-open coroutine.
        yield return true;
    }

    /// <summary>
    /// ディアマックスリストの登録
    /// </summary>
    /// <param name="data"></param>
    private void setDearMaxList(Dictionary<string, object> data)
    {
        // チーム演出用ディアマックスリストの登録
        if (data.ContainsKey(DefsJsonKey.GetUserBattleResult.FRIENDSHIP_MAX_LIST))
        {
            // When the key is absent, the list stays unchanged.
            List<Dictionary<string, object>> friendShipMaxCardList = JsonObject.GetListJsonDicForKey(data, DefsJsonKey.GetUserBattleResult.FRIENDSHIP_MAX_LIST);
            foreach (Dictionary<string, object> dearMaxCard in friendShipMaxCardList)
            {
                int cardId = JsonObject.GetIntegerForKey(dearMaxCard, DefsJsonKey.GetUserBattleResult.FriendshipMaxList.CARD_ID);
                // Entries are keyed by card id. When the same id appears twice, the first entry is
                // kept and later ones are ignored.
                if (!_dearMaxList.ContainsKey(cardId))
                {
                    _dearMaxList.Add(cardId, dearMaxCard);
                }
            }
        }
    }

    /// <summary>
    /// ディアマックスしたカードのボイスAssetBundle読み込み
    /// </summary>
    private System.Collections.IEnumerator loadVoiceAssetBundle()
    {
        // Voice bundles load one at a time. Entries whose voice URL is null or empty load nothing.
        foreach (var dearMax in _dearMaxList)
        {
            var url = JsonObject.GetStringForKey(dearMax.Value, DefsJsonKey.GetUserBattleResult.FriendshipMaxList.VOICE_ASSET_URL);
            if (!string.IsNullOrEmpty(url))
            {
                // The URL is registered in the bundle cache for the voice key before the load is
                // started for that card id.
                AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.CardVoice, url);
                yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardVoice, dearMax.Key, true));
            }
        }
    }

    /// <summary>
    /// シーンを閉じる
    /// </summary>
    /// <param name="nextScene">遷移先のシーン</param>
    /// <returns></returns>
    public override System.Collections.IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        // リソースの解放をしないとダメ
        Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager.clear();
        // Restores the background hidden in openScene before the next scene starts.
        BackgroundManager.Instance.gameObject.SetActive(true);
        yield return true;
    }
}
