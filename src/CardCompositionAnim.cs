/*
 * Plays the composition result animation. openScene reads the cached base card type and server
 * result, then loads the material thumbnails and the base image for either a card or an equipment
 * result. It also picks the success text sprite from the result code and registers the animator's
 * event callbacks. openAnimation then plays the animator state for the type, waits for it to end
 * and opens the result screen, while the event callbacks play the success sound and one move sound
 * per material.
 */
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc;
using Extensions;
using UnityEngine;
using UnityEngine.UI;

/**
 * カード合成演出のクラス
 *
 * @class
 * @extends {MonoBehaviourBase}
 */
public class CardCompositionAnim : MonoBehaviourBase
{
    [SerializeField] private Animator _animator;
    [SerializeField] private CardCompositionAnimBaseChara _baseChara;
    [SerializeField] private CardCompositionAnimBaseChara _baseEquipment;
    [SerializeField] private List<CardCompositionAnimMaterialThumbnail> _thumbnailList;
    [SerializeField] private Image _charaImage;
    [SerializeField] private Image _successTextImage;

    /// <summary>
    /// Result code from the response, which selects both the success sound and the text sprite,
    /// where ToString("00") pads it so result 1 loads tx_success_01.
    /// </summary>
    private int _compResult;

    /// <summary>
    /// Set only in openScene and used to choose the load branch and the animator state, so
    /// startAnimation must run after openScene.
    /// </summary>
    private Defs.CardType _cardType;
    //! 合成素材のカードIDリスト
    private List<int> _mtrlCardIdList = new List<int>();

