/*
 * Shows the player's HP, the bonus gauge, the score and the total distance: Initialize subscribes
 * to the model's streams, and each update rewrites the matching slider and text.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;

namespace Torrenia.Fc.FlappyCircus
{
    public class GameStatusView : MonoBehaviour
    {

        [SerializeField]
        private Slider hpGauge;

        [SerializeField]
        private Text hpValue;

        [SerializeField]
        private Slider bonusGauge;

        [SerializeField]
        private Text bonusValue;

        [SerializeField]
        private Text scoreValue;

        [SerializeField]
        private Text distanceText;

        private FlightTrainingModel model;

        public GameStatusView() : base()
        {
        }

        public void Initialize(FlightTrainingModel model)
        {
            this.model = model;

            this.model.Player.OnUpdateLifeAsObservable().Subscribe(delegate(int x)
            {
                this.UpdateHpGauge(x);
            }).AddTo(this);

            this.model.OnUpdateBonusValueAsObservable().Subscribe(delegate (float x)
            {
                this.UpdateBonusGauge(x);
            }).AddTo(this);

            this.model.OnUpdateScoreValueAsObservable().Subscribe(delegate(int x)
            {
                this.SetScore(x);
            }).AddTo(this);

            this.model.TotalDistance.Subscribe(delegate (float x)
            {
                this.SetDistance(x);
            }).AddTo(this);
        }

        /// <summary>
        /// The gauge is the life fraction, so 30 of 120 gives 0.25 and the text 30/120.
        /// </summary>
        private void UpdateHpGauge(int value)
        {
            int healthMax = this.model.Player.HealthMax;
            this.hpGauge.value = ((float)value) / ((float)healthMax);
            this.hpValue.text = string.Format("{0}/{1}", value, healthMax);
        }

        /// <summary>
        /// Float divided by the int maximum, so 45.7 of 100 fills 0.457 while the text truncates to
        /// 45/100.
        /// </summary>
        private void UpdateBonusGauge(float value)
        {
            int max_bonus_value = this.model.GameEditParams.max_bonus_value;
            this.bonusGauge.value = value / max_bonus_value;
            this.bonusValue.text = string.Format("{0}/{1}", (int)value, max_bonus_value);
        }

        /// <summary>
        /// Receives the int score widened to float; #,0 rounds to a whole number with group
        /// separators, so 12345 shows as 12,345 pt.
        /// </summary>
        private void SetScore(float value)
        {
            this.scoreValue.text = string.Format("{0:#,0} pt", value);
        }

        /// <summary>
        /// Same format as the score, so 1234.6 shows as 1,235 m.
        /// </summary>
        private void SetDistance(float value)
        {
            this.distanceText.text = string.Format("{0:#,0} m", value);
        }
    }
}
