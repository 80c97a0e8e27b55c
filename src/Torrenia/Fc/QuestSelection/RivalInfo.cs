/*
 * Holds one rescue raid request entry. DeSerialize fills the privately set fields from fixed JSON
 * keys. _accsess_time is the only property with a public setter and is not read from the JSON;
 * QuestModel.createRivalList sets it after deserialising.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.QuestSelection
{
    public class RivalInfo
    {
        /// <summary>Values of _status, the same as DefsClient.CheerStatus.</summary>
        public static class RivalStatus
        {
            /// <summary>
            /// These are const, so their values are compiled into every caller, and each must
            /// remain a constant expression.
            /// </summary>
            public const int New = DefsClient.CheerStatus.UNREAD;
            public const int Visited = DefsClient.CheerStatus.READ;
            public const int Cleared = DefsClient.CheerStatus.CLEAR;
        }

        public string _raid_battle_title { private set; get; }
        public int _raid_battle_id { private set; get; }
        public int _raid_boss_level { private set;  get; }
		public int _status { private set; get;}
        public int _raid_battle_type { private set; get; }
        public string _raid_boss_name { private set; get; }
        public string _end_raid_time { private set; get; }
        public int _discovery_mid { private set; get; }
        /// <summary>
        /// Stays null until a caller assigns it, because DeSerialize does not touch it.
        /// </summary>
        public string _accsess_time { set; get; }

        public void DeSerialize(Dictionary<string, object> jsonObj)
        {
            _raid_battle_title = JsonObject.GetStringForKey(jsonObj, "raid_battle_title");
            _raid_battle_id = JsonObject.GetIntegerForKey(jsonObj, "raid_battle_id");
            _raid_boss_level = JsonObject.GetIntegerForKey(jsonObj, "raid_boss_level");
			// Read as an integer; compare it with the RivalStatus constants.
			_status = JsonObject.GetIntegerForKey(jsonObj,"status");
            _raid_battle_type = JsonObject.GetIntegerForKey(jsonObj, "raid_battle_type");
            _raid_boss_name = JsonObject.GetStringForKey(jsonObj, "raid_boss_name");
            _end_raid_time = JsonObject.GetStringForKey(jsonObj, "end_raid_time");
            _discovery_mid = JsonObject.GetIntegerForKey(jsonObj, "discovery_mid");
        }
    }
}
