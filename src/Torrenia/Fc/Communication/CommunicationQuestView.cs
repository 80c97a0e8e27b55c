/*
 * Coordinates the quest screen's child views, moving them through a close, open and execute cycle
 * each time the model asks for the next view. Initialize hands every child the same model and
 * wires the model's next-view and manual requests and the event-top button. Each next-view request
 * closes the current views, opens the views its action selects, runs Execute, and then calls
 * model.RequestNextView. currentViews is the state that links these steps: OpenView fills it and
 * CloseView empties it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Extensions;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Communication
{
    /// <summary>
    /// 交流クエスト画面（ここが基本UI）
    /// </summary>
    public class CommunicationQuestView : View<CommunicationQuestModel>
    {
        /// <summary> イベントトップボタン </summary>
        [SerializeField]
        private Button eventTopButton;

        /// <summary> イベントトップボタンのアニメーションコントローラ </summary>
        [SerializeField]
        private global::Modules.Effect.EffectController eventTopButtonAnimation;

        /// <summary> 交流演出情報 </summary>
        [SerializeField]
        private CommunicationView communicationView;

        /// <summary> ヘッダー情報 </summary>
        [SerializeField]
        private CommunicationHeaderView headerView;

        /// <summary> 基本情報 </summary>
        [SerializeField]
        private CommunicationInfoView infoView;

        /// <summary> 育成エリア </summary>
        [SerializeField]
        private CommunicationTrainingView trainingView;

        /// <summary> プレゼントエリア </summary>
        [SerializeField]
        private BonusCommunicateView bonusCommunicateView;

        /// <summary> 交流エリア </summary>
        [SerializeField]
        private NormalCommunicateView normalCommunicateView;

        /// <summary> ドロップ </summary>
        [SerializeField]
        private DropItemsView dropItemsView;

        /// <summary> インナーストーリー </summary>
        [SerializeField]
        private CharacterTalkView talkView;
        
        /// <summary> アイテム使用確認ポップアップ </summary>
        [SerializeField]
        private UseItemPopupView useItemPopupView;

        /// <summary> 交流説明表示ポップアップ </summary>
        [SerializeField]
        private RequireManualPopupView requireManualPopupView;
        
        /// <summary> CharacterTalkManual用イメージ表示ポップアップ </summary>
        [SerializeField]
        private TalkManualImageView talkManualImageView;

        /// <summary> すべてのビュー（このリスト順に初期化・準備する） </summary>
        private View<CommunicationQuestModel>[] allViews;

        /// <summary> 現在表示中のビュー群（デフォルトは空） </summary>
        private View<CommunicationQuestModel>[] currentViews;
        
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="model">モデル</param>
        public override void Initialize(CommunicationQuestModel model)
        {
            // currentViews starts empty, so the first next-view request has nothing to close.
            // allViews fixes which children get the model and which take part in Prepar.
            base.Initialize(model);
            
            // 現在のビュー群
            currentViews = new View<CommunicationQuestModel>[0];
            
            // 描写順
            allViews = new View<CommunicationQuestModel>[]
            {
                headerView, trainingView, infoView, bonusCommunicateView, normalCommunicateView, 
                dropItemsView, talkView, communicationView, useItemPopupView, talkManualImageView
            };
            
            // 初期化
            foreach (var viewe in allViews)
            { 
                // requireManualPopupView is not in allViews, so it is initialized below without a
                // model and is not part of Prepar.
                viewe.Initialize(model);
            }
            
            // 各種ポップアップの初期化
            requireManualPopupView.Initialize();
            
            // 次のビュー準備に入ったら
            model.OnRequestNextViewAsObservable()
                .Subscribe(x => OnRequestNextView(x).Subscribe().AddTo(this))
                .AddTo(this);

            // イベントトップボタンのクリック時
            eventTopButton.OnClickAsObservable()
                .Subscribe(_ => SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CommunicationTop))
                .AddTo(this);
            
            // 任意説明リクエストが飛んできた場合
            model.OnRequireManualAsObservable()
                .Subscribe(_ => requireManualPopupView.Open().Subscribe().AddTo(this))
                .AddTo(this);

            // デフォルトは非表示で
            eventTopButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// ビューの描画準備
        /// </summary>
        /// <returns>準備完了</returns>
        public override IObservable<Unit> Prepar()
        {
            // Defer holds back each child's Prepar until WhenAll subscribes, so calling Prepar()
            // alone starts nothing until the caller subscribes.
            var observableList = allViews.Select(x => Observable.Defer(() => x.Prepar())).ToList();
            // WhenAll subscribes to all children at once, so they prepare in parallel, and it
            // emits once every child has completed.
            return Observable.WhenAll(observableList).AsUnitObservable();
        }

        /// <summary>
        /// 次のビュー。
        /// 現在の表示をクローズして、次の表示オープン、処理を実行する
        /// </summary>
        /// <param name="action">次に何をするか</param>
        /// <returns>次処理準備完了</returns>
        private IObservable<Unit> OnRequestNextView(ActionType action)
        {
            // SelectMany makes Open wait for every Close and Execute wait for every Open, and
            // RequestNextView runs only after Execute emits. Each request from the model gets its
            // own subscription, so a request that arrives mid-cycle starts a second chain next to
            // the first.
            return Observable.ReturnUnit()
                .SelectMany(_ => CloseView())
                .SelectMany(_ => OpenView(action))
                .SelectMany(_ => ExecuteView(action))
                .Do(_ =>
                {
                    // 次の準備できた 
                    model.RequestNextView();
                })
                .AsUnitObservable();
        }

        /// <summary>
        /// 次のビューの実行
        /// </summary>
        /// <param name="action">行動</param>
        /// <returns>実行開始</returns>
        private IObservable<Unit> ExecuteView(ActionType action)
        {
            var executeViews = new List<View<CommunicationQuestModel>>();
            // Only UpdateInfo (infoView) and Result (communicationView) add an extra view to run;
            // every other action runs just the current views.
            switch (action)
            {
                case ActionType.UpdateInfo:
                    executeViews.Add(infoView);
                    break;
                case ActionType.Result:
                    executeViews.Add(communicationView);
                    break;
            }

            var observableList = new List<IObservable<Unit>>();

            // 現在のビューと合わせて実行
            observableList.AddRange(currentViews.Select(x => Observable.Defer(() => x.Execute())));
            // currentViews holds whatever OpenView just set. For Training, trainingView and
            // dropItemsView run Execute. For UpdateInfo, CloseView emptied the list and OpenView
            // opened nothing, so only infoView runs.
            observableList.AddRange(executeViews.Select(x => Observable.Defer(() => x.Execute())));
            
            return Observable.WhenAll(observableList).AsUnitObservable();
        }

        /// <summary>
        /// 次のビューの表示をオープン
        /// </summary>
        /// <param name="action">行動</param>
        /// <returns>表示できるまで</returns>
        private IObservable<Unit> OpenView(ActionType action)
        {
            var openViews = new List<View<CommunicationQuestModel>>();
            
            // Training shows two views and the three other listed actions one each; any other
            // action opens nothing.
            switch (action)
            {
                case ActionType.Training:
                    openViews.Add(trainingView);
                    openViews.Add(dropItemsView);
                    break;
                case ActionType.NormalCommunication:
                    openViews.Add(normalCommunicateView);
                    break;
                case ActionType.BonusCommunication:
                    openViews.Add(bonusCommunicateView);
                    break;
                case ActionType.Talk:
                    openViews.Add(talkView);
                    break;
            }

            // 表示する要素がなければ空で返す
            if (openViews.IsEmpty())
            {
                // Returning here leaves currentViews empty, as CloseView left it, and skips
                // ShowEventTopButton, so the button stays hidden for such actions.
                return Observable.ReturnUnit();
            }
            
            // 現在のビューを上書きする
            currentViews = openViews.ToArray();
            
            var observableList = new List<IObservable<Unit>>();

            observableList.AddRange(currentViews.Select(x => Observable.Defer(() => x.Open())));

            // 育成や交流であれば、何かしらのボタンを表示する
            observableList.Add(Observable.Defer(() => ShowEventTopButton(action)));
            
            return Observable.WhenAll(observableList).AsUnitObservable();
        }
        
        /// <summary>
        /// 現在のビューの表示をクローズ
        /// </summary>
        /// <returns>非表示になるまで</returns>
        private IObservable<Unit> CloseView()
        {
            // 現在の要素がなければ空のストリームを返却
            if (currentViews.IsEmpty())
            {
                return Observable.ReturnUnit();
            }
            
            var observableList = new List<IObservable<Unit>>();

            // AddRange enumerates the Select right away, capturing each current view before the
            // next line resets currentViews; resetting first would leave nothing to close.
            observableList.AddRange(currentViews.Select(x => Observable.Defer(() => x.Close())));

            // Cleared at once, so if OpenView then opens nothing, ExecuteView runs no views that
            // are being closed.
            currentViews = new View<CommunicationQuestModel>[0];

            // イベントトップボタン表示中であれば非表示に
            if (eventTopButton.gameObject.IsActive())
            {
                // The button is deactivated only after its Close animation emits, and Defer starts
                // that animation only when WhenAll subscribes, alongside the view closes.
                var buttonObservable = Observable.Defer(() =>
                {
                    return eventTopButtonAnimation.Play("Close")
                        .Do(_ => { eventTopButton.gameObject.SetActive(false); })
                        .AsUnitObservable();
                });
                
                observableList.Add(buttonObservable);
            }
            
            return Observable.WhenAll(observableList).AsUnitObservable();
        }
        
        /// <summary>
        /// 育成、交流の場合ボタンを表示する
        /// </summary>
        /// <param name="action">育成、交流</param>
        /// <returns>表示されるまで</returns>
        private IObservable<Unit> ShowEventTopButton(ActionType action)
        {
            // OpenView calls this only after opening some view, so action is in practice Training,
            // NormalCommunication, BonusCommunication or Talk.
            if (action == ActionType.None)
            {
                return Observable.ReturnUnit();
            }
            
            var flgList = new []
            {
                ActionType.Training, 
                ActionType.NormalCommunication, 
                ActionType.BonusCommunication,
            };

            // Talk opens talkView but is not in this list, so the button stays hidden for it.
            if (flgList.Any(x => x == action))
            {
                // Activating the button here lets CloseView's IsActive check find it and play its
                // Close animation on the next request.
                eventTopButton.gameObject.SetActive(true);
                return eventTopButtonAnimation.Play("Open");
            }

            return Observable.ReturnUnit();
        }
    }
}
