/*
 * Virtual scroll of the difficulty entries for one event, with contents read live from the quest
 * model, so Initialize must be called before Contents is read. Like the event list, it refreshes
 * itself and its empty message when the model signals a difficulty view update, and it gives each
 * new item the model. setBackButton shows the chosen event's banner and makes the back button
 * return the model to the list before the difficulty list. Slide calls go to the list's animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.UI.VirtualScroll;
using UniRx;
using Extensions;

namespace Torrenia.Fc.QuestSelection
{
    public class DifficultyScrollView : VirtualScroll<EventDifficultyInfo>
    {
        [SerializeField]
        private Text _emptyContentsText;
        [SerializeField]
        private Button _backButton;
        [SerializeField]
        private Image _image;
        [SerializeField]
        private QuestListAnimation _animation;
        private QuestModel _questModel;
        private IDisposable _backButtonDisposable;

        protected override EventDifficultyInfo[] Contents {
            get {
                return _questModel.GetDifficultyInfos();
            }
        }

        public IObservable<Unit> Initialize(QuestModel questModel)
        {
            _questModel = questModel;

            // Each signal recomputes the empty message and re-runs UpdateContents for the current
            // difficulty infos.
            _questModel.OnUpdateDifficultyViewAsObservable()
                .Subscribe(x =>
                {//メッセージ
                    UnityUtility.SetActive(this._emptyContentsText.gameObject, this.Contents.IsEmpty());
                    this.UpdateContents().Subscribe().AddTo(this);
                })
                .AddTo(this);

            OnCreateItemAsObservable()
                .Subscribe(x => {
                    var item = UnityUtility.GetComponent<DifficultyScrollItemView>(x);
                    item.setModel(_questModel);
                })
                .AddTo(this);
            UnityUtility.SetActive(_emptyContentsText.gameObject.gameObject, Contents.IsEmpty());
            return SetupContents();
        }

        public void setBackButton(EventInfo info)
        {
            _image.sprite = CommonObject.Instance._QuestBannerAssetBundleManager.getSprite(info._id);
            // Clicking back asks the model for the list before the difficulty list; each call
            // replaces the previous subscription, which ends when this component is destroyed.
            if (_backButtonDisposable != null)
            {
                _backButtonDisposable.Dispose();
            }
            _backButtonDisposable = _backButton.OnClickAsObservable().Subscribe(_ =>
            {
                _questModel.changeBeforeList(QuestListType.Difficulty);
            }).AddTo(this);
        }

        /// <summary>
        /// Sends the list off screen only when it rests at centre, as
        /// QuestListAnimation.nowSelectOutSide checks.
        /// </summary>
        public void nowSelectOutSide(bool isLeft)
        {
            _animation.nowSelectOutSide(isLeft);
        }

        /// <summary>
        /// 左右のアイテムを画面内に入れる
        /// </summary>
        /// <param name="isLeft"></param>
        public void moveInSide(bool isLeft)
        {
            if (isLeft)
            {
                _animation.moveInSideLeft();
            }
            else
            {
                _animation.moveInSideRight();
            }
        }

        /// <summary>
        /// 左右のアイテムを画面外に飛ばす
        /// </summary>
        /// <param name="isLeft"></param>
        public void moveOutSide(bool isLeft)
        {
            if (isLeft)
            {
                _animation.moveOutSideLeft();
            }
            else
            {
                _animation.moveOutSideRight();
            }
        }
    }
}
