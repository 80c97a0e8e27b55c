/// <summary>
/// ユーザーカード一覧のソート項目
/// The values follow the button index of CardSortDialogNode.OnClickSortButton (6 has no button action).
/// </summary>
public enum CardSortType {
	TOTAL,
	SPEED,
	ATTACK,
	LEVEL,
	ATTRIBUTE,
	RARE,
	CLOSENESS,
	GETTIME,
}
