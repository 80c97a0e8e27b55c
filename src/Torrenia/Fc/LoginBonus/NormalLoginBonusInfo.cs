/*
 * Regular login bonus state read from the server: the current stamp index on a seven-stamp card,
 * the next index, the dialogs for rewards granted now, and the detail for each day. Title, period,
 * cycle flag and day details are read only when the index is above 0; otherwise the day list stays
 * empty.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.LoginBonus
{
	public class NormalLoginBonusInfo : Model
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
   		public int _bonusNextIndex
		{
			get;
			private set;
		}
   		public bool _isNextPanel
		{
			get;
			private set;
		}
   		public int _bonusCycleCount
		{
			get;
			private set;
		}
   		public int _bonusCycleFlg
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


		public override void DeSerialize(Dictionary<string, object> json)
		{
			// A null object leaves every property unset, including _dialogList, which
			// LoginBonusAnim treats as nothing to show.
			if (json != null)
			{
				this._dialogList = new DialogList();
				this._dialogList.DeSerialize(JsonObject.GetJsonDicForKey(json , DefsJsonKey.GetLoginBonusInfo.DIALOG_LIST));
				this._bonusDetailList = new Dictionary<int, BonusDetail>();
   				this._bonusIndex = JsonObject.GetIntegerForKey(json , DefsJsonKey.GetLoginBonusInfo.BONUS_INDEX);

				//1動かしたら次は1だから
				if (this._bonusIndex+1 > 7)
				{
					// Index 7 wraps: the next index is 1 and _isNextPanel is true. Index 3 gives 4
					// and false, and index 0 gives 1 and false.
					this._bonusNextIndex = 1;
					this._isNextPanel = true;
				}
				else
				{
					this._bonusNextIndex = this._bonusIndex + 1;
					this._isNextPanel = false;
				}

				if (this._bonusIndex > 0)
				{
					this._bonusTitle = JsonObject.GetStringForKey(json , DefsJsonKey.GetLoginBonusInfo.BONUS_TITLE);
					this._periodText = JsonObject.GetStringForKey(json , DefsJsonKey.GetLoginBonusInfo.PERIOD_TEXT);
					this._bonusCycleFlg = JsonObject.GetIntegerForKey(json , DefsJsonKey.GetLoginBonusInfo.BONUS_CYCLE_FLG);

 					// Day details arrive keyed by integer; Dictionary.Add throws if a key repeats.
 					var bodDetailJsonList = JsonObject.GetDicIntegerJsonDicForKey(json , DefsJsonKey.GetLoginBonusInfo.BONUS_DETAIL_LIST);
					foreach (var bonus in bodDetailJsonList)
					{
						var detail = new BonusDetail();
						detail.DeSerialize(bonus.Value);
						this._bonusDetailList.Add(bonus.Key, detail);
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
