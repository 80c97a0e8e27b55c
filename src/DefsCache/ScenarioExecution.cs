/*
 * Single internal static readonly key, read as ScenarioExecution.TYPE, set once.
 */
namespace DefsCache
{
    class ScenarioExecution
    {
        /// <summary>シナリオエピソードの種類</summary>
        public static readonly string TYPE = "scenario_type";
    }
}
