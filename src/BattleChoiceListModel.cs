/*
 * Holds three battle-point costs parsed from a response dictionary: first, normal and full attack.
 * A null dictionary leaves them unchanged, and Serialize builds no dictionary.
 */
using System.Collections.Generic;

public class BattleChoiceListModel : Model
{
	public int _first_attack { get; private set; }

	public int _normal_attack { get; private set; }

	public int _full_attack { get; private set; }

	public override void DeSerialize(Dictionary<string, object> RaidBoss)
	{
		if (RaidBoss != null)
		{
			_first_attack = JsonObject.GetIntegerForKey(RaidBoss, DefsJsonKey.BattleChoiceList.FIRST_ATTACK);
			_normal_attack = JsonObject.GetIntegerForKey(RaidBoss, DefsJsonKey.BattleChoiceList.NORMAL_ATTACK);
			_full_attack = JsonObject.GetIntegerForKey(RaidBoss, DefsJsonKey.BattleChoiceList.FULL_ATTACK);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
