/*
 * Drives a two-tab summary panel that shows either the player's own event points, ranking and next
 * reward threshold, or the circle's points and ranking, all read from one
 * AccumulatedPointsEventModel. CircleEventInfoInit must be called first: it stores the model,
 * wires both tab buttons and shows the event tab. Switching tabs rewrites the shared label and
 * value texts rather than swapping panels.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;


namespace Torrenia.Fc.CircleEvent {
    public class CircleEventInfo : MonoBehaviour {
       
        public enum TabButtonType {
            Event,
            Circle,
        }

        [SerializeField] GameObject lowTextObj;
        [SerializeField] Text highTabText;
        [SerializeField] Text centerTabText;
        [SerializeField] Text lowTabText;
        [SerializeField] Text highDisplayText;
        [SerializeField] Text centerDisplayText;
        [SerializeField] Text lowDisplayText;
        [SerializeField] ButtonExtension eventButton;
        [SerializeField] ButtonExtension circleButton;



        private AccumulatedPointsEventModel eventModel;

        public void CircleEventInfoInit(AccumulatedPointsEventModel model) {
            eventModel = model;
            // AddTo(this) ties each click subscription to this component, so it is disposed when
            // the component's GameObject is destroyed.
            eventButton.Button.OnClickAsObservable().Subscribe(_ =>
            UpdateSelectionTab(TabButtonType.Event)).AddTo(this);

            circleButton.Button.OnClickAsObservable().Subscribe(_ =>
            UpdateSelectionTab(TabButtonType.Circle)).AddTo(this);
            UpdateSelectionTab(TabButtonType.Event);
        }

        private void SetEventInfo(AccumulatedPointsEventModel model) {
            lowTextObj.gameObject.SetActive(true);
            highTabText.text = "累計イベントpt";
            centerTabText.text = "イベントランキング";
            lowTabText.text = "次の報酬まで";
            highDisplayText.text = model._experiencePoint.ToString() + "pt";
            if (model._openFlg != AccumulatedPointsEventModel.EventState.InAggregate) {

                // A ranking of 0 or less shows a placeholder instead of a rank. While the event is
                // aggregating, the rank is replaced by the aggregating label.
                centerDisplayText.text = (model._ranking > 0 ? (model._ranking.ToString() + "位") : "---");
            }//集計中は表示しない
            else {
                centerDisplayText.text = "集計中";
            }
            // A next reward point of 0 or less is taken as every reward reached: 0 shows the
            // all-achieved message, while 150 shows 150pt.
            lowDisplayText.text = (model._nextRewardPoint > 0 ? model._nextRewardPoint + "pt" : "全て達成しました");
        }

        private void SetCircleEventInfo(AccumulatedPointsEventModel model) {
            // The circle tab has no next-reward row, so the lower row object is hidden; the event
            // tab turns it back on.
            lowTextObj.gameObject.SetActive(false);
            highTabText.text = "サークルpt";
            centerTabText.text = "サークルランキング";

            if (model._openFlg != AccumulatedPointsEventModel.EventState.InAggregate) {
                highDisplayText.text = model.circleEventModel.CircleEventPoint.ToString() + "pt";
                centerDisplayText.text = (model.circleEventModel.CircleEventRanking > 0 ? (model.circleEventModel.CircleEventRanking.ToString() + "位") : "---");
            }
            else {
                highDisplayText.text = "集計中";
                centerDisplayText.text = "---";
            }
        }
  
        /// <summary>
        /// 選択したボタンの色を変える
        /// </summary>
        /// <param name="type"></param>
        private void UpdateSelectionTab(TabButtonType type) {

            // Both tabs are re-enabled first, then only the chosen one is disabled, so the active
            // tab cannot be clicked again and the other one can.
            var button = new ButtonExtension[] { eventButton, circleButton };
            foreach (var but in button) {
                but.Button.interactable = true;
            }
            ButtonExtension buttonExtension = null;

            switch (type) {
                case TabButtonType.Event:
                    buttonExtension = eventButton;
                    SetEventInfo(eventModel);
                    break;

                case TabButtonType.Circle:
                    buttonExtension = circleButton;
                    SetCircleEventInfo(eventModel);
                    break;
            }
            if (buttonExtension != null) {
                buttonExtension.Button.interactable = false;
            }
        }
    }
}
