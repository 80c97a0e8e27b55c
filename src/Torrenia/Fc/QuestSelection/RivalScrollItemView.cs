/*
 * One row of the rival virtual scroll list. UpdateContents shows either the self or the others
 * item view for the rival being shown. setModel connects both buttons once, so a click asks the
 * quest model to move to the raid scene for the row's current rival.
 */
using System;
using UnityEngine;
using UniRx;

using Modules.UI;
using Extensions;

namespace Torrenia.Fc.QuestSelection
{
    public class RivalScrollItemView : VirtualScrollItem<RivalInfo> {
        [SerializeField]
        private RivalItemView       _self                   = null;
        [SerializeField]
        private RivalItemView       _others                 = null;
        [SerializeField]
        private ButtonEx            _selfButton             = null;
        [SerializeField]
        private ButtonEx            _othersButton           = null;
        
        private RivalInfo _rivalInfo;
        
        QuestModel _questModel;

        /// <summary>
        /// This row has nothing to prepare, so the observable completes at once.
        /// </summary>
        public override IObservable<Unit> Initialize()
        {
            return Observable.ReturnUnit();
        }

        protected override void UpdateContents( RivalInfo content )
        {
            _rivalInfo = content;

            // Both views are hidden first, so a reused row never shows the view left over from its
            // previous content.
            _others.gameObject.SetActive(false);
            _self.gameObject.SetActive(false);

            // A raid battle type of 1 selects the others view, and any other value selects the
            // self view.
            if(content._raid_battle_type == 1)
            {
                _others.gameObject.SetActive(true);
                _others.updateView(_rivalInfo);
            }
            else
            {
                _self.gameObject.SetActive(true);
                _self.updateView(_rivalInfo);
            }
        }

        public void setModel(QuestModel model)
        {
            // Only the first model is kept. Later calls on a reused row add no further click
            // subscriptions.
            if(_questModel == null)
            {
                _questModel = model;
                _selfButton.OnClickAsObservable().Subscribe(_ =>
                {
                    // _rivalInfo is read when the button is clicked, so a reused row sends the
                    // rival it currently shows.
                    _questModel.changeSceneToRaid(_rivalInfo);
                }).AddTo(this);
                _othersButton.OnClickAsObservable().Subscribe(_ =>
                {
                    _questModel.changeSceneToRaid(_rivalInfo);
                }).AddTo(this);
            }
        }
    }
}
