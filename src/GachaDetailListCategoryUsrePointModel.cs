/*
 * Parses the user balance block of the gacha list response into a display part (_view) and a
 * calculation part (_calc). Each part is built only when its key is present, so a missing key or
 * null input leaves that property as it was, null on a new instance; Serialize returns null.
 */
using System.Collections.Generic;

/// <summary>
/// ガチャ詳細画面のユーザーの画面表示時と演算時個数
/// </summary>
public class GachaDetailListCategoryUsrePointModel : Model
{
	public GachaDetailListCategoryUsrePointViewModel _view { get; private set;}
	public GachaDetailListCategoryUsrePointCalcModel _calc { get; private set;}

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		if (jsonObj != null) {
			var viewDic = JsonObject.GetJsonDicForKey (jsonObj, DefsJsonKey.GachaDetailList.CategoryUserPoint.VIEW);
			if (viewDic != null) {
				_view = new GachaDetailListCategoryUsrePointViewModel ();
				_view.DeSerialize (viewDic);
			}

			var calcDic = JsonObject.GetJsonDicForKey (jsonObj, DefsJsonKey.GachaDetailList.CategoryUserPoint.CALC);
			if (calcDic != null) {
				_calc = new GachaDetailListCategoryUsrePointCalcModel ();
				_calc.DeSerialize (calcDic);
			}
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
