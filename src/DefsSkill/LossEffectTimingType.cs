namespace DefsSkill {
	public enum LossEffectTimingType {
		/// <summary>
		/// Matches ExecuteTimingType's layout, plus 200 for trigger-only removal.
		/// </summary>
		GameStart = 0,		//ゲームスタート時

		FirstPhaseEnd = 1,		//攻めるフェーズ終了時
		SecondPhaseEnd = 2,		//守るフェーズ終了時
		BattleEnd = 3,		//相手ターン終了後の自分のターン終了時

		None = 255,		//効果消滅なし
		EveryTimePhaseEnd = 100,	//攻めるフェーズ終了時/守るフェーズ終了時/相手ターン終了後の自分のターン終了時すべてで効果消滅するタイプ
		TriggerEnd = 200,	//トリガー発動時のみ消滅
	}
}
