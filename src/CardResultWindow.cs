/*
 * Fills a card composition result screen from a CardResultWindowModel, then sends the player
 * onward when OK is pressed. setCompositionResult is the entry coroutine. It stores the process
 * type read from CardCompositionCache along with the model, and hides the rows that do not apply
 * to that process. It then writes each stat either as plain text or as a blue value followed by a
 * pink "(+n)" gain, waits for the card artwork to load from an asset bundle, and picks a limit
 * break badge from the thumbnail atlas. OnClickOK reads the same stored type to clear cached
 * composition data and choose the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using Common;
using Torrenia.Fc;

/// <summary>
/// カード合成のリザルト画面の制御クラス
/// </summary>
public class CardResultWindow : MonoBehaviour {

    [SerializeField] private Text _nameText;

    [SerializeField] private Text _levelText;

    [SerializeField] private Text _attackText;

    [SerializeField] private Text _defenseText;

    [SerializeField] private Text _speedText;

    [SerializeField] private Text _costText;

    [SerializeField] private Text _techniqueText;

    [SerializeField] private Text _evadeText;

    [SerializeField] private Text _dearDegree;

    [SerializeField] private Text _dearLimitBreakCount;

    [SerializeField] private Text _levelMaxLevel;

    [SerializeField] private Text _cardSkillNameText;

    [SerializeField] private Text _cardSkillLevelText;

    [SerializeField] private Text _cardSkillEffectText1;

    [SerializeField] private Text _cardSkillEffectText2;

    [SerializeField] private Image _cardImage;

    [SerializeField] private Image _limitBreakImage;

    [SerializeField] private GameObject _objLevel;
    [SerializeField] private GameObject _objAttack;
    [SerializeField] private GameObject _objDefense;
    [SerializeField] private GameObject _objSpeed;
    [SerializeField] private GameObject _objCost;
    [SerializeField] private GameObject _objTechnique;
    [SerializeField] private GameObject _objEvade;
    [SerializeField] private GameObject _objDearDegree;
    [SerializeField] private GameObject _objLimitBreakCount;
    [SerializeField] private GameObject _objLevelMaxLevel;
    [SerializeField] private GameObject _objSkill;
    [SerializeField] private GameObject _objSkillLevel;

    /// <summary>
    /// Grid holding the stat rows; each process type handled in changeResultItems switches its
    /// start axis to vertical.
    /// </summary>
    [SerializeField] private GridLayoutGroup _objCurrentGrid;

    [SerializeField] private ButtonEx _okButton;

    /// <summary>
    /// Composition process type taken from CardCompositionCache; it decides row visibility, which
    /// card id gets its artwork and where OK leads. It is separate from the model's own ResultType,
    /// which decides the dear degree text.
    /// </summary>
    Defs.CompoProcessType _type;

    CardResultWindowModel _model; 

    /// <summary>
    /// Pink marks a gain such as " (+15)" and blue marks the resulting value; both codes are passed
    /// to StringRelation.replaceColorCode.
    /// </summary>
    private readonly string _colorCodePink = "#F63699FF";
    private readonly string _colorCodeBlue = "#014BC7FF";

    /// <summary>
    /// Has to be started as a coroutine because it yields on the artwork load; all text fields are
    /// filled before that wait and the limit break badge after it.
    /// </summary>
    public IEnumerator setCompositionResult( CardResultWindowModel model) {
        
        // _type and _model are both set before changeResultItems runs, because it reads _type and
        // _model._cardType.
        _type = CardCompositionCache.getCompoProcessType();
        _model = model;
        changeResultItems();
        // Each call adds another listener to the OK button.
        _okButton.onClick.AddListener(() => OnClickOK());

        //カード名
        _nameText.text = _model._cardName;

        //現時点での限界の心開度･限界突破数
        if(_model._type == CardResultWindowModel.ResultType.EVOLUTION) {
            // An evolution result shows the base dear value on both sides, e.g. a base of 50 gives
            // "50 / 50"; other results show the character's value over the base, e.g. "30 / 50".
            _dearDegree.text = _model._baseDear + " / " + _model._baseDear;
        } else {
            _dearDegree.text = _model._CharaDear + " / " + _model._baseDear;
        }
        // storageLevel fills both level labels and decides which part is highlighted.
        storageLevel();
        //攻撃力
        if (_model._differenceAttack != 0) {
            _attackText.text = StringRelation.replaceColorCode(_colorCodeBlue, _model._attack.ToString()) + 
                               StringRelation.replaceColorCode(_colorCodePink," (+" + _model._differenceAttack.ToString() + ")" );
        } else {
            _attackText.text = _model._attack.ToString();
        }
        
        //防御力
        if (_model._differenceDefense != 0) {
            _defenseText.text =  StringRelation.replaceColorCode(_colorCodeBlue,_model._defense.ToString()) + 
                                 StringRelation.replaceColorCode(_colorCodePink," (+" + _model._differenceDefense.ToString() + ")" );
        } else {
            _defenseText.text = _model._defense.ToString();
        }
        //速さ
        if (_model._differenceSpeed != 0) {
            _speedText.text =  StringRelation.replaceColorCode(_colorCodeBlue,_model._speed.ToString()) + 
                               StringRelation.replaceColorCode(_colorCodePink," (+" + _model._differenceSpeed.ToString() + ")" );

        } else {
            _speedText.text = _model._speed.ToString();
        }
        //限界突破数
        _dearLimitBreakCount.text = _model._afterLimitBreakCount + " / " + Defs.CARD_LIMITBREAK_MAX_COUNT;
        // For the two limit break process types, the plain "after / max" text set just above is
        // replaced with the gain shown, e.g. base 1 and after 3 give blue "3", pink " (+2)", then
        // " / " and the maximum.
        if(_type == Defs.CompoProcessType.LimitBreak || _type == Defs.CompoProcessType.LimitBreakItem){
            int addCount = _model._afterLimitBreakCount - _model._baseLimitBreakCount;
			string addCountText = " (+" + addCount.ToString() + ")";
			_dearLimitBreakCount.text = 
                    StringRelation.replaceColorCode(_colorCodeBlue, _model._afterLimitBreakCount.ToString())+
                    StringRelation.replaceColorCode(_colorCodePink, addCountText)+" / "+ Defs.CARD_LIMITBREAK_MAX_COUNT 
                    ;

		}


        //カードスキル
        _cardSkillNameText.text = _model._skillName;
        // Hides the skill level row when the skill name is the literal "スキルなし"; the name itself is
        // still written to the label.
        if (_model._skillName == "スキルなし") { _objSkillLevel.SetActive(false); }

        // Same colouring rule as the stats: base skill level 4 and after 6 give blue "6" with pink
        // " (+2)"; no change shows the plain level.
        int difference = _model._afterSkillLevel - _model._baseSkillLevel;
        if(difference != 0) {
            _cardSkillLevelText.text = StringRelation.replaceColorCode(_colorCodeBlue,_model._afterSkillLevel.ToString()) +
                                       StringRelation.replaceColorCode(_colorCodePink," (+" + difference.ToString() + ")" );
        }else {
            _cardSkillLevelText.text = _model._afterSkillLevel.ToString();
        }


        _cardSkillEffectText1.text = _model._skillEffect1;
        _cardSkillEffectText2.text = _model._skillEffect2;

        //技術力・回避
        _evadeText.text = CreateThumbnailNodeController.getParamAlphabet(_model._evade);
        _techniqueText.text = CreateThumbnailNodeController.getParamAlphabet(_model._Technique);

        //コスト
        _costText.text = _model._cost.ToString();
        //先にスプライトをセットしておく
        yield return StartCoroutine(setImageSprite());

		// Loads every sprite under the thumbnail atlas path; Array.Find returns null when no
		// sprite has the wanted name, which leaves the badge image without a sprite.
		Sprite[] sprites = Resources.LoadAll<Sprite> ( DefsClient.AtlasPaths.THUMBNAIL_PATH ); 

        //限界突破のイメージ画像
        if(_model._type != CardResultWindowModel.ResultType.EVOLUTION) {
            if( _model._afterLimitBreakCount >= _model._baselimitMax) {
                _limitBreakImage.sprite = Array.Find(sprites,sprite => sprite.name.Equals("LimitBreak03"));
            }else {
                _limitBreakImage.sprite = Array.Find(sprites,sprite => sprite.name.Equals("LimitBreak" + _model._afterLimitBreakCount.ToString().PadLeft(2,'0')));
            }
        } else {
            if(_model._afterLimitBreakCount >= _model._baselimitMax) {
                _limitBreakImage.sprite = Array.Find(sprites,sprite => sprite.name.Equals("LimitBreak03"));
            }else {
                _limitBreakImage.sprite = Array.Find(sprites,sprite => sprite.name.Equals("LimitBreak" + _model._afterLimitBreakCount.ToString().PadLeft(2,'0')));
            }
        }
    }

    /// <summary>
    /// Only hides objects and never shows them, so rows not listed for a type keep whatever active
    /// state they already had. PowerUp, PowerUpDx, LimitBreak, LimitBreakItem and Evolution all
    /// switch the grid to a vertical start axis; any other type changes nothing.
    /// </summary>
    private void changeResultItems() {
        switch (_type) {
            case Defs.CompoProcessType.PowerUp:
                _objLimitBreakCount.SetActive(false);
                _objCurrentGrid.startAxis = GridLayoutGroup.Axis.Vertical;
                if(_model._cardType == Defs.CardType.Equipment) {
                    _objCost.SetActive(false);
                    _objSkill.SetActive(false);
                    _objDearDegree.SetActive(false);
                }
                break;
            // Power up DX hides max level, limit break count and skill regardless of card type.
            case Defs.CompoProcessType.PowerUpDx:
                _objLevelMaxLevel.SetActive(false);
                _objLimitBreakCount.SetActive(false);
                _objSkill.SetActive(false);
                _objCurrentGrid.startAxis = GridLayoutGroup.Axis.Vertical;
                break;
            // Limit break results hide dear degree and skill for every card. Equipment also loses
            // cost, while other cards lose evade, technique and level.
            case Defs.CompoProcessType.LimitBreak:
            case Defs.CompoProcessType.LimitBreakItem:
                _objDearDegree.SetActive(false);
                _objSkill.SetActive(false);
                _objCurrentGrid.startAxis = GridLayoutGroup.Axis.Vertical;
                if(_model._cardType == Defs.CardType.Equipment) {
                    _objCost.SetActive(false);
                    _objDearDegree.SetActive(false);
                    _objSkill.SetActive(false);
                }else {
                    _objEvade.SetActive(false);
                    _objTechnique.SetActive(false);
                    _objLevel.SetActive(false);
                }
                break;
            case Defs.CompoProcessType.Evolution:
                _objLimitBreakCount.SetActive(false);
                _objCurrentGrid.startAxis = GridLayoutGroup.Axis.Vertical;
                if(_model._cardType == Defs.CardType.Equipment) {
                    _objCost.SetActive(false);
                    _objDearDegree.SetActive(false);
                    _objSkill.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// レベル周りのセット
    /// </summary>
    private void storageLevel() {
        // Priority order: a max level change wins and colours only the new maximum, e.g. "40 / "
        // plus blue "50". Otherwise a level change colours the level, e.g. blue "35" + " / 50";
        // otherwise both parts are plain. _levelText always gets the plain level.
        if (_model._differenceMaxLevel != 0) {
            _levelMaxLevel.text = _model._level.ToString() + " / " + StringRelation.replaceColorCode(_colorCodeBlue, _model._afterMaxLevel.ToString());
            _levelText.text = _model._level.ToString();
        } else if (_model._differenceLevel != 0) {
            _levelMaxLevel.text = StringRelation.replaceColorCode(_colorCodeBlue, _model._level.ToString()) + " / " + _model._afterMaxLevel.ToString();
            _levelText.text = _model._level.ToString();
        } else {
            _levelMaxLevel.text = _model._level.ToString() + " / " + _model._afterMaxLevel.ToString();
            _levelText.text = _model._level.ToString();
        }
    }

    /// <summary>
    /// Evolution shows the evolved card's artwork and every other type shows the base card's.
    /// Character cards go through the card master and CardAssetBundleManager; anything else is
    /// treated as equipment. The asset URL is registered with AssetBundleCache before the load
    /// starts, and the sprite is read only after the load coroutine finishes.
    /// </summary>
    private IEnumerator setImageSprite() {
        int id;
        if(_type == Defs.CompoProcessType.Evolution) {
            id = _model._evoCardId;
        }else {
            id = _model._baseCardId;
        }

        if (_model._cardType == Defs.CardType.Chara) {
            Torrenia.Fc.Master.CardMasterData cardMaster = Torrenia.Fc.Master.CardMaster.GetMasterByCardId(id);
            AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.CardDetail,cardMaster.CardDetailAssetUrl);
            yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load( AssetBundleUseBase.AssetBundleDataKey.CardDetail,id, true));
            _cardImage.sprite = CardAssetBundleManager.getCardDetailSprite(id);
        } else {
            Torrenia.Fc.Master.EquipmentMasterData equipmentMaster = Torrenia.Fc.Master.EquipmentMaster.GetMasterByEquipmentId(id);
            AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail,equipmentMaster.EquipmentCardAssetUrl);
            yield return StartCoroutine(CommonObject.Instance._EquipAssetBundleManager.load( AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail,id, true));
            _cardImage.sprite = EquipmentAssetBundleManager.getCardDetailSprite(id);
        }
    }

    /// <summary>
    /// Removes the cached card and equipment API results and clears the thumbnail sprite cache
    /// before changing scene.
    /// </summary>
    public void OnClickOK() {
        Cache.getInstance().remove(DefsCache.CardCompo.USER_CARD_API_CALL_RESULT);
        Cache.getInstance().remove(DefsCache.CardCompo.USER_EQUIPMENT_API_RESULT);

        CommonObject.Instance._ThumbnailSpriteManager.clear();

        switch (_type) {
            case Defs.CompoProcessType.PowerUp:
            case Defs.CompoProcessType.PowerUpDx:
            case Defs.CompoProcessType.LimitBreak:
                // Power up, power up DX and limit break go back to the composition top when the
                // limit break count is at Defs.CARD_LIMITBREAK_MAX_COUNT or above; otherwise they
                // go to material selection.
                if(  _model._afterLimitBreakCount >= Defs.CARD_LIMITBREAK_MAX_COUNT ) {
                    SceneManager.Instance.pushScene( SceneManager.Scenes.CardComposition ) ; 
                } else{
                    SceneManager.Instance.pushScene( SceneManager.Scenes.CardCompositionMaterial ) ; 
                }
                break;
            case Defs.CompoProcessType.LimitBreakItem:
                SceneManager.Instance.pushScene( SceneManager.Scenes.ItemList ) ; 
                break;
            case Defs.CompoProcessType.Evolution:
                // An evolution before the tutorial is cleared hands control to TutorialManager
                // instead of pushing a scene. A type not listed in this switch pushes no scene at
                // all.
                if(SceneManager.Instance._isTutorialClear) {
                    SceneManager.Instance.pushScene( SceneManager.Scenes.CardComposition ) ; 
                }else {
                    TutorialManager.Instance.changeSceneNextTutorial();
                }
                break;
        }
    }
}
