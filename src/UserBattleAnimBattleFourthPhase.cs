/*
 * Ends the battle sequence. It plays the final flight clip for whichever side is in front, unless
 * skipping. It then orders the players front then back, and sends the model to ResultPhase through
 * determinedPoint.
 */
using System.Collections;
using UnityEngine;
using UserBattleAnimAsset;

/// <summary>
/// 第四フェーズの処理を持つクラス.
/// </summary>
public class UserBattleAnimBattleFourthPhase : MonoBehaviour {

    /// <summary>
    /// フェーズマネージャー.
    /// </summary>
    [SerializeField]
    private UserBattleAnimView _userBattleAnimView;
    
    /// <summary>
    /// カットインマネージャー
    /// </summary>
    [SerializeField]
    private BattleCutInManager _battleCutInManager;
    
    /// <summary>
    /// 第四フェーズの枝処理.
    /// </summary>
    /// <returns>The fourth branch.</returns>
    /// <param name="model">Model.</param>
    public IEnumerator calculationFourthBranch(UserBattleFlyingCircusModel model, UserBattleSkillManager skillManager, bool isSkip = false) {
        // Any value other than USER, including null, plays the enemy clip.
        if (model._isFrontPlayer == UserBattleFlyingCircusModel.PlayerType.USER && model._isFrontPlayer != null) {
            if(!isSkip) {
                yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FinalFlightPlayerWin));
            }
        } else {
            if(!isSkip) {
                yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.FinalFlightEnemyWin));
            }
        }

        model.setAroundPlayers(model._frontPlayer, model._backPlayer, isSkip, false);
        
        // The next state is always ResultPhase, with no loss-effect timing.
        model.determinedPoint(UserBattleAnimState.ResultPhase, skillManager, DefsSkill.LossEffectTimingType.None);
    }
}
