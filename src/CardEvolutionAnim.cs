/*
 * Plays the card or equipment evolution animation and then moves on to the evolution result scene.
 * openScene reads the cached evolution API result and caches master data for the chosen type. It
 * parses the result into an ExeUserCardEvo, loads the base and evolved images and the material
 * item sprites, then registers the silhouette callback on the animator's event controller.
 * openAnimation starts startAnimation, which cross-fades to a rarity-based state, polls until that
 * state finishes and pushes the result scene; onClick pushes the same scene on a tap. The card
 * type set at the start of openScene is read by setCacheMaster, loadTexture and setSprite, so it
 * must be set before they run.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カード進化演出メインクラス
/// </summary>
public class CardEvolutionAnim : MonoBehaviourBase {

    #region Serialize field

    /// <summary>
    /// 進化前のカード画像
    /// </summary>
    [SerializeField] private Image _baseCharaImage;

    /// <summary>
    /// 進化後のカード画像
    /// </summary>
    [SerializeField] private Image _evoCharaImage;

    /// <summary>
    /// エフェクト用のimage
    /// </summary>
    [SerializeField] private Image _evoNavigation;

    /// <summary>
    /// Replaces the navigation effect sprite, but only when the evolving item is equipment.
    /// </summary>
    [SerializeField] private Sprite _equipNaviSprite;

    /// <summary>
    /// Icon slots filled in order, one per material item id, so there must be at least as many
    /// slots as material items or the list index goes out of range.
    /// </summary>
    [SerializeField] private List<Image> _materialList;

    /// <summary>
    /// 抜きマテリアル
    /// </summary>
    [SerializeField]
    private Material _silhouetteMaterial;

    /// <summary>
    /// Cross-faded to the evolution state and polled for its progress; its GameObject also carries
    /// the AnimationEventController that receives the silhouette callback.
    /// </summary>
    [SerializeField]
    private Animator _animator;

    #endregion

    #region Private variable

    /// <summary>
    /// Built in openScene and read by startAnimation, so openScene has to finish before the
    /// animation starts.
    /// </summary>
    private ExeUserCardEvo _exeUserCardEvo;

    private Defs.CardType _cardType;

    #endregion

    public override IEnumerator openScene()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu();

        _cardType = CardCompositionCache.getCardType();
        // The result scene reads this same cached entry again to build its window.
        var json = (Dictionary<string, object>)Cache.getInstance().get(DefsCache.ApiResultData.CARD_EVOLUTION_RESULT);

        // Must run before DeSerialize, which looks up the base and evolved master records by id in
        // the cache filled here.
        setCacheMaster(json);

        _exeUserCardEvo = new ExeUserCardEvo(_cardType);
        _exeUserCardEvo.DeSerialize(json);

        // The textures have to finish loading before setSprite asks the resource or asset bundle
        // managers for the sprites.
        yield return StartCoroutine(loadTexture());
        setSprite();

        yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, _exeUserCardEvo._materialItemList));

        // count pairs each material item id with the next Image slot; slots past the item count
        // keep whatever state the prefab gave them.
        int count = 0;
        foreach (int tmp in _exeUserCardEvo._materialItemList)
        {
            _materialList[count].gameObject.SetActive(true);
            _materialList[count].sprite = ItemAssetBundleManager.getSprite(tmp);
            _materialList[count].enabled = true;
            count++;
        }

        // 抜き画像差し替えコールバックをセット
        _animator.GetComponent<AnimationEventController>()._callbackDict.Add("changeSilhouette", changeSilhouette);

        // 装備なら左右のエフェクトを変更
        if (_cardType == Defs.CardType.Equipment)
        {
            _evoNavigation.sprite = _equipNaviSprite;

            // 装備の画像は左右に余白があるため少し拡大
            _baseCharaImage.SetNativeSize();
            _evoCharaImage.SetNativeSize();
            _baseCharaImage.rectTransform.sizeDelta *= 0.8f;
            _evoCharaImage.rectTransform.sizeDelta *= 0.8f;
        }
    }

    private void setCacheMaster(Dictionary<string, object> json)
    {
        if (_cardType == Defs.CardType.Card)
        {
            CacheMasterDataManager.setCardRelatedMasterDataList(json);
        }
        else
        {
            CacheMasterDataManager.setEquipmentMasterDataList(json);
        }
    }

    private IEnumerator loadTexture()
    {
        if (_cardType == Defs.CardType.Card)
        {
            yield return StartCoroutine(ResourceManager.loadTexture(_exeUserCardEvo._baseCardImagePath));
            yield return StartCoroutine(ResourceManager.loadTexture(_exeUserCardEvo._evoCardImagePath));
        }
        else
        {
            AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, _exeUserCardEvo._baseCardImagePath);
            AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, _exeUserCardEvo._evoCardImagePath);
            yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, _exeUserCardEvo._baseCardId));
            yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, _exeUserCardEvo._evoCardId));
        }
    }

    /// <summary>
    /// ダウンロードファイルから取得した画像をセット
    /// </summary>
    private void setSprite()
    {
        if (_cardType == Defs.CardType.Card)
        {
            _baseCharaImage.sprite = ResourceManager.getSprite(_exeUserCardEvo._baseCardImagePath);
            _evoCharaImage.sprite = ResourceManager.getSprite(_exeUserCardEvo._evoCardImagePath);
        }
        else
        {
            _baseCharaImage.sprite = EquipmentAssetBundleManager.getCardDetailSprite(_exeUserCardEvo._baseCardId);
            _evoCharaImage.sprite = EquipmentAssetBundleManager.getCardDetailSprite(_exeUserCardEvo._evoCardId);
        }
    }

    /// <summary>
    /// シーン開始時のアニメーションを開始
    /// </summary>
    /// <returns></returns>
    public override IEnumerator openAnimation()
    {
        // Not waited on, so openAnimation completes after one yield while the animation keeps
        // running in its own coroutine.
        StartCoroutine(startAnimation());
        yield return true;
    }

    /// <summary>
    /// アニメーション開始からシーン終了まで
    /// </summary>
    /// <returns></returns>
    public IEnumerator startAnimation()
    {
        // A transition time of 0 switches to the chosen state at once instead of blending.
        _animator.CrossFade(_exeUserCardEvo.getAnimationName(), 0f);

        // The do-while waits at least one frame, so the state entered by CrossFade is the one
        // whose progress is read.
        do
        {
            yield return null;
        }
        while (isPlayAnimation());

        // Reached once layer 0's normalized time reaches 1, i.e. the first pass of the state has
        // finished.
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardEvolutionResult);
    }

    /// <summary>
    /// アニメーション実行中か
    /// true: 実行中
    /// </summary>
    /// <returns></returns>
    public bool isPlayAnimation()
    {
        // Reads layer 0 only; normalizedTime below 1 means the current state has not finished its
        // first pass.
        return _animator.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 1f ? true : false;
    }

    /// <summary>
    /// Nothing to release when leaving; completes after a single step.
    /// </summary>
    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        yield return true;
    }

    /// <summary>
    /// タップされた時に結果画面遷移
    /// </summary>
    public void onClick()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardEvolutionResult);
    }

    public void changeSilhouette()
    {
        // Only the base image gets the silhouette material; the evolved image keeps its own.
        _baseCharaImage.material = _silhouetteMaterial;
    }

    /// <summary>
    /// This and the two methods after it each play one fixed sound effect through the SoundManager
    /// singleton.
    /// </summary>
    public void playTrainingStartSE()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_011);
    }

    public void playFlareSE()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_012);
    }

    public void playArrivalEvolutionUnitSE()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_006);
    }
}
