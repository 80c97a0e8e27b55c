namespace DalsaVio {
	public enum ConditionType {
		/// <summary>
		/// Tens encode the condition group.
		/// </summary>
		All = 0,		//条件なし
		Chara = 10,		//自分のキャラに条件発動
		WinLose = 20,	//バトル結果の勝ち負けで条件発動
		Critical = 30,	//うけたクリティカル時に発動
		Attack = 40,	//与えた攻撃or受けた攻撃で攻撃が発動
		HP_Per = 50,	//体力が一定割合以上いじょう、以下で発動
		HP_Num = 60, 	//体力が一定数以上、以下で発動

	}
}
