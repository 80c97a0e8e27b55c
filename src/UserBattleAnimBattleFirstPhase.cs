/*
 * Runs the first phase of a round. FirstPhaseStart skills run once. Element matchups and speed
 * then pick the flight clips, the order of the two players and the next state. The chosen state is
 * kept in _nextState, which is shared between the branch methods and the final determinedPoint
 * call. A branch must set it before determinedPoint reads it. A buoy-touch step then awards its
 * point. FirstPhaseEnd loss effects are applied once before the phase hands over.
 */
using System.Collections;
using MiniJSON;
using UnityEngine;
using UserBattleAnimAsset;

/// <summary>
/// 第一フェーズの処理を持つクラス.
/// </summary>
public class UserBattleAnimBattleFirstPhase : MonoBehaviour {

    /// <summary>
    /// フェーズマネージャー.
    /// </summary>
    [SerializeField]
    private UserBattleAnimView _userBattleAnimView;
    
    /// <summary>
    /// 予約された次の状態.
    /// </summary>
    private UserBattleAnimState _nextState;
    
    /// <summary>
    /// カットインマネージャー
    /// </summary>
    [SerializeField]
    private BattleCutInManager _battleCutInManager;

    /// <summary>
    /// 第一フェーズの枝処理.
    /// </summary>
    /// <param name="model">モデル.</param>
    public IEnumerator calculationFirstBranch(UserBattleFlyingCircusModel model, UserBattleSkillManager skillManager, bool isSkip = false) {
        // The executed-skill flag on the model prevents running the start skills again when the
        // phase is entered a second time, for example from a saved model.
        if (!model.confirmationExecutedSkill(DefsSkill.ExecuteTimingType.FirstPhaseStart)) {
            yield return StartCoroutine(executeSkill(model, skillManager, DefsSkill.ExecuteTimingType.FirstPhaseStart, isSkip));
            model.setConfirmationExecutedSkill(DefsSkill.ExecuteTimingType.FirstPhaseStart);
        }
        else {
            Lg.d("スキル発動済み");
        }

        // Cleared before the branch so that determinedPoint below starts from an undetermined
        // state.
        model._isDetermined = false;

        // Same element: the model decides between the speed and attack comparisons. Different
        // elements: the player's element picks the branch.
        if (model.isEqualElement())
        {
            if (model.isComparisonSpeedPlayer()) {
                yield return StartCoroutine(sameAttributeSpeed(model, isSkip));
            } else {
                yield return StartCoroutine(sameAttributeAttack(model, isSkip));
            }
        }
        else
        {
            var playerElement = CardElement.getElementType
                    (model._playerModel._data.getStatus(CardStatus.Element));
            // For a player element other than these three, no branch runs and _nextState keeps its
            // earlier value.
            switch (playerElement) {
                case CardElement.Element.Fighter:
                    yield return StartCoroutine(differentAttributeForFighter(model, isSkip));
                    break;
                case CardElement.Element.Speeder:
                    yield return StartCoroutine(differentAttributeForSpeeder(model, isSkip));
                    break;
                case CardElement.Element.AllRounder:
                    yield return StartCoroutine(differentAttributeForAllRounder(model, isSkip));
                    break;
            }
        }
        
        yield return StartCoroutine(playBuoyTouchAnimation(model, isSkip));

        // Loss effects for FirstPhaseEnd are passed once; later passes use None so they are not
        // applied twice.
        if (!model.confirmationLostSkill(DefsSkill.LossEffectTimingType.FirstPhaseEnd))
        {
            model.determinedPoint(_nextState, skillManager, DefsSkill.LossEffectTimingType.FirstPhaseEnd);
            model.setConfirmationLostSkill(DefsSkill.LossEffectTimingType.FirstPhaseEnd);
        }
        else
        {
            model.determinedPoint(_nextState, skillManager, DefsSkill.LossEffectTimingType.None);
        }
    }
    
