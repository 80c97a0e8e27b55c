/*
 * Virtual scroll list of rival entries read from QuestModel.GetRivalInfos. Initialize must be
 * called before anything reads Contents, because it stores the model. It refreshes the rows and
 * the empty-list text whenever the model reports a rival type update, and it passes the model to
 * each created row. It returns the setup observable. The animation methods forward to
 * QuestListAnimation and pick the left or right variant.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Modules.UI.VirtualScroll;
using Extensions;

namespace Torrenia.Fc.QuestSelection
{
    /// <summary>
    /// クエストセクションリストのスクロールビュー
    /// </summary>
    public class RivalScrollView :  VirtualScroll<RivalInfo>
    {
        /// <summary>
        /// 表示項目が0件の場合に表示するテキスト
        /// </summary>
        [SerializeField]
        private Text             _emptyContentsText      = null;
        [SerializeField]
        private QuestListAnimation _animation            = null;

        QuestModel _questModel;

        protected override RivalInfo[] Contents
        {
            // Read fresh from the model on every access, so the rows always match the model's
            // current rival list.
            get { return _questModel.GetRivalInfos(); }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public IObservable<Unit> Initialize(QuestModel questModel)
        {
            _questModel = questModel;

            // The UpdateContents observable is subscribed here, because it would not run
            // otherwise. The empty-list text is updated first from the new contents.
            _questModel.OnUpdateRivalTypeAsObservable().Subscribe(x =>
            {
                UnityUtility.SetActive(_emptyContentsText.gameObject, Contents.IsEmpty());
                UpdateContents().Subscribe().AddTo(this);
            }).AddTo(this);

            // アイテム生成時の初期化
            OnCreateItemAsObservable().Subscribe(x =>
            {
                // Each newly created row receives the model, so its buttons can start the raid
                // transition.
                var item = UnityUtility.GetComponent<RivalScrollItemView>(x);
                item.setModel(_questModel);
            }).AddTo(this);

            // 表示項目0件のテキスト初期化
            UnityUtility.SetActive(_emptyContentsText.gameObject, Contents.IsEmpty());

            // 初期化
            return SetupContents();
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

        /// <summary>
        /// Lets a caller check whether the list animation is still running before it starts
        /// another.
        /// </summary>
        public bool isPlayAnimation(){
            return _animation.isPlayAnimation();
        }
    }
}
