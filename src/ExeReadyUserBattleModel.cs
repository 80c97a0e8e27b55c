/*
 * Reads the user battle id from a response dictionary into a read-only property; a null dictionary
 * leaves it at zero.
 */
using System.Collections.Generic;

public class ExeReadyUserBattleModel : Model
{
    public int _user_battle_id { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _user_battle_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.ExeReadyUserBattle.USER_BATTLE_ID);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
