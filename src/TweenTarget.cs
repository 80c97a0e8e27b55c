//==============================================================================
/** トゥイーンアニメーションで使用するターゲットタイプ
 */
public enum TweenTarget {
	/// <summary>
	/// The explicit values 0 to 3 keep each target's number fixed even if members are moved.
	/// </summary>
	Position = 0,
	Rotation = 1,
	Scale = 2,
	Color = 3,
}
