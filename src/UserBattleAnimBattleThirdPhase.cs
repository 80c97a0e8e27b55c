/*
 * Plays and scores the third, strategy race phase. calculationThirdBranch applies the player's
 * support card, fires final-phase-start skills, then branches on model._state into the battle or
 * fly handler. Those handlers branch again on whether the user is the front player, on the
 * strategy chosen in model._isDogFight, and then on model._isSuccess. Each leaf plays a clip and
 * repositions the players through setAroundPlayers, and some also score through dogfight,
 * backDogFight or playBuoyTouchAnimation. The phase always ends by asking the model to determine
 * points toward FourthPhase, and isSkip replaces every clip with direct calls to the model's point
 * methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UserBattleAnimAsset;

public class UserBattleAnimBattleThirdPhase : MonoBehaviour {
    [SerializeField]
    private UserBattleAnimView _userBattleAnimView;
    [SerializeField]
    private BattleCutInManager _battleCutInManager;

    private UserBattleAnimState _nextState;

    /// <summary>
    /// 3戦目の計算を行う
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="skillManager">スキルマネージャー</param>
    /// <param name="support">サポート</param>
    /// <param name="consumptionSupport">サポートを消費するデリゲート</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    public IEnumerator calculationThirdBranch(UserBattleFlyingCircusModel model, UserBattleSkillManager skillManager, UserBattleAnimCardModel support, UnityAction consumptionSupport , bool isSkip = false) {
        // Cleared before any support, skill or strategy work runs.
        model._isDetermined = false;

        // The support cut-in plays only when animating. A skipped race still applies the support
        // buff and calls consumptionSupport.
        if (!isSkip) { yield return StartCoroutine(this.executeSupport(model, support, consumptionSupport)); } // サポート実行
        else if (model._isSupport) {
            model._playerModel.setSupportBuff(support);
            consumptionSupport();
        }

        // The final-phase-start skills run when confirmationExecutedSkill returns true for
        // FinalPhaseStart, and that timing is marked once they have run.
        if(model.confirmationExecutedSkill(DefsSkill.ExecuteTimingType.FinalPhaseStart)) {
            yield return StartCoroutine(this.executeSkill(model, skillManager, DefsSkill.ExecuteTimingType.FinalPhaseStart, isSkip));
            model.setConfirmationExecutedSkill(DefsSkill.ExecuteTimingType.FinalPhaseStart);
        }

        // Other states run no strategy handler and go straight to point determination.
        switch (model._state) {
            case UserBattleAnimState.StrategyPhaseBattle:
                yield return StartCoroutine(this.calculationStrategyBranchBattle(model, isSkip));
                break;
            case UserBattleAnimState.StrategyPhaseFly:
                yield return StartCoroutine(this.calculationStrategyBranchFly(model, isSkip));
                break;
        }

        // The next state is always FourthPhase. The BattleEnd loss timing is passed, and then
        // marked, only when confirmationLostSkill returns true for it; otherwise None is passed.
        if (model.confirmationLostSkill(DefsSkill.LossEffectTimingType.BattleEnd)) {
            model.determinedPoint(UserBattleAnimState.FourthPhase, skillManager, DefsSkill.LossEffectTimingType.BattleEnd);
            model.setConfirmationLostSkill(DefsSkill.LossEffectTimingType.BattleEnd);
        } else {
            model.determinedPoint(UserBattleAnimState.FourthPhase, skillManager, DefsSkill.LossEffectTimingType.None);
        }

    }

    /// <summary>
    /// フライ時の3戦目の計算を行う
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator calculationStrategyBranchFly(UserBattleFlyingCircusModel model, bool isSkip) {
        // The user counts as front only when _isFrontPlayer equals USER; any other value,
        // including null, takes the back branches.
        if (model._isFrontPlayer == UserBattleFlyingCircusModel.PlayerType.USER && model._isFrontPlayer != null) {
            // A strategy value outside the two cases runs no leaf, but for the front user it still
            // reaches the buoy-touch scoring below.
            switch (model._isDogFight.Value) {
                case UserBattleFlyingCircusModel.StrategyType.DOGFIGHT:
                    yield return StartCoroutine(this.strategyBranchFlyFrontDogFight(model, isSkip));
                    break;
                case UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH:
                    yield return StartCoroutine(this.strategyBranchFlyFrontBouyTouch(model, isSkip));
                    break;
            }

            // Only the front branches of the fly path score the buoy touch here. The back handlers
            // call playBuoyTouchAnimation themselves, at their own point in the sequence.
            yield return StartCoroutine(this.playBuoyTouchAnimation(model, isSkip));
        } else {
            switch (model._isDogFight.Value) {
                case UserBattleFlyingCircusModel.StrategyType.DOGFIGHT:
                    yield return StartCoroutine(this.strategyBranchFlyBackDogFight(model, isSkip));
                    break;
                case UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH:
                    yield return StartCoroutine(this.strategyBranchFlyBackBouyTouch(model, isSkip));
                    break;
            }
        }

    }

    /// <summary>
    /// 自分がフロントの時に、ドッグファイトの戦略をした場合
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator strategyBranchFlyFrontDogFight(UserBattleFlyingCircusModel model, bool isSkip) {
        // The shortcut clip plays whatever the outcome. Success then scores a dogfight with
        // isShortcut false, while failure plays the collision clip and puts the back player first.
        if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_Fly_Front_Player)); } // 自プレイヤーがドッグファイトの戦略をしたショートカットアニメーション
        if (model._isSuccess) { // 成功した場合
            yield return StartCoroutine(this.dogfight(model, false, isSkip)); // ドッグファイトを開始
        } else {
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.CollisionFailure)); } // 敵がショートカットを避けた時のアニメーション
            model.setAroundPlayers(model._backPlayer, model._frontPlayer, isSkip, false);
        }
    }

    /// <summary>
    /// 自分がフロントの時に、パタパタの戦略をとった場合
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator strategyBranchFlyFrontBouyTouch(UserBattleFlyingCircusModel model, bool isSkip) {
        // Success puts the front player first and failure puts the back player first. No points
        // are scored here; the caller scores the buoy touch afterwards.
        if (model._isSuccess) {
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.SpeedBattle_Finish_Front_Player)); } // 速度勝ち時のアニメーーション
            model.setAroundPlayers(model._frontPlayer, model._backPlayer, isSkip, false);
        } else {
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.SpeedBattle_Finish_Front_Enemy)); } // 速度負け時のアニメーション
            model.setAroundPlayers(model._backPlayer, model._frontPlayer, isSkip, false);
        }
    }

    /// <summary>
    /// 自分がバックの時に、ドッグファイトの戦略をとった場合
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator strategyBranchFlyBackDogFight(UserBattleFlyingCircusModel model, bool isSkip) {
        // Positions are set with the shortcut flag on, and the buoy touch is scored before the
        // outcome is checked. On failure, setAroundPlayers is called a second time with the same
        // order but the shortcut flag off.
        if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_Fly_Back_Player)); }
        model.setAroundPlayers(model._backPlayer, model._frontPlayer, isSkip, true);
        yield return StartCoroutine(this.playBuoyTouchAnimation(model, isSkip));

        if (model._isSuccess) {
            yield return StartCoroutine(this.dogfight(model, false, isSkip));
        } else {
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.CollisionFailure)); } // ショートカットを避けた時のアニメーション
            model.setAroundPlayers(model._backPlayer, model._frontPlayer, isSkip, false);
        }
    }

    /// <summary>
    /// 自分がバックの時に、パタパタの戦略をとった場合
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator strategyBranchFlyBackBouyTouch(UserBattleFlyingCircusModel model, bool isSkip) {
        // Uses the same ordering as the front buoy-touch case with the back-side clips, but the
        // buoy touch is scored here after repositioning rather than in the caller.
        if (model._isSuccess) {
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.SpeedBattle_Finish_Back_Player)); } // 速度勝ち時のアニメーーション
            model.setAroundPlayers(model._frontPlayer, model._backPlayer, isSkip, false);
        } else {
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.SpeedBattle_Finish_Back_Enemy)); } // 速度負け時のアニメーション
            model.setAroundPlayers(model._backPlayer, model._frontPlayer, isSkip, false);
        }

        yield return StartCoroutine(this.playBuoyTouchAnimation(model, isSkip));
    }

    /// <summary>
    /// 戦闘時の3戦目の計算を行う
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator calculationStrategyBranchBattle(UserBattleFlyingCircusModel model, bool isSkip) {
        // Uses the same front test as the fly path. Here both front and back branches leave
        // buoy-touch scoring to the call at the end of this method.
        if (model._isFrontPlayer == UserBattleFlyingCircusModel.PlayerType.USER && model._isFrontPlayer != null) {
            switch (model._isDogFight.Value) {
                case UserBattleFlyingCircusModel.StrategyType.DOGFIGHT:
                    yield return StartCoroutine(this.strategyBranchBattleFrontDogFight(model, isSkip));
                    break;
                case UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH:
                    yield return StartCoroutine(this.strategyBranchBattleFrontBuoyTouch(model, isSkip));
                    break;
            }
        } else {
            switch (model._isDogFight.Value) {
                case UserBattleFlyingCircusModel.StrategyType.DOGFIGHT:
                    yield return StartCoroutine(this.strategyBranchBattleBackDogFight(model, isSkip));
                    break;
                case UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH:
                    yield return StartCoroutine(this.strategyBranchBattleBackBuoyTouch(model, isSkip));
                    break;
            }
        }

        // Runs after every battle leaf, including those that neither reposition nor score.
        yield return StartCoroutine(this.playBuoyTouchAnimation(model, isSkip));
    }

    /// <summary>
    /// フロントのプレイヤーがドッグファイトで戦った時の計算
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator strategyBranchBattleFrontDogFight(UserBattleFlyingCircusModel model, bool isSkip) {
        // Only this leaf calls dogfight with isShortcut true, which reverses the player order that
        // dogfight passes to setAroundPlayers.
        if (model._isSuccess) {
            yield return StartCoroutine(this.dogfight(model, true, isSkip));
        } else {
            if (!isSkip) { yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.CollisionFailure)); } // ショートカットを避けた時のアニメーション
            model.setAroundPlayers(model._backPlayer, model._frontPlayer, isSkip, false);
        }
    }

    /// <summary>
    /// フロントのプレイヤーがパタパタで戦った時の計算
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator strategyBranchBattleFrontBuoyTouch(UserBattleFlyingCircusModel model, bool isSkip) {
        // Success only plays the blow-off clip, leaving positions and points unchanged; failure
        // turns into a dogfight.
        if (model._isSuccess) {
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.BlowOff)); } // 追いつけず吹っ飛んだときのアニメーション
        } else {
            // A failed buoy-touch strategy becomes a dogfight with isShortcut false, so an evade
            // puts the front player first.
            yield return StartCoroutine(this.dogfight(model, false, isSkip));
        }
    }

    /// <summary>
    /// バックのプレイヤーがドッグファイトで戦略したときの計算
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator strategyBranchBattleBackDogFight(UserBattleFlyingCircusModel model, bool isSkip) {
        // Success scores through backDogFight, which uses the back-player point calculation.
        // Failure only plays the blow-off clip and changes nothing in the model.
        if (model._isSuccess) {
            yield return StartCoroutine(this.backDogFight(model, false, isSkip));
        } else {
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.BlowOff)); } // ショートカットに追いつけずに、吹っ飛んだときのアニメーション
        }
    }

    /// <summary>
    /// バックのプレイヤーがパタパタで戦略したときの計算
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator strategyBranchBattleBackBuoyTouch(UserBattleFlyingCircusModel model, bool isSkip) {
        // Success plays the parallel clip and puts the back player first. Failure plays the
        // collision clip and then scores a dogfight, which sets the positions itself.
        if (model._isSuccess) {
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.AvoidDogFight)); } // 並行になったアニメーション
            model.setAroundPlayers(model._backPlayer, model._frontPlayer, isSkip, false);
        } else {
            if (!isSkip) { yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FaceToFaceCollision)); } // 互いにパタパタでタイムがかさんだ時のアニメーション
            yield return StartCoroutine(this.dogfight(model, false, isSkip));
        }
    }

    /// <summary>
    /// サポートの実行
    /// </summary>
    /// <param name="model">モデル</param>
    /// <param name="support">サポート</param>
    /// <param name="consumptionSupport">サポートを消費するデリゲート</param>
    /// <returns></returns>
    private IEnumerator executeSupport(UserBattleFlyingCircusModel model, UserBattleAnimCardModel support, UnityAction consumptionSupport) {
        // Nothing happens without model._isSupport. The cut-in shows model._supportModel, while
        // the buff comes from the support argument, and consumptionSupport runs after the buff is
        // set.
        if (model._isSupport) {
            yield return StartCoroutine(this._battleCutInManager.playCutIn(BattleCutInManager.CutInAnimation.SUPPORT_CUTIN, model._supportModel));
            model._playerModel.setSupportBuff(support);
            consumptionSupport();
        }
    }

    /// <summary>
    /// 先行ポイントアニメーションを再生する
    /// </summary>
    /// <param name="model">フェイズ</param>
    /// <param name="isSkip">スキップ状態で再生するかどうか</param>
    /// <returns></returns>
    private IEnumerator playBuoyTouchAnimation(UserBattleFlyingCircusModel model, bool isSkip) {
        // The point owner is stored before the clip plays; skipping applies the point directly
        // with addPointBuoyTouch.
        model._getPointPlayer = model.isAddPointBuoyTouch();

        if (!isSkip) {
            yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.BuoyTouch));
        } else {
            model.addPointBuoyTouch();
        }
    }

    /// <summary>
    /// ドッグファイト
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isShortcut">ショートカットかどうか</param>
    /// <param name="isSkip">スキップ状態</param>
    private IEnumerator dogfight(UserBattleFlyingCircusModel model, bool isShortcut, bool isSkip) {
        // addPoint from calculationFrontDogfight picks the 2-point clip when it is above 1 and the
        // 1-point clip otherwise. When skipping, it is instead the number of addPointDogfight
        // calls, so 2 gives two calls and 0 gives none.
        var addPoint = model.calculationFrontDogfight();

        // isCalculationEvade selects the After_BuoyTouch clips; otherwise the After_Shortcut clips
        // are used.
        if (model.isCalculationEvade()) {
            if (!isSkip) {
                if (addPoint > 1) {
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_2Point_After_BuoyTouch));
                } else {
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_1Point_After_BuoyTouch));
                }
            } else {
                for (var point = 1; point <= addPoint; point++) {
                    model.addPointDogfight();
                }
            }

            // 直線は後ろのモデルが入力される
            if (isShortcut) {
                // Evading puts the back player first with a shortcut and the front player first
                // without one; the non-evade branch uses the opposite order.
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
    /// バック側の人がドッグファイトした時の動画再生処理
    /// </summary>
    /// <param name="model">フライングサーカスモデル</param>
    /// <param name="isSkip">スキップ状態</param>
    /// <returns></returns>
    private IEnumerator backDogFight(UserBattleFlyingCircusModel model, bool isShortcut, bool isSkip) {
        // Works like dogfight, but the points come from calculationBackDogfight, and the clips are
        // the Right_To_Buoy family on evade and Left_To_Buoy otherwise. Skipping still calls
        // addPointDogfight once per point, for example three times for 3.
        var addPoint = model.calculationBackDogfight();

        if (model.isCalculationEvade()) {
            if (!isSkip) {
                if (addPoint > 1) {
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_2Point_Right_To_Buoy));
                } else {
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_1Point_Right_To_Buoy));
                }
            } else {
                for (var point = 1; point <= addPoint; point++) {
                    model.addPointDogfight();
                }
            }

            // 直線は後ろのモデルが入力される
            if (isShortcut) {
                // With isShortcut false, as its one caller passes, evading puts the front player
                // first and not evading puts the back player first.
                model.setAroundPlayers(model._backPlayer, model._frontPlayer, isSkip, isShortcut);
            } else {
                model.setAroundPlayers(model._frontPlayer, model._backPlayer, isSkip, isShortcut);
            }
        } else {
            if (!isSkip) {
                if (addPoint > 1) {
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_2Point_Left_To_Buoy));
                } else {
                    yield return StartCoroutine(this._userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.DogFight_1Point_Left_To_Buoy));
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
    /// スキルを直列に実行する
    /// </summary>
    /// <param name="model">モデル</param>
    /// <param name="executeTiming">実行タイミング</param>
    /// <returns></returns>
    public IEnumerator executeSkill(UserBattleFlyingCircusModel model, UserBattleSkillManager skillManager, DefsSkill.ExecuteTimingType executeTiming, bool isSkip) {
        // The user's skill is resolved before the enemy's, each after its cut-in finishes unless
        // skipping. So the enemy check sees the model as the user's skill left it.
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
