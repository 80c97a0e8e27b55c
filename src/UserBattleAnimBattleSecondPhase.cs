/*
 * Plays and scores the second race phase as a chain of coroutines, which must be started through
 * StartCoroutine on this component. calculationSecondBranch first fires any second-phase-start
 * skills, then branches on model._state into the fly or battle handler, then runs buoy-touch
 * scoring, and finally hands the model the follow-up state. The branch handlers write that
 * follow-up state into _nextState, and the entry method reads it at the end. Each step either
 * waits for a view clip or, when isSkip is true, skips the clip and calls the model's point
 * methods directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UserBattleAnimAsset;

public class UserBattleAnimBattleSecondPhase : MonoBehaviour {
    [SerializeField]
    private UserBattleAnimView _userBattleAnimView;
    [SerializeField]
    private BattleCutInManager _battleCutInManager;

    /// <summary>
    /// Follow-up state set by the branch handlers and passed to determinedPoint. If model._state
    /// matches neither branch, it keeps the value from the previous run or the enum default.
    /// </summary>
    private UserBattleAnimState _nextState;

    /// <summary>
    /// 2戦目の計算を行う
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="skillManager">スキルマネージャー</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    public IEnumerator calculationSecondBranch(UserBattleFlyingCircusModel model, UserBattleSkillManager skillManager, bool isSkip = false) {
        // Cleared before any of this phase's work runs on the shared model.
        model._isDetermined = false;

        // The confirmation flag makes the start-of-phase skills fire at most once. They run only
        // while the timing is unconfirmed, and it is marked right after, so a repeated call skips
        // them.
        if (!model.confirmationExecutedSkill(DefsSkill.ExecuteTimingType.SecondPhaseStart)) {
            yield return StartCoroutine(this.executeSkill(model, skillManager, DefsSkill.ExecuteTimingType.SecondPhaseStart, isSkip));
            model.setConfirmationExecutedSkill(DefsSkill.ExecuteTimingType.SecondPhaseStart);
        }

        // Any other state runs neither handler but still goes on to buoy-touch scoring and point
        // determination.
        switch (model._state) {
            case UserBattleAnimState.SecondPhaseBattle:
                yield return StartCoroutine(this.calculationSecondBranchBattle(model, isSkip));
                break;
            case UserBattleAnimState.SecondPhaseFly:
                yield return StartCoroutine(this.calculationSecondBranchFly(model, isSkip));
                break;
        }

        // Runs after either branch, so buoy-touch scoring happens in both the fly and battle
        // paths.
        yield return StartCoroutine(this.playBuoyTouchAnimation(model, isSkip));

        // The SecondPhaseEnd loss timing is passed only on the first run, while it is still
        // unconfirmed; afterwards None is passed instead.
        if (!model.confirmationLostSkill(DefsSkill.LossEffectTimingType.SecondPhaseEnd)) {
            model.determinedPoint(this._nextState, skillManager, DefsSkill.LossEffectTimingType.SecondPhaseEnd);
            model.setConfirmationLostSkill(DefsSkill.LossEffectTimingType.SecondPhaseEnd);
        } else {
            model.determinedPoint(this._nextState, skillManager, DefsSkill.LossEffectTimingType.None);
        }
    }

    /// <summary>
    /// フライ時の計算を行う
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator calculationSecondBranchFly(UserBattleFlyingCircusModel model, bool isSkip) {
        // isCalculationSpeed true means the player leads. The leader is passed first to
        // setAroundPlayers and the other second, with the shortcut flag off.
        if (model.isCalculationSpeed()) { // プレイヤーが先行しているかを把握
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.ParallelFlightPlayerWin)); } // プレイヤー先行時アニメ
            model.setAroundPlayers(model._playerModel, model._enemyModel, isSkip, false);
        } else {
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.ParallelFlightEnemyWin)); } // 敵先行時アニメ
            model.setAroundPlayers(model._enemyModel, model._playerModel, isSkip, false);
        }

        // Both fly outcomes lead to the fly strategy phase.
        this._nextState = UserBattleAnimState.StrategyPhaseFly; // 戦略フェイズへ
    }

    /// <summary>
    /// 戦闘時の計算を行う
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator calculationSecondBranchBattle(UserBattleFlyingCircusModel model, bool isSkip) {
        // If decisionDogfight is true, the dogfight runs with isShortcut true and leads to the
        // battle strategy phase. If it is false, no points are scored here: a clip is chosen by
        // whether the user is the front player, the back player goes first, and the next state is
        // the fly strategy phase.
        if (model.decisionDogfight()) { // プレイヤーが攻撃側であるかを判定
            yield return StartCoroutine(this.dogfight(model, true, isSkip)); // ドッグファイト
            this._nextState = UserBattleAnimState.StrategyPhaseBattle; // 戦闘アニメパターンへ
        } else { // プレイヤーが守備側
            if (!isSkip) {
                if (model._isFrontPlayer == UserBattleFlyingCircusModel.PlayerType.USER && model._isFrontPlayer != null) { // 完全におとり
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.CollisionFailure));
                } else { // 可能性があるおとり
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.AvoidDogFight));
                }
            }

            model.setAroundPlayers(model._backPlayer, model._frontPlayer, isSkip, false);
            this._nextState = UserBattleAnimState.StrategyPhaseFly; // フライアニメパターンへ
        }
    }

    /// <summary>
    /// ドッグファイト
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isShortcut">ショートカットかどうか</param>
    /// <param name="isSkip">スキップ状態</param>
    private IEnumerator dogfight(UserBattleFlyingCircusModel model, bool isShortcut, bool isSkip) {
        // addPoint from calculationFrontDogfight sets both the clip size and, when skipping, how
        // many times addPointDogfight is called. A value of 2 gives the 2-point clip or two calls,
        // 1 gives the 1-point clip or one call, and 0 or less gives the 1-point clip or no calls.
        // In the animated path no point method is called here.
        var addPoint = model.calculationFrontDogfight();

        // isCalculationEvade true picks the After_BuoyTouch clip family; false picks the
        // After_Shortcut family.
        if (model.isCalculationEvade()) {
            if (!isSkip) {
                if (addPoint > 1) {
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_2Point_After_BuoyTouch));
                } else {
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_1Point_After_BuoyTouch));
                }
            } else {
                for (var point = 1;point <= addPoint; point++) {
                    model.addPointDogfight();
                }
            }

            // 直線は後ろのモデルが入力される
            if (isShortcut) {
                // The player order flips with both the evade result and isShortcut. Evading with a
                // shortcut puts the back player first and evading without one puts the front
                // player first; the non-evade branch below uses the opposite order.
                model.setAroundPlayers(model._backPlayer, model._frontPlayer, isSkip, isShortcut);
            } else {
               model.setAroundPlayers(model._frontPlayer, model._backPlayer, isSkip, isShortcut);
            }
        } else {
            if (!isSkip) {
                if (addPoint > 1) {
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_2Point_After_Shortcut));
                } else {
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_1Point_After_Shortcut));
                }
            } else {
                for (var point = 1; point <= addPoint; point++) {
                    model.addPointDogfight();
                }
            }

            // 直線は後ろのモデルが入力される
            if (isShortcut) {
                model.setAroundPlayers(model._frontPlayer, model._backPlayer, isSkip, isShortcut);
            } else {
                model.setAroundPlayers(model._backPlayer, model._frontPlayer, isSkip, isShortcut);
            }
         }
    }

    /// <summary>
    /// 先行ポイントアニメーションを再生する
    /// </summary>
    /// <param name="model">フェイズ</param>
    /// <param name="isSkip">スキップ状態で再生するかどうか</param>
    /// <returns></returns>
    private IEnumerator playBuoyTouchAnimation(UserBattleFlyingCircusModel model, bool isSkip) {
        // The point owner is recorded before the clip plays. When skipping, addPointBuoyTouch
        // applies the point at once instead.
        model._getPointPlayer = model.isAddPointBuoyTouch();

        if (!isSkip) {
            yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.BuoyTouch));
        } else {
            model.addPointBuoyTouch();
        }
    }
    
    /// <summary>
    /// スキルを直列に実行する
    /// </summary>
    /// <param name="model">モデル</param>
    /// <param name="executeTiming">実行タイミング</param>
    /// <returns></returns>
    public IEnumerator executeSkill(UserBattleFlyingCircusModel model, UserBattleSkillManager skillManager, DefsSkill.ExecuteTimingType executeTiming, bool isSkip) {
        // The user is checked and resolved before the enemy, and each cut-in finishes before its
        // skill is applied. So the user's skill has already changed the model when the enemy's
        // isEmergenceSkill check runs.
        if (model.isEmergenceSkill(UserBattleFlyingCircusModel.PlayerType.USER, executeTiming)) {
            if (!isSkip) { yield return StartCoroutine(this._battleCutInManager.playCutIn(BattleCutInManager.CutInAnimation.PLAYER_SKILL_CUTIN, model._playerModel)); }
            skillManager.executeSkill(UserBattleSkillManager.PractitionerType.Self, model, executeTiming, model._playerModel._skill);
        }
        if (model.isEmergenceSkill(UserBattleFlyingCircusModel.PlayerType.ENEMY, executeTiming)) {
            if (!isSkip) { yield return StartCoroutine(this._battleCutInManager.playCutIn(BattleCutInManager.CutInAnimation.ENEMY_SKILL_CUTIN, model._enemyModel)); }
            skillManager.executeSkill(UserBattleSkillManager.PractitionerType.Opponent, model, executeTiming, model._enemyModel._skill);
        }
    }
}
