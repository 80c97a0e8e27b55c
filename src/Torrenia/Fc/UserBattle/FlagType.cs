namespace Torrenia.Fc.UserBattle
{
	/// <summary>
	/// Battle result of a history entry ("battle_result"), the same values as
	/// UserBattleAnimCardModel.VictoryState.
	/// </summary>
	public enum FlagType
	{
		False = 0,
		True = 1,
		Draw = 2,
	}
}
