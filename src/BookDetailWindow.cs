/*
 * Shows a card's detail popup. SetData loads the card's detail and voice asset bundles, fills the
 * name, level and voice-actor texts, picks the voice button sprite, opens the status tab and plays
 * the open animation. The two tab handlers switch which of the status and profile views is active,
 * and each passes the same stored model to the view it shows. The close, scenario and voice
 * handlers use the model kept by SetData and the animator fetched in Start, so SetData must have
 * run after Start before any of them is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BookDetailWindow : MonoBehaviour {
    [SerializeField]
    private Camera _popupCamera;

    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text _level;

    [SerializeField]
    private Image _touchProtection;

    [SerializeField]
    private GameObject _detailWindow;

    [SerializeField]
    private Image _statusButtonImage;
    [SerializeField]
    private Text _statusButtonText;
    [SerializeField]
    private Image _profileButtonImage;
    [SerializeField]
    private Text _profileButtonText;

    [SerializeField]
    private BookStatusView _statusView;
    [SerializeField]
    private BookProfileDetailView _profileView;

    [SerializeField]
    private DetailCardImageView _cardImageView;

    [SerializeField]
    private Image _voiceButtonImage;
    [SerializeField]
    private Text _cvText;

    private CardBookDetailModel _model;

    /// <summary>
    /// The protection image stays enabled from the start of SetData until OnCloseDetailWindow turns
    /// it off.
    /// </summary>
    public bool _SetProtectionEnabled {
        get {
            return _touchProtection.enabled;
        }
        set {
            _touchProtection.enabled = value;
        }
    }

    /// <summary>
    /// Index of the next voice to play. Only OnClickVoiceButton changes it, so it carries over
    /// between SetData calls.
    /// </summary>
    private int _voiceIndex = 0;

    private Animator _animator;
    private void Start() {
        // アニメーター取得
        _animator = gameObject.GetComponent<Animator>();
    }

    public IEnumerator SetData(CardBookDetailModel model) {
        _SetProtectionEnabled = true;

        this._model = model;
        //詳細アセットをセット
        AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.CardDetail, this._model._cardAssetUrl);
        yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardDetail, this._model._card_id, true));
        yield return StartCoroutine(_cardImageView.setCardImage(model._card_id, 0));

        AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.CardVoice, model._voiceAssetUrl);
        yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardVoice, model._card_id, true));

        _name.text = model._cardName;
        // The level text is the shared level label followed by the number, so level 12 gives that
        // label then "12".
        _level.text = DefsStr.ConceptName.LEVEL + model._level.ToString();

        _cvText.text = model._cv_name;


        Sprite[] sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
        // A null or empty voice URL picks the grey sound button sprite, and any other URL picks
        // the blue one; the sprite is looked up by name in the common atlas.
        string imgName = string.IsNullOrEmpty(this._model._voiceAssetUrl) ?
            DefsClient.CommonSpriteNames.BUTTON_SOUND_GREY :
            DefsClient.CommonSpriteNames.BUTTON_SOUND_BLUE;
        this._voiceButtonImage.sprite = System.Array.Find(sprites, (Sprite sprite) => {
            return sprite.name.Equals(imgName);
        });

        //ステータスビューを表示
        OnClickStatus();

        _popupCamera.gameObject.SetActive(true);

        // A fade time of zero switches straight to the open state.
        _animator.CrossFade("BookCardWindowanim_Open", 0.0f);
        _detailWindow.SetActive(true);
        yield return true;
    }

    public void OnCloseDetailWindow() {
        SingletonMonoBehaviour<SoundManager>.Instance.stopVoice();
        _animator.CrossFade("BookCardWindowanim_Close", 0.0f);
        _SetProtectionEnabled = false;
    }

    /// <summary>
    /// プロフィールタブ
    /// </summary>
    public void OnClickProfile() {
        // Marks the profile tab active with "btn_tab_on" and the same text color OnClickStatus
        // gives its own active tab, then marks the status tab inactive. The common atlas is loaded
        // again on every click.
        Sprite[] spriteList = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
        _profileView.gameObject.SetActive(true);
        _profileButtonImage.sprite = System.Array.Find(spriteList, (Sprite sprite) => {
            return sprite.name.Equals("btn_tab_on");
        });
        _profileButtonText.color = new Color(0.0044444446f, 0.33333334f, 0.8844444f);

        _profileView.SetData(this._model);

        _statusView.gameObject.SetActive(false);
        _statusButtonImage.sprite = System.Array.Find(spriteList, (Sprite sprite) => {
            return sprite.name.Equals("btn_tab_off");
        });
        _statusButtonText.color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// ステータスタブ
    /// </summary>
    public void OnClickStatus() {
        Sprite[] spriteList = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
        _profileView.gameObject.SetActive(false);
        _profileButtonImage.sprite = System.Array.Find(spriteList, (Sprite sprite) => {
            return sprite.name.Equals("btn_tab_off");
        });
        _profileButtonText.color = new Color32(255, 255, 255, 255);

        _statusView.gameObject.SetActive(true);
        _statusButtonImage.sprite = System.Array.Find(spriteList, (Sprite sprite) => {
            return sprite.name.Equals("btn_tab_on");
        });
        _statusButtonText.color = new Color(0.0044444446f, 0.33333334f, 0.8844444f);

        // The status view is refilled from the stored model every time this tab is chosen.
        _statusView.SetData(this._model);
    }

    public void GotoSinario() {
        SingletonMonoBehaviour<SoundManager>.Instance.stopVoice();
        // The character id is put in the cache before the scenario scene is pushed.
        Cache.getInstance().set(DefsCache.ScenarioSelect.CHARACTER_ID, _model._charactor_id);
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ScenarioCharacterEpisord);
    }

    public void OnClickVoiceButton() {
        SingletonMonoBehaviour<SoundManager>.Instance.playVoiceByCardSerif(this._model._card_id, (Defs.CardVoiceKey)_voiceIndex);
        _voiceIndex++;
        // The index wraps to zero at the serif list's count: with three serifs, clicks play voices
        // 0, 1, 2, then 0 again.
        if(_voiceIndex >= _model._serifList.Count) {
            _voiceIndex = 0;
        }
    }
}
