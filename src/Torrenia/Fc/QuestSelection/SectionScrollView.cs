/*
 * Virtual scroll list of quest sections. Contents chooses between event sections and normal quest
 * sections by comparing nowType with the model's _Type. Initialize must be called first, because
 * it stores the model. It refreshes the list and the empty-list text when the model reports a
 * section view update, and it passes the model to each created row. setBackButton fills the header
 * from the difficulty info or the quest info, using the same comparison, and rebinds the back
 * button. The animation methods pick the left or right variant.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Modules.UI.VirtualScroll;
using Extensions;
using Modules.UI;

namespace Torrenia.Fc.QuestSelection
{
    /// <summary>
    /// クエストセクションリストのスクロールビュー
    /// </summary>
    public class SectionScrollView :  VirtualScroll<QuestSectionInfo>
    {
        /// <summary>
        /// 表示項目が0件の場合に表示するテキスト
        /// </summary>
        [SerializeField]
        private Text             _emptyContentsText  = null;
        [SerializeField]
        private Button           _backButton         = null;
        [SerializeField]
        private Text             _serial             = null;
        [SerializeField]
        private Text             _name               = null;

        [SerializeField]
        private QuestListAnimation _animation        = null;

        QuestModel _questModel;
        QuestInfo _questInfo;
        EventDifficultyInfo _diffiInfo;
        IDisposable _backButtonDisposable;

        protected override QuestSectionInfo[] Contents
        {
            get { 
                // nowType starts as EventQuest. When the model's _Type is also EventQuest the
                // event section list is used; otherwise the quest section list is used.
                if(nowType == _questModel._Type)
                {
                    return _questModel.GetEventSectionInfos();
                }
                return _questModel.GetQuestSectionInfos(); 
            }
        }

        //クエスト情報かイベント情報かの種別を入れる
        private SelectionType nowType = SelectionType.EventQuest;

        /// <summary>
        /// 初期化
        /// </summary>
        public IObservable<Unit> Initialize(QuestModel questModel)
        {
            _questModel = questModel;

            // The UpdateContents observable is subscribed here so the refresh actually runs.
            _questModel.OnUpdateSectionViewAsObservable().Subscribe(x =>
            {
                UnityUtility.SetActive(_emptyContentsText.gameObject, Contents.IsEmpty());
                UpdateContents().Subscribe().AddTo(this);
            }).AddTo(this);

            // アイテム生成時の初期化
            OnCreateItemAsObservable().Subscribe(x =>
            {
                // Each newly created row receives the model, so a click can ask it to change
                // scene.
                var item = UnityUtility.GetComponent<SectionScrollItemView>(x);
                item.setModel(_questModel);
            }).AddTo(this);

            // 表示項目0件のテキスト初期化
            UnityUtility.SetActive(_emptyContentsText.gameObject, Contents.IsEmpty());

            // 初期化
            return SetupContents();
        }

        public void setBackButton(QuestInfo QuestInfo,EventDifficultyInfo DiffiInfo)
        {
            // This uses the same test as Contents. Only the info for the chosen branch is stored
            // and read, and the other argument is not used.
            if(nowType == _questModel._Type)
            {
                _diffiInfo = DiffiInfo;
                _serial.text = _diffiInfo._serial;
                _name.text = _diffiInfo._stageName;
            }
            else
            {
                _questInfo = QuestInfo;
                _serial.text = _questInfo._questNameSerial;
                _name.text = _questInfo._questName;
            }
            // Each call replaces the previous click subscription, tied to this view's lifetime.
            if (_backButtonDisposable != null)
            {
                // Without this, every header update would add another handler, and one click would
                // call changeBeforeList once for each earlier call.
                _backButtonDisposable.Dispose();
            }
            _backButtonDisposable = _backButton.OnClickAsObservable().Subscribe(_ =>
            {
                // Asks the model to go back from the section list.
                _questModel.changeBeforeList(QuestListType.Section);
            }).AddTo(this);
        }

        // 前のページから遷移してきたときのアニメーションを表示
        public void nowSelectOutSide(bool isLeft)
        {
            _animation.nowSelectOutSide(isLeft);
        }

        // インタラクト。しの画面に遷移するときのアニメーションを表示する
        public void moveInSide(bool isLeft)
        {
            // isLeft selects which side the animation enters from.
            if(isLeft){
                _animation.moveInSideLeft();
            }
            else{
                _animation.moveInSideRight();
            }
        }

        // アウトサイドへの移動。前のページにアニメーションしながら遷移
        public void moveOutSide(bool isLeft)
        {
            // isLeft selects which side the animation leaves toward.
            if(isLeft){
                _animation.moveOutSideLeft();
            }
            else{
                _animation.moveOutSideRight();
            }
        }
    }
}
