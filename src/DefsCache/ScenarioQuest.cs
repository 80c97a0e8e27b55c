/*
 * Single static readonly key whose value is its field name in camelCase.
 */
namespace DefsCache
{
    class ScenarioQuest
    {
        /// <summary>クエストシナリオID</summary>
        public static readonly string QUEST_SCENARIO_ID = "questScenarioId";
    }
}
