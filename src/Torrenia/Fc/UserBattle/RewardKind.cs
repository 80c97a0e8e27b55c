// ReSharper disable InconsistentNaming

namespace Torrenia.Fc.UserBattle {
	/// <summary>
	/// バトル報酬種別
	/// </summary>
	public enum RewardKind {
		/// <summary>
		/// アイテム
		/// </summary>
		Item = 0,
		/// <summary>
		/// キャラカード
		/// </summary>
		Card = 1
	}
}
