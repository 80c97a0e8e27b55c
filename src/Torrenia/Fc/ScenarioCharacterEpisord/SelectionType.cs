namespace Torrenia.Fc.ScenarioCharacterEpisord {
	/// <summary>
	/// クエストの出撃タイプ
	/// </summary>
	public enum SelectionType {
		/// <summary>解放済み</summary>
		Freed	= 0,
		/// <summary>全キャラクター</summary>
		All	= 1,
	}
}
