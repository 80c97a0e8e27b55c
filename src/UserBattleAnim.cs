/*
 * Runs the scene lifecycle for a player battle. openScene either resumes a match whose URL and id
 * were saved in encrypted prefs, or asks the server to ready a new one for the chosen opponent,
 * support and deck. openAnimation then starts the game flow, and closeScene reports the outcome
 * and brings back the main menu and background. _isRetry, set in openScene, carries the resume
 * decision into openAnimation.
 */
using System.Collections;
using UnityEngine;
using UserBattleAnimAsset;
using System;
using DalsaVio;

public class UserBattleAnim : MonoBehaviourBase
{
    [SerializeField] private int _omid;
    [SerializeField] private int _smid;
    [SerializeField] private int _deck_num;

    public override IEnumerator openScene()
    {
        BackgroundManager.Instance.gameObject.SetActive(false);
        SceneManager.Instance.slideOutMainMenu(true, true);
        BattleMasterMgr.Instance._battle_url = EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL);

        // A saved URL means an unfinished match exists, so it is resumed instead of readying a new
        // one. The saved id must parse as an integer or Convert.ToInt32 throws.
        if (BattleMasterMgr.Instance._battle_url != string.Empty)
        {
            BattleMasterMgr.Instance._isRetry = true;
            string battleid_string = EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_ID);
            BattleMasterMgr.Instance._user_battle_id = System.Convert.ToInt32(battleid_string);
            BattleAPIMgr.Instance.setPlayData(BattleMasterMgr.Instance._battle_url);
            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            BattleMasterMgr.Instance._isRetry = false;

            if (SceneManager.Instance._isTutorialClear)
            {
                _omid = System.Convert.ToInt32(Cache.getInstance().get(DefsCache.UserBattle.SELECT_OPPONENT_MID));
                _smid = System.Convert.ToInt32(Cache.getInstance().get(DefsCache.UserBattle.SELECT_SUPPORT_MID));
                _deck_num = System.Convert.ToInt32(Cache.getInstance().get(DefsCache.UserBattle.SELECT_DECK_ID));
            }
            else
            {
                // Until the tutorial is cleared no cached selection is read, and zeros are sent to
                // the server.
                _omid = 0;
                _smid = 0;
                _deck_num = 0;
            }

            yield return StartCoroutine(BattleAPIMgr.Instance.exeReadyUserBattleAPI(_omid, _smid, _deck_num));
        }

        yield return true;
    }

    public override IEnumerator openAnimation()
    {
        // A resumed match gets one more second before the flow starts.
        if (BattleMasterMgr.Instance._isRetry) {
            yield return new WaitForSeconds(1.0f);
        }

        UserBattleMgr.Instance.startGameFlow();

        yield return true;
    }

    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        // A result is sent only while a battle URL is still saved. Both keys are removed before
        // the request, so a later openScene starts a new match rather than resuming this one.
        if (EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL) != string.Empty) {
            PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_BATTLE_ID.ToString());
            PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString());
            yield return StartCoroutine(BattleAPIMgr.Instance.exeUserBattleResultAPI(UserBattleMgr.Instance.resultInt(), UserBattleMgr.Instance._enemyDeadCount, UserBattleMgr.Instance._playerDeadCount));
            Cache.getInstance().set(DefsCache.UserBattleAnim.USER_BATTLE_ID, BattleMasterMgr.Instance._user_battle_id);
        }
        SceneManager.Instance.slideInMainMenu(true, true);
        BackgroundManager.Instance.gameObject.SetActive(true);

        yield return true;
    }
}
