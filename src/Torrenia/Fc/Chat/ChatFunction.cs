/*
 * Runs the chat panel. Initialize creates a ChatFunctionModel and runs its fetches one after
 * another: user info, then stamps, then list set-up, then board messages. It then wires the input
 * box and stamp view to that same model and scrolls to the newest message. Opening and closing
 * cross-fade to Animator states given by name and then poll layer 0 each frame until the clip has
 * played once. Closing also pushes the previous scene, which is taken from the cache when one is
 * stored there and otherwise chosen by the scene manager.
 */
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Chat
{
    [RequireComponent(typeof(Animator))]
    public class ChatFunction : MonoBehaviour
    {
        [SerializeField]
        private string _openAnimationText;
        [SerializeField]
        private string _closeAnimationText;
        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private ChatMessageScrollView _chatMessageScrollView;
        [SerializeField]
        private StampView _stampView;
        [SerializeField]
        private ChatFunctionInputMessage _chatFunctionInputMessage;
        [SerializeField]
        private Torrenia.Fc.Circle.TorvatraCorrespondence torvatraObj;

        /// <summary>
        /// Created in Initialize; every member that reaches the model assumes Initialize has
        /// already run.
        /// </summary>
        private ChatFunctionModel _chatFunctionModel;
        private bool _isAnimation;

        public IEnumerator Initialize()
        {
            _chatFunctionModel = new ChatFunctionModel();
            // The model keeps torvatraObj so that later posts can pass through it.
            _chatFunctionModel.initialize(torvatraObj);

            // Dmm用 想定外のエラーが起きたときのポップアップ
            torvatraObj.ErrorPopupInit();

            //タイトル ユーザー情報を取得 mid を使用するため
            yield return _chatFunctionModel.FetchUserInfo().ToYieldInstruction();
            //チャット情報を取得
            yield return _chatFunctionModel.FetchStampInfo().ToYieldInstruction();
            // The scroll view is set up before the board fetch because the model raises its reload
            // event only to subscribers that exist at that moment.
            _chatFunctionInputMessage.initialize(_chatFunctionModel);

            //リスト初期化
            yield return _chatMessageScrollView.Initialize(_chatFunctionModel).ToYieldInstruction();
            //掲示板を取得
            yield return _chatFunctionModel.FetchBulletinBoardSystem().ToYieldInstruction();

            // Uses the message count after the board fetch has finished; with no messages this
            // passes 0.
            _stampView.Initialize(_chatFunctionModel);
            //最新のコメントを見えるようにする
            _chatMessageScrollView.CenterToItem(_chatFunctionModel._ChatMessageScrollItemViewModel._InfoCount);
        }

        public void openChatFunction()
        {
            // Runs as a coroutine on this MonoBehaviour, so disabling the object stops it.
            StartCoroutine(open());
        }

        /// <summary>
        /// Ignored once a close has started. The scene push starts in the same frame as the
        /// close animation and does not wait for it to finish.
        /// </summary>
        public void closeChatFunction()
        {
            if (_isAnimation == false)
            {
                _isAnimation = true;
                StartCoroutine(close());
                // The cached value must be a boxed int for the cast to the scene enum to succeed.
                // It is removed after use, so the next close falls back to pushSceneByBackScene.
                object backScene = Cache.getInstance().get(DefsCache.BackScene.BACK_SCENE);
                if (null == backScene)
                {
                    SingletonMonoBehaviour<SceneManager>.Instance.pushSceneByBackScene();
                }
                else
                {
                    SingletonMonoBehaviour<SceneManager>.Instance.pushScene((SceneManager.Scenes) (int) backScene);
                    Cache.getInstance().remove(DefsCache.BackScene.BACK_SCENE);
                }
            }
           
        }

        public IEnumerator open()
        {
            // Checks only layer 0. If the open state is already current nothing is played, so
            // repeated calls don't restart it.
            AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);
            if (currentState.IsName(_openAnimationText) == false)
            {
                _animator.CrossFade(_openAnimationText, 0.0f);
                yield return StartCoroutine(waitPlayAnimation());
            }
        }

        public IEnumerator close()
        {
            AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);
            // Close is skipped while layer 0 is still playing (normalizedTime below 1), and also
            // when the close state is already current.
            if (isPlayAnimation() == false && currentState.IsName(_closeAnimationText) == false)
            {
                _animator.CrossFade(_closeAnimationText, 0.0f);
                yield return StartCoroutine(waitPlayAnimation());
            }
        }

        public IEnumerator waitPlayAnimation()
        {
            // The do-while waits at least one frame before reading normalizedTime, because the
            // cross-fade takes effect on the Animator's next update; reading at once would still
            // see the previous state.
            do
            {
                yield return null;
            } while (isPlayAnimation() == true);
        }

        public bool isPlayAnimation()
        {
            // normalizedTime counts whole plays. For example, 0.5 is halfway through the first
            // play and 1.0 or more means it has played once. A looping state therefore reads as
            // finished after its first loop.
            return (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f) ? true : false;
        }

        public void test(int id)
        {
            // Sends stamp id from group 1 through the model's send-message event.
            _chatFunctionModel.setMessageToStamp(1, id);
        }

        public void UpdateBulletinBoardSystem()
        {
            // The returned instruction is not yielded, so the caller does not wait for the fetch.
            _chatFunctionModel.FetchBulletinBoardSystem().ToYieldInstruction();
        }
    }
}
