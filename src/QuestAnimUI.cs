/*
 * Drives the quest production screen's touch UI: it toggles its panels and the touch animator,
 * wires five buttons through UniRx click subscriptions, and turns a press into coroutines on
 * QuestAnim. Each of the three stage buttons first tears down the button subscriptions, then
 * PlayingQuest builds play data, starts one sound and plays that stage. The full button checks a
 * cached raid boss flag and either shows a popup or runs FollowingQuest, which rebuilds ready and
 * play data before playing the Full type. The back button pushes the Quest scene. Once removed,
 * the subscriptions come back only through another initButtons call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

using Extensions;

using UniRx;

public class QuestAnimUI : SingletonMonoBehaviour<QuestAnimUI> {
  
    [SerializeField]
    private GameObject _questStartObj;
    [SerializeField]
    private GameObject _sdCharacterObj;
    [SerializeField]
    private GameObject _productionTouchObj;
    [SerializeField]
    private GameObject _backButtonObj;

    [SerializeField]
    private Torrenia.Fc.ButtonExtension _production1Button;
    [SerializeField]
    private Torrenia.Fc.ButtonExtension _production2Button;
    [SerializeField]
    private Torrenia.Fc.ButtonExtension _production3Button;
    [SerializeField]
    private Torrenia.Fc.ButtonExtension _productionFullButton;
    [SerializeField]
    private Torrenia.Fc.ButtonExtension _backButton;

    [SerializeField]
    private Animator _productionTouchAnimator;

    [SerializeField]
    private Modules.Effect.EffectController _touchTextAnim;
    [SerializeField]
    private GameObject _touchTextImageObj;

    [SerializeField]
    private QuestAnim anim;

    /// <summary>
    /// Names of two bool parameters on _productionTouchAnimator; they must match the parameter
    /// names in that Animator.
    /// </summary>
    readonly string ANIMATOR_SET_BOOL_IN_NAME = "isIn";
    readonly string ANIMATOR_SET_DROPBOX_IN = "isDropBox";

    /// <summary>
    /// Set true by FollowingQuest once its setup finishes and reset by every full-button press, so
    /// a press rebuilds the data while a direct second FollowingQuest call replays without
    /// rebuilding.
    /// </summary>
    private bool isQuestData;

    /// <summary>
    /// Holder the button subscriptions are added to; it is null between
    /// productionButtonsRemoveAllListeners and the next initButtons.
    /// </summary>
    private Extensions.LifetimeDisposable _productionDisposable;
  

    #region "Active"
    public void ActiveQuestStartObj(bool flag)
    {
        _questStartObj.SetActive(flag);
    }

    public void ActiveSdCharacterObj(bool flag)
    {
        _sdCharacterObj.SetActive(flag);
    }

    public bool getActiveSD()
    {
        return _sdCharacterObj.activeSelf;
    }

    public void ActiveProductionTouchObj(bool flag)
    {
        _productionTouchObj.SetActive(flag);
    }

    /// <summary>
    /// Sets isIn and shows or hides the SD character with it; setAnimActive sets the same bool
    /// without touching the character.
    /// </summary>
    public void setProductionTouchActiveObj(bool isActive = true)
    {
        _productionTouchAnimator.SetBool(ANIMATOR_SET_BOOL_IN_NAME, isActive);
        ActiveSdCharacterObj(isActive);
    }

    public void setProductionDropBoxActiveObj(bool isActive = true)
    {
        _productionTouchAnimator.SetBool(ANIMATOR_SET_DROPBOX_IN, isActive);
        ActiveSdCharacterObj(isActive);
    }

    public void setAnimActive(bool isActive)
    {
        _productionTouchAnimator.SetBool(ANIMATOR_SET_BOOL_IN_NAME, isActive);
    }

    public void SetBackButtonActive(bool flg)
    {
        _backButtonObj.SetActive(flg);
    }

    #endregion

    #region "addlisterner"

    /// <summary>
    /// Each call adds one more subscription per button, so call it once per removal; two calls in a
    /// row make one click run its handler twice.
    /// </summary>
    public void initButtons()
    {
        // Initialize and register ("Add") to remove action lazily.
        if (_productionDisposable == null) {
            _productionDisposable = new Extensions.LifetimeDisposable();
        }

        _production1Button.Button.OnClickAsObservable().Subscribe(_ =>
            {
                ProductionPhysicalFitness();
            }).AddTo(_productionDisposable.LifetimeDisposables);
              
        _production2Button.Button.OnClickAsObservable().Subscribe(_ =>
            {
                ProductionClassroomLearning();
            }).AddTo(_productionDisposable.LifetimeDisposables);         
        
        _production3Button.Button.OnClickAsObservable().Subscribe(_ =>
            {
                ProductionFly();
            }).AddTo(_productionDisposable.LifetimeDisposables);
      
        _productionFullButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                ProductionFull();
            }).AddTo(_productionDisposable.LifetimeDisposables);
      
         _backButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                BackQuestScene();
            }).AddTo(_productionDisposable.LifetimeDisposables);

    }

    public void TouchTextAnimationPlay()
    {
        _touchTextImageObj.SetActive(true);
        _touchTextAnim.Play("ProductionTouchTextAnim");
    }

    #endregion

    #region "演出"

    /// <summary>
    /// Listeners are removed before the coroutine starts, so later clicks do not start a second
    /// production while this one plays.
    /// </summary>
    private void ProductionPhysicalFitness()
    {
        productionButtonsRemoveAllListeners();
        StartCoroutine(PlayingQuest(QuestProductionManager.ProductionType.PhysicalFitness, DefsSound.SE.None, DefsSound.LoopSE.se_031));
    }

    private void ProductionClassroomLearning()
    {
        productionButtonsRemoveAllListeners();
        StartCoroutine(PlayingQuest(QuestProductionManager.ProductionType.ClassroomLearning, DefsSound.SE.None, DefsSound.LoopSE.se_030));
    }

    private void ProductionFly()
    {
        productionButtonsRemoveAllListeners();
        StartCoroutine(PlayingQuest(QuestProductionManager.ProductionType.Fly, DefsSound.SE.se_032, DefsSound.LoopSE.None));
    }

    private void ProductionFull()
    {
        isQuestData = false;
        // When the cache reports a raid boss, only the popup is shown: no listeners are removed
        // and nothing plays.
        if (isRaidBossAppearFromCache())
        {
            SingletonMonoBehaviour<QuestAnimPopUpManager>.Instance.RaidBossDisappearPopUp();
        }
        else
        {
            StartCoroutine(FollowingQuest());
        }
    }

    /// <summary>
    /// A second call in a row only hides the touch text again, because the holder is already null.
    /// </summary>
    public void productionButtonsRemoveAllListeners()
    {
        if (_productionDisposable != null) {
            _productionDisposable.Dispose();
            _productionDisposable = null;
        }
        _touchTextImageObj.SetActive(false);
    }

    public bool isRaidBossAppearFromCache()
    {
        // The cached value goes to an int, then to a bool, so any nonzero number reads true: 1 or
        // 2 gives true, 0 or a null value gives false.
        return Convert.ToBoolean(Convert.ToInt32(Cache.getInstance().get(DefsCache.QuestAnim.IS_APPEAR_RAIDBOSS)));
    }


    #endregion

    #region "再生"



    /// <summary>
    /// ProductionTypeによって段階ごとの演出を再生する
    /// </summary>
    /// <returns>The playing quest.</returns>
    /// <param name="type">Type.</param>
    private IEnumerator PlayingQuest(QuestProductionManager.ProductionType type, DefsSound.SE SE, DefsSound.LoopSE loopSE)
    {
        // Play data is built before any sound starts, so the SE begins only after
        // CreateQuestPlayData has finished.
        yield return StartCoroutine(anim.CreateQuestPlayData());

        // The one-shot SE takes priority over the loop SE; Fly passes only se_032, and the other
        // two stages pass only a loop SE.
        if(SE != DefsSound.SE.None){
            SingletonMonoBehaviour<SoundManager>.Instance.playSE(SE);
        }else if(loopSE != DefsSound.LoopSE.None){
            SingletonMonoBehaviour<SoundManager>.Instance.playLoopSE(loopSE);
        }

        yield return StartCoroutine(anim.playQuest(type));
    }

    /// <summary>
    /// 一斉演出に進むためにProductionTypeFullにせず、　演出するまでのデーターをセットアップ後、演出を再生する
    /// </summary>
    /// <returns>The quest.</returns>
    public IEnumerator FollowingQuest()
    {
        if (!isQuestData)
        {
            productionButtonsRemoveAllListeners();

            yield return StartCoroutine(anim.CreateQuestReadyData(true)); // 攻撃していないときと同様、defeaultデーターの設定
            yield return StartCoroutine(anim.CreateQuestPlayData()); // 演出するためのセットアップ。　特殊演出を加味して演出に必要な最小限のデーターを作成する
            isQuestData = true;
        }

        // Runs on every call, including when setup was skipped because isQuestData was already
        // true.
        yield return StartCoroutine(anim.playQuest(QuestProductionManager.ProductionType.Full));
    }

    private void BackQuestScene()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Quest);
    }

    #endregion

}
