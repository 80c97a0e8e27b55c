/*
 * Seven internal static readonly keys. Only three values carry a scenario prefix; DIR, EVENT, ID
 * and DIARY map to plain strings like "id" and "diary", so read them through these fields.
 */
namespace DefsCache
{
    class ScenarioSelect
    {
        /// <summary>CharacterID</summary>
        public static readonly string CHARACTER_ID = "scenarioCharacterId";
        /// <summary>URL</summary>
        public static readonly string URL = "scenarioUrl";
        /// <summary>Dir</summary>
        public static readonly string DIR = "resourcesDir";
        /// <summary>シナリオNO</summary>
        public static readonly string NO = "scenarioNo";
        /// <summary>イベントID</summary>
        public static readonly string EVENT = "eventId";
        /// <summary>ID</summary>
        public static readonly string ID = "id";
        /// <summary>日記存在判定</summary>
        public static readonly string DIARY = "diary"; 
    }
}
