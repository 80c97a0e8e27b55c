/*
 * Holds one mission as read from the server: identity, texts, progress against its requirement,
 * sort key, status, rewards, an optional end date and where its button leads. All values are set
 * once in the constructor and exposed read-only, and the raw end date and transition id are
 * converted there.
 */
using System;

namespace Torrenia.Fc.Mission
{
    public class MissionInfo
    {
        public enum MissionStatus
        {
            Progress,
            Receive,
            Clear
        }

        public MissionInfo(MissionType type, int id, string endDate, string title, string hint, int progress, int required, int transitionId, int sortKey, MissionStatus status, MissionRewardInfo[] rewardInfos)
        {
            this.Type = type;
            this.Id = id;
            // An empty or null end date means the mission never expires, and any other text goes
            // through DateTime.Parse, which throws on a format it cannot read.
            this.EndDate = string.IsNullOrEmpty(endDate) ? (DateTime?)null : DateTime.Parse(endDate);
            this.Title = title;
            this.Hint = hint;
            this.Progress = progress;
            this.Required = required;
            this.SortKey = sortKey;
            this.Status = status;
            this.RewardInfos = rewardInfos;
            // Ids that are not members of MissionTransitionType fall back to None, which
            // IsTransitionEnable reports as having no destination.
            this.Transition = System.Enum.IsDefined(typeof(MissionTransitionType), transitionId) ? (MissionTransitionType)System.Enum.ToObject(typeof(MissionTransitionType), transitionId) : MissionTransitionType.None;
        }

        public MissionType Type { get; private set; }

        public int Id { get; private set; }

        public DateTime? EndDate { get; private set; }

        public string Title { get; private set; }

        public string Hint { get; private set; }

        public int Progress { get; private set; }

        public int Required { get; private set; }

        public MissionTransitionType Transition { get; private set; }

        public int SortKey { get; private set; }

        public MissionStatus Status { get; private set; }

        public MissionRewardInfo[] RewardInfos { get; private set; }

        public bool IsTransitionEnable()
        {
            return this.Transition != MissionTransitionType.None;
        }
    }
}
