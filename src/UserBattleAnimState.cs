/// <summary>
/// Orders user battle animation phases from None at -1, so StartPhase is 0 and ResultWaitPhase is
/// 8.
/// </summary>
public enum UserBattleAnimState {
	None = -1,

	StartPhase,

	/** 攻めるフェーズ前半**/
	FirstPhase,

	SecondPhaseBattle,

	SecondPhaseFly,

	StrategyPhaseBattle,

	StrategyPhaseFly,

	/** 攻めるフェーズ後半 **/
	FourthPhase,

	/** リザルト演出**/
	ResultPhase,

	/** リザルト画面待ち **/
	ResultWaitPhase,
}
