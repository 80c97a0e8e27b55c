/*
 * Holds the before and after figures of a card or gear item being strengthened or limit-broken.
 * DeSerialize fills it from a JSON dictionary, and the result parameter view reads it. Each
 * numeric value has a read-only string twin that can be assigned straight to UI text. Serialize
 * returns null, so the model is only ever read in, never written out.
 */
using System.Collections.Generic;

/// <summary>
/// カード合成素体系カードモデル.
/// </summary>
public class CompoBaseCardModel : Model
{
    /// <summary>
    /// Backing field for _remainingExp, whose setter clamps it at zero.
    /// </summary>
    private int _RemainingExp;

    public string _name { get; private set; }
    public int _preLimitBreak { get; private set; }
    public int _afterLimitBreak { get; private set; }
    public int _preLevel { get; private set; }
    public int _afterLevel { get; private set; }
    public int _preSkillLevel { get; private set; }
    public int _afterSkillLevel { get; private set; }
    /// <summary>
    /// Slider range and position; the parameter view assigns them to the exp slider, maximum first.
    /// </summary>
    public int _sliderMaxValue { get; private set; }
    public int _sliderNowValue { get; private set; }
    public int _remainingExp {
        get
        {
            return _RemainingExp;
        }

        // Negative values are stored as 0; a value of -150 reads back as 0 and displays as "0".
        private set
        {
            _RemainingExp = value >= 0 ? value : 0; 
        }
    }
    public int _materialCount { get; private set; }
    public int _getExp { get; private set; }
    /// <summary>
    /// Composition count before and after, with its cap; the view shows only after / max.
    /// </summary>
    public int _preCardCompoLimit { get; private set; }
    public int _afterCardCompoLimit { get; private set; }
    public int _cardCompoLimitMax { get; private set; }
    /// <summary>
    /// HP, attack and defense pairs are shown side by side as before and after values.
    /// </summary>
    public int _preHp { get; private set; }
    public int _afterHp { get; private set; }
    public int _preAttack { get; private set; }
    public int _afterAttack { get; private set; }
    public int _preDefense { get; private set; }
    public int _afterDefense { get; private set; }
    public int _useGold { get; private set; }
    public bool _isSelectMaterial { get; private set; }
    /// <summary>
    /// The string forms use the default int ToString, so 1200 shows as "1200" with no digit
    /// grouping.
    /// </summary>
    public string _strPreLimitBreak { get { return this._preLimitBreak.ToString(); } }
    public string _strAfterLimitBreak { get { return this._afterLimitBreak.ToString(); } }
    public string _strPreLevel { get { return this._preLevel.ToString(); } }
    public string _strAfterLevel { get { return this._afterLevel.ToString(); } }
    /// <summary>
    /// Skill levels of zero or less display as "-", so a level of 0 shows "-" while 3 shows "3";
    /// the before and after texts follow this rule separately.
    /// </summary>
    public string _strPreSkillLevel { get { return (0 >= this._preSkillLevel) ? "-" : this._preSkillLevel.ToString(); } }
    public string _strAfterSkillLevel { get { return (0 >= this._afterSkillLevel) ? "-" : this._afterSkillLevel.ToString(); } }
    public string _strRemainingExp { get { return this._remainingExp.ToString(); } }
    public string _strMaterialCount { get { return this._materialCount.ToString(); } }
    public string _strUseGold { get { return this._useGold.ToString(); } }
    public string _strAfterCardCompoLimit { get { return this._afterCardCompoLimit.ToString(); } }
    public string _strCardCompoLimitMax { get { return this._cardCompoLimitMax.ToString(); } }
    public string _strPreHp { get { return this._preHp.ToString(); } }
    public string _strAfterHp { get { return this._afterHp.ToString(); } }
    public string _strPreAttack { get { return this._preAttack.ToString(); } }
    public string _strAfterAttack { get { return this._afterAttack.ToString(); } }
    public string _strPreDefense { get { return this._preDefense.ToString(); } }
    public string _strAfterDefense { get { return this._afterDefense.ToString(); } }
    public string _strGetExp { get { return this._getExp.ToString(); } }

    /// <summary>
    /// 各メンバーをjsonで生成する.
    /// ※クライアント側では一切実施しない
    /// </summary>
    public override Dictionary<string, object> Serialize()
    {
        // Callers receive null instead of a dictionary.
        return null;
    }
	/// <summary>
    /// jsonから各メンバーにパースする.
	/// </summary>
	/// <param name="jsonObj">パースに使用するjsonデータを格納したオブジェクト</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // A null dictionary leaves every property at its previous value, which for a fresh model
        // is 0, false or null.
        if (null != jsonObj)
        {
            // Keys come from DefsJsonKey.CompoBaseCard; each value overwrites its property,
            // including ones set by an earlier call.
            this._name = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.CompoBaseCard.NAME);
            this._preLimitBreak = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.PRE_LIMIT_BREAK);
            this._afterLimitBreak = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.AFTER_LIMIT_BREAK);
            this._preLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.PRE_LV);
            this._afterLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.AFTER_LV);
            this._preSkillLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.PRE_SKILL_LV);
            this._afterSkillLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.AFTER_SKILL_LV);
            this._sliderMaxValue = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.SLIDER_MAX_VALUE);
            this._sliderNowValue = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.SLIDER_NOW_VALUE);
            // Goes through the clamping setter, so a negative remaining exp from the JSON becomes
            // 0.
            this._remainingExp = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.REMAINING_EXP);
            this._getExp = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.GET_EXP);
            this._materialCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.MATERIAL_COUNT);
            this._useGold = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.USE_GOLD);
            this._preCardCompoLimit = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.PRE_CARD_COMPO_LIMIT);
            this._afterCardCompoLimit = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.AFTER_CARD_COMPO_LIMIT);
            this._cardCompoLimitMax = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.CARD_COMPO_LIMIT_MAX);
            this._preHp = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.PRE_HP);
            this._afterHp = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.AFTER_HP);
            this._preAttack = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.PRE_ATTACK);
            this._afterAttack = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.AFTER_ATTACK);
            this._preDefense = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.PRE_DEFENSE);
            this._afterDefense = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CompoBaseCard.AFTER_DEFENSE);
            this._isSelectMaterial = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.CompoBaseCard.IS_SELECT_MATERIAL);
        }
    }
}
