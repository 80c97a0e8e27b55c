using System.Collections.Generic;

namespace Torrenia.Fc.ScenarioCharacterEpisord
{
    /// <summary>
    /// One episode of the character's story, read from the scenario list response.
    /// </summary>
    public class ScenarioCharacterEpisordInfo
    {
        public int _cardId { get; private set; }
        public int _scenarioNo { get; private set; }
        public string _cardName { get; private set; }
        public string _subject { get; private set; }
        public string _openCondition { get; private set; }
        public int _scenarioStatus { get; private set; }
        public string _resourcesDir { get; private set; }
        public string _scenarioUrl { get; private set; }

        /// <summary>
        /// 解放されているか（未読か既読）
        /// </summary>
        public bool _isFreed
        {
            get
            {
                return _scenarioStatus == (int)ScenarioInfo.SCENARIO_STATUS.UNCLEAR
                    || _scenarioStatus == (int)ScenarioInfo.SCENARIO_STATUS.FREE;
            }
        }

        public void DeSerialize(Dictionary<string, object> jsonObj)
        {
            _cardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_CARD_ID);
            _scenarioNo = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_NUMBER);
            _cardName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_CARD_NAME);
            _subject = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_TITLE);
            _openCondition = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_CONDITION);
            _scenarioStatus = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_STATUS);
            _resourcesDir = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_RESOURCES_DIR);
            _scenarioUrl = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_URL);
        }
    }
}
