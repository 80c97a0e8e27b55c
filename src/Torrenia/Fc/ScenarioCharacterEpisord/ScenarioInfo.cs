namespace Torrenia.Fc.ScenarioCharacterEpisord
{
    /// <summary>
    /// What the server's scenario_status means.
    /// </summary>
    public class ScenarioInfo
    {
        public enum SCENARIO_STATUS
        {
            /// <summary>未読（NEW表示）</summary>
            UNCLEAR = 0,
            /// <summary>既読・自由に見られる</summary>
            FREE = 1,
        }
    }
}
