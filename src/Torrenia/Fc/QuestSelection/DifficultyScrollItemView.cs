/*
 * One difficulty row: it shows the stage serial and name, picks the new or clear badge from the
 * entry's status, and on tap asks the quest model to open that difficulty's next list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.UI;
using UniRx;

namespace Torrenia.Fc.QuestSelection
{
    public class DifficultyScrollItemView : VirtualScrollItem<EventDifficultyInfo>
    {
        [SerializeField]
        private Text _objQuestNameSerial;
        [SerializeField]
        private Text _objQuestName;
        [SerializeField]
        private Image _objNewImage;
        [SerializeField]
        private Image _objClearImage;
        [SerializeField]
        private Button _button;

        private QuestModel _questModel;
        private EventDifficultyInfo _diffiInfo;
        /// <summary>
        /// 初期化（未使用）
        /// </summary>
        /// <returns></returns>
        public override IObservable<Unit> Initialize()
        {
            return Observable.ReturnUnit();
        }

        protected override void UpdateContents(EventDifficultyInfo content)
        {
            _diffiInfo = content;

            _objQuestName.text = _diffiInfo._stageName;

            _objQuestNameSerial.text = _diffiInfo._serial;

            // Status 0 shows only the new badge, 1 shows neither badge and 2 shows only the clear
            // badge; any other value leaves both badges as they were last set.
            switch (_diffiInfo._status)
            {
                case 0:
                    this._objNewImage.enabled = true;
                    this._objClearImage.enabled = false;
                    break;

                case 1:
                    this._objNewImage.enabled = false;
                    this._objClearImage.enabled = false;
                    break;

                case 2:
                    this._objNewImage.enabled = false;
                    this._objClearImage.enabled = true;
                    break;
            }
        }

        /// <summary>
        /// モデル設定
        /// </summary>
        /// <param name="model"></param>
        public void setModel(QuestModel model)
        {
            // Wires the click only once; a tap passes the entry that UpdateContents set most
            // recently, not the one present when the click was wired.
            if (_questModel == null)
            {
                _questModel = model;
                _button.OnClickAsObservable().Subscribe(_ =>
                {
                    this._questModel.changeDifficultyNextList(_diffiInfo);
                }).AddTo(this);
            }
        }
    }
}
