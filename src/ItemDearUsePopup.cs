using UnityEngine;

/// <summary>
/// アイテム使用絆ポップアップ: bond (FRIEND) item use for the card chosen before the item list
/// opened. init keeps the card, its master row and the chosen item for it.
/// </summary>
public class ItemDearUsePopup : MonoBehaviour
{
	UserCardDetailModel _userCardDetailModel;
	CardMasterModel _cardMasterModel;
	ItemUserListDetailModel _itemUserListDetailModel;

	public void init(UserCardDetailModel userCardDetailModel, CardMasterModel cardMasterModel, ItemUserListDetailModel itemUserListDetailModel)
	{
		_userCardDetailModel = userCardDetailModel;
		_cardMasterModel = cardMasterModel;
		_itemUserListDetailModel = itemUserListDetailModel;
	}
}
