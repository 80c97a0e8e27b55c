/*
 * Runs the server calls around a battle: preparing it, loading its play data and reporting its
 * result. After the tutorial is cleared, the ready request returns a battle id. That id is saved
 * to encrypted prefs and to BattleMasterMgr before the play-data request reads it back. Before the
 * tutorial is cleared, play data comes from TutorialCache instead. Play data from either source,
 * or from a direct URL, is deserialized into a model and then goes through one setup order:
 * BattleMasterMgr init, asset bundle loading, first data, skill data, then UserBattleMgr init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace DalsaVio
{
    public class BattleAPIMgr : SingletonMonoBehaviour<BattleAPIMgr>
    {

        /// <summary>
        /// Last deserialized play data, replaced on each successful load and returned by
        /// getGetUserBattlePlayDataModel; it stays null until a load succeeds.
        /// </summary>
        private GetUserBattlePlayDataModel _getUserBattleDataModel;

        [SerializeField]
        private Text _testJsonText;

        //戦闘結果のAPIをたたかれたとき.
        public void battleResultAPIs(int result, int enemyDeadCount, int playerDeadCount)
        {
            // The coroutine runs on this component and nothing is returned, so callers get no
            // signal when the result request finishes.
            StartCoroutine(exeUserBattleResultAPI(result, enemyDeadCount, playerDeadCount));
        }

        /// <summary>
        /// バトル準備のAPIを叩き、プレイデータを取得する。
        /// </summary>
        public IEnumerator exeReadyUserBattleAPI(int omid, int smid, int deck_id)
        {
            //user_battle_idが渡されてなかった。でバトル開始API叩いて、player_data取得
            if(SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
            { 
                var param = new Dictionary<string, object>();
                param.Add(Api.AddParamKey.EXE_READY_USER_BATTLE_OMID, omid);
                param.Add(Api.AddParamKey.EXE_READY_USER_BATTLE_SMID, smid);
                param.Add(Api.AddParamKey.EXE_READY_USER_BATTLE_DECK, deck_id);

                // Filled by the request callback and read only after the yield return below has
                // waited for the request coroutine to finish.
                ApiResult callback = null;

                yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_USER_BATTLE_READY, (result) =>
                {
                    callback = result;
                }, param));

                // When the ready request fails, no play data is loaded and the coroutine ends.
                if (callback._isSuccess && callback._processStatus == ApiResult.PROCESS_STATUS.OK)
                {
                    var model = new ExeReadyUserBattleModel();
                    model.DeSerialize(callback._data);
                    //保管.
                    EncryptPlayerPrefs.setString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_ID, model._user_battle_id.ToString());
                    // The id is kept on BattleMasterMgr because getUserBattlePlayDataAPI and
                    // exeUserBattleResultAPI both read it from there.
                    SingletonMonoBehaviour<BattleMasterMgr>.Instance._user_battle_id = model._user_battle_id;
                    yield return StartCoroutine(getUserBattlePlayDataAPI());
                }
            }
            else
            {
                yield return StartCoroutine(getUserBattlePlayDataAPI());
            }
            // Reached only after any nested load has completed, so a caller yielding on this
            // coroutine resumes once setup is done.
            yield return true;
        }


        //GetデータAPIたたく.
        private IEnumerator getUserBattlePlayDataAPI()
        {
            if (SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
            { 
                var param = new Dictionary<string, object>();
                param.Add(Api.AddParamKey.ID, SingletonMonoBehaviour<BattleMasterMgr>.Instance._user_battle_id);

                ApiResult callback = null;

                yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_BATTLE_PLAY_DATA, (result) =>
                {
                    callback = result;
                }, param));

                if (callback._isSuccess && callback._processStatus == ApiResult.PROCESS_STATUS.OK)
                {
                    
                    // After a successful fetch, ApiManager's _historyUrl is saved under the battle
                    // URL key.
                    EncryptPlayerPrefs.setString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL, SingletonMonoBehaviour<ApiManager>.Instance._historyUrl);
                    //データ格納。

                    _getUserBattleDataModel = new GetUserBattlePlayDataModel();
                    _getUserBattleDataModel.DeSerialize(callback._data);

                    // Each step is awaited or called in turn, with every coroutine finishing
                    // before the next call; the same sequence is repeated in the tutorial branch
                    // and in accessUrl.
                    SingletonMonoBehaviour<BattleMasterMgr>.Instance.init();
                    yield return StartCoroutine(SingletonMonoBehaviour<BattleAssetBundleMgr>.Instance.setAssetBundle());
                    SingletonMonoBehaviour<BattleMasterMgr>.Instance.setFirstData();
                    yield return StartCoroutine(SingletonMonoBehaviour<BattleMasterMgr>.Instance.setSkillData());

                    SingletonMonoBehaviour<UserBattleMgr>.Instance.init();
                }
            }
            else
            {
                // Tutorial play reads cached play data rather than calling the server, so no
                // battle id is used on this path.
                var data = SingletonMonoBehaviour<TutorialCache>.Instance.getUserBattlePlayDataCacheBySelectLeaderReplace();
                _getUserBattleDataModel = new GetUserBattlePlayDataModel();
                _getUserBattleDataModel.DeSerialize(data);

                SingletonMonoBehaviour<BattleMasterMgr>.Instance.init();
                yield return StartCoroutine(SingletonMonoBehaviour<BattleAssetBundleMgr>.Instance.setAssetBundle());
                SingletonMonoBehaviour<BattleMasterMgr>.Instance.setFirstData();
                yield return StartCoroutine(SingletonMonoBehaviour<BattleMasterMgr>.Instance.setSkillData());

                SingletonMonoBehaviour<UserBattleMgr>.Instance.init();
            }
            yield return true;
        }

        //戦闘終了結果のAPIをたたく.
        public IEnumerator exeUserBattleResultAPI(int resultNum, int enemyDeadCount, int playerDeadCount)
        {

            var param = new Dictionary<string, object>();
            param.Add(Api.AddParamKey.ID, SingletonMonoBehaviour<BattleMasterMgr>.Instance._user_battle_id);
            param.Add(Api.AddParamKey.EXE_USER_BATTLE_RESULT_RESULT, resultNum);
            param.Add(Api.AddParamKey.EXE_USER_BATTLE_RESULT_SCORE1, enemyDeadCount);
            param.Add(Api.AddParamKey.EXE_USER_BATTLE_RESULT_SCORE2, playerDeadCount);

            // A null callback means the response is never inspected; the caller learns only that
            // the request has finished.
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_USER_BATTLE_RESULT, null, param));

        }

        //string urlの取得.
        public void setPlayData(string url)
        {
            StartCoroutine(accessUrl(url));
        }

        //非同期でhtmlにアクセスする
        public IEnumerator accessUrl(string url)
        {
            // Loads play data from a given URL; the status is logged, and setup stops unless the
            // request succeeded.
            ApiResult apiResult = new ApiResult();
            var www = new ServerWWW();
            // The page is fetched with an empty second argument, and the fetch completes before
            // the response is deserialized.
            yield return StartCoroutine(www.Access(url, string.Empty));
            apiResult.DeSerialize(www);
            Lg.d("[URL] : " + url);
            Lg.d("[API_STATUS] : " + apiResult._apiStatus);
            Lg.d("[JSON] :" + apiResult._json);
            // On failure the coroutine stops after logging, leaving the previous model and battle
            // state untouched.
            if (!apiResult._isSuccess || apiResult._processStatus != ApiResult.PROCESS_STATUS.OK)
            {
                yield break;
            }

            _getUserBattleDataModel = new GetUserBattlePlayDataModel();
            _getUserBattleDataModel.DeSerialize( apiResult._data );

            SingletonMonoBehaviour<BattleMasterMgr>.Instance.init();
            yield return StartCoroutine(SingletonMonoBehaviour<BattleAssetBundleMgr>.Instance.setAssetBundle());
            SingletonMonoBehaviour<BattleMasterMgr>.Instance.setFirstData();
            yield return StartCoroutine(SingletonMonoBehaviour<BattleMasterMgr>.Instance.setSkillData());

            SingletonMonoBehaviour<UserBattleMgr>.Instance.init();
        }

        public GetUserBattlePlayDataModel getGetUserBattlePlayDataModel(){ return _getUserBattleDataModel;}
    }
}
