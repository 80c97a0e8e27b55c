/*
 * Plays the enemy damage, hit and damage number effects together.
 */
using Modules.Effect;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.BossAnim {
/// <summary>
/// プレイヤーダメージエフェクト
/// </summary>
public class PlayerAnimation : MonoBehaviour {
    /// <summary>
    /// 汎用エフェクト(相手用)
    /// </summary>
    [SerializeField] private EffectController enemyAnim;

    /// <summary>
    /// 汎用エフェクト(被弾用)
    /// </summary>
    [SerializeField] private EffectController hitEffectAnim;

    /// <summary>
    /// 汎用エフェクト(テキスト用)
    /// </summary>
    [SerializeField] private EffectController damageAnim;

    public void DamageAnimation() {
        // Each effect's observable is turned into a yield instruction but not yielded, so the
        // method returns without waiting for any of them.
        enemyAnim.Play("EnemyDamage").ToYieldInstruction();
        hitEffectAnim.Play("HitEffect").ToYieldInstruction();
        damageAnim.Play("DamageNum").ToYieldInstruction();
    }
}
}
