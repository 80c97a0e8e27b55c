/*
 * Holds one evolution master record read from JSON: the evolution id, the card id it evolves into
 * and the models for the required materials. The constructor runs DeSerialize at once, and
 * Serialize returns null, so the model only carries incoming data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 進化マスターModel
/// std:01-09-002_GNコンポ画面
/// </summary>
public class EvolutionCardMasterModel : Model {

    #region Get Set

    /// <summary>
    /// 進化ベースID
    /// </summary>
    public int _evolutionId { get; private set; }
    /// <summary>
    /// 進化カードID
    /// </summary>
    public int _evolutionCardId { get; private set; }
    /// <summary>
    /// 素材Model配列
    /// </summary>
    public List<EvolutionMaterialModel> _materialModelList { get; private set; }

    #endregion Get Set

    public EvolutionCardMasterModel(Dictionary<string, object> jsonObj){
        this.DeSerialize(jsonObj);
    }

    #region Override
    
    public override void DeSerialize(Dictionary<string, object> jsonObj){
        // With null input every property keeps its default, and the material list stays null.
        if (jsonObj != null){
            _evolutionId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Evolve.EVOLVE_ID);
            _evolutionCardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Evolve.EVOLVE_CARD_ID);
            
            // 素材のデシリアライズ
            this._materialModelList = new List<EvolutionMaterialModel>();
            List<Dictionary<string, object>> materialModelJsonObj = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Evolve.EVOLVE_MATERIAL_LIST);
            foreach (Dictionary<string, object> json in materialModelJsonObj) {
                EvolutionMaterialModel model = new EvolutionMaterialModel(json);
                this._materialModelList.Add(model);
            }
        }
    }

    /// <summary><see cref="Model.Serialize"/></summary>
    override public Dictionary<string, object> Serialize () {
        return null;
    }
    #endregion Override
}
