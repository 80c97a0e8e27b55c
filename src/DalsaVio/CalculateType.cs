namespace DalsaVio {
	//==============================================================================
	/** アビリティ乗算する際の種別
	 */
	public enum CalculateType {
		/// <summary>
		/// Shares 0-3 with DefsSkill.CalculateType; 4 and 5 exist only here.
		/// </summary>
		None = 0, 		//なし (displayValue x rate)

		Add = 1, 		//足す (actionValue + displayValue x rate)
		Subtraction = 2,//引く (actionValue - displayValue x rate)

		Multiplication = 3,//掛け算 (actionValue x disoplayValue x rate)

		/// <summary>
		/// Division and Power have no formula note, unlike the members above.
		/// </summary>
		Division = 4, 	//割る

		Power = 5, 		//べき乗
	}
}
