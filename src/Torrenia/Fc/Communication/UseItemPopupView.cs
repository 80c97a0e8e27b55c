/*
 * Watches the model's next-view requests and opens an action point item popup when a training
 * action costs more points than the user has.
 */
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Communication {

    public class UseItemPopupView : View<CommunicationQuestModel> {

        #region View Method

        public override void Initialize(CommunicationQuestModel model) {
            base.Initialize(model);

            model.OnRequestNextViewAsObservable().Subscribe(x => OnRequestNextView(x)).AddTo(this);

        }

        void OnRequestNextView(ActionType action) {

            // Only Training with too few points opens the popup; every other action is ignored.
            // The first callback refetches user info, and the second pushes the Home scene.
            if (action == ActionType.Training && model.UserStatusInfo.ActionPt < model.UseActionPt) {
                ItemPopUp.openPopup(
                    transform,
                    ItemModel.SubCategory.AP,
                    () => {
                        model.FetchUserInfo().Subscribe().AddTo(this);
                    },
                    () => {
                        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Home);
                    });
            }
        }
        #endregion
    }
}
