/*
 * Fills the result screen's parameter panel from a CompoBaseCardModel. init switches on the rows
 * that belong to the process type. setData writes the model's string fields into the before and
 * after texts and the exp slider. setData changes only text and the slider, never which rows are
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カード合成素体系カードビュークラス
/// </summary>
public class CompoBaseCardParamView : MonoBehaviour
{
    [SerializeField] private GameObject _gameObjCardLimitBreak;
    [SerializeField] private GameObject _gameObjCardLevel;
    [SerializeField] private GameObject _gameObjSkillLevel;
    [SerializeField] private GameObject _gameObjExpSlider;
    [SerializeField] private GameObject _gameObjGetExp;
    [SerializeField] private GameObject _gameObjCardCompoLimit;
    [SerializeField] private GameObject _gameObjCardHp;
    [SerializeField] private GameObject _gameObjCardAttack;
    [SerializeField] private GameObject _gameObjCardDefense;
    [SerializeField] private GameObject _gameObjUseGold;
    [SerializeField] private Text _textCardName;
    [SerializeField] private Text _textPreLimitBreak;
    [SerializeField] private Text _textAfterLimitBreak;
    [SerializeField] private Text _textPreLv;
    [SerializeField] private Text _textAfterLv;
    [SerializeField] private Text _textPreSkillLv;
    [SerializeField] private Text _textAfterSkillLv;
    [SerializeField] private Text _textLeftExp;
    [SerializeField] private Text _textUseGold;
    [SerializeField] private Text _textGetExp;
    [SerializeField] private Text _textCardCompoLimit;
    [SerializeField] private Text _textPreHp;
    [SerializeField] private Text _textAfterHp;
    [SerializeField] private Text _textPreAttack;
    [SerializeField] private Text _textAfterAttack;
    [SerializeField] private Text _textPreDefense;
    [SerializeField] private Text _textAfterDefense;
    [SerializeField] private Slider _objSlider;
    /// <summary>
    /// Its card type decides whether the skill level row appears for power-up.
    /// </summary>
    [SerializeField] private global::CardCompositionMaterial _cardComposition;
    
    /// <summary>
    /// 初期化処理.
    /// </summary>
    /// <param name="compoProcessType">合成処理タイプ.</param>
    public void init(Defs.CompoProcessType compoProcessType = Defs.CompoProcessType.None)
    {
        // init only ever switches rows on, so rows not named for the given type keep their active
        // state from the scene; None switches nothing.
        if (Defs.CompoProcessType.LimitBreak == compoProcessType)
        {
            this._gameObjCardLimitBreak.SetActive(true);
        }
        else if (Defs.CompoProcessType.PowerUp == compoProcessType)
        {
            this._gameObjCardLevel.SetActive(true);
            // The skill level row is shown only for Character cards and hidden for every other
            // type.
            this._gameObjSkillLevel.SetActive(Defs.CardType.Character == this._cardComposition._CardType ? true : false);
            this._gameObjExpSlider.SetActive(true);
            this._gameObjGetExp.SetActive(true);
            this._gameObjUseGold.SetActive(true);
        }
    }
    /// <summary>
    /// データを設定.
    /// </summary>
    /// <param name="model">モデルデータ.</param>
    public void setData(CompoBaseCardModel model)
    {
        // A null model leaves every text and the slider unchanged.
        if(null != model)
        {
            this._textCardName.text = model._name;
            this._textPreLimitBreak.text = model._strPreLimitBreak;
            // The after texts always show the after value, whether or not it differs from the
            // before value.
            this._textAfterLimitBreak.text = (model._preLimitBreak < model._afterLimitBreak) ? model._strAfterLimitBreak : model._strAfterLimitBreak;
            this._textPreLv.text = model._strPreLevel;
            this._textAfterLv.text = (model._preLevel < model._afterLevel) ? model._strAfterLevel : model._strAfterLevel;
            this._textPreSkillLv.text = model._strPreSkillLevel;
            this._textAfterSkillLv.text = (model._preSkillLevel < model._afterSkillLevel) ? model._strAfterSkillLevel : model._strAfterSkillLevel;
            // maxValue is set before value because Slider clamps value to its current range;
            // setting 80 against an old maximum of 50 would store 50.
            this._objSlider.maxValue = model._sliderMaxValue;
            this._objSlider.value = model._sliderNowValue;
            // Remaining exp is already clamped at zero by the model.
            this._textLeftExp.text = model._strRemainingExp;
            this._textGetExp.text = (0 < model._getExp) ? model._strGetExp : model._strGetExp;
            // Shown as after / max, e.g. an after count of 3 with a cap of 5 reads "3 / 5"; the
            // before count is not displayed.
            this._textCardCompoLimit.text = (model._preCardCompoLimit != model._afterCardCompoLimit) ? model._strAfterCardCompoLimit + " / " + model._strCardCompoLimitMax: model._strAfterCardCompoLimit + " / " + model._strCardCompoLimitMax;
            this._textPreHp.text = model._strPreHp;
            this._textAfterHp.text = (model._preHp != model._afterHp) ? model._strAfterHp : model._strAfterHp;
            this._textPreAttack.text = model._strPreAttack;
            this._textAfterAttack.text = (model._preAttack != model._afterAttack) ? model._strAfterAttack : model._strAfterAttack;
            this._textPreDefense.text = model._strPreDefense;
            this._textAfterDefense.text = (model._preDefense !=  model._afterDefense) ? model._strAfterDefense : model._strAfterDefense;
            // Gold is shown as is, including 0.
            this._textUseGold.text = (0 < model._useGold) ? model._strUseGold : model._strUseGold;
        }
    }
}
