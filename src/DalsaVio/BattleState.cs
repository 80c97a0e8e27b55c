namespace DalsaVio {
	public enum BattleState {
		/// <summary>
		/// None is 0 and is the default.
		/// </summary>
		None = 0,	//なし
		AttackBefore = 1,	//攻撃前アクション
		AttackAfter = 2,	//攻撃後アクション
	}
}
