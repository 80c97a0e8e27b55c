namespace DefsSkill {
	public enum CalculateType {
		/// <summary>
		/// Example: displayValue 10 and rate 2 give 20 with None, and 25 with Add when actionValue
		/// is 5.
		/// </summary>
		None = 0, 		//なし (displayValue x rate)

		Add = 1, 		//足す (actionValue + displayValue x rate)
		Subtraction = 2,//引く (actionValue - displayValue x rate)

		Multiplication = 3,//掛け算 (actionValue x disoplayValue x rate)
	}
}
