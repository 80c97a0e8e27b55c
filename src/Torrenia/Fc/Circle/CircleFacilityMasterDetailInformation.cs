/*
 * One effect tier of a facility, read from JSON. It holds the minimum facility level and circle
 * level at which the tier applies, plus its display name, explanation, graphic id and numeric
 * value. isCircleFacilityDetailInformation tells whether a pair of levels qualifies for this tier.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.Circle
{
    public class CircleFacilityMasterDetailInformation
    {
        public string _Name
        {
            get
            {
                return _name;
            }
        }
        string _name;

        public int _FacilityLevel
        {
            get
            {
                return _facilityLevel;
            }
        }
        int _facilityLevel;

        public int _CircleLevel
        {
            get
            {
                return _circleLevel;
            }
        }
        int _circleLevel;

        public int _GraphicId
        {
            get
            {
                return _graphicId;
            }
        }
        int _graphicId;

        public DefsSkill.CalculateType _BuffType
        {
            get
            {
                return _buffType;
            }
        }
        DefsSkill.CalculateType _buffType;

        public int _Element
        {
            get
            {
                return _element;
            }
        }
        int _element;

        public float _CalculatedValue
        {
            get
            {
                return _calculatedValue;
            }
        }
        float _calculatedValue;

        public string _EffectExplanation
        {
            get
            {
                return _effectExplanation;
            }
        }
        string _effectExplanation;

        public void Deserialize(Dictionary<string, object> jsonObj, int element)
        {
            if(jsonObj != null)
            {
				_name = JsonObject.GetStringForKey(jsonObj, "name");
                _facilityLevel = JsonObject.GetIntegerForKey(jsonObj, "level");
                _circleLevel = JsonObject.GetIntegerForKey(jsonObj, "circle_level");
                _effectExplanation = JsonObject.GetStringForKey(jsonObj, "explanation");
                _graphicId = JsonObject.GetIntegerForKey(jsonObj, "graphic_id");
                // The buff type is set to Multiplication no matter what the JSON contains.
                _buffType = DefsSkill.CalculateType.Multiplication;
                _calculatedValue = (float)JsonObject.GetDoubleForKey(jsonObj, "float_value");
				// The element comes from the caller (the owning facility), not from this JSON
				// entry.
				_element = element;
            }
        }

        /// <summary>
        /// Both thresholds must be met. For a tier with level 3 and circle_level 2, the call (5, 2)
        /// returns true and (5, 1) returns false.
        /// </summary>
        public bool isCircleFacilityDetailInformation(int facilityLevel, int circleLevel) {
            return facilityLevel >= _facilityLevel && circleLevel >= _circleLevel;
        }
    }
}
