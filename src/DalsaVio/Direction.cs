namespace DalsaVio {
	public enum Direction {
		/// <summary>
		/// Codes 0-3 cover both sides; the tens digit gives the side.
		/// </summary>
		Both_SelfAllandOpponentAll = 0, //自分も相手も全て対象
		None = Both_SelfAllandOpponentAll,
		Self_and_Opponent = Both_SelfAllandOpponentAll,

		Both_SelfOnlyandOpponentOnly = 1, //自分も相手もそれぞれのパーティのみ対象

		Both_SelfAllandOpponentOnly = 2, //自分は全て対象、相手はパーティのみ対象

		Both_SelfOnlyandOpponentAll = 3, //自分はパーティのみ対象、相手は全て対象


		/// <summary>
		/// Ones-digit order differs from DefsSkill.Direction: here All is 10 and Chara is 13.
		/// </summary>
		Self_All = 10, //自分のパーティのみ(両方)

		Self_Only = 11, //自分のパーティのみ

		Self_Other = 12, //自分のパーティのみ(施設のみ)

		Self_Chara = 13, //自分のパーティのみ(キャラクターのみ)

		/// <summary>
		/// Same layout as self, plus 10.
		/// </summary>
		Opponent_All = 20, //敵のパーティのみ(両方)

		Opponent_Only = 21, //敵のパーティのみ

		Opponent_Other = 22, //敵のパーティのみ(施設のみ)

		Opponent_Chara = 23 //敵のパーティのみ(キャラクターのみ)

	}
}
