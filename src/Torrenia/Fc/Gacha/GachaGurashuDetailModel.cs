/*
 * Holds the display data for one costume detail popup, filled from a single equipment master
 * record. GachaResult builds one for each costume thumbnail tap, passes the master dictionary to
 * DeSerialize and hands the model to the costume detail window. The same record also fills
 * _baseInfo as an equipment thumbnail, so the popup's text and its thumbnail always come from the
 * same entry.
 */
using System.Collections.Generic;
using Torrenia.Fc;
using Torrenia.Fc.Card.CardDetailWindow;
using Torrenia.Fc.Gacha;
using Torrenia.Fc.Thumbnail;
using UnityEngine;

namespace Torrenia.Fc.Gacha
{
	public class GachaGurashuDetailModel : Model
	{
		public int _equipmentId { get; private set; }
		public string _gurashuName { get; private set; }
		public int _gurashuDefAttack { get; private set; }
		public int _gurashuDefSpeed { get; private set; }
		public int _gurashuDefDefence { get; private set; }
		public string _gurashuTechnique { get; private set; }
		public string _gurashuEvade { get; private set; }
		public int _gurashuMaxLevel { get; private set; }
		public string _gurashuImageUrl { get; private set; }
		public string _gurashuDescription { get; private set; }
		/// <summary>
		/// Created at field initialisation, so it is never null even before DeSerialize runs.
		/// </summary>
		public ThumbnailBaseInfo _baseInfo = new ThumbnailBaseInfo();

		public GachaGurashuDetailModel() { }

		public override void DeSerialize(Dictionary<string, object> getItem)
		{
			this._equipmentId = JsonObject.GetIntegerForKey(getItem, DefsJsonKey.Equipment.EQUIPMENT_ID);
			this._gurashuName = JsonObject.GetStringForKey(getItem, DefsJsonKey.Equipment.GURASHU_NAME);
			this._gurashuDefAttack = JsonObject.GetIntegerForKey(getItem, DefsJsonKey.Equipment.ATTACK_DEF);
			this._gurashuDefSpeed = JsonObject.GetIntegerForKey(getItem, DefsJsonKey.Equipment.SPEED_DEF);
			this._gurashuDefDefence = JsonObject.GetIntegerForKey(getItem, DefsJsonKey.Equipment.DEFENCE_DEF);
			this._gurashuTechnique = JsonObject.GetStringForKey(getItem, DefsJsonKey.Equipment.TECHNIQUE_TEXT);
			this._gurashuEvade = JsonObject.GetStringForKey(getItem, DefsJsonKey.Equipment.EVADE_TEXT);
			// Max level is not stored in the record; it is derived from the rarity value through
			// CardLevel.getCardMaxLevel, with 0 passed as the second argument.
			this._gurashuMaxLevel = CardLevel.getCardMaxLevel(JsonObject.GetIntegerForKey(getItem, DefsJsonKey.Equipment.RARITY), 0);
			this._gurashuImageUrl = JsonObject.GetStringForKey(getItem, DefsJsonKey.Equipment.ASSET_URL);
			this._gurashuDescription = JsonObject.GetStringForKey(getItem, DefsJsonKey.Equipment.DESCRIPTION);
			// The whole dictionary is passed with the Equipment type, so the thumbnail reads its
			// own keys from the same record as the fields above.
			this._baseInfo.DeSerialize(Thumbnail.ThumbnailType.Equipment, getItem);
		}

		public override Dictionary<string, object> Serialize()
		{
			return null;
		}
	}
}