    /// <summary>
    /// 同じ属性でスピードを比較する場合.
    /// </summary>
    /// <param name="model">モデルクラス.</param>
    private IEnumerator sameAttributeSpeed(UserBattleFlyingCircusModel model, bool isSkip) {
        // When isCalculationSpeed is true, the player flies ahead and is passed first. When it is
        // false, the enemy is passed first. Both lead to SecondPhaseFly with false as the last
        // argument, as in every fly branch in this class.
        if (model.isCalculationSpeed()) 
        {    
            if(!isSkip) {
                yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FlightGoAhead));
                yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.ParallelFlightPlayerWin));
            }
            
            _nextState = UserBattleAnimState.SecondPhaseFly;
            model.setAroundPlayers(model._playerModel, model._enemyModel, isSkip, false);
        } 
        else 
        {
            if(!isSkip) {
                yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FlightForestalled));
                yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.ParallelFlightEnemyWin));
            }
            
            _nextState = UserBattleAnimState.SecondPhaseFly;
            model.setAroundPlayers(model._enemyModel, model._playerModel, isSkip, false);
        }
    }
    
    /// <summary>
    /// 同じ属性で速度関連なしの場合.
    /// </summary>
    /// <param name="model">モデルクラス.</param>
    private IEnumerator sameAttributeAttack(UserBattleFlyingCircusModel model, bool isSkip) {
        // The order is reversed from sameAttributeSpeed: if the player wins on speed, the enemy
        // takes the shortcut and is passed first. Both outcomes lead to SecondPhaseBattle with
        // true as the last argument, as in every battle branch.
        if (model.isCalculationSpeed()) 
        {
            if(!isSkip) {
                yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FlightGoAhead));
                yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.EnemyShortcut));
            }
            
            _nextState = UserBattleAnimState.SecondPhaseBattle;
            model.setAroundPlayers(model._enemyModel, model._playerModel, isSkip, true);
        } 
        else 
        {
            if(!isSkip) {
                yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FlightForestalled));
                yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.PlayerShortcut));
            }
            
            _nextState = UserBattleAnimState.SecondPhaseBattle;
            model.setAroundPlayers(model._playerModel, model._enemyModel, isSkip, true);
        }
    }
    
    /// <summary>
    /// 違う属性　自分がファイター.
    /// </summary>
    /// <param name="model">モデルクラス.</param>
    private IEnumerator differentAttributeForFighter(UserBattleFlyingCircusModel model, bool isSkip) 
    {
        // A player Fighter facing a different element always takes the shortcut, with no speed
        // check.
        if(!isSkip) {
            yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FlightForestalled));
            yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.PlayerShortcut));
        }
        
        _nextState = UserBattleAnimState.SecondPhaseBattle;
        model.setAroundPlayers(model._playerModel, model._enemyModel, isSkip, true);
    }
    
    /// <summary>
    /// 違う属性　自分がスピーダー.
    /// </summary>
    /// <param name="model">モデルクラス.</param>
    private IEnumerator differentAttributeForSpeeder(UserBattleFlyingCircusModel model, bool isSkip) {
        // Against a Fighter the enemy takes the shortcut. Against an AllRounder, speed decides who
        // leads the fly stage.
        var enemyElement = CardElement.getElementType
            (model._enemyModel._data.getStatus(CardStatus.Element));
        switch (enemyElement) {
            case CardElement.Element.Fighter:
                if(!isSkip) {
                    yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FlightGoAhead));
                    yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.EnemyShortcut));
                }
                
                _nextState = UserBattleAnimState.SecondPhaseBattle;
                model.setAroundPlayers(model._enemyModel, model._playerModel, isSkip, true);
                break;
            case CardElement.Element.AllRounder:
                if (model.isCalculationSpeed()) 
                {
                    if(!isSkip) {
                        yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FlightGoAhead));
                        yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.ParallelFlightPlayerWin));
                    }
                    
                    _nextState = UserBattleAnimState.SecondPhaseFly;
                    model.setAroundPlayers(model._playerModel, model._enemyModel, isSkip, false);
                } 
                else 
                {
                    if(!isSkip) {
                        yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FlightForestalled));
                        yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.ParallelFlightEnemyWin));
                    }
                    
                    _nextState = UserBattleAnimState.SecondPhaseFly;
                    model.setAroundPlayers(model._enemyModel, model._playerModel, isSkip, false);
                }
                break;
        }
    }
    
    /// <summary>
    /// 違う属性　自分がオールラウンダー.
    /// </summary>
    /// <param name="model">モデルクラス.</param>
    private IEnumerator differentAttributeForAllRounder(UserBattleFlyingCircusModel model, bool isSkip) {
        // Against a Fighter the enemy takes the shortcut and goes first. Against a Speeder the
        // player does.
        var enemyElement = CardElement.getElementType
            (model._enemyModel._data.getStatus(CardStatus.Element));
        switch (enemyElement) {
            case CardElement.Element.Fighter:
                if(!isSkip) {
                    yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FlightGoAhead));
                    yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.EnemyShortcut));
                }
                
                _nextState = UserBattleAnimState.SecondPhaseBattle;
                model.setAroundPlayers(model._enemyModel, model._playerModel, isSkip, true);
                break;
            case CardElement.Element.Speeder:
                if(!isSkip) {
                    yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FlightForestalled));
                    yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.PlayerShortcut));
                }
                
                _nextState = UserBattleAnimState.SecondPhaseBattle;
                model.setAroundPlayers(model._playerModel, model._enemyModel, isSkip, true);
                break;
        }
    }
    
    /// <summary>
    /// ブイタッチアニメーションの再生及び加算処理.
    /// </summary>
    /// <returns>The buoy touch animation.</returns>
    /// <param name="model">Model.</param>
    private IEnumerator playBuoyTouchAnimation(UserBattleFlyingCircusModel model, bool isSkip) {
        // The scoring side is set before the clip so the battle scene's addPointBuoyTouch callback
        // knows whom to credit. When skipping, no clip plays, so the point is added here instead.
        model._getPointPlayer = model.isAddPointBuoyTouch();

        if(!isSkip) {
            yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.BuoyTouch));
        } else {
            model.addPointBuoyTouch();
        }
    }
    
    /// <summary>
    /// The user's skill is checked before the enemy's. A cut-in plays only when not skipping, but a
    /// skill that emerges is executed either way.
    /// </summary>
    public IEnumerator executeSkill(UserBattleFlyingCircusModel model, UserBattleSkillManager skillManager, DefsSkill.ExecuteTimingType executeTiming, bool isSkip) {
        if (model.isEmergenceSkill(UserBattleFlyingCircusModel.PlayerType.USER, executeTiming)) {

            if (!isSkip) {
                yield return StartCoroutine(_battleCutInManager.playCutIn(BattleCutInManager.CutInAnimation.PLAYER_SKILL_CUTIN, model._playerModel));
            }

            skillManager.executeSkill(UserBattleSkillManager.PractitionerType.Self, model, executeTiming, model._playerModel._skill);
        }

        if (model.isEmergenceSkill(UserBattleFlyingCircusModel.PlayerType.ENEMY, executeTiming)) {

            if (!isSkip) {
                yield return StartCoroutine(_battleCutInManager.playCutIn(BattleCutInManager.CutInAnimation.ENEMY_SKILL_CUTIN, model._enemyModel));
            }

            // The enemy's skill runs as Opponent, while the user's skill runs as Self.
            skillManager.executeSkill(UserBattleSkillManager.PractitionerType.Opponent, model, executeTiming, model._enemyModel._skill);
            
        }
    }
}
