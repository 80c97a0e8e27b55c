namespace DalsaVio {
	/// <summary>
	/// The state is saved to PlayerPrefs as its int value, so the values must not change.
	/// </summary>
	public enum UserBattleState {
		VSDisplay = 0,	//VS表示
		SelectCard = 1,	//カード選択
		SkillActivate = 2,	//スキル発動
		SupportActivate = 3,	//サポート発動
		BattleStart = 4,	//バトル開始
		EndUserBattle = 5,	//ユーザーバトル終了
	}
}
