/*
 * Shows the result of using an item that raises a card's friendship points, and plays the gauge
 * and maximum-reached effects. init must run before checkValueToAnim, because it fills the model
 * from the response, draws the card, text and sliders, loads the voice bundle and caches the
 * _dearMaxAnim component that the later effect uses. checkValueToAnim fills the after-slider frame
 * by frame, or jumps to the end once the OK button sets the shared _isSkip flag. If this use
 * pushed the points from below the maximum to the maximum or more, it downloads the card image,
 * spawns particle effects and runs the full-screen animation before cleaning up. It then sets
 * _isAnimEnd, which lets the OK button leave for the card box scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Torrenia.Fc;

/// <summary>
/// アイテム使用結果ポップアップクラス
/// </summary>
public class ItemDearUseResultPopup : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    Image _selectCardCharacter;
    [SerializeField]
    Image _selectCardFream;
    [SerializeField]
    Image _selectCardLimitBreak;
    [SerializeField]
    Text _afterDearDegreeText;
    [SerializeField]
    Text _dearDegreeUpPointText;
    [SerializeField]
    Slider _beforeDearDegreeSlider;
    [SerializeField]
    Slider _afterDearDegreeSlider;
    [SerializeField]
    GameObject _dearMaxAnimationToScreen;
    [SerializeField]
    GameObject _dearMaxAnimationToThumbnail;
    [SerializeField]
    GameObject _effectTargetObj;
    [SerializeField]
    Button _resultOkButton;
    [SerializeField]
    Canvas _canvas;
    [SerializeField]
    GameObject DearMaxAnimObj;
    [SerializeField]
    GameObject popupCamera; //Camera
    #endregion

    /// <summary>
    /// Cached in init from DearMaxAnimObj and used only by dearDegreeMaxAnim, so init has to finish
    /// before the maximum-reached effect can run.
    /// </summary>
    CardDearMaxAnim _dearMaxAnim;
    /// <summary>
    /// Holds the looping gauge sound so that either the normal gauge path or the skip path can stop
    /// it.
    /// </summary>
    AudioSource _sound;

    DearItemUseAfterModel _model = new DearItemUseAfterModel();

    // アイテム使用後に必要な項目
    private bool _isSkip = false;
    /// <summary>
    /// Set only after the gauge and any maximum-reached effect have finished. onClickResultOkButton
    /// changes scene only while this is true.
    /// </summary>
    private bool _isAnimEnd = false;

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="json"></param>
    public IEnumerator init(Dictionary<string, object> json)
    {
        _model.DeSerialize(json);

        // カードに関する表示
        setCardThumbnail();
        setText();
        // Both sliders start at the before ratio. For example, 300 of 1000 gives 0.3 on each, and
        // only the after-slider moves later.
        _beforeDearDegreeSlider.value = (float)_model._beforeFriendshipPt / (float)_model._maxFriendshipPt;
        _afterDearDegreeSlider.value = (float)_model._beforeFriendshipPt / (float)_model._maxFriendshipPt;

        // The voice bundle is loaded here, before init returns, so it is ready before the
        // maximum-reached animation can play.
        yield return StartCoroutine(loadVoiceAssetBundle());
        _dearMaxAnim = DearMaxAnimObj.GetComponent<CardDearMaxAnim>();
    }

    /// <summary>
    /// カードサムネイル設定
    /// </summary>
    private void setCardThumbnail()
    {
        // Loads every sprite in the thumbnail atlas once, and both lookups below search this array
        // by name. Array.Find returns null when no sprite matches.
        Sprite[] spriteArray = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);
        _selectCardCharacter.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model._cardMasterModel._card_id);
        _selectCardFream.sprite = Array.Find(spriteArray, sprite =>
        {
            // The frame sprite name joins the element type and the rarity with an underscore, so
            // each element and rarity pair needs its own atlas entry.
            return sprite.name.Equals(CardElement.getElementType(_model._cardMasterModel._element).ToString() + "_" + _model._cardMasterModel._rarity.ToString());
        });
        _selectCardLimitBreak.sprite = Array.Find(spriteArray, sprite =>
        {
            // The limit-break count is padded to two digits, so a count of 3 looks up
            // "LimitBreak03".
            return sprite.name.Equals("LimitBreak" + _model._limitBreakCnt.ToString("00"));
        });
    }

    /// <summary>
    /// テキスト設定
    /// </summary>
    private void setText()
    {
        _afterDearDegreeText.text = _model._afterFriendshipPt.ToString() + "/" + _model._maxFriendshipPt.ToString();
        // Shows the gain from this use. For example, 300 before and 450 after shows "(+150)".
        _dearDegreeUpPointText.text = "(+" + (_model._afterFriendshipPt - _model._beforeFriendshipPt).ToString() + ")";
    }

    /// <summary>
    /// 数値をゲージで表すアニメーション開始
    /// </summary>
    public IEnumerator checkValueToAnim()
    {
        // Set to true by whichever coroutine ends the gauge, either the normal fill or the skip
        // path, and the loop below polls it once per frame.
        bool isFinish = false;
        var animationCoroutine = StartCoroutine(startGaugeUpAnimation(_isSkip, result =>
        {
            isFinish = result;
        }));

        while (!isFinish)
        {
            if (_isSkip)
            {
                // The running fill is stopped before the skip path sets the slider straight to its
                // final value, so the two coroutines never drive the slider at the same time.
                StopCoroutine(animationCoroutine);
                yield return StartCoroutine(startSkipGauageUpAnimation(result =>
                {
                    isFinish = result;
                }));
            }
            yield return null;
        }

        // Plays only when this use crossed the maximum. With a maximum of 1000, going from 900 to
        // 1000 plays it, while a card already at 1000 does not.
        if (_model._beforeFriendshipPt < _model._maxFriendshipPt && _model._maxFriendshipPt <= _model._afterFriendshipPt)
        {
            var www = new WWW(_model._dearMaxCardImageUrl);
            yield return www;

            GameObject effectToThumbnail = null;
            GameObject effectToScreen = null;
            yield return StartCoroutine(DearMaxAnimationToThumbnail(_effectTargetObj, tmpToScreen =>
            {
                effectToScreen = tmpToScreen;
            }, tmpToThumbnail =>
            {
                effectToThumbnail = tmpToThumbnail;
            }));

            Coroutine callback = null;
            var texture = www.texture;
            // The rect takes the lower-left 750×750 pixels of the downloaded texture, so the image
            // must be at least that large.
            var sprite = Sprite.Create(texture, new Rect(0, 0, 750, 750), new Vector2(0.5f, 0.5f));
            // The callback runs synchronously inside dearDegreeMaxAnimStart. Because of that,
            // callback already holds the started coroutine when the next line yields on it, and
            // the wait lasts until the animation ends.
            dearDegreeMaxAnimStart(sprite, _model._dearMaxSelif, _model._cardMasterModel._card_id, result =>
            {
                callback = result;
            });
            yield return callback;
            // The particle objects, the sprite and the downloaded texture are all destroyed once
            // the animation finishes.
            UnityEngine.Object.Destroy(effectToThumbnail);
            UnityEngine.Object.Destroy(effectToScreen);
            UnityEngine.Object.Destroy(sprite);
            UnityEngine.Object.Destroy(texture);
            www.Dispose();
        }
        _isAnimEnd = true;
    }

    /// <summary>
    /// 親密度ゲージがMAXになったときのアニメーションスタート
    /// </summary>
    /// <param name="sprite">カードイラスト</param>
    /// <param name="serif">MAX演出用セリフ</param>
    /// <param name="cardId">カードID</param>
    private void dearDegreeMaxAnimStart(Sprite sprite, string serif, int cardId, UnityAction<Coroutine> callBack)
    {
        // Passes back the Coroutine handle so that the caller can yield on it and wait for the
        // whole animation.
        callBack(StartCoroutine(dearDegreeMaxAnim(sprite, serif, cardId)));
    }

    /// <summary>
    /// 親密度MAXアニメーション
    /// </summary>
    /// <param name="sprite">カードイラスト</param>
    /// <param name="serif">MAX演出用セリフ</param>
    /// <param name="cardId">カードID</param>
    private IEnumerator dearDegreeMaxAnim(Sprite sprite, string serif, int cardId)
    {
        // Turns off the back button, popup camera, touch protection and OK button while the
        // full-screen animation shows, then turns them back on after it ends.
        backgroundChangeActive(false);

        _dearMaxAnim.set(sprite, serif, cardId);
        _dearMaxAnim.gameObject.SetActive(true);
        _dearMaxAnim.startAnim();

        // The animation has no callback for its end, so this loop checks each frame until its
        // object is no longer active.
        while (_dearMaxAnim.gameObject.activeSelf)
        {
            yield return null;
        }

        backgroundChangeActive(true);

        yield return true;
    }

    /// <summary>
    /// カードイラスト表示画面の切替
    /// </summary>
    /// <param name="active"></param>
    private void backgroundChangeActive(bool active)
    {
        SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.gameObject.SetActive(active);
        popupCamera.SetActive(active);
        gameObject.GetComponent<PopupManager>().setTouchProtection(active);
        _resultOkButton.GetComponent<Button>().enabled = active;
    }

    /// <summary>
    /// 黄から青の演出
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    private IEnumerator DearMaxAnimationToThumbnail(GameObject target, UnityAction<GameObject> callBackEffectToThumbnail, UnityAction<GameObject> callBackEffectToScreen)
    {
        // Puts one effect under the target thumbnail and one under the popup canvas, each at local
        // z -500.
        var effectToThumbnail = (GameObject)Instantiate(_dearMaxAnimationToThumbnail);
        effectToThumbnail.transform.SetParent(target.transform, false);
        var effectToScreen = (GameObject)Instantiate(_dearMaxAnimationToScreen);
        effectToScreen.transform.SetParent(_canvas.transform, false);
        effectToThumbnail.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, -500);
        var particleListToThumbnail = getParticleList(effectToThumbnail);
        effectToScreen.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, -500);
        var particleListToScreen = getParticleList(effectToScreen);
        getParticleWaitTime(particleListToScreen);
        getParticleWaitTime(particleListToThumbnail);

        callBackEffectToScreen(effectToScreen);
        callBackEffectToThumbnail(effectToThumbnail);

        // SE
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_012);
        // Waits 2.5 seconds between the two sound effects before the coroutine returns to its
        // caller.
        yield return new WaitForSeconds(2.5f);
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_013);
    }

    /// <summary>
    /// DearMaxのパーティクルを全て格納
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    private List<ParticleSystem> getParticleList(GameObject obj)
    {
        var particleList = new List<ParticleSystem>();
        // Collects the root's own ParticleSystem and then every result of GetComponentsInChildren
        // on the same object.
        particleList.Add(obj.GetComponent<ParticleSystem>());
        var parentParticle = obj.GetComponentsInChildren<ParticleSystem>();
        foreach (var particle in parentParticle)
        {
            particleList.Add(particle);
        }

        return particleList;
    }

    /// <summary>
    /// 格納したパーティクルの終了時間を取得.
    /// </summary>
    /// <param name="particleList"></param>
    /// <returns></returns>
    private float getParticleWaitTime(List<ParticleSystem> particleList)
    {
        var particleWaitTime = 0.0f;
        foreach (var particle in particleList)
        {
            // Keeps the largest duration plus start delay. For example, (1.0 s, 0.5 s) and (2.0 s,
            // 0 s) give 2.0. An empty list gives 0.
            if (particle.duration + particle.startDelay > particleWaitTime)
            {
                particleWaitTime = particle.duration + particle.startDelay;
            }
        }
        return particleWaitTime;
    }

    /// <summary>
    /// ゲージをアニメーションさせるメソッド
    /// </summary>
    public IEnumerator startGaugeUpAnimation(bool isSkip, UnityAction<bool> action)
    {
        // Each frame adds one hundredth of the maximum. For example, with a maximum of 1000, a
        // before value of 200 and an after value of 500, the step is 10 and the loop runs 31
        // frames, until the value first goes past 500.
        var addValue = _model._maxFriendshipPt / 100f;
        float baseValue;
        if (isSkip)
        {
            // When skip is already set at the start, the fill begins at the final value, so the
            // loop below runs for only one step.
            baseValue = _model._afterFriendshipPt;          //スキップされていたら親密度を最終的な表示に設定する
            _afterDearDegreeSlider.value = baseValue / _model._maxFriendshipPt;
        }
        else
        {
            baseValue = _model._beforeFriendshipPt;
        }
        _sound = SingletonMonoBehaviour<SoundManager>.Instance.playLoopSE(DefsSound.LoopSE.se_036);
        // A maximum of zero makes the step zero and every ratio a division by zero.
        while (baseValue <= _model._afterFriendshipPt)
        {
            baseValue += addValue;
            yield return null;
            _afterDearDegreeSlider.value = baseValue / _model._maxFriendshipPt;
        }

        // The looping sound is stopped before reporting completion, so it does not keep playing
        // after the gauge ends.
        if (_sound != null)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE(_sound);
        }

        action(true);
        yield return true;
    }

    /// <summary>
    /// ゲージアニメーションをスキップ
    /// </summary>
    public IEnumerator startSkipGauageUpAnimation(UnityAction<bool> action)
    {
        //スキップされていたら親密度を最終的な表示に設定する
        _afterDearDegreeSlider.value = _model._afterFriendshipPt / (float)_model._maxFriendshipPt;

        if (_sound != null)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE(_sound);
        }

        action(true);
        yield return true;
    }

    /// <summary>
    /// OKボタンをクリック
    /// </summary> 
    public void onClickResultOkButton()
    {
        // The first tap only asks checkValueToAnim to skip. A tap after _isAnimEnd is set moves to
        // the card box. If the animation has already ended, a single tap does both.
        if (!_isSkip)
        {
            _isSkip = true;
        }
        if (_isAnimEnd)
        {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardBox);
        }
    }

    /// <summary>
    /// AssetBundle読み込み 
    /// </summary>
    private IEnumerator loadVoiceAssetBundle()
    {
        var cardId = _model._cardMasterModel._card_id;
        var url = _model._dearMaxVoiceAssetUrl;
        // The voice bundle is loaded only when the response gave a voice URL. It is registered in
        // the cache under the CardVoice key and then loaded for this card.
        if (!string.IsNullOrEmpty(url))
        {
            AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.CardVoice, url);
            yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardVoice, cardId, true));
        }
    }
}

/// <summary>
/// アイテム使用後のモデル
/// </summary>
public class DearItemUseAfterModel : Model
{
    public int _beforeFriendshipPt { get; private set; }

    public int _afterFriendshipPt { get; private set; }

    public int _maxFriendshipPt { get; private set; }

    public int _beforeItemNum { get; private set; }

    public int _afterItemNum { get; private set; }

    public int _limitBreakCnt { get; private set; }

    public string _dearMaxSelif { get; private set; }

    public string _dearMaxCardImageUrl { get; private set; }

    public string _dearMaxVoiceAssetUrl { get; private set; }

    public CardMasterModel _cardMasterModel { get; private set; }

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // A new, empty card model is made first, so _cardMasterModel is never null even when the
        // response has no card entry.
        _cardMasterModel = new CardMasterModel();
        _beforeFriendshipPt = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.FriendshipItemExeUse.BEFORE_FRIENDSHIP_PT);
        _afterFriendshipPt = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.FriendshipItemExeUse.AFTER_FRIENDSHIP_PT);
        _maxFriendshipPt = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.FriendshipItemExeUse.MAX_FRIENDSHIP_PT);
        _beforeItemNum = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.FriendshipItemExeUse.BEFORE_ITEM_NUM);
        _afterItemNum = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.FriendshipItemExeUse.AFTER_ITEM_NUM);
        _limitBreakCnt = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.FriendshipItemExeUse.LIMIT_BREAK_CNT);
        var cardMasterJson = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.FriendshipItemExeUse.CARD_MASTER);
        // Only the first entry of the card list is used.
        if (cardMasterJson.Count > 0)
        {
            _cardMasterModel.DeSerialize(cardMasterJson[0]);
        }
        var maxListJson = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.FriendshipItemExeUse.FRIENDSHIP_MAX_LIST);
        // When the maximum list is empty, the line, image URL and voice URL stay null.
        // loadVoiceAssetBundle then skips the voice load.
        if (maxListJson.Count > 0)
        {
            _dearMaxSelif = JsonObject.GetStringForKey(maxListJson[0], DefsJsonKey.FriendshipItemExeUse.FriendshipMaxList.SELIF);
            _dearMaxCardImageUrl = JsonObject.GetStringForKey(maxListJson[0], DefsJsonKey.FriendshipItemExeUse.FriendshipMaxList.CARD_IMG_URL);
            _dearMaxVoiceAssetUrl = JsonObject.GetStringForKey(maxListJson[0], DefsJsonKey.FriendshipItemExeUse.FriendshipMaxList.VOICE_ASSET_URL);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
