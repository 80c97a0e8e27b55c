/*
 * Animates a `Slider` so that `CurrentValue` maps into the 0–1 range between `MinValue` and
 * `MaxValue`. The first value, or any immediate one, is applied at once. Later values step toward
 * the target over `updateFrame` frames in a coroutine. `SetValue` stops when a range edge is
 * reached and raises the next-value event, so the caller can set a new range and continue.
 * `SetValueOverflow` runs to the target without that check. Every slider refresh raises the update
 * event. `SetRange` must come before any value, because `UpdateGauge` divides by the range.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc
{
    [RequireComponent(typeof(Slider))]
    public class GaugeUpdater : MonoBehaviour
    {
        [SerializeField] private Text text;
        
        private Slider slider;
        
        /// <summary>
        /// Created on first subscription. While they are null, their events are skipped.
        /// </summary>
        private Subject<Unit> onRequireNextValue;
        private Subject<Unit> onUpdateValue;

        public Slider Slider => this.slider ?? (this.slider = this.gameObject.GetComponent<Slider>());

        /// <summary>
        /// Null until the first value is set. `SetValue` uses this to choose between snapping and
        /// animating.
        /// </summary>
        public float? CurrentValue { get; private set; }

        public float MinValue { get; private set; }

        public float MaxValue { get; private set; }

        public Text ValueText => this.text;

        /// <summary>
        /// Number of frames an animated change takes. Example: from 20 to 50 with 60 frames, each
        /// frame adds 0.5.
        /// </summary>
        [SerializeField] private float updateFrame = 60f;

        public void SetRange(float min, float max)
        {
            this.MinValue = min;
            this.MaxValue = max;
        }

        public IObservable<Unit> OnRequireNextValueAsObservable()
        {
            return this.onRequireNextValue ?? (onRequireNextValue = new Subject<Unit>());
        }
        
        public IObservable<Unit> OnUpdateValueAsObservable()
        {
            return this.onUpdateValue ?? (onUpdateValue = new Subject<Unit>());
        }
        
        public IObservable<Unit> SetValue(float value, bool immediate = false)
        {
            if (this.CurrentValue.HasValue && !immediate)
            {
                return Observable.FromCoroutine(() => this.SetValueInternal(value));
            }
            else
            {
                this.CurrentValue = value;
                this.UpdateGauge();
                return Observable.ReturnUnit();
            }
        }

        public IObservable<Unit> SetValueOverflow(float value, bool immediate = false)
        {
            if (this.CurrentValue.HasValue && !immediate)
            {
                return Observable.FromCoroutine(() => this.SetValueOverflowInternal(value));
            }
            else
            {
                this.CurrentValue = value;
                this.UpdateGauge();
                return Observable.ReturnUnit();
            }
        }

        private System.Collections.IEnumerator SetValueInternal(float value)
        {
            // An unchanged value ends at once and raises no events.
            if (this.CurrentValue == value)
            {
                yield break;
            }

            var loop = true;

            var plus = this.CurrentValue < value;
            var frameUpdateValue = (plus ? value - this.CurrentValue.Value : this.CurrentValue.Value - value) / this.updateFrame;

            while (loop)
            {
                if (plus)
                {
                    this.CurrentValue = this.CurrentValue + frameUpdateValue;
                    // On overshoot the value is clamped to the target, and the loop ends after
                    // this frame's refresh.
                    if (value < this.CurrentValue)
                    {
                        this.CurrentValue = value;
                        loop = false;
                    }

                    // Example: range 0–100, current 90, target 130. The step is 40/60, about 0.67,
                    // so after about 15 frames the value reaches 100. The event fires and the
                    // coroutine ends there, without refreshing the slider for that final step.
                    if (this.MaxValue <= this.CurrentValue)
                    {
                        if (null != this.onRequireNextValue) this.onRequireNextValue.OnNext(Unit.Default);
                        yield break;
                    }
                }
                else
                {
                    this.CurrentValue = this.CurrentValue - frameUpdateValue;
                    if (this.CurrentValue < value)
                    {
                        this.CurrentValue = value;
                        loop = false;
                    }
                    
                    // Mirror of the rising case. Reaching `MinValue` raises the event and stops
                    // the coroutine.
                    if (this.CurrentValue <= this.MinValue)
                    {
                        if (null != this.onRequireNextValue) this.onRequireNextValue.OnNext(Unit.Default);
                        yield break;
                    }
                }
                this.UpdateGauge();
                yield return null;
            }
        }

        private System.Collections.IEnumerator SetValueOverflowInternal(float value)
        {
            if (this.CurrentValue == value)
            {
                yield break;
            }

            var loop = true;

            var plus = this.CurrentValue < value;
            var frameUpdateValue = (plus ? value - this.CurrentValue.Value : this.CurrentValue.Value - value) / this.updateFrame;

            while (loop)
            {
                if (plus)
                {
                    // Same stepping as `SetValueInternal`, but with no range-edge check, so the
                    // value can move past `MinValue` or `MaxValue`.
                    this.CurrentValue = this.CurrentValue + frameUpdateValue;
                    if (value < this.CurrentValue)
                    {
                        this.CurrentValue = value;
                        loop = false;
                    }
                }
                else
                {
                    this.CurrentValue = this.CurrentValue - frameUpdateValue;
                    if (this.CurrentValue < value)
                    {
                        this.CurrentValue = value;
                        loop = false;
                    }
                }
                this.UpdateGauge();
                yield return null;
            }
        }
        
        private void UpdateGauge()
        {
            // Normalises into 0–1. Example: range 100–200 with value 150 gives 0.5. A value
            // outside the range gives a result below 0 or above 1.
            this.Slider.value = (this.CurrentValue.Value - this.MinValue) / (this.MaxValue - this.MinValue);
        
            if (null != this.onUpdateValue) this.onUpdateValue.OnNext(Unit.Default);
        }
    }
}
