/*
 * Shows the summary for a limit-break base card: its icon, character name, current and projected
 * limit-break count, level and gold cost. SetData rebuilds every field each time it is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardLimitBreakBaseView : MonoBehaviour 
{
	[SerializeField] private Text _textCardName;
	[SerializeField] private Text _textPreLoveLv;
	[SerializeField] private Text _textAfterLoveLv;
	[SerializeField] private Text _textPreCloseNessLv; 
	[SerializeField] private Text _textAfterCloseNessLv;
	[SerializeField] private Text _textUserGold;
	[SerializeField] private CreateThumbnailNode _BaseIcon;

	
	public void SetData(UserCardAditiveModel userCardAditiveModel, int useGold, int addLoveLevel) {

		// The icon model is built from a dictionary that holds only the card id, and create
		// receives null as its second argument.
		var cardimg = new Dictionary<string, object>{ {DefsJsonKey.Thumbnail.CARD_ID,userCardAditiveModel._cardMasterModel._card_id} };
		Dictionary<string, object> data = new Dictionary<string, object>{ {DefsJsonKey.Thumbnail.USER_CARD_LIST, cardimg} };
		CreateThumbnailNodeModel model = new CreateThumbnailNodeModel();
		model.DeSerialize(data);
		_BaseIcon.create(model,null);

		_textCardName.text 		= userCardAditiveModel._charaMasterModel._name;
		_textPreLoveLv.text 	= userCardAditiveModel._userCardModel._limitBreakCnt.ToString();
		// For example, a count of 2 with 1 material gives 3, shown in red; with no materials the
		// same number is shown in black.
		int increaseLoveLevel		= addLoveLevel + userCardAditiveModel._userCardModel._limitBreakCnt;
		_textAfterLoveLv.text	= increaseLoveLevel.ToString();
		_textAfterLoveLv.color 	= userCardAditiveModel._userCardModel._limitBreakCnt != increaseLoveLevel ? Color.red : Color.black;

		_textPreCloseNessLv.text	= userCardAditiveModel._userCardModel._level.ToString();
		// Both level fields show the same current level.
		_textAfterCloseNessLv.text	= userCardAditiveModel._userCardModel._level.ToString();
		
		_textUserGold.text 		= useGold.ToString();
	}
	
}
