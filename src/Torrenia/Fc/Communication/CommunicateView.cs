/*
 * Shows the communication level's progress. Initialize stores the model, and Prepar is called once
 * the model is filled; it turns the experience figures into a slider ratio, an "x / y" label and
 * the level text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.Communication {

    public class CommunicateView : MonoBehaviour {

        #region Layout

        [SerializeField] Slider gauge;
        [SerializeField] Text exp;
        [SerializeField] Text currentLevel;

        #endregion

        #region Member

        CommunicationTopModel model;

        #endregion

        #region View Method

        public IObservable<Unit> Initialize(CommunicationTopModel model) {
            this.model = model;
            return Observable.ReturnUnit();
        }

        public IObservable<Unit> Prepar() {

            // Both values are measured from the current level's base. With base 100, current 130
            // and next 200, the label reads "30 / 100" and the gauge is 0.3.
            int currentExp = model.CurrentCommExp - model.BaseCommExp;
            int nextExp = model.NextCommExp - model.BaseCommExp;

            // At or above the maximum level, both numbers are set to BaseCommExp, so the label
            // shows the same value twice.
            if (model.MaxCommLevel <= model.CurrentCommLevel) {
                currentExp = model.BaseCommExp;
                nextExp = model.BaseCommExp;
            }

            gauge.value = (float)currentExp / (float)nextExp;
            exp.text = string.Format("{0} / {1}", currentExp, nextExp);
            currentLevel.text = model.CurrentCommLevel.ToString();

            return Observable.ReturnUnit();
        }

        #endregion
    }
}
