namespace DefsSkill {
	public enum SkillType {
		/// <summary>
		/// Upper-case names; the values are explicit.
		/// </summary>
		LEADER = 0,		//ユニットリーダースキル
		UNIT = 1,		//ユニットスキル
	}
}
