/*
 * Displays one quest row in a virtual scroll list and forwards taps on that row to the shared
 * quest model. The scroll calls UpdateContents with each QuestInfo the row shows, which sets the
 * two name texts and picks the badge images from the status. setModel wires the button once. The
 * click handler reads the _questInfo field when the tap happens, so a row that has been refilled
 * reports the quest it currently shows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Torrenia.Fc.QuestSelection{
    public class QuestScrollItemView : global::Modules.UI.VirtualScrollItem<QuestInfo> {
        [SerializeField] private Text _objQuestNameSerial;
        [SerializeField] private Text _objQuestName;
        [SerializeField] private Image _objNewImage;
        [SerializeField] private Image _objClearImage;
        [SerializeField] private Button _button;
        QuestModel _questModel;
        QuestInfo _questInfo;
        /// <summary>
        /// Nothing needs preparing, so this returns an observable that emits one Unit at once and
        /// lets any awaiting caller continue.
        /// </summary>
        public override IObservable<Unit> Initialize() { return UniRx.Observable.ReturnUnit(); }

        protected override void UpdateContents(QuestInfo content) {
            _questInfo = content;
            _objQuestName.text = content._questName;
            _objQuestNameSerial.text = content._questNameSerial;
            // A status outside these three cases leaves both images in their previous enabled
            // state.
            switch (content._status) {
            case QuestInfo.QuestStatus.New:
                _objNewImage.enabled = true;
                _objClearImage.enabled = false;
                break;
            case QuestInfo.QuestStatus.Visited:
                _objNewImage.enabled = false;
                _objClearImage.enabled = false;
                break;
            case QuestInfo.QuestStatus.Cleared:
                _objNewImage.enabled = false;
                _objClearImage.enabled = true;
                break;
            }
        }
        public void setModel(QuestModel model){
            // The null check makes repeat calls do nothing, so the button does not gain a second
            // click subscription. AddTo ends the subscription together with this component.
            if(_questModel == null){
                _questModel = model;
                _button.OnClickAsObservable().Subscribe(_ =>
                {
                    _questModel.changeQuestNextList(_questInfo);
                }).AddTo(this);
            }
        }
    }
}
