/*
 * Holds the player's base tuning values as a ScriptableObject asset: health, horizontal speed and
 * its caps, acceleration and ascent/descent rates, control cooldown, hit radius and bonus-time
 * acceleration. StatusRatio stores the coefficients that scale card stats onto these bases. This
 * class holds numbers only, and the tooltips describe how other code is meant to combine them.
 */
using UnityEngine;


namespace Torrenia.Fc.FlappyCircus
{
    public class PlayerEditParams : ValidateScriptableObject
    {
        [Tooltip("基礎体力")]
        public int baseHealth = 1000;
        
        [Tooltip("基礎速度")]
        public float speed_x = 10f;

        [Tooltip("最大速度倍率")]
        public float speed_max_amount = 1.25f;
        
        [Tooltip("加速時速度")]
        public float accelerate_speed = 5f;

        [Tooltip("加速割合")]
        public float accelerate_amount = 0.1f;
        
        [Tooltip("基礎上昇下降速度")]
        public float ascentDescent_speed = 5.5f;

        [Tooltip("上昇下降割合")]
        public float ascentDescent_amount = 0.1f;

        /// <summary>
        /// Per its tooltip, this is measured in frames, not seconds, unlike the float time values
        /// elsewhere.
        /// </summary>
        [Tooltip("基礎操作不能時間(フレーム数)")]
        public int cool_downframe = 5;

        [Tooltip("当たり判定サイズ")]
        public float hit_radius = 0.4f;

        [Tooltip("ボーナスタイム時の1タップ辺りの加速割合")]
        public float bonus_accelerate_amount = 0.01f;

        /// <summary>
        /// The field name is used as it stands, so any lookup by that name must use the same
        /// spelling.
        /// </summary>
        [Tooltip("ボーナスタイム時の最大速度倍率")]
        public float bonus_spped_max_amount = 2.0f;
        
        [Tooltip("ステータス補正値")]
        public StatusRatio statusRatio = new StatusRatio();
        
        /// <summary>
        /// Each field is one coefficient for one card stat. The tooltip formulas show whether the
        /// coefficient adds to the base value, scales it as a rate, or is subtracted from it, as
        /// with technic and the cooldown frames.
        /// </summary>
        [System.Serializable]
        public class StatusRatio
        {
            [Tooltip("体力補正値:\n[ 基礎体力(PlayerParams) + (コスト(Card) * 補正値) ]")]
            public float cost;
        
            [Tooltip("加速度補正値 (変動割合):\n[ 基礎速度(PlayerParams) * (攻撃力(Card) + 加速度) ]")]
            public float attack;

            [Tooltip("ボーナスタイム補正値 (秒数):\n[ 基礎ボーナスタイム時間(GameParams) + (防御力 * ボーナスタイム補正値) ]")]
            public float defense;
            
            [Tooltip("速度補正値 (実数増加): \n[ 基礎速度(PlayerParams) + 速度(Card) * 速度補正値 ]")]
            public float speed;

            [Tooltip("反応速度補正値：(実数減少)\n[ 基礎操作不能時間 - (テクニック(Card) * 反応速度補正値) ]")]
            public float technic;

            [Tooltip("上昇下降補正値 (変動割合):\n[ 基礎上昇下降速度(PlayerParams) * (回避力(Card) * 上昇下降補正値) ]")]
            public float evade;
        }
    }
}