    /**
     * 画面遷移
     *
     * {@inheritdoc}
     * @override
     * @return {IEnumerator}
     */
    public override IEnumerator openScene()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);

        //! サムネイル画像を初期化
        CommonObject.Instance._ThumbnailSpriteManager.initialize();

        _cardType = CardCompositionCache.getCardType();

        // The cast requires the cached result to be a string-keyed dictionary and throws
        // otherwise.
        Dictionary<string, object> json = (Dictionary<string, object>)Cache.getInstance().get(DefsCache.ApiResultData.CARD_COMPOSITION_RESULT);

        if (_cardType == Defs.CardType.CARD) {
            _mtrlCardIdList = JsonObject.GetListIntegerJsonDicForKey(json, DefsJsonKey.CardComposition.CardCompositionAnim.MTRL_CARD_ID_LIST);

            // The thumbnails must be loaded here because setSprite reads them from the card asset
            // bundle manager.
            yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, _mtrlCardIdList, true));
            {
                int i = 0;
                // Material n goes to _thumbnailList[n], so the list needs at least as many entries
                // as there are materials.
                foreach (int cardId in _mtrlCardIdList) {
                    CardCompositionMaterialModel model = new CardCompositionMaterialModel(cardId);
                    _thumbnailList[i].setSprite(model);
                    i++;
                }
            }

            CardCompositionBaseModel baseModel = new CardCompositionBaseModel();
            baseModel.DeSerialize(json);
            // The texture is loaded first, and setSprite then fetches it from ResourceManager by
            // the same path.
            yield return StartCoroutine(ResourceManager.loadTexture(baseModel._cardImagePath));
            {
                _baseChara.setSprite(baseModel);
            }
        } else {
            //! 合成後のカードが武器・防具の場合の処理
            CacheMasterDataManager.setEquipmentMasterDataList(json);
            // In this branch the list holds equipment IDs.
            _mtrlCardIdList = JsonObject.GetListIntegerJsonDicForKey(json, DefsJsonKey.Equipment.MTRL_EQUIPMENT_ID_LIST);

            yield return StartCoroutine(CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentThumbnail, _mtrlCardIdList, true));

            // Yielding the enumerator runs it inside this coroutine, so the sprite list is ready
            // before setEquipSprite reads it.
            yield return CommonObject.Instance._ThumbnailSpriteManager.setEquipThumbnailSpriteList(_mtrlCardIdList);
            {
                int i = 0;
                foreach (int cardId in _mtrlCardIdList) {
                    _thumbnailList[i].setEquipSprite(cardId);
                    i++;
                }
            }

            {
                //! 合成後のカードが武器・防具の場合の処理
                int equipmentId = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(json, DefsJsonKey.Equipment.DETAIL), DefsJsonKey.Equipment.EQUIPMENT_ID);
                // The master comes from the equipment master data cached from this response just
                // above, and its asset URL is registered before the detail bundle is loaded.
                var master = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(equipmentId);
                AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, JsonObject.GetStringForKey(master, DefsJsonKey.Equipment.ASSET_URL).ToString());
                yield return StartCoroutine(CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, equipmentId, true));
                _baseEquipment.setSprite(EquipmentAssetBundleManager.getCardDetailSprite(equipmentId));
            }
        }

        //! 合成結果を保持する
        _compResult = JsonObject.GetIntegerForKey(json, DefsJsonKey.CardComposition.CardCompositionAnim.COMP_RESULT);

        //! 表示するテキスト画像を取得する
        _successTextImage.sprite = Resources.Load<Sprite>("CardCompositionAnim/tx_success_" + _compResult.ToString("00"));

        //! アニメーションイベントを設定する
        var animationEventController = _animator.gameObject.GetComponent<AnimationEventController>();
        // Dictionary.Add throws on an existing key, so this registration can happen only once per
        // controller, and the animator calls these callbacks by name from its events.
        animationEventController._callbackDict.Add("playSuccessSE", playSuccessSE);
        animationEventController._callbackDict.Add("playThumbnailMoveSE", playThumbnailMoveSE);
    }

    /**
     * 合成演出を開始する
     *
     * @override
     * @return {IEnumerator}
     */
    public override IEnumerator openAnimation()
    {
        // Started without being awaited, so openAnimation returns after one yield while the
        // animation plays on.
        StartCoroutine(startAnimation());
        yield return true;
    }

    /**
     * 合成演出を再生する
     *
     *
     * @return {IEnumerator}
     */
    public IEnumerator startAnimation()
    {
        if (_cardType == Defs.CardType.CARD) {
            _animator.CrossFade("CompositionSuccess", 0.0f);
        } else {
            _animator.CrossFade("CompositionSuccessEquip", 0.0f);
        }

        // The body yields before the first check, so the state info is read only after the
        // animator has spent a frame in the new state.
        do {
            yield return null;
        }
        while ( isPlayAnimation() );

        // Reached once the state's normalized time reaches 1.
        SingletonMonoBehaviour< SceneManager >.Instance.pushScene( SceneManager.Scenes.CardCompositionResult );
    }

    /**
     * アニメーション再生中かどうかを返す
     *
     * @return {bool} true : 再生中
     *                false : 再生終了
     */
    public bool isPlayAnimation()
    {
        // Reads layer 0 only, and because normalizedTime counts completed loops, a value below 1
        // means the first pass is still running.
        return ( _animator.GetComponent< Animator >().GetCurrentAnimatorStateInfo( 0 ).normalizedTime < 1.0f ) ? true : false;
    }

    /**
     * 結果画面へ遷移する
     *
     */
    public void onClick()
    {
        // Opens the same result screen that startAnimation opens when the animation ends.
        SingletonMonoBehaviour< SceneManager >.Instance.pushScene( SceneManager.Scenes.CardCompositionResult );
    }

    /**
     * 合成成功時SEを演出に合わせて再生する
     */
    public void playSuccessSE()
    {
        // Result code 1 plays se_009, and every other code plays se_010.
        DefsSound.SE se  = ( _compResult == 1 ) ? DefsSound.SE.se_009 : DefsSound.SE.se_010;
        SingletonMonoBehaviour< SoundManager >.Instance.playSE( se );
    }

    /**
     * サムネイルが移動する際のSEを演出に合わせて再生する
     */
    public void playThumbnailMoveSE()
    {
        // Runs as a coroutine, so the animation event returns at once while the sounds follow.
        StartCoroutine( playThumbnailMove() );
    }

    /**
     * サムネイルが移動するSEを再生する
     *
     * @return {IEnumerator}
     */
    public IEnumerator playThumbnailMove()
    {
        // Plays one se_007 per material, five frames apart, so with 3 materials the sound plays on
        // frames 0, 5 and 10 and the coroutine ends after frame 15.
        for ( int count = 0 ; count < _mtrlCardIdList.Count ; count++ ) {
            SingletonMonoBehaviour< SoundManager >.Instance.playSE( DefsSound.SE.se_007 );
            for ( int i = 0 ; i < 5 ; i++ ) {
                yield return null;
            }
        }
    }
}
