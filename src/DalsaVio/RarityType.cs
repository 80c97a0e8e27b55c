namespace DalsaVio {
	/// <summary>
	/// The values are the card master's rarity codes, which are cast straight to this enum.
	/// </summary>
	public enum RarityType {
		Normal = 10,	//ノーマル
		RARE_AROUSAL = 11,	//レア覚醒
		RARE = 20,	//レア
		SUPER_RARE_AROUSAL = 21,	//スーパーレア覚醒
		SUPER_RARE = 30,	//スーパーレア
		SPECIAL_SUPER_RARE_AROUSAL = 31,	//スペシャルスーパーレア覚醒
		SPECIAL_SUPER_RARE = 40,	//スペシャルスーパーレア
		ULTRA_RARE_AROUSAL = 41,	//ウルトラレア覚醒
		ULTRA_RARE = 50,	//ウルトラレア
	}
}
