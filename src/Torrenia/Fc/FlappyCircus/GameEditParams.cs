/*
 * Holds designer-tuned game values as a ScriptableObject asset: obstacle damage and its spread,
 * base bonus time and bonus gauge cap, invincibility time after damage and after the bonus,
 * per-type score hit radii, and keyboard keys. As a ValidateScriptableObject, its serialized
 * contents feed the asset's hash.
 */
using UnityEngine;


namespace Torrenia.Fc.FlappyCircus
{
    public class GameEditParams : ValidateScriptableObject
    {
        [Tooltip("障害物ダメージ量")]
        public int damageValue;
        
        [Tooltip("障害物ダメージ振れ幅")]
        public int damageRange;

        [Tooltip("基礎ボーナスタイム(時間)")]
        public int bonus_time = 10;

        [Tooltip("ボーナスゲージ最大値")]
        public int max_bonus_value = 100;

        [Tooltip("ダメージ時の無敵時間")]
        public float damage_invincible_time = 3.0f;

        [Tooltip("ボーナス後の無敵時間")]
        public float forcecontrol_invincible_time = 3.0f;

        /// <summary>
        /// This starts as an empty array, not null, so code can loop over a fresh asset without a
        /// null check.
        /// </summary>
        [Tooltip("スコア関連定義")]
        public ScoreParams[] scoreParams = new ScoreParams[0];

        [Tooltip("キーボード（上昇キー）")]
        public KeyCode ascentKeyCode = KeyCode.A;

        [Tooltip("キーボード（加速キー）")]
        public KeyCode acceleKeyCode = KeyCode.D;
        
        /// <summary>
        /// Marked serializable so that Unity stores each array element in the asset and shows it in
        /// the inspector.
        /// </summary>
        [System.Serializable]
        public class ScoreParams
        {
            [Tooltip("タイプ")]
            public ScoreObject.Type type;
            
            [Tooltip("当たり判定サイズ")]
            public float hit_radius = 0.4f;
        }
    }
}
