/*
 * One item icon that follows its item's remaining time: Initialize subscribes UpdateItemState to
 * the timer stream for its type. UsedSkill has no stream, so its icon is never faded or hidden
 * here.
 */
using UnityEngine;
using UnityEngine.UI;
using Extensions;
using System;
using UniRx;

namespace Torrenia.Fc.FlappyCircus
{
    public class ItemIconViewItem : MonoBehaviour
    {
        [SerializeField]
        private Image iconImage;

        private FlightTrainingModel model;

        private FlappyItemType itemType;

        public FlappyItemType GetItemType { get { return itemType; } }

        /// <summary>
        /// Largest timer value seen so far, used as the denominator of the remaining fraction;
        /// SetActiveItem does not reset it.
        /// </summary>
        private float maxTime;

        /// <summary>
        /// fCount is the blink phase, read as alpha 1 minus fCount; fAdd is its step per update.
        /// </summary>
        private float fCount;
        private float fAdd = 0.1f;

        public void Initialize(FlightTrainingModel model, FlappyItemType itemType)
        {
            this.model = model;
            this.itemType = itemType;

            switch (itemType)
            {
                case FlappyItemType.SpeedUp:
                    this.model.Player.OnUpdateSpeedUpTimeAsObservable().Subscribe(x => this.UpdateItemState(x)).AddTo(this);
                    break;
                case FlappyItemType.PointUp:
                    this.model.OnUpdatePointUpTimeAsObservable().Subscribe(x => this.UpdateItemState(x)).AddTo(this);
                    break;
                case FlappyItemType.ItemSuction:
                    this.model.Player.OnUpdateSuctionValueAsObservable().Subscribe(x => this.UpdateItemState(x)).AddTo(this);
                    break;
                case FlappyItemType.Invincible:
                    this.model.Player.OnUpdateInvincibleTimeAsObservable().Subscribe(x => this.UpdateItemState(x)).AddTo(this);
                    break;
            }
        }

        public void SetSprite(Sprite sprite)
        {
            iconImage.sprite = sprite;
        }

        /// <summary>
        /// With maxTime 10, a value of 5 gives 0.5, below 0.6, so blinking starts. Each time fCount
        /// leaves 0 to 1 the step reverses and grows 1.1 times, so the blink speeds up. The color
        /// uses fCount from before this update's step, and a value of 0 or less hides the icon.
        /// </summary>
        private void UpdateItemState(float value)
        {
            if (maxTime < value) maxTime = value;
            var per = value / maxTime;

            iconImage.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, fCount));
            if (per < 0.6f)
            {
                fCount += fAdd;
                if (fCount >= 1f || fCount <= 0f)
                {
                    fAdd *= -1.1f;
                }
            }

            if (value <= 0f)
            {
                UnityUtility.SetActive(gameObject, false);
            }
        }

        /// <summary>
        /// Used by ItemIconView to reuse this icon; the blink restarts from full opacity with the
        /// starting step.
        /// </summary>
        public void SetActiveItem(bool isActive)
        {
            fCount = 0;
            fAdd = 0.1f;
            UnityUtility.SetActive(gameObject, isActive);
        }

    }
}
