namespace DalsaVio {
	public enum ExecuteTimingType {
		/// <summary>
		/// Steps of 10.
		/// </summary>
		BattleStart = 0,	//バトル開始時

		FightStart = 10,	//バトルフィールドで向かい合ったとき

		FightEnd = 20,		//バトル終了時

	}
} // namespace
