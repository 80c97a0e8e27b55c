/*
 * Plays the gacha reveal sequence for the pull results stored in Cache under the gacha result key,
 * then pushes the GachaResult scene. openAnimation turns each entry of the result's unit list into
 * a card or equipment model. startGachaAnimation then runs the new-member intro, the book-come
 * clip for the first result only, and a shine clip and a profile clip for every result. Each clip
 * starts with a zero-length CrossFade and is awaited by waitAnimation. touch() flips the shared
 * _isSkip and _isWaitTouch flags that those waits and the touch loops poll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.Equipment;
using CardMaster = Torrenia.Fc.Master.CardMaster;
using Torrenia.Fc.Master;

/// <summary>
/// Besides its coroutines, it is driven from outside through touch() for screen touches and
/// onClickSkipButton for the skip button.
/// </summary>
public class GachaAnimation : MonoBehaviourBase
{
    /// <summary>ガチャアニメーション状態</summary>
	private enum GachaAnimationState
    {
        /// <summary>新メンバー登場</summary>
        NewMember = 0,
        
        /// <summary>本が現れる</summary>
        BookCome,
        
        /// <summary>本が光る</summary>
        BookShine,
        
        /// <summary>キャラクター紹介文</summary>
        CharaProfileOpen,
    };
    
    /// <summary>
    /// Clips are played by state name, built from a prefix plus a color name or a display rarity,
    /// so each such combination must exist as a state in this controller.
    /// </summary>
    [SerializeField]
    private Animator _animator;
    
    [SerializeField]
    private Image _bookImg;
    
    [SerializeField]
    private Image _bookImg2;
    
    [SerializeField]
    private Image _bookCoverImg;
    
    [SerializeField]
    private Image _welcomeTextImg;
    
    [SerializeField]
    private Image _charaImg;
    
    [SerializeField]
    private Image _equipImg;
    
    [SerializeField]
    private Image _charaSSRImg;
    
    [SerializeField]
    private Image _charaNameImg;
    
    [SerializeField]
    private Image _charaBackBgImg;
    
    [SerializeField]
    private Image _elementSymbolImageSmall;
    
    [SerializeField]
    private Image _elementSymbolImageMiddle;
    
    [SerializeField]
    private Image _elementSymbolImageLarge;
    
    [SerializeField]
    private Image _newIcon;
    
    [SerializeField]
    private Image _newIconEffect;
    
    /// <summary>
    /// Set true when a clip that ends in a pause starts; the driving coroutine spins until touch()
    /// clears it, so a touch made while the clip still plays already releases the pause.
    /// </summary>
    private bool _isWaitTouch;
    
    /// <summary>
    /// Cleared at the start of each shine and profile step and set by touch() during BookShine,
    /// which lets waitAnimation stop early for non-SSR results.
    /// </summary>
    private bool _isSkip;
    
    private GachaAnimationState _state;

    /// <summary>
    /// Filled by openAnimation in the order of the result's unit list, which is the order the
    /// reveals play in.
    /// </summary>
    private List<GachaEmitModel> _modelList = new List<GachaEmitModel>();

    /// <summary>
    /// Builds the models, then starts the sequence as its own coroutine, so this method ends after
    /// one step without waiting for the reveals.
    /// </summary>
    public override IEnumerator openAnimation()
    {
        // 引いた分だけ演出モデルを作る
        foreach (Dictionary<string, object> item in JsonObject.GetListJsonDicForKey((Dictionary<string, object>)Cache.getInstance().get(DefsCache.ApiResultData.GACHA_RESULT), DefsJsonKey.GachaResult.UNIT_LIST)) {
            // A gacha type of "E" gives an equipment model and any other value gives a card model;
            // DeSerialize then fills it from the entry and the master data.
            GachaEmitModel model = GachaEmitModel.CreateInstance(JsonObject.GetStringForKey(item, DefsJsonKey.GachaResult.GACHA_TYPE));
            model.DeSerialize(item);
            _modelList.Add(model);
        }
        StartCoroutine(startGachaAnimation());
        yield return true;
    }
    
    /// <summary>ガチャアニメスタート</summary>
	private IEnumerator startGachaAnimation() {
        bool isFirst = true;

        _isWaitTouch = false;
        // All returns true for an empty list, so with no results the equipment welcome text is
        // used as well.
        if (_modelList.All((model) => model._type == Defs.CardType.Equipment)) {
            _welcomeTextImg.sprite = Resources.Load<Sprite>("GachaAnim/tx_gachastart_gurashu");
        }
        yield return StartCoroutine(startNewMemberAnimation());

        foreach (GachaEmitModel model in _modelList) {
            setBookImage(model);
            // Only the first result gets the book-come clip; that clip sets _isWaitTouch, so the
            // loop below holds until the player touches.
            if (isFirst) {
                yield return StartCoroutine(startBookComeAnimation(model));
                while (_isWaitTouch && isFirst != false) {
                    yield return null;
                }
				isFirst = false;
            }
            // Every result then plays shine and profile; the profile step sets _isWaitTouch again,
            // so each result waits for a touch before the next one begins.
            yield return StartCoroutine(startBookShineAnimation(model));
            yield return StartCoroutine(startCharaProfileOpenAnimation(model));
            while (_isWaitTouch) {
                yield return null;
            }
        }

        toGachaResultScene();
    }
    
    /// <summary>「神楽所属の新メンバーが~」アニメ再生</summary>
	private IEnumerator startNewMemberAnimation()
    {
        _state = GachaAnimationState.NewMember;
        // A transition time of zero switches to the clip at once.
        _animator.CrossFade("newMember", 0);
        
        // Passing SSR makes waitAnimation ignore _isSkip, so this intro always runs to its end.
        yield return StartCoroutine(waitAnimation(CardRarity.SSR));
    }
    
    /// <summary>ガチャあり本が出てくるアニメ再生</summary>
	private IEnumerator startBookComeAnimation(GachaEmitModel model)
    {
        _state = GachaAnimationState.BookCome;
        // The state name takes the GachaRarity name of the model's color, so it reads BookCome_
        // followed by that enum name.
        _animator.CrossFade("BookCome_" + model._Color.ToString(), 0);
        _isWaitTouch = true;
        
        yield return StartCoroutine(waitAnimation(CardMasterModel.getGachaAnimRarity(model._rarity)));
    }
    
    /// <summary>ガチャありキャラのDB上の属性依存の画像をSpriteSheetから指定して使います</summary>
	private void setBookImage(GachaEmitModel model)
    {
        // Cover and page sprites are loaded from Resources at prefix + color name + "_1" or "_2".
        // The prefix differs between card and equipment models, and both page images share the
        // "_2" sprite.
        _bookCoverImg.sprite = Resources.Load<Sprite>(model.ResoucesPrefix + model._Color.ToString() + "_1");
        
        Sprite sprite = Resources.Load<Sprite>(model.ResoucesPrefix + model._Color.ToString() + "_2");

        _bookImg.sprite = sprite;
        _bookImg2.sprite = sprite;
    }
    
    /// <summary>光ってキャラが出てくるアニメ再生</summary>
	private IEnumerator startBookShineAnimation(GachaEmitModel model)
    {
        _isSkip = false;
        // The clip is picked by the display rarity from getGachaAnimRarity, not by the raw master
        // rarity.
        _animator.CrossFade("BookShine_" + CardMasterModel.getGachaAnimRarity(model._rarity), 0);
        // touch() checks this state to allow skipping the shine clip.
        _state = GachaAnimationState.BookShine;
        
        yield return StartCoroutine(waitAnimation(CardMasterModel.getGachaAnimRarity(model._rarity)));
    }
    
    /// <summary>キャラクター表示部分＋属性名称、背景アニメ</summary>
	private IEnumerator startCharaProfileOpenAnimation(GachaEmitModel model)
    {
        // Resetting _isSkip keeps a skip touched during the shine from shortening the profile
        // clip.
        _isSkip = false;
        
        if (model._type == Defs.CardType.Equipment) {
            // Equipment shows only _equipImg, with both character images hidden, and takes its
            // name image from the equipment's path.
            GachaEquipmentModel equip = model as GachaEquipmentModel;
            
            _charaImg.enabled = false;
            _equipImg.enabled = true;
            _charaSSRImg.enabled = false;
            _equipImg.sprite = EquipmentAssetBundleManager.getCardDetailSprite(equip._equipmentId);
            _charaNameImg.sprite = ResourceManager.getSprite(equip._equipmentNameImagePath);
        } else {
            GachaCardModel card = model as GachaCardModel;
            
            _equipImg.enabled = false;
            
            // Non-SSR characters load their full-body art from an asset bundle, which spans
            // frames; SSR characters use the home foreground sprite directly.
            if (CardMasterModel.getGachaAnimRarity(card._rarity) != CardRarity.SSR) {
                _charaImg.enabled = true;
                _charaSSRImg.enabled = false;
                yield return StartCoroutine(SetPlayerBodySprite(card._cardId));
            } else {
                _charaImg.enabled = false;
                _charaSSRImg.enabled = true;
                _charaSSRImg.sprite = CardAssetBundleManager.getHomeForeGroundSprite(card._cardId);
            }
        
            _charaNameImg.sprite = ResourceManager.getSprite(card._cardNameImagePath);
        }
        
        setElementImages(model);
        // The new icon and its effect are shown or hidden together, following the model's new
        // flag.
        _newIcon.enabled = model._newFlg ? true : false;
        _newIconEffect.enabled = _newIcon.enabled;

        _state = GachaAnimationState.CharaProfileOpen;
        _animator.CrossFade("CharaProfileOpen_" + CardMasterModel.getGachaAnimRarity(model._rarity), 0);
        // This pause is released by touch(), whether the touch comes during the clip or after it
        // ends.
        _isWaitTouch = true;

        yield return StartCoroutine(waitAnimation(CardMasterModel.getGachaAnimRarity(model._rarity)));
    }

    /// <summary>ガチャあり属性名称及び背景を設定します。</summary>
	private void setElementImages(GachaEmitModel model)
    {
        // The symbols are set first because the background step may hide them again for SR and for
        // SSR equipment, and that override has to run last.
        setElementSymbol(model);
        setElementBackground(model);
    }
    
    /// <summary>ガチャあり属性名称アセットデータを表示します</summary>
	private void setElementSymbol(GachaEmitModel model)
    {
        // If no atlas sprite is named zokusei_ plus the element text, all three symbol sizes are
        // hidden rather than keeping the previous result's sprite.
        Sprite[] sprites = Resources.LoadAll<Sprite>("GachaAnim/GachaanimAtlas");
        Sprite symbol_sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("zokusei_" + model.GetElementText()));
        
        if (symbol_sprite != null) {
            _elementSymbolImageSmall.sprite = symbol_sprite;

            _elementSymbolImageMiddle.sprite = symbol_sprite;

            _elementSymbolImageLarge.sprite = symbol_sprite;
            
            _elementSymbolImageSmall.enabled = true;

            _elementSymbolImageMiddle.enabled = true;

            _elementSymbolImageLarge.enabled = true;
        } else {
            _elementSymbolImageSmall.enabled = false;
            
            _elementSymbolImageMiddle.enabled = false;

            _elementSymbolImageLarge.enabled = false;
        }
    }

    /// <summary>レアリティ依存のガチャ演出付き背景アセットデータを表示します</summary>
	private void setElementBackground(GachaEmitModel model)
    {
        Sprite[] sprites = Resources.LoadAll<Sprite>("GachaAnim/GachaanimAtlas");
        // Maps the raw master rarity to a display rarity; the switch handles N, R, SR and SSR, and
        // any other value leaves the background unchanged.
        CardRarity rarity = CardMasterModel.getGachaAnimRarity(model._rarity);

        switch (rarity) {
            case CardRarity.N:
            case CardRarity.R:
                // N and R use a tiled atlas sprite named by GetBgName; for example, a Fighter card
                // with rarity 20 gives gacha_bg_fighter_R.
                _charaBackBgImg.type = Image.Type.Tiled;
                _charaBackBgImg.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals(model.GetBgName()));
                break;
            case CardRarity.SR:
                // SR hides the symbols set just before and loads the background through the
                // background asset bundle manager.
                _elementSymbolImageSmall.enabled = false;
                
                _elementSymbolImageMiddle.enabled = false;

                _elementSymbolImageLarge.enabled = false;
                
                _charaBackBgImg.type = Image.Type.Simple;
                _charaBackBgImg.sprite = GachaBackgroundAssetBundleManager.getSprite(model);
                break;
            case CardRarity.SSR:
                // For SSR only equipment changes the background and the symbols; an SSR character
                // keeps whatever the background image already holds.
                if (model._type == Defs.CardType.Equipment) {
                    _elementSymbolImageSmall.enabled = false;
                
                    _elementSymbolImageMiddle.enabled = false;

                    _elementSymbolImageLarge.enabled = false;

                    _charaBackBgImg.type = Image.Type.Simple;
                    _charaBackBgImg.sprite = GachaBackgroundAssetBundleManager.getSprite(model);
                }
                break;
        }
    }
    
    /// <summary>プレイヤーの全身イラストをセットします</summary>
	private IEnumerator SetPlayerBodySprite(int cardId)
    {
        CardAssetBundleManager cardAssetBundleManager = Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager;
        AssetBundleUseBase.AssetBundleDataKey key = AssetBundleUseBase.AssetBundleDataKey.FullBody;

        CardMasterData master = CardMaster.GetMasterByCardId(cardId);
        // The card's full-body URL is registered in the bundle cache under the FullBody key before
        // the load, and the sprite is read between the load and the unload.
        AssetBundleCache.setCache(key, master.CardFullBodyAssetUrl);
        yield return StartCoroutine(cardAssetBundleManager.load(key, cardId, false));

        _charaImg.sprite = CardAssetBundleManager.getFullBodySprite(cardId);

        cardAssetBundleManager.unload(key, cardId, true);
    }
    
    /// <summary>アニメーション終了を待つ</summary>
	private IEnumerator waitAnimation(CardRarity rarity)
    {
        // The do-while yields one frame after the CrossFade call before the first check. It keeps
        // waiting while the clip is under one full play and either no skip was asked for or the
        // rarity is SSR; at normalized time 0.4 with _isSkip set, an SR wait ends but an SSR wait
        // goes on.
        do {
            yield return null;
        } while (isPlayAnimation() && (!_isSkip || rarity == CardRarity.SSR));
     
        yield return true;
    }
    
    /// <summary>アニメ再生中判定</summary>
	private bool isPlayAnimation()
    {
        // Only layer 0 is read; normalizedTime reaches 1.0 at the end of one play of the current
        // state.
        return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f ? true : false;
    }
    
    /// <summary>アニメスキップ処理用</summary>
	public void touch()
    {
        // A skip counts only during BookShine, where it also stops the sound effect that is
        // playing.
        if (_state == GachaAnimationState.BookShine) {
            _isSkip = true;
            
            SingletonMonoBehaviour<SoundManager>.Instance.stopSE();
        }
        
        // The sound plays only when a pause was pending, while _isWaitTouch is cleared in every
        // case.
        if (_isWaitTouch) {
            SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_006);
        }
        
        _isWaitTouch = false;
    }
    
    /// <summary>ガチャ結果にシーンを遷移</summary>
	private void toGachaResultScene()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.GachaResult);
    }
    
    /// <summary>
    /// Goes to the result scene directly, without waiting for the running reveal coroutines.
    /// </summary>
    public void onClickSkipButton()
    {
        toGachaResultScene();
    }
}
