/*
 * Holds the stat changes a player card gets from equipment, read from a JSON dictionary. Attack,
 * defense, speed and cost keep an added amount and an after value exactly as sent. Technique and
 * evade keep a before value and an added amount; their after value is summed here and turned into
 * a letter grade. The string properties are computed on every read, so they always match the
 * latest DeSerialize, and only DeSerialize fills the model.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.Equipment
{
    public class EquippedCardModel : Model
    {
        /// <summary>
        /// The add values are signed, and EquippedBaseCardParamView picks its color from their
        /// sign.
        /// </summary>
        public int _addAttack { get; private set; }
        public int _afterAttack { get; private set; }
        public int _addDefense { get; private set; }
        public int _afterDefense { get; private set; }
        public int _addSpeed { get; private set; }
        public int _afterSpeed { get; private set; }
        public int _addCost { get; private set; }
        public int _afterCost { get; private set; }
        /// <summary>
        /// Technique and evade have no after field; the after value is _preTechnique +
        /// _addTechnique, for example 40 + 15 = 55.
        /// </summary>
        public int _addTechnique { get; private set; }
        public int _preTechnique { get; private set; }
        public int _addEvade { get; private set; }
        public int _preEvade { get; private set; }

        public bool             _isSelectEquipment      { get; private set; }

        public string           _strAddAttack       { get { return _addAttack.ToString(); } }
        public string           _strAfterAttack     { get { return _afterAttack.ToString(); } }
        public string           _strAddDefense      { get { return _addDefense.ToString(); } }
        public string           _strAfterDefense    { get { return _afterDefense.ToString(); } }
        public string           _strAddSpeed        { get { return _addSpeed.ToString(); } }
        public string           _strAfterSpeed      { get { return _afterSpeed.ToString(); } }
        public string           _strAddCost         { get { return _addCost.ToString(); } }
        public string           _strAfterCost       { get { return _afterCost.ToString(); } }
        /// <summary>
        /// Each read sums and converts again. For example, pre 40 with add -5 gives the grade for
        /// 35.
        /// </summary>
        public string           _strAfterTechnique  { get { return CreateThumbnailNodeController.getParamAlphabet(_preTechnique + _addTechnique); } }
        public string           _strPreTechnique    { get { return CreateThumbnailNodeController.getParamAlphabet(_preTechnique); } }
        public string           _strAfterEvade      { get { return CreateThumbnailNodeController.getParamAlphabet(_preEvade + _addEvade); } }
        public string           _strPreEvade        { get { return CreateThumbnailNodeController.getParamAlphabet(_preEvade); } }

        public override void DeSerialize(Dictionary<string , object> jsonObj)
        {
            // A null dictionary leaves every value unchanged, which is zero and false on a new
            // model.
            if (jsonObj != null)
            {
                this._addAttack = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.ADD_ATTACK);
                this._afterAttack = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.AFTER_ATTACK);
                this._addDefense = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.ADD_DEFENSE);
                this._afterDefense = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.AFTER_DEFENSE);
                this._addSpeed = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.ADD_SPEED);
                this._afterSpeed = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.AFTER_SPEED);
                this._addTechnique = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.ADD_TECHNIQUE);
                this._preTechnique = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.PRE_TECHNIQUE);
                this._addEvade = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.ADD_EVADE);
                this._preEvade = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.PRE_EVADE);
                this._addCost = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.ADD_COST);
                this._afterCost = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.EquippedCardStatus.AFTER_COST);
                this._isSelectEquipment = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.EquippedCardStatus.IS_SELECT_EQUIPMENT);
            }
        }

        public override Dictionary<string , object> Serialize()
        {
            return null;
        }
    }
}
