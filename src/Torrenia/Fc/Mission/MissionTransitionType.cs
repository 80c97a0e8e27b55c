namespace Torrenia.Fc.Mission {
    /// <summary>ミッションの遷移先種別</summary>
    public enum MissionTransitionType {
        /// <summary>なし</summary>
        None = 0,
        /// <summary>クエスト選択</summary>
        Quest = 1,
        /// <summary>クエストイベント</summary>
        QuestEvent = 2,
        /// <summary>バトル選択</summary>
        Battle = 3,
        /// <summary>ガチャ</summary>
        Gacha = 4,
        /// <summary>友情ガチャ</summary>
        FriendGacha = 5,
        /// <summary>強化</summary>
        PowerUp = 6,
        /// <summary>限界突破</summary>
        LimitBreak = 7,
        /// <summary>進化</summary>
        Evolution = 8,
        /// <summary>サークル検索</summary>
        CircleSearch = 9,
        /// <summary>サークルホーム</summary>
        CircleHome = 10,
     }
}
