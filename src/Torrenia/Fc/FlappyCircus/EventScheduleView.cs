/*
 * Shows the event period as "MM/dd HH:mm～MM/dd HH:mm" text. The text is rebuilt from the model's
 * start and end strings each time the model reports new event data.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.FlappyCircus
{
    public class EventScheduleView : MonoBehaviour
    {
        [SerializeField] Text scheduleText;
        FlappyEventTopModel model;
        
        public IObservable<Unit> Initialize(FlappyEventTopModel model)
        {
            this.model = model;
            
            model.OnUpdateEventDataAsObservable()
                .Subscribe(_ =>
                {
                    SetScheduleText();
                })
                .AddTo(this);

            return Observable.ReturnUnit();
        }
        
        void SetScheduleText()
        {
            DateTime startTime = DateTime.MinValue;
            DateTime endTime = DateTime.MaxValue;
            // Dashes are turned into slashes before exact parsing, so the dash and slash forms of
            // "yyyy/MM/dd HH:mm:ss" both parse and anything else throws FormatException. A null or
            // empty string keeps the extreme default, which prints as the first or last minute of
            // a year.
            if (!string.IsNullOrEmpty(model.StartDate))
            {
                startTime = DateTime.ParseExact(model.StartDate.Replace("-","/"), "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            if (!string.IsNullOrEmpty(model.EndDate))
            {
                endTime = DateTime.ParseExact(model.EndDate.Replace("-","/"), "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            // Year and seconds are dropped; month, day, hour and minute are each zero-padded to
            // two digits.
            var start = $"{startTime.Month:D2}/{startTime.Day:D2} {startTime.Hour:D2}:{startTime.Minute:D2}";
            var end = $"{endTime.Month:D2}/{endTime.Day:D2} {endTime.Hour:D2}:{endTime.Minute:D2}";
            scheduleText.text = $"{start}～{end}";
        }
    }
}
