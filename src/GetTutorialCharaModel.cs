using System.Collections.Generic;

/// <summary>
/// チュートリアルで選択出来るキャラクター一覧のモデルクラス
/// </summary>
public class GetTutorialCharaModel : Model {

    /// <summary>
    /// 選択出来るキャラクター
    /// </summary>
    public List<GetTutorialCharaDetailModel> _selectList {
        private set;
        get;
    }

    public GetTutorialCharaModel(Dictionary<string, object> jsonObj) {
        DeSerialize(jsonObj);
    }

    public override void DeSerialize(Dictionary<string, object> jsonObj) {
        if (jsonObj != null) {
            _selectList = new List<GetTutorialCharaDetailModel>();
            foreach (Dictionary<string, object> dic in JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialChara.SELECT_LIST)) {
                _selectList.Add(new GetTutorialCharaDetailModel(dic));
            }
        }
    }

    public override Dictionary<string, object> Serialize() {
        return null;
    }
}
