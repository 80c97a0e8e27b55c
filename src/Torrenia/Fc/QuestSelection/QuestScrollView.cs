/*
 * Lists the quest chapters that the model supplies in a virtual scroll and hands the slide
 * animations to a QuestListAnimation. Initialize stores the model, registers a hook that gives
 * each newly created row the model, toggles the empty-list text, and returns the observable from
 * SetupContents. Contents queries the stored model on every access, so Initialize must run before
 * anything reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Extensions;
using Modules.UI.VirtualScroll;

namespace Torrenia.Fc.QuestSelection{
    public class QuestScrollView : VirtualScroll<QuestInfo> {
        [SerializeField] private Text _emptyContentsText;
        [SerializeField] private QuestListAnimation _animation;
        private QuestModel _questModel;
        protected override QuestInfo[] Contents => _questModel.GetQuestChapterInfos();

        public IObservable<Unit> Initialize(QuestModel questModel) {
            _questModel = questModel;
            OnCreateItemAsObservable().Subscribe(x => {
                var item = UnityUtility.GetComponent<QuestScrollItemView>(x);
                item.setModel(_questModel);
            }).AddTo(this);

            // The empty-contents text is shown exactly when the model reports no chapters. This is
            // checked only here, at initialization.
            UnityUtility.SetActive(_emptyContentsText.gameObject.gameObject, Contents.IsEmpty());
            return SetupContents();
        }
        public void nowSelectOutSide(bool isLeft){
            _animation.nowSelectOutSide(isLeft);
        }
        /// <summary>
        /// The flag selects which side the list slides in from. The chosen side is forwarded
        /// unchanged to the matching animation.
        /// </summary>
        public void moveInSide(bool isLeft){
            if(isLeft){
                _animation.moveInSideLeft();
            }else{
                _animation.moveInSideRight();
            }
        }
        public void moveOutSide(bool isLeft){
            if(isLeft){
                _animation.moveOutSideLeft();
            }else{
                _animation.moveOutSideRight();
            }
        }
    }
}
