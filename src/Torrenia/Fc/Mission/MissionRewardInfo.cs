/*
 * Describes one mission reward, converting the server's one-letter type code into a reward kind
 * and keeping its id and display name.
 */
using UnityEngine;

namespace Torrenia.Fc.Mission
{
    public class MissionRewardInfo
    {
        public enum MissionRewardType
        {
            Character,
            Item,
        }

        private const string RewardItemIdentifier = "I";
        private const string RewardCharacterIdentifier = "C";

        public MissionRewardInfo(string type, int id, string name)
        {
            this.Id = id;
            this.Name = name;

            // A code that matches neither identifier leaves RewardType at its default, Character,
            // which is the enum's first member. Rarity and Element are not set here and stay null.
            switch (type)
            {
                case RewardCharacterIdentifier:
                    this.RewardType = MissionRewardType.Character;
                    break;
                case RewardItemIdentifier:
                    this.RewardType = MissionRewardType.Item;
                    break;
            }
        }

        public MissionRewardType RewardType { get; private set; }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public int? Rarity { get; private set; }

        public int? Element { get; private set; }
    }
}
