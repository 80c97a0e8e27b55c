namespace DefsSkill {
	public enum ExecuteTimingType {
		/// <summary>
		/// Phase starts are 0-3; None is 255 and EveryTimePhaseStart is 100.
		/// </summary>
		GameStart = 0,	//ゲームスタート時

		FirstPhaseStart = 1,		//攻めるフェーズ開始時
		SecondPhaseStart = 2,		//守るフェーズ開始時
		FinalPhaseStart = 3,		//相手ターン終了後の自分ターン開始時

		/// <summary>
		/// Out of order with the value after it; compare by value, not by position.
		/// </summary>
		None = 255,		//発動なし
		EveryTimePhaseStart = 100,	//攻めるフェーズ開始時/守るフェーズ開始時/相手ターン終了後の自分のターン開始時すべてで発動するタイプ
	}
}
