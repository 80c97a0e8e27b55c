namespace Torrenia.Fc.FlappyCircus {
    /// <summary>
    /// アイテム) の種類ここは半角スペースでなく全角スペースを使っています
    /// </summary>
    public enum FlappyItemType {
        /// <summary>UsedSkill :残機増加アイテム</summary>
        UsedSkill = 0, 
        /// <summary>SpeedUp :スピードアップアイテム</summary>
        SpeedUp = 1, 
        /// <summary>PointUp :ポイントアップアイテム</summary>
        PointUp = 2,
        /// <summary>ItemSuction :ポイント吸収アイテム</summary>
        ItemSuction = 3,
        /// <summary>Invincible :無敵アイテム</summary>
        Invincible = 4,
    };
}
