namespace DalsaVio {
	public enum ElementType {
		/// <summary>
		/// None is -1; ALL is 0.
		/// </summary>
		None = -1,	//なし

		ALL = 0,	//ALL
		Fighter = 1,		//ファイター
		Speeder = 2,		//スピーダー
		AllRounder = 3,		//オールラウンダー

	}
} 
