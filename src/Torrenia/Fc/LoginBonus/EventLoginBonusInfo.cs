/*
 * State for one event login bonus: index, title, period, background image, start and end
 * navigation messages, the dialogs for rewards granted now, and the detail for each day. Apart
 * from the index, an empty dialog list and an empty day list, everything is read only when the
 * index is above 0.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.LoginBonus
{
	public class EventLoginBonusInfo : Model
	{
		public string _bonusTitle
		{
			get;
			private set;
		}
   		public string _periodText
		{
			get;
			private set;
		}
   		public int _bonusIndex
		{
			get;
			private set;
		}
   		public DialogList _dialogList
		{
			get;
			private set;
		}
   		public Dictionary<int, BonusDetail> _bonusDetailList
		{
			get;
			private set;
		}
   		public string _naviStartMessage
		{
			get;
			private set;
		}
   		public string _naviEndMessage
		{
			get;
			private set;
		}
   		public string _bonusBgImagePath
		{
			get;
			private set;
		}
   		public int _bonusCycleFlg
		{
			get;
			private set;
		}
		
		public override void DeSerialize(Dictionary<string, object> item)
		{
			if (item != null)
			{
				// Created even when the index is 0, so callers can read its bonuses, which stay
				// null, without a null check; only a null source object leaves it null.
				this._dialogList = new DialogList();
				this._bonusDetailList = new Dictionary<int, BonusDetail>();
				this._bonusIndex = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetLoginBonusInfo.BONUS_INDEX);
				if (this._bonusIndex > 0)
				{
					this._bonusTitle = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.BONUS_TITLE);
   					this._periodText = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.PERIOD_TEXT);
   					this._bonusCycleFlg = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetLoginBonusInfo.BONUS_CYCLE_FLG);
   					this._bonusBgImagePath = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.BONUS_BG_IMG);
   					this._naviStartMessage = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.NAVI_START_MESSAGE);
   					this._naviEndMessage = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.NAVI_END_MESSAGE);
					this._dialogList.DeSerialize(JsonObject.GetJsonDicForKey(item , DefsJsonKey.GetLoginBonusInfo.DIALOG_LIST));

					// Unlike the regular bonus, the day list is read as a string-keyed object.
					// Each key goes through int.Parse, which throws FormatException on a
					// non-numeric key, and each value is cast to a dictionary, which throws
					// InvalidCastException for any other shape. For example, key "3" becomes day
					// 3.
					var bonusDetailJsonList = JsonObject.GetJsonDicForKey(item , DefsJsonKey.GetLoginBonusInfo.BONUS_DETAIL_LIST);
					foreach (var bonusDetailInfo in bonusDetailJsonList)
					{
						var detail = new BonusDetail();
						detail.DeSerialize((Dictionary<string , object>)bonusDetailInfo.Value);
						// Add throws ArgumentException if two keys parse to the same day, as "3"
						// and "03" would.
						this._bonusDetailList.Add(int.Parse(bonusDetailInfo.Key), detail);
					}
				}
			}
		}
		
		public override Dictionary<string, object> Serialize()
		{
			return null;
		}
	}
}
