/*
 * Fills a friend confirmation popup from a FriendConfirmationModel. It sets the name, level,
 * profile and confirmation texts and the rank sprite, then builds one thumbnail for the friend's
 * card from the model's thumbnail JSON and one for the equipment from the model's equipment
 * fields. After init returns, the only state the view keeps is Mid.
 */
using UnityEngine;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine.UI;


public class FriendPopupView : MonoBehaviour
{
	[SerializeField]
	private Text
		_nameText, _levelText, _profileText, confirmationText;

	[SerializeField]
	private Torrenia.Fc.Test.Thumbnail.Thumbnail
		_thumbnail;
		
	[SerializeField]
	private UserRankView
		_userRankView;	
	
	[SerializeField]
	private Torrenia.Fc.Test.Thumbnail.Thumbnail
		_equipmentThumbnail;

	private int mid ;
	/// <summary>
	/// Anyone can read this, but only init sets it, from the model's _mid.
	/// </summary>
	public int Mid 
	{
		get { return mid; }
		private set { mid = value; }
	}

	public void init<T> ( T model ) where T : FriendConfirmationModel
	{
		Mid                       = model._mid;
		_nameText.text            = model._name;
		// The level gets a "Lv." prefix; a level of 12 shows as "Lv.12".
		_levelText.text           = "Lv." + model._level;
		_profileText.text         = model._ProfileText;
		confirmationText.text     = model.ConfirmationText;  
		_userRankView.setSprite( model._rank);

		var cardBaseInfo         = new ThumbnailBaseInfo();
		cardBaseInfo.setUserCardInformation( JsonObject.GetJsonDicForKey( model._GetThumbnailJsonDate, DefsJsonKey.Thumbnail.USER_CARD_LIST));
		_thumbnail.UpdateContents( cardBaseInfo, false);
		_thumbnail.OtherExpansionController.UpdateContentsCard( cardBaseInfo._Card );

		var equipBaseInfo        = new ThumbnailBaseInfo();
		// The dictionary uses the equipment and thumbnail JSON keys, so setUserEquipmentInfomation
		// reads it the same way it reads API data.
		var dateEquip            = new Dictionary<string, object>
								   {
										{ DefsJsonKey.Equipment.EQUIPMENT_ID, model._equipmentId },
										{ DefsJsonKey.Equipment.RARITY      , model._equipmentRarity },
										{ DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT, model._equipLimitBreakCount },
								  };
		equipBaseInfo.setUserEquipmentInfomation( dateEquip );
		_equipmentThumbnail.UpdateContents( equipBaseInfo  , false );
		
		// The equipment thumbnail is always updated, but its expansion controller is only updated
		// when the equipment id is positive; an id of 0 or below leaves the expansion as it was.
		if(model._equipmentId > 0)
		{
			_equipmentThumbnail.OtherExpansionController.UpdateContentsEquipment( equipBaseInfo._Equipment);
		}
	}
}
