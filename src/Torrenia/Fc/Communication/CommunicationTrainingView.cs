/*
 * Shows the four training-action buttons, slides the panel in and out for the parent quest view,
 * and turns each press into a call to model.Training. A tutorial marker appears on open until the
 * player presses any of these buttons. That state is stored in PlayerPrefs, so once it is cleared
 * the tutorial stays off on later opens and in later sessions.
 */
using System;
using Extensions;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Communication
{
    /// <summary>
    /// 育成行動Viewクラス
    /// </summary>
    public class CommunicationTrainingView : View<CommunicationQuestModel>
    {
        /// <summary> スキップボタン </summary>
        [SerializeField] private Button skipButton;

        /// <summary> 体力合宿ボタン </summary>
        [SerializeField] private Button physicalFitnessButton;

        /// <summary> 教室学習ボタン </summary>
        [SerializeField] private Button classroomLearningButton;

        /// <summary> フライボタン </summary>
        [SerializeField] private Button flyButton;

        /// <summary> チュートリアルオブジェクト </summary>
        [SerializeField] private GameObject tutorialObject;

        /// <summary> エフェクトコントローラ </summary>
        [SerializeField] private global::Modules.Effect.EffectController effectController;
        
        // ストレージ
        static class Prefs
        {
            public static bool tutorial
            {
                // An unset key reads as 1, so the tutorial shows on first run; any non-zero stored
                // value counts as true.
                get { return PlayerPrefs.GetInt("Communication.tutorial", 1) != 0; }
                set { PlayerPrefs.SetInt("Communication.tutorial", value ? 1 : 0); }
            }
        }
        


        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="model">モデル</param>
        public override void Initialize(CommunicationQuestModel model)
        {
            // Each button maps to one TrainingType, and every click starts its own model.Training
            // call, since nothing here blocks repeated presses.
            base.Initialize(model);

            // 行動スキップ
            skipButton.OnClickAsObservable()
                .Subscribe(_ => ExecTraining(TrainingType.Skip))
                .AddTo(this);
            
            // 体力合宿
            physicalFitnessButton.OnClickAsObservable()
                .Subscribe(_ => ExecTraining(TrainingType.PhysicalFitness))
                .AddTo(this);
            
            // 教室学習
            classroomLearningButton.OnClickAsObservable()
                .Subscribe(_ => ExecTraining(TrainingType.ClassroomLearning))
                .AddTo(this);
            
            // フライ
            flyButton.OnClickAsObservable()
                .Subscribe(_ => ExecTraining(TrainingType.Fly))
                .AddTo(this);
            
            
            // 初期表示はしない
            gameObject.SetActive(false);
        }

        /// <summary>
        /// ビューの描画準備
        /// </summary>
        /// <returns>準備完了</returns>
        public override IObservable<Unit> Prepar()
        {
            // Has nothing to load, so it completes at once and does not hold up the parent's
            // WhenAll.
            return Observable.ReturnUnit();
        }

        /// <summary>
        /// ビューを表示する
        /// </summary>
        /// <returns>表示し終わったら発火</returns>
        public override IObservable<Unit> Open()
        {
            gameObject.SetActive(true);
            tutorialObject.SetActive(Prefs.tutorial);

            // The flag is read again after SlideIn finishes, so if a button is pressed during the
            // slide, the flag is already cleared and FadeIn and bound are skipped.
            return effectController.Play("SlideIn")
                .SelectMany(_ =>
                {
                    // チュートリアルを表示する
                    return Prefs.tutorial ? PlayTutorialAnimation() : Observable.ReturnUnit();
                })
                .AsUnitObservable();
        }

        /// <summary>
        /// 他Viewと一緒にクローズ
        /// </summary>
        /// <returns>非表示になるまで</returns>
        public override IObservable<Unit> Close()
        {
            // The object is deactivated only after SlideOut emits, so it stays visible while the
            // animation plays.
            return effectController.Play("SlideOut")
                .Do(_ => { gameObject.SetActive(false); })
                .AsUnitObservable();
        }

        
        /// <summary>
        /// チュートリアルの再生
        /// </summary>
        /// <returns>再生完了</returns>
        private IObservable<Unit> PlayTutorialAnimation()
        {
            // FadeIn and bound play one after the other, not at the same time.
            return effectController.Play("FadeIn")
                .SelectMany(_ => effectController.Play("bound"))
                .AsUnitObservable();
        }

        
        /// <summary>
        /// 行動実行
        /// </summary>
        /// <param name="trainingType">行動</param>
        private void ExecTraining(TrainingType trainingType)
        {
            // チュートリアルを表示しないようにする
            Prefs.tutorial = false;
            // Reads back the flag it just cleared, so the tutorial object hides now, and Open
            // keeps it hidden from then on.
            tutorialObject.SetActive(Prefs.tutorial);
            
            // 実行
            model.Training(trainingType).Subscribe().AddTo(this);
        }
    }
}
