using System.Collections;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Communication {

    /// <summary>
    /// Root of the communication quest screen (the scene CommunicationQuest), entered from the event
    /// top, whose event id, assets and ticket it reads from the caches; its view's event top button
    /// leads back.
    /// </summary>
    public class CommunicationQuestScene : MonoBehaviourBase {
        #region Layout

        [SerializeField] CommunicationQuestView communicationQuestView;

        #endregion

        #region Class Member

        CommunicationQuestModel model;

        #endregion

        #region MonoBehaviourBase override

        /// <summary>
        /// The views take the model before anything is fetched; the header shows the ticket's
        /// image, so it is loaded before the views prepare; the quest's state then opens the first
        /// view (training or talk).
        /// </summary>
        public override IEnumerator openScene() {

            SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);

            model = new CommunicationQuestModel();
            model.Initialize();
            communicationQuestView.Initialize(model);

            yield return model.LoadManualItemSprite().ToYieldInstruction();
            yield return communicationQuestView.Prepar().ToYieldInstruction();

            // 交流クエスト情報取得
            yield return model.FetchQuestData().ToYieldInstruction();
        }

        /// <summary>
        /// The model's fever timer stops with the screen.
        /// </summary>
        public override IEnumerator closeScene(SceneManager.Scenes nextScene) {
            model.Dispose();
            yield break;
        }

        #endregion
    }
}
