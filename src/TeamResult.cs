/*
 * Shows the end-of-battle team result: it sets up each card's result, plays a per-card gauge
 * sequence, and handles the supporter friend request. create stores its references and builds the
 * friend-request popup. It then pairs each CardResult with the card model at the same index and
 * starts startAnimation. startAnimation waits for the panel's own Animator to finish, then runs
 * every card's gauge in turn. Cards found in the dear-max list also get two particle effects and
 * sounds. _isSkip is a public field read every frame, so it can switch the sequence to skip
 * animations partway through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using JsonFx.Json;

/// <summary>
/// チームの各カード
/// </summary>
public partial class TeamResult : MonoBehaviour
{
    /// <summary>チーム演出時のエフェクト（カードのサムネイル向け）</summary>
	[SerializeField]
	private GameObject _dearMaxAnimationToThumbnail;
    /// <summary>チーム演出時のエフェクト（画面向け）</summary>
    [SerializeField]
    private GameObject _dearMaxAnimationToScreen;
    /// <summary>カードリスト</summary>
    [SerializeField]
    private List<CardResult> _cardList;

    /// <summary> 結果演出 </summary>
    private BattleResultWindow _resultWindow;
    /// <summary>Anitatorコンポーネント</summary>
    private Animator _animator;
    /// <summary>アタッチされているコンポーネント</summary>
    private Canvas _canvas;
    /// <summary>スキップ判定</summary>
    public bool _isSkip;
    /// <summary>ポップアップ管理クラス</summary>
    private PopupManager _objPopup;

    /// <summary>ディアマックスリスト </summary>
    private Dictionary<int, Dictionary<string, object>> _dearMaxList = new Dictionary<int, Dictionary<string, object>>();

    /// <summary>TeamResultのModel</summary>
    public TeamResultModel _model { get; private set; }
    /// <summary>アニメーション判定</summary>
    public bool _isAnimation { get; private set; }
	/// <summary>アニメーション終了判定</summary>
	public bool _isEndAnimation { get; private set; }

    /// <summary>
    /// 生成
    /// </summary>
    /// <param name="model"></param>
    /// <param name="resultWindow"></param>
    /// <param name="canvas"></param>
    public void create(TeamResultModel model, BattleResultWindow resultWindow, Canvas canvas, Dictionary<int, Dictionary<string, object>> dearMaxList, PopupManager popupManager)
    {
        // create has to run before any other method, because isPlayAnimation, the popup buttons
        // and requestFriendApi all use the references stored here.
        _animator = GetComponent<Animator>();
        _resultWindow = resultWindow;
        _dearMaxList = dearMaxList;
        _canvas = canvas;
        _model = model;
        _objPopup = popupManager;

        // The popup and its buttons are built once per create. Cancel closes the popup and leaves
        // the scene, and OK sends a friend request.
        initializationPopup();

        // Cards are paired by index, so _model._cardModelList needs at least as many entries as
        // _cardList. Otherwise the indexer throws ArgumentOutOfRangeException.
        for (int i = 0; i < _cardList.Count; ++i)
        {
            CardResult card = _cardList[i];
            card.create(_model._cardModelList[i]);
        }

		// StartCoroutine runs startAnimation up to its first yield at once, so _isAnimation is
		// already true again by the time create returns.
		_isEndAnimation = false;
		_isAnimation = false;
        StartCoroutine(startAnimation(null));

    }

    /// <summary>
    /// カード毎の親密度演出（MAXになったカードはディアマックス演出）
    /// </summary>
    /// <param name="callBack">演出終了時の処理（null なら無し）</param>
    private IEnumerator startAnimation(UnityAction callBack)
    {
        _isAnimation = true;
        // Waits until layer 0 of the panel's Animator reaches normalizedTime 1 before any card
        // animates.
        while (isPlayAnimation())
        {
            yield return null;
        }

        foreach (CardResult card in _cardList)
        {
            bool isFinish = false;
            // The card reports completion through the callback. The _isSkip value passed here is
            // the one current when this card starts.
            Coroutine gauge = StartCoroutine(card.startAnimation(_isSkip, result => isFinish = result));
            while (!isFinish)
            {
                // _isSkip is polled each frame. When it turns true, the gauge coroutine is
                // stopped, the card's skip animation runs to completion, and break ends the wait
                // for this card.
                if (_isSkip)
                {
                    StopCoroutine(gauge);
                    yield return StartCoroutine(card.startSkipAnimation(result => isFinish = result));
                    break;
                }
                yield return null;
            }
            // The dear-max effect is looked up by the card's _cardId and never plays once skipping
            // is on.
            if (!_isSkip && _dearMaxList.ContainsKey(card._model._cardId))
            {
                yield return StartCoroutine(DearMaxAnimationToThumbnail(card, effect => { }, effect => { }));
            }
        }

        // A null callBack, which is what create passes, means nothing runs after the flags are
        // set.
        _isAnimation = false;
        _isEndAnimation = true;
        if (callBack != null)
        {
            callBack();
        }
    }

    /// <summary>
    /// Spawns one effect under the card thumbnail and one under the canvas, hands each to a
    /// callback, and plays two sound effects 2.5 seconds apart. The caller's loop waits for this,
    /// so the next card starts only after the second sound.
    /// </summary>
    private IEnumerator DearMaxAnimationToThumbnail(CardResult card, UnityAction<GameObject> callBackEffectToThumbnail, UnityAction<GameObject> callBackEffectToScreen)
	{
		GameObject effectToThumbnail = Instantiate(_dearMaxAnimationToThumbnail);
		// SetParent with false keeps the prefab's local transform values relative to the new
		// parent instead of preserving its world position.
		effectToThumbnail.transform.SetParent(card._GetThumbnailTransform, false);

		GameObject effectToScreen = Instantiate(_dearMaxAnimationToScreen);
		effectToScreen.transform.SetParent(_canvas.transform, false);
		// Canvas 上にするため
		effectToThumbnail.GetComponent<RectTransform>().localPosition = new Vector3(0.0f, -65.0f, -500.0f);
		List<ParticleSystem> particleListToThumbnail = getParticleList(effectToThumbnail);
		// Canvas 上にするため
		effectToScreen.GetComponent<RectTransform>().localPosition = new Vector3(0.0f, 0.0f, -500.0f);
		List<ParticleSystem> particleListToScreen = getParticleList(effectToScreen);

		float waitTimeScreen = getParticleWaitTime(particleListToScreen);
		float waitTimeThumbnail = getParticleWaitTime(particleListToThumbnail);

		callBackEffectToScreen(effectToScreen);
		callBackEffectToThumbnail(effectToThumbnail);

		// "大当たり演出"
		SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_012);
		yield return new WaitForSeconds(2.5f);
		// "刺さる音"
		SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_013);
    }

	/// <summary>
	/// Collects the ParticleSystem on obj itself, then those from GetComponentsInChildren, which
	/// also searches obj itself.
	/// </summary>
	private List<ParticleSystem> getParticleList(GameObject obj)
    {
        List<ParticleSystem> particleSystemList = new List<ParticleSystem>();
        particleSystemList.Add(obj.GetComponent<ParticleSystem>());
        ParticleSystem[] childrenParticleSystem = obj.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particleSystem in childrenParticleSystem)
        {
            particleSystemList.Add(particleSystem);
        }
        return particleSystemList;
    }

    /// <summary>
    /// Returns the largest duration plus startDelay in the list, or 0 for an empty list. For
    /// example, systems of 1.5 + 0.8 and 2.0 + 0 give 2.3.
    /// </summary>
    private float getParticleWaitTime(List<ParticleSystem> particleList)
    {
        float particleTime = 0.0f;
        foreach (ParticleSystem particle in particleList)
        {
            if ((particle.duration + particle.startDelay) > particleTime)
            {
                particleTime = particle.duration + particle.startDelay;
            }
        }
        return particleTime;
    }

    /// <summary>
    /// アニメーション実行中か
    /// </summary>
    /// <returns>アニメーション実行中なら true</returns>
    public bool isPlayAnimation()
    {
        // The integer part of normalizedTime counts completed loops, so 0.4 reads as playing and
        // 1.0 or more as finished, even for a looping state.
        AnimatorStateInfo animationState = _animator.GetCurrentAnimatorStateInfo(0);
        bool isPlay = !(animationState.normalizedTime >= 1.0f);
        return isPlay;
    }

    /// <summary>
    /// ポップアップの作成
    /// </summary>
    private void initializationPopup()
    {
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.FREND_CONFIRMATION);
        List<PopupButtonModel> buttonList = new List<PopupButtonModel>();

        // Cancel closes the popup and asks the result window to change scene.
        buttonList.Add(new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, () =>
        {
            _objPopup.closeAnimetion();
            _resultWindow.changeScene();
        }));

        buttonList.Add(new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, requestFriend));
        _objPopup.setPopupButtonData(PopupManager.PopupKey.Confirmation, "フレンド申請", buttonList);
    }

    /// <summary>
    /// フレンド申請
    /// </summary>
    public void requestFriend()
    {
        // The popup closes first, then the API coroutine runs on this MonoBehaviour.
        _objPopup.closeAnimetion();
        StartCoroutine(requestFriendApi());
    }

    /// <summary>
    /// フレンド申請API
    /// </summary>
    /// <returns></returns>
    private IEnumerator requestFriendApi()
    {
        // The request names the supporter by their _mid under the key to_mid.
        Dictionary<string, object> param = new Dictionary<string, object>()
        {
            {"to_mid",_model._supporterModel._mid}
        };
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.REG_FRIEND, null, param));
        // After the request finishes, changeScene is attached to the first Button found under
        // ApiManager, so pressing that button leaves the result screen.
        SingletonMonoBehaviour<ApiManager>.Instance.GetComponentInChildren<Button>().onClick.AddListener(_resultWindow.changeScene);
    }

    /// <summary>
    /// OKボタンクリック時のActionメソッド
    /// </summary>
    public void onClickOkButton()
    {
        // A nonzero _friendFlg skips the popup and leaves the scene at once.
        if (_model._supporterModel._friendFlg != 0)
        {
            _resultWindow.changeScene();
            return;
        }

        // The popup view is filled with the supporter's data before the open animation starts.
        _objPopup.GetComponentInChildren<FriendPopupView>().init(_model._supporterModel);
        StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.Confirmation));
    }
}
