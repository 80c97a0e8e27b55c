/*
 * Runs the secret-command popup. Six buttons add digits 1 to 6 to inputText and symbols to the
 * screen, and OK compares inputText with the model's commands. A match calls the server and starts
 * falling success sprites; no match shows an error with falling failure sprites. Initialize must
 * come first: it wires the buttons, loads the character asset and starts the per-frame spawner for
 * success sprites. IsAccepted locks input from a result until CloseCommandPopup, which resets
 * text, input and spawned objects. isSuccessObj both drives the spawner and tells close which
 * component the spawned objects carry.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using Torrenia.Fc.Master;

using UniRx;
using UniRx.Triggers;

namespace Torrenia.Fc.Command
{
    public class CommandPopup : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private Camera popupCamera;

        [SerializeField]
        private Button okButton;
        [SerializeField]
        private Button closeButton;

        [SerializeField]
        private ButtonEx upButton;
        [SerializeField]
        private ButtonEx downButton;
        [SerializeField]
        private ButtonEx rightButton;
        [SerializeField]
        private ButtonEx leftButton;
        [SerializeField]
        private ButtonEx aButton;
        [SerializeField]
        private ButtonEx bBUtton;

        [SerializeField]
        private Image objTouchProtection;

        [SerializeField]
        private Text screenText;
        [SerializeField]
        private Text resultText;
        [SerializeField]
        private Transform sdObjPosition;
        /// <summary>
        /// Spawned on failure; it must carry SdCharaObject, because CommandError and close call it.
        /// </summary>
        [SerializeField]
        public GameObject sdObjPrefub;
        [SerializeField]
        private Transform successObjPosition;
        /// <summary>
        /// Spawned on success; it must carry SuccessObj, because close calls DestoryObj on it.
        /// </summary>
        [SerializeField]
        public GameObject successObjPrefub;

        /// <summary>
        /// 成功時のオブジェクトか否か
        /// </summary>
        bool isSuccessObj = false;

        /// <summary>
        /// タイマー
        /// </summary>
        float timeElapsed = 0f;
        /// <summary>
        /// タイマーの停止時間
        /// </summary>
        readonly float waitTime = 0.3f;

        /// <summary>
        /// Set in Initialize; CheckCommand matches against its infoList.
        /// </summary>
        private CommandModel comModel;

        /// <summary>
        /// 生成したオブジェクトのリスト
        /// </summary>
        private List<GameObject> objList = new List<GameObject>();

        /// <summary>
        /// 入力されたテキスト
        /// </summary>
        private string inputText = string.Empty;

        /// <summary>
        /// 入力ができるか
        /// </summary>
        private bool IsAccepted = true;

        /// <summary>
        /// Counts closings, so a result that arrives after a close is not shown.
        /// </summary>
        private int closeCount = 0;
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="model">Command model.</param>
        public IEnumerator Initialize(CommandModel model)
        {
            this.comModel = model;
            this.setButtonAction();

            // The SD character asset must be loaded before CommandError asks
            // CardAssetBundleManager for its sprite.
            yield return LoadSdCharaImage();


            // Success spawner: time is added up each frame and one sprite is spawned per 0.3 s, so
            // at 60 fps about every 18 frames.
            this.UpdateAsObservable()
                .Subscribe(_ =>
                {
                    // 成功オブジェクト用Sdキャラを配置
                    if (this.isSuccessObj)
                    {
                        this.timeElapsed += Time.deltaTime;
                        if (this.timeElapsed >= this.waitTime)
                        {
                            // The int overload of Random.Range excludes the maximum, so x runs
                            // from -580 to 579.
                            var x = UnityEngine.Random.Range(-580, 580);
                            var obj = Instantiate(successObjPrefub, new Vector3(x, 500), Quaternion.identity) as GameObject;
                            // With worldPositionStays false, the (x, 500) passed to Instantiate
                            // becomes the local position under successObjPosition.
                            obj.transform.SetParent(this.successObjPosition, false);
                            this.objList.Add(obj);

                            // Reset to zero rather than reduced by waitTime, so any time left over
                            // in that frame is dropped.
                            this.timeElapsed = 0f;
                        }
                    }
                })
                .AddTo(this);
        }
        /// <summary>
        /// しょぼいエフェクト用のSD絵を用意する
        /// </summary>
        /// <returns></returns>
        private IEnumerator LoadSdCharaImage()
        {
            // The character's asset URL is registered with setCache before load fetches that
            // bundle.
            var charaMaster = CharacterMaster.GetMasterByCharacterId((int)Defs.SdCharacterId.SECRET_RYOHEI);
            AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.SdCharacter, charaMaster.SdCharaAssetUrl);
            yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager
                .load(AssetBundleUseBase.AssetBundleDataKey.SdCharacter, charaMaster.CharacterId));
            yield return null;
        }

        /// <summary>
        /// ボタンへの機能を追加する
        /// </summary>
        private void setButtonAction()
        {
            this.okButton.onClick.AddListener(() => this.OkButtonAction());
            this.closeButton.onClick.AddListener(() => this.StartCloseAnimation());

            // Codes are digit strings: up 1, right 2, down 3, left 4, A 5, B 6, so up, up, down
            // gives "113".
            this.upButton.onClick.AddListener(() => this.KeyButtonAction(DefsStr.SecretCommandText.UP_BUTTON, 1));
            this.rightButton.onClick.AddListener(() => this.KeyButtonAction(DefsStr.SecretCommandText.RIGHT_BUTTON, 2));
            this.downButton.onClick.AddListener(() => this.KeyButtonAction(DefsStr.SecretCommandText.DOWN_BUTTON, 3));
            this.leftButton.onClick.AddListener(() => this.KeyButtonAction(DefsStr.SecretCommandText.LEFT_BUTTON, 4));
            this.aButton.onClick.AddListener(() => this.KeyButtonAction(DefsStr.SecretCommandText.A_BUTTON, 5));
            this.bBUtton.onClick.AddListener(() => this.KeyButtonAction(DefsStr.SecretCommandText.B_BUTTON, 6));
        }

        /// <summary>
        /// ボタンのアクションを追加する
        /// </summary>
        /// <param name="buttonKey"></param>
        /// <param name="commandNum"></param>
        private void KeyButtonAction(string buttonKey, int commandNum)
        {
            // Presses are ignored from the moment a result appears until the popup is closed.
            if (this.IsAccepted)
            {
                this.inputText += commandNum.ToString();
                this.screenText.text += buttonKey;
            }
        }

        /// <summary>
        /// OKボタン押した時
        /// </summary>
        private void OkButtonAction()
        {
            if (this.IsAccepted)
            {
                this.IsAccepted = false;
                StartCoroutine(CheckCommand());
            }
        }

        /// <summary>
        /// 入力内容が一致したか確認する
        /// </summary>
        private IEnumerator CheckCommand()
        {
            // The first entry whose digits equal the input and which is not yet used wins. A
            // STATUS_UP match at a user level of levelUpLimit or more (for example level 50)
            // breaks out and ends in CommandError without trying later entries.
            foreach (var data in this.comModel.infoList)
            {
                // 指定したデータかどうか
                if (data.CommandData == this.inputText && !data.IsInputFlag)
                {
                    // ステータスアップのデータの場合はレベル上限であるか
                    if (data.CommandId == (int)Defs.SecretCommandId.STATUS_UP &&
                        UserInfoCache.getCacheUserInfoModel()._level >= this.comModel.levelUpLimit)
                    {
                        break;
                    }

                    // yield break stops here, so CommandError is reached only when nothing
                    // matched.
                    yield return CommandSuccess(data);
                    yield break;
                }
            }

            // 一致しなかった時
            this.CommandError();
        }

        /// <summary>
        /// 入力が成功した時
        /// </summary>
        /// <param name="data"></param>
        private IEnumerator CommandSuccess(CommandInfo data)
        {
            // Only the command id is sent; the server applies the reward, and the user information
            // is reloaded after it.
            var param = new Dictionary<string, object>()
            {
                 { DefsJsonKey.SecretCommand.COMMAND_ID, data.CommandId },
            };

            var startCloseCount = this.closeCount;
            // 呼び出された時、成功のパラメータを送る
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.SECRET_COMMAND_EXE, null, param);
            // 成功のリザルト
            yield return SceneManager.Instance.userInformationApi();

            // 入力状態を不可能に
            data.IsInputFlag = true;
            if (startCloseCount != this.closeCount)
            {
                this.SetNaviVoice(data);
                yield break;
            }
            // After data is marked used, this locks input and the next line starts the success
            // spawner.
            this.IsAccepted = false;
            this.isSuccessObj = true;

            // ナビ子設定コマンドだったら
            this.SetNaviVoice(data);

            // The result text takes the place of the entered symbols.
            this.resultText.gameObject.SetActive(true);
            this.screenText.gameObject.SetActive(false);
            // NaviAddComment reads the preference that SetNaviVoice has just written, so that call
            // must stay before this one.
            this.resultText.text = this.NaviAddComment(data.CommandId);
        }

        /// <summary>
        /// 失敗時の結果
        /// </summary>
        private void CommandError()
        {
            // Failure spawns 30 sprites at local x from -550 to 549 and y from 500 to 699; each
            // then falls at its own random speed.
            this.IsAccepted = false;
            this.resultText.gameObject.SetActive(true);
            this.screenText.gameObject.SetActive(false);
            this.resultText.text = DefsStr.SecretCommandText.ERROR;

            for (var i = 0; i < 30; i++)
            {
                var disW = UnityEngine.Random.Range(-550, 550);
                var disY = UnityEngine.Random.Range(500, 700);
                var obj = Instantiate(sdObjPrefub, new Vector3(disW, disY), Quaternion.identity) as GameObject;
                obj.transform.SetParent(this.sdObjPosition, false);
                // The sprite comes from the bundle loaded in LoadSdCharaImage.
                obj.GetComponent<SdCharaObject>().SetSdCharaImage(CardAssetBundleManager.getSdCharacterSprite((int)Defs.SdCharacterId.SECRET_RYOHEI, 1));
                this.objList.Add(obj);
            }
        }

        /// <summary>
        /// Pop画面を開く
        /// </summary>
        public void StartOpenAnimation()
        {
            this.OpenCommandPopup();
        }

        /// <summary>
        /// コマンドポップアップを開く
        /// </summary>
        private void OpenCommandPopup()
        {
            // Uses the state of animator layer 0.
            var currentState = this.animator.GetCurrentAnimatorStateInfo(0);

            this.CameraActiveOn();
            (this.objTouchProtection).enabled = true;
            SoundManager.Instance.playSE(DefsSound.SE.se_021);
            // Open is replayed only from the closed or default state, so opening an already open
            // popup does not restart it.
            if (currentState.IsName("AnimationClose") || currentState.IsName("Default"))
            {
                this.animator.CrossFade("AnimationOpen", 0);
            }
        }

        /// <summary>
        /// Pop画面を閉じる
        /// </summary>
        private void StartCloseAnimation()
        {
            StartCoroutine(CloseCommandPopup());
        }

        /// <summary>
        /// コマンドポップアップを閉じる
        /// </summary>
        private IEnumerator CloseCommandPopup()
        {
            this.closeCount++;
            // Close is cross-faded only from the open state; the wait below then runs in either
            // case.
            var currentState = this.animator.GetCurrentAnimatorStateInfo(0);
            if (currentState.IsName("AnimationOpen"))
            {
                this.animator.CrossFade("AnimationClose", 0);
            }
            // Clean-up waits for the current animator state to reach the end of its clip.
            yield return StartCoroutine(this.WaitAnimation());

            this.CameraActiveOff();
            (this.objTouchProtection).enabled = false;

            this.IsAccepted = true;
            this.resultText.text = string.Empty;
            this.resultText.gameObject.SetActive(false);
            this.screenText.gameObject.SetActive(true);
            this.inputText = string.Empty;
            this.screenText.text = string.Empty;
            // Only one kind of result occurs per opening, because IsAccepted blocks a second one,
            // so isSuccessObj says which component every listed object has. Objects already
            // destroyed by falling compare equal to null and are skipped.
            foreach (var obj in this.objList)
            {
                if (obj != null)
                {
                    if (this.isSuccessObj)
                    {
                        obj.GetComponent<SuccessObj>().DestoryObj();
                    }
                    else
                    {
                        obj.GetComponent<SdCharaObject>().DestoryObj();
                    }
                }
            }

            // Cleared and unflagged last, after the loop has used isSuccessObj to pick components.
            this.objList.Clear();
            this.isSuccessObj = false;
        }

        private void CameraActiveOn()
        {
            if (popupCamera != null)
            {
                this.popupCamera.gameObject.SetActive(true);
            }
            else
            {
                Lg.d("カメラがセットされていません");
            }
        }

        private void CameraActiveOff()
        {
            if (popupCamera != null)
            {
                this.popupCamera.gameObject.SetActive(false);
            }
            else
            {
                Lg.d("カメラがセットされていません");
            }
        }

        /// <summary>
        /// アニメーション再生を待つ
        /// </summary>
        /// <returns></returns>
        private IEnumerator WaitAnimation()
        {
            // The do-while always yields at least one frame before checking, so the cross-fade
            // started just before has taken effect when the state is read.
            do
            {
                yield return null;
            } while (this.IsPlayAnimation());
        }

        /// <summary>
        /// アニメーション判定
        /// </summary>
        private bool IsPlayAnimation()
        {
            // A normalizedTime below 1 means the current state's clip has not yet played through
            // once.
            return (this.animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f) ? true : false;
        }

        /// <summary>
        /// ナビ子セッティングだったとき
        /// </summary>
        private void SetNaviVoice(CommandInfo data)
        {
            // Only the navi-setting command toggles the voice; every other command returns with
            // nothing changed.
            if (data.CommandId != (int)Defs.SecretCommandId.NAVI_SETTING)
            {
                return;
            }

            // 呼び出されるたびに、反対にする
            data.IsInputFlag = false;

            // IsInputFlag was reset just above, so this command stays enterable and flips the
            // setting each time it succeeds.
            var naviKey = (Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_NAVI).ToString();
            var naviFlag = PlayerPrefs.GetString(naviKey);

            var setNaviStatus = string.Empty;
            // Any stored value other than "true", including the empty string GetString returns for
            // an unset key, becomes "true"; "true" becomes "false".
            if (naviFlag != null && naviFlag != "true")
            {
                setNaviStatus = "true";
            }
            else
            {
                setNaviStatus = "false";
            }
            PlayerPrefs.SetString(naviKey, setNaviStatus);
            Lg.d("ナビ子" + ":" + setNaviStatus);
        }

        /// <summary>
        /// 成功時のナビ子のコメント
        /// </summary>
        /// <param name="commandId"></param>
        /// <returns></returns>
        private string NaviAddComment(int commandId)
        {
            // 入力成功の時のナビ子はONにできないのでそれのみコメントを分ける
            string resultText = DefsStr.SecretCommandText.SUCCESS;
            // Other commands get only the plain success text.
            if (commandId != (int)Defs.SecretCommandId.NAVI_SETTING)
            {
                return resultText;
            }
            else
            {
                var naviKey = (Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.CONF_SYS_NAVI).ToString();
                var naviFlag = PlayerPrefs.GetString(naviKey);
                // The value read here is the one SetNaviVoice just wrote: anything but "true"
                // picks the first reply and "true" picks the second.
                if (naviFlag != null && naviFlag != "true")
                {
                    return resultText + "\n" + "そんなぁ～><";
                }
                return resultText + "\n" + "頑張ります！";
            }
        }
    }
} // Torrenia.FC.Command
