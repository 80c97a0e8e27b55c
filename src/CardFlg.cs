/// <summary>
/// Card flags read through ICardStatus.getCardFlg; CardData takes 1000 off to index its flag list,
/// as it does 100 for CardStatusStr and 2000 for CardStatusId.
/// </summary>
public enum CardFlg
{
	UseFlg = 1000,
	NewFlg = 1001,
	LockFlg = 1002,
	GetFlg = 1003,
	IsSecret = 1004,
	EquippedFlg = 1005
}
