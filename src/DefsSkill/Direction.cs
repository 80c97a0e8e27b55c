namespace DefsSkill {
    public enum Direction
    {
        /// <summary>
        /// Tens digit is the side (1 self, 2 opponent); the ones digit is the target kind.
        /// </summary>
        Self_Only = 10, //自分のパーティのみ
        /// <summary>
        /// 11 = 10 + 1, characters only.
        /// </summary>
        Self_Chara = 11, //自分のパーティのみ(キャラクターのみ) 10+1

        Self_Other = 12, //自分のパーティのみ(施設のみ) 10+2
        Self_All = 13, //自分のパーティのみ(両方) 10+3

        /// <summary>
        /// Same layout as self, plus 10.
        /// </summary>
        Opponent_Only = 20, //敵のパーティのみ
        Opponent_Chara = 21, //敵のパーティのみ(キャラクターのみ) 20+1

        Opponent_Other = 22, //敵のパーティのみ(施設のみ) 20+2
        Opponent_All = 23 //敵のパーティのみ(両方) 20+3
    }


}
