using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc;
using Torrenia.Fc.CardSale;
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The thumbnail screens: the card book's got marks, the sale popup's rows, the popup mode's message.
[Collection("EngineLoop")]
public class ThumbnailScreensTests
{
	public ThumbnailScreensTests()
	{
		EngineLoop.Reset();
	}

	static void Drain(IEnumerator routine)
	{
		while (routine.MoveNext()) { }
	}

	[Fact]
	public void CardBookMarksOnlyTheEquipmentInTheGotListAsGot()
	{
		var result = new ApiResult();
		typeof(ApiResult).GetProperty("_data").SetValue(result, new Dictionary<string, object> {
			{ "equipment_master", new List<object> {
				new Dictionary<string, object> { { "equipment_id", 3 } },
				new Dictionary<string, object> { { "equipment_id", 7 } } } },
			{ "get_equipment_id_list", new List<object> { 7 } } });
		var model = new Torrenia.Fc.CardBook.CardBookModel();

		Drain(model.FetchThumbnailInfos(result, ItemType.Equipment));
		model.updateCardType(Defs.CardType.Equipment);

		ThumbnailBaseInfo[] row = model.GetThumbnailListInfos()[0]._getInfoList;
		Assert.Equal(new[] { 3, 7 }, row.Select(x => x._Id));
		Assert.Equal(new[] { false, true }, row.Select(x => x._GetFlg));
	}

	[Fact]
	public void SalePopupCutsTwelvePickedItemsIntoRowsOfFiveFiveAndTwo()
	{
		var model = new CardSalePopupModel();
		model.SetThumbnailBaseInfos(Enumerable.Range(0, 12).Select(i => new ThumbnailBaseInfo()).ToArray());

		Assert.Equal(new[] { 5, 5, 2 }, model.GetThumbnailBaseListInfos().Select(x => x._getInfoList.Length));
	}

	[Fact]
	public void PopupModeShowsItsConfirmationMessage()
	{
		var popup = new GameObject("Popup").AddComponent<CreatePopup>();
		var mode = new PopupButtonModelList();
		mode.setModel("confirmation", "確認", new List<PopupButtonModel>(), null, "この選手で強化しますか？");
		popup.setButtonModel(mode);

		Drain(popup.createButtonModel("confirmation"));

		Assert.Contains(popup.GetComponentsInChildren<Text>(true), t => t.text == "この選手で強化しますか？");
	}
}
