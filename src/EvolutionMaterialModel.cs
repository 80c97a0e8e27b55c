/*
 * One evolution material, an item id and a required count, read from JSON in the constructor.
 * Serialize writes them back under the same two keys, so its output can be fed to DeSerialize
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 進化素材Model
/// std:01-09-002_GNコンポ画面
/// </summary>
public class EvolutionMaterialModel : Model {

    #region Get Set

    /// <summary>
    /// アイテムID
    /// </summary>
    public int _itemId { get; private set; }
    /// <summary>
    /// 個数
    /// </summary>
    public int _num { get; private set; }

    #endregion Get Set

    public EvolutionMaterialModel(Dictionary<string, object> jsonObj){
        this.DeSerialize(jsonObj);
    }

    #region Override
    
    public override void DeSerialize(Dictionary<string, object> jsonObj){
        // With null input both values stay 0.
        if (jsonObj != null){
            _itemId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Evolve.EVOLVE_ITEM_ID);
            _num = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Evolve.EVOLVE_ITEM_NUM);
        }
    }

    /// <summary><see cref="Model.Serialize"/></summary>
    override public Dictionary<string, object> Serialize () {
        // Uses the same keys DeSerialize reads, so serializing and deserializing gives back equal
        // values.
        var json = new Dictionary<string, object>();
        json.Add(DefsJsonKey.Evolve.EVOLVE_ITEM_ID, _itemId);
        json.Add(DefsJsonKey.Evolve.EVOLVE_ITEM_NUM, _num);
        return json;
    }
    #endregion Override
}
